/*
 * Builds and caches the GPU resources of the OpenGL scene renderer: GLSL 1.20 shader sources
 * assembled from preprocessor defines, programs compiled from them on first use, vertex buffers
 * for each display list, and a shadow map texture for each light. RenderScene sets the frame's
 * viewport, matrices and client arrays, hands off to Draw, and then draws normals and snap points.
 * RenderSceneToImage runs the same path into a temporary frame buffer object and copies the result
 * into a Bitmap. The scene graph notifications keep sceneDisplayLists and the buffers dictionary
 * in step. RenderShadowMap renders through a shared frame buffer and DrawDepth, then restores the
 * state that the light pass relies on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;

using Tao.OpenGl;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.SceneGraph;
using Color4 = Brivelin.CyVisu.Color4;

namespace OpenGlRendering
{
    /// <summary>
    /// The OpenGL renderer of the core's 3D views: an ambient pass, one additive pass per light
    /// (spot, directional, point; with shadow maps and normal maps), ghost copies, normal lines and
    /// snap-point discs.
    /// </summary>
    internal partial class OpenGlSceneRenderer : SceneRendererBase
    {
        #region Shader sources
        /// <summary>
        /// Every source targets GLSL 1.20, which still exposes the fixed-function built-ins the
        /// shaders read (ftransform, gl_ModelViewMatrix, gl_NormalMatrix, gl_TextureMatrix). The
        /// matrices loaded with glLoadMatrixd therefore reach the shaders without any uniforms.
        /// </summary>
        private const string VersionLine = "#version 120\n";

        /// <summary>Fixed color: normal lines and snap-point discs.</summary>
        private static readonly string fixedColorVertex = VersionLine +
            "void main() { gl_Position = ftransform(); }\n";
        /// <summary>
        /// fixedColor must be set through SetUniform while this program is in use; the vertex
        /// shader passes only the position.
        /// </summary>
        private static readonly string fixedColorFragment = VersionLine +
            "uniform vec4 fixedColor;\n" +
            "void main() { gl_FragColor = fixedColor; }\n";

        /// <summary>Ambient and emissive pass.</summary>
        private static readonly string ambientVertex = VersionLine +
            "varying vec2 uv;\n" +
            "void main() {\n" +
            "  uv = (gl_TextureMatrix[0] * gl_MultiTexCoord0).xy;\n" +
            "  gl_Position = ftransform();\n" +
            "}\n";
        /// <summary>
        /// Both variants share ambientVertex. The alpha one discards texels whose alpha is below
        /// 0.5, so cut-out parts of a texture leave holes. The other ignores texture alpha
        /// entirely.
        /// </summary>
        private static readonly string ambientFragment = AmbientFragment(false);
        private static readonly string ambientAlphaFragment = AmbientFragment(true);

        /// <summary>Light passes: spot (position and direction), directional, point.</summary>
        private static readonly string spotVertex = LightVertex(false, false), spotFragment = LightFragment("SPOT", false, false);
        private static readonly string spotShadowVertex = LightVertex(true, false), spotShadowFragment = LightFragment("SPOT", true, false);
        private static readonly string spotNormalMapVertex = LightVertex(false, true), spotNormalMapFragment = LightFragment("SPOT", false, true);
        private static readonly string spotShadowNormalMapVertex = LightVertex(true, true), spotShadowNormalMapFragment = LightFragment("SPOT", true, true);
        private static readonly string directionalVertex = LightVertex(false, false), directionalFragment = LightFragment("DIRECTIONAL", false, false);
        private static readonly string directionalShadowVertex = LightVertex(true, false), directionalShadowFragment = LightFragment("DIRECTIONAL", true, false);
        private static readonly string directionalNormalMapVertex = LightVertex(false, true), directionalNormalMapFragment = LightFragment("DIRECTIONAL", false, true);
        private static readonly string directionalShadowNormalMapVertex = LightVertex(true, true), directionalShadowNormalMapFragment = LightFragment("DIRECTIONAL", true, true);
        private static readonly string pointVertex = LightVertex(false, false), pointFragment = LightFragment("POINT", false, false);
        private static readonly string pointShadowVertex = LightVertex(true, false), pointShadowFragment = LightFragment("POINT", true, false);
        private static readonly string pointNormalMapVertex = LightVertex(false, true), pointNormalMapFragment = LightFragment("POINT", false, true);
        private static readonly string pointShadowNormalMapVertex = LightVertex(true, true), pointShadowNormalMapFragment = LightFragment("POINT", true, true);

        /// <summary>Distance from a point light, over the far plane, for its cube shadow map.</summary>
        private static readonly string distanceVertex = VersionLine +
            "varying vec3 lightPos;\n" +
            "void main() { lightPos = (gl_ModelViewMatrix * gl_Vertex).xyz; gl_Position = ftransform(); }\n";
        /// <summary>
        /// The fragment shader writes eye distance over zFar into every channel, so a stored value
        /// runs from 0 at the light to 1 at zFar. RenderShadowMap clears to 1, so a direction that
        /// hits nothing reads as the farthest distance.
        /// </summary>
        private static readonly string distanceFragment = VersionLine +
            "uniform float zFar;\n" +
            "varying vec3 lightPos;\n" +
            "void main() { gl_FragColor = vec4(length(lightPos) / zFar); }\n";

        /// <summary>
        /// alphaChannel only adds the discard line, and the output alpha is always 1, so this pass
        /// is opaque. Example: ambient_color 0.2 gray, the white texture, a white lt_color and
        /// black emissive_color give 0.2 gray.
        /// </summary>
        private static string AmbientFragment(bool alphaChannel)
        {
            return VersionLine +
                "uniform sampler2D tex;\n" +
                "uniform vec4 lt_color;\n" +
                "uniform vec4 ambient_color;\n" +
                "uniform vec4 emissive_color;\n" +
                "varying vec2 uv;\n" +
                "void main() {\n" +
                "  vec4 t = texture2D(tex, uv);\n" +
                (alphaChannel ? "  if (t.a < 0.5) discard;\n" : "") +
                "  gl_FragColor = vec4(ambient_color.rgb * t.rgb * lt_color.rgb + emissive_color.rgb, 1.0);\n" +
                "}\n";
        }

        /// <summary>
        /// The defines at the top switch the #ifdef sections of the shared body, and all lighting
        /// inputs are in view space. With SHADOW, sc is gl_TextureMatrix[2] times the view-space
        /// position, so texture matrix 2 must hold the eye-to-shadow transform before drawing. With
        /// NORMALMAP, the vertex attribute "tangent" is read and turned by the normal matrix, just
        /// like the normal.
        /// </summary>
        private static string LightVertex(bool shadowed, bool normalMapped)
        {
            return VersionLine + (shadowed ? "#define SHADOW\n" : "") + (normalMapped ? "#define NORMALMAP\n" : "") +
                "varying vec3 pos;\n" +
                "varying vec3 nrm;\n" +
                "varying vec2 uv;\n" +
                "#ifdef SHADOW\n" +
                "varying vec4 sc;\n" +
                "#endif\n" +
                "#ifdef NORMALMAP\n" +
                "attribute vec3 tangent;\n" +
                "varying vec3 tng;\n" +
                "#endif\n" +
                "void main() {\n" +
                "  vec4 p = gl_ModelViewMatrix * gl_Vertex;\n" +
                "  pos = p.xyz;\n" +
                "  nrm = gl_NormalMatrix * gl_Normal;\n" +
                "  uv = (gl_TextureMatrix[0] * gl_MultiTexCoord0).xy;\n" +
                "#ifdef SHADOW\n" +
                "  sc = gl_TextureMatrix[2] * p;\n" +
                "#endif\n" +
                "#ifdef NORMALMAP\n" +
                "  tng = gl_NormalMatrix * tangent;\n" +
                "#endif\n" +
                "  gl_Position = ftransform();\n" +
                "}\n";
        }

        /// <summary>
        /// kind must be SPOT, DIRECTIONAL or POINT, and it selects which uniforms and code sections
        /// exist. Attenuation is 1/max(c+l·d+q·d², 0.0001); for example c=1, l=0, q=0.01 at d=10
        /// gives 1/2 = 0.5. The floor keeps all-zero coefficients from dividing by zero.
        /// DIRECTIONAL uses no attenuation.
        /// </summary>
        private static string LightFragment(string kind, bool shadowed, bool normalMapped)
        {
            return VersionLine + "#define " + kind + "\n" + (shadowed ? "#define SHADOW\n" : "") +
                (normalMapped ? "#define NORMALMAP\n" : "") +
                "uniform vec3 diffuse_color;\n" +
                "uniform vec3 specular_color;\n" +
                "uniform float shininess;\n" +
                "uniform float transparency;\n" +
                "uniform sampler2D colorTexture;\n" +
                "uniform vec4 lt_color;\n" +
                "#ifdef DIRECTIONAL\n" +
                "uniform vec3 lt_dir;\n" +
                "#else\n" +
                "uniform vec3 lt_pos;\n" +
                "uniform float c_att;\n" +
                "uniform float l_att;\n" +
                "uniform float q_att;\n" +
                "#endif\n" +
                "#ifdef SPOT\n" +
                "uniform vec3 beam_dir;\n" +
                "uniform float a_min;\n" +
                "uniform float a_max;\n" +
                "#endif\n" +
                "#ifdef NORMALMAP\n" +
                "uniform sampler2D normalTexture;\n" +
                "uniform float normalGain;\n" +
                "varying vec3 tng;\n" +
                "#endif\n" +
                "#ifdef SHADOW\n" +
                "varying vec4 sc;\n" +
                "#ifdef POINT\n" +
                "uniform samplerCube shadowMap;\n" +
                "uniform float zFar;\n" +
                "#else\n" +
                "uniform sampler2D shadowMap;\n" +
                "uniform float pcfBias;\n" +
                "#endif\n" +
                "#endif\n" +
                "varying vec3 pos;\n" +
                "varying vec3 nrm;\n" +
                "varying vec2 uv;\n" +
                "void main() {\n" +
                "  vec3 n = normalize(gl_FrontFacing ? nrm : -nrm);\n" +
                "#ifdef NORMALMAP\n" +
                "  vec3 t = normalize(tng - n * dot(n, tng));\n" +
                "  vec3 b = cross(n, t);\n" +
                "  vec3 m = texture2D(normalTexture, uv).xyz * 2.0 - 1.0;\n" +
                "  m.xy *= normalGain;\n" +
                "  n = normalize(t * m.x + b * m.y + n * m.z);\n" +
                "#endif\n" +
                "#ifdef DIRECTIONAL\n" +
                "  vec3 l = normalize(lt_dir);\n" +
                "  float att = 1.0;\n" +
                "#else\n" +
                "  vec3 d = lt_pos - pos;\n" +
                "  float dist = length(d);\n" +
                "  vec3 l = d / dist;\n" +
                "  float att = 1.0 / max(c_att + l_att * dist + q_att * dist * dist, 0.0001);\n" +
                "#endif\n" +
                "#ifdef SPOT\n" +
                "  att *= clamp((dot(l, normalize(beam_dir)) - a_max) / max(a_min - a_max, 0.0001), 0.0, 1.0);\n" +
                "#endif\n" +
                "  float lit = 1.0;\n" +
                "#ifdef SHADOW\n" +
                "#ifdef POINT\n" +
                "  lit = length(sc.xyz) / zFar - 0.005 <= textureCube(shadowMap, sc.xyz).r ? 1.0 : 0.0;\n" +
                "#else\n" +
                "  vec3 s = sc.xyz / sc.w;\n" +
                "  lit = 0.0;\n" +
                "  for (int i = 0; i < 4; i++) {\n" +
                "    vec2 o = vec2(i == 0 || i == 2 ? -pcfBias : pcfBias, i < 2 ? -pcfBias : pcfBias);\n" +
                "    lit += s.z - 0.002 <= texture2D(shadowMap, s.xy + o).r ? 0.25 : 0.0;\n" +
                "  }\n" +
                "#endif\n" +
                "#endif\n" +
                "  float diff = max(dot(n, l), 0.0);\n" +
                "  float spec = diff > 0.0 ? pow(max(dot(reflect(-l, n), normalize(-pos)), 0.0), max(shininess, 1.0)) : 0.0;\n" +
                "  vec3 c = (diffuse_color * texture2D(colorTexture, uv).rgb * diff + specular_color * spec) * lt_color.rgb * att * lit;\n" +
                "  gl_FragColor = vec4(c, transparency);\n" +
                "}\n";
        }
        #endregion

        #region Programs and shaders (0: not built yet, -1: failed)
        /// <summary>
        /// Each program field is passed to GetProgram by ref together with its two shader fields,
        /// so the three move through the 0 / handle / -1 states together.
        /// </summary>
        private int fixedColorProgram, fixedColorVertexShader, fixedColorFragmentShader;
        private int ambientProgram, ambientAlphaProgram, ambientVertexShader, ambientFragmentShader, ambientAlphaFragmentShader;
        private int spotProgram, spotVertexShader, spotFragmentShader, spotShadowProgram, spotShadowVertexShader, spotShadowFragmentShader, spotNormalMapProgram, spotNormalMapVertexShader, spotNormalMapFragmentShader, spotShadowNormalMapProgram, spotShadowNormalMapVertexShader, spotShadowNormalMapFragmentShader;
        private int directionalProgram, directionalVertexShader, directionalFragmentShader, directionalShadowProgram, directionalShadowVertexShader, directionalShadowFragmentShader, directionalNormalMapProgram, directionalNormalMapVertexShader, directionalNormalMapFragmentShader, directionalShadowNormalMapProgram, directionalShadowNormalMapVertexShader, directionalShadowNormalMapFragmentShader;
        private int pointProgram, pointVertexShader, pointFragmentShader, pointShadowProgram, pointShadowVertexShader, pointShadowFragmentShader, pointNormalMapProgram, pointNormalMapVertexShader, pointNormalMapFragmentShader, pointShadowNormalMapProgram, pointShadowNormalMapVertexShader, pointShadowNormalMapFragmentShader;
        private int distanceProgram, distanceVertexShader, distanceFragmentShader;
        #endregion

        /// <summary>The display lists of every object added to a scene, in the order added.</summary>
        private readonly DisplayListList sceneDisplayLists = new DisplayListList();
        /// <summary>Base color of a textured material that does not modulate its texture.</summary>
        private readonly Color4 unmodulatedBaseColor = new Color4(1.0, 1.0, 1.0);
        /// <summary>Size of a shadow map in texels.</summary>
        private readonly int shadowMapSize = 1024;
        /// <summary>What the GL context can do, read on the first frame.</summary>
        private GlCapabilities capabilities = new GlCapabilities();
        /// <summary>The GL textures of the scene's textures and normal maps.</summary>
        private readonly GlTextureCache textureCache = new GlTextureCache();
        /// <summary>A white texture, bound when texturing is off or a material has no texture.</summary>
        private readonly ITexture whiteTexture = new Texture(WhiteImage());
        /// <summary>Matrix values handed to OpenGL.</summary>
        private double[] matrixValues;
        /// <summary>The snap points of the frame in clip coordinates.</summary>
        private readonly List<Vector4> clipSnapPoints = new List<Vector4>();
        /// <summary>Index of the highlighted snap point in clipSnapPoints, or -1.</summary>
        private int hilitedSnapPointIndex = -1;

        /// <summary>Vertex, normal, texture coordinate and flat normal buffers of each display list, and its face count.</summary>
        private readonly Dictionary<IDisplayList, int[]> buffers = new Dictionary<IDisplayList, int[]>();
        /// <summary>The shadow map of each light.</summary>
        private readonly Dictionary<ILightNode, int> shadowMaps = new Dictionary<ILightNode, int>();
        /// <summary>
        /// Created on the first shadow map and shared by every light; each call to RenderShadowMap
        /// swaps that light's texture in as an attachment and takes it out again.
        /// </summary>
        private int shadowFramebuffer;
        /// <summary>
        /// A depth renderbuffer of shadowMapSize texels a side. It is attached only for point-light
        /// cube faces, whose color attachment holds distances while depth testing still needs a
        /// depth buffer. Two-dimensional maps write depth straight into their texture.
        /// </summary>
        private int shadowDepthBuffer;
        /// <summary>The frame buffer the frame draws into (0: the view's window).</summary>
        private int currentFramebuffer;

        /// <summary>
        /// A single white texel samples as 1 in every channel, so multiplying by it leaves a
        /// material's color unchanged.
        /// </summary>
        private static Bitmap WhiteImage()
        {
            Bitmap image = new Bitmap(1, 1, PixelFormat.Format24bppRgb);
            image.SetPixel(0, 0, Color.White);
            return image;
        }

        /// <summary>
        /// Only records the lists in order. Their GL buffers are built lazily by GetBuffers on the
        /// first draw.
        /// </summary>
        public override void ObjectAddedToSceneGraph(IDisplayListList displayLists)
        {
            foreach (IDisplayList glist in displayLists)
                sceneDisplayLists.Add(glist);
        }

        /// <summary>
        /// Drops each list from the draw order and frees its GL buffers, if any were built.
        /// </summary>
        public override void ObjectRemovedFromSceneGraph(IDisplayListList displayLists)
        {
            foreach (IDisplayList glist in displayLists)
            {
                sceneDisplayLists.Remove(glist);
                int[] ids;
                if (buffers.TryGetValue(glist, out ids))
                {
                    // Only the first four entries are GL handles; ids[4] holds the face count.
                    Gl.glDeleteBuffersARB(4, ids);
                    buffers.Remove(glist);
                }
            }
        }

        /// <summary>World matrices are read on every frame, so a moved object only needs a new frame.</summary>
        public override void ObjectTransformed(ISceneNode node)
        {
            InvalidateView();
        }

        /// <summary>
        /// Capabilities are read on the first frame, once a GL context is current. The three client
        /// arrays stay enabled across Draw, since DrawDisplayList only sets pointers on them. ready
        /// starts false each frame and is threaded through both overlay helpers. glFinish blocks
        /// until the GPU is done, so a following glReadPixels sees the finished frame.
        /// </summary>
        protected override void RenderScene(ISceneGraph scene, ICameraNode camera)
        {
            if (!capabilities.Read)
                capabilities.ReadFromContext();

            Gl.glViewport(0, 0, Width, Height);
            // BackgroundColor channels are bytes from 0 to 255, scaled to the 0–1 range; for
            // example 128 becomes about 0.502.
            Gl.glClearColor(BackgroundColor.R / 255f, BackgroundColor.G / 255f, BackgroundColor.B / 255f, 1f);
            // glClear skips the depth buffer while the depth mask is off, and RenderShadowMap
            // leaves the mask off for the light passes, so it must be turned on here before
            // clearing.
            Gl.glDepthMask(Gl.GL_TRUE);
            Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);
            Gl.glEnable(Gl.GL_DEPTH_TEST);
            // LEQUAL lets geometry drawn again at the same depth, as in a further pass over the
            // same triangles, still pass the depth test.
            Gl.glDepthFunc(Gl.GL_LEQUAL);

            Gl.glMatrixMode(Gl.GL_PROJECTION);
            // The model-view starts as the world-to-view matrix, and each object's world matrix is
            // multiplied on top of it, as DrawDepth does.
            Gl.glLoadMatrixd(GetVrc2Npc().AsArray);
            Gl.glMatrixMode(Gl.GL_MODELVIEW);
            Gl.glLoadMatrixd(GetWc2Vrc().AsArray);

            Gl.glEnableClientState(Gl.GL_VERTEX_ARRAY);
            Gl.glEnableClientState(Gl.GL_NORMAL_ARRAY);
            Gl.glEnableClientState(Gl.GL_TEXTURE_COORD_ARRAY);

            Draw(scene, camera, FlatShading, Textures, NormalMaps, Shadows);

            Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, 0);
            Gl.glDisableClientState(Gl.GL_VERTEX_ARRAY);
            Gl.glDisableClientState(Gl.GL_NORMAL_ARRAY);
            Gl.glDisableClientState(Gl.GL_TEXTURE_COORD_ARRAY);

            bool ready = false;
            if (ShowVertexNormals || ShowFaceNormals)
                DrawNormals(ShowVertexNormals, ShowFaceNormals, ref ready);
            if (ShowSnapPoints)
                DrawSnapPoints(scene, ref ready);
            Gl.glUseProgram(0);
            Gl.glFinish();
        }

        /// <summary>Draws into a frame buffer object of the frame's size and reads it back.</summary>
        protected override Bitmap RenderSceneToImage(ISceneGraph scene, ICameraNode camera)
        {
            // The temporary frame buffer gets an RGBA8 color buffer and a 24-bit depth buffer at
            // the view's size. All of them are deleted at the end, whether or not the buffer was
            // complete.
            int[] framebuffer = new int[1];
            int[] renderbuffers = new int[2];
            Gl.glGenFramebuffersEXT(1, framebuffer);
            Gl.glGenRenderbuffersEXT(2, renderbuffers);
            Gl.glBindFramebufferEXT(Gl.GL_FRAMEBUFFER_EXT, framebuffer[0]);
            Gl.glBindRenderbufferEXT(Gl.GL_RENDERBUFFER_EXT, renderbuffers[0]);
            Gl.glRenderbufferStorageEXT(Gl.GL_RENDERBUFFER_EXT, Gl.GL_RGBA8, Width, Height);
            Gl.glFramebufferRenderbufferEXT(Gl.GL_FRAMEBUFFER_EXT, Gl.GL_COLOR_ATTACHMENT0_EXT, Gl.GL_RENDERBUFFER_EXT, renderbuffers[0]);
            Gl.glBindRenderbufferEXT(Gl.GL_RENDERBUFFER_EXT, renderbuffers[1]);
            Gl.glRenderbufferStorageEXT(Gl.GL_RENDERBUFFER_EXT, Gl.GL_DEPTH_COMPONENT24, Width, Height);
            Gl.glFramebufferRenderbufferEXT(Gl.GL_FRAMEBUFFER_EXT, Gl.GL_DEPTH_ATTACHMENT_EXT, Gl.GL_RENDERBUFFER_EXT, renderbuffers[1]);

            Bitmap image = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);
            // When the buffer is incomplete, the returned Bitmap is a blank image of Width ×
            // Height.
            if (Gl.glCheckFramebufferStatusEXT(Gl.GL_FRAMEBUFFER_EXT) == Gl.GL_FRAMEBUFFER_COMPLETE_EXT)
            {
                // currentFramebuffer is set before RenderScene so that RenderShadowMap rebinds
                // this frame buffer, not the window, after each shadow map.
                currentFramebuffer = framebuffer[0];
                RenderScene(scene, camera);
                // Four bytes a pixel in BGRA order, which is the in-memory byte order of
                // Format32bppArgb, so rows copy over unchanged.
                byte[] pixels = new byte[Width * Height * 4];
                Gl.glReadPixels(0, 0, Width, Height, Gl.GL_BGRA, Gl.GL_UNSIGNED_BYTE, pixels);
                // Rows are copied one at a time because Stride may exceed Width*4. With Height
                // 480, bitmap row 0 comes from byte offset 479*Width*4 of the buffer read back.
                BitmapData data = image.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                // OpenGL's rows run bottom up.
                for (int row = 0; row < Height; row++)
                    Marshal.Copy(pixels, (Height - 1 - row) * Width * 4, data.Scan0 + row * data.Stride, Width * 4);
                image.UnlockBits(data);
            }
            else
            {
                Logging.Log(this, "RenderToImage", "The frame buffer for the image is not complete: nothing drawn.", LoggingType.Warning);
            }

            // Reset to 0 so that shadow maps of later on-screen frames rebind the window.
            currentFramebuffer = 0;
            Gl.glBindFramebufferEXT(Gl.GL_FRAMEBUFFER_EXT, 0);
            Gl.glDeleteRenderbuffersEXT(2, renderbuffers);
            Gl.glDeleteFramebuffersEXT(1, framebuffer);
            return image;
        }

        /// <summary>
        /// The program of the two shader sources, compiled and linked on first use; the shader
        /// handles are shared by programs that use the same source. 0 (fixed function) where the
        /// sources do not compile, logged once.
        /// </summary>
        private int GetProgram(ref int program, string vertexSource, string fragmentSource, ref int vertexShader, ref int fragmentShader)
        {
            // A positive program is already linked and is returned as is. A negative one has
            // failed before, and 0 is returned so the caller falls back to fixed function without
            // logging again.
            if (program > 0)
                return program;
            if (program < 0)
                return 0;

            // A shader is compiled only while its handle is still 0. A handle set by an earlier
            // call is reused, and a failed one stays -1, so a broken source is compiled and logged
            // only once.
            if (vertexShader == 0)
                vertexShader = CompileShader(Gl.GL_VERTEX_SHADER, vertexSource);
            if (fragmentShader == 0)
                fragmentShader = CompileShader(Gl.GL_FRAGMENT_SHADER, fragmentSource);
            if (vertexShader < 0 || fragmentShader < 0)
            {
                program = -1;
                return 0;
            }

            // On a link failure the program is marked -1, so the error is logged once and never
            // linked again.
            int linked = Gl.glCreateProgram();
            Gl.glAttachShader(linked, vertexShader);
            Gl.glAttachShader(linked, fragmentShader);
            Gl.glLinkProgram(linked);
            int status;
            Gl.glGetProgramiv(linked, Gl.GL_LINK_STATUS, out status);
            if (status == 0)
            {
                // Log text past 4096 characters is cut off.
                StringBuilder log = new StringBuilder(4096);
                int length;
                Gl.glGetProgramInfoLog(linked, log.Capacity, out length, log);
                Logging.Log(this, "GetProgram", "Shader program does not link: " + log, LoggingType.Error);
                program = -1;
                return 0;
            }
            program = linked;
            return program;
        }

        private int CompileShader(int type, string source)
        {
            int shader = Gl.glCreateShader(type);
            // The length passed is the string's character count; the sources are plain ASCII, so
            // this matches their byte count.
            Gl.glShaderSource(shader, 1, new string[] { source }, new int[] { source.Length });
            Gl.glCompileShader(shader);
            int status;
            Gl.glGetShaderiv(shader, Gl.GL_COMPILE_STATUS, out status);
            // A nonzero compile status means the shader compiled.
            if (status != 0)
                return shader;
            StringBuilder log = new StringBuilder(4096);
            int length;
            Gl.glGetShaderInfoLog(shader, log.Capacity, out length, log);
            Logging.Log(this, "GetProgram", "Shader does not compile: " + log, LoggingType.Error);
            return -1;
        }

        /// <summary>Sets a uniform of the program; a name the program does not use is ignored.</summary>
        private void SetUniform(int program, string name, Color4 value)
        {
            // glUniform* acts on the program currently in use, so the caller must have passed this
            // same program to glUseProgram. An unused name gets location -1, and GL ignores a
            // uniform call with that location.
            Gl.glUniform4f(Gl.glGetUniformLocation(program, name), (float)value.r, (float)value.g, (float)value.b, (float)value.a);
        }

        private void SetUniform(int program, string name, Vector3 value)
        {
            Gl.glUniform3f(Gl.glGetUniformLocation(program, name), (float)value.x, (float)value.y, (float)value.z);
        }

        /// <summary>
        /// The double is narrowed to float, which is the precision of GLSL uniforms.
        /// </summary>
        private void SetUniform(int program, string name, double value)
        {
            Gl.glUniform1f(Gl.glGetUniformLocation(program, name), (float)value);
        }

        /// <summary>
        /// Used for sampler uniforms, where the value is the index of a texture unit.
        /// </summary>
        private void SetUniform(int program, string name, int value)
        {
            Gl.glUniform1i(Gl.glGetUniformLocation(program, name), value);
        }

        /// <summary>
        /// Draws the display list's triangles from its buffers; the arrays stay bound, so a ghost
        /// copy can be drawn again with glDrawArrays.
        /// </summary>
        private void DrawDisplayList(IDisplayList glist, bool flat)
        {
            int vertexBuffer, normalBuffer, texcoordBuffer, flatNormalBuffer;
            // A list with no faces returns with nothing drawn, and the previously set pointers are
            // left unchanged.
            if (!GetBuffers(glist, out vertexBuffer, out normalBuffer, out texcoordBuffer, out flatNormalBuffer))
                return;
            Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, vertexBuffer);
            // Each gl*Pointer call reads from the buffer bound at that moment, at offset 0, so
            // each bind must come before its pointer call.
            Gl.glVertexPointer(3, Gl.GL_FLOAT, 0, IntPtr.Zero);
            Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, texcoordBuffer);
            Gl.glTexCoordPointer(2, Gl.GL_FLOAT, 0, IntPtr.Zero);
            // The flat normal buffer has the same vertex count as the smooth one, so the position
            // and texture coordinate streams stay aligned either way.
            Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, flat ? flatNormalBuffer : normalBuffer);
            Gl.glNormalPointer(Gl.GL_FLOAT, 0, IntPtr.Zero);
            // FaceCount*3 vertices are drawn; for example, 12 faces draw 36.
            Gl.glDrawArrays(Gl.GL_TRIANGLES, 0, glist.FaceCount * 3);
        }

        /// <summary>
        /// The buffers of the display list, three vertices a face (built again when its face count
        /// changes); false when it has no faces.
        /// </summary>
        private bool GetBuffers(IDisplayList glist, out int vertexBuffer, out int normalBuffer, out int texcoordBuffer, out int flatNormalBuffer)
        {
            // The outs are zeroed first, so a false result leaves every handle at 0.
            vertexBuffer = normalBuffer = texcoordBuffer = flatNormalBuffer = 0;
            int faces = glist.FaceCount;
            if (faces == 0)
                return false;

            int[] ids;
            // Buffers are rebuilt when the face count has changed, for example from 10 to 12: the
            // old four are deleted and the arrays are built again.
            if (buffers.TryGetValue(glist, out ids) && ids[4] != faces)
            {
                Gl.glDeleteBuffersARB(4, ids);
                ids = null;
            }
            if (ids == null)
            {
                // Vertices are unindexed: each face gets its own three corners at 3 floats each,
                // so 9 floats for positions and normals and 6 for texture coordinates. Two faces
                // need 18 and 12 floats.
                float[] vertices = new float[faces * 9], normals = new float[faces * 9];
                float[] flatNormals = new float[faces * 9], texcoords = new float[faces * 6];
                // These scratch vectors are reused for every corner and refilled by the display
                // list's getters.
                Vector3 v = new Vector3(), n = new Vector3(), fn = new Vector3();
                Vector2 t = new Vector2();
                int[] corner = new int[3];
                for (int f = 0; f < faces; f++)
                {
                    glist.GetFace(f, ref corner[0], ref corner[1], ref corner[2]);
                    // The face normal is written to all three corners, which is what makes flat
                    // shading possible from the same vertex order.
                    glist.GetFaceNormal(f, fn);
                    for (int k = 0; k < 3; k++)
                    {
                        // i is the output vertex index; for example, face 2, corner 1 gives i = 7,
                        // stored at floats 21 to 23.
                        int i = f * 3 + k;
                        glist.GetVertex(corner[k], v);
                        glist.GetNormal(corner[k], n);
                        glist.GetTexCoord(corner[k], t);
                        vertices[i * 3] = (float)v.x; vertices[i * 3 + 1] = (float)v.y; vertices[i * 3 + 2] = (float)v.z;
                        normals[i * 3] = (float)n.x; normals[i * 3 + 1] = (float)n.y; normals[i * 3 + 2] = (float)n.z;
                        flatNormals[i * 3] = (float)fn.x; flatNormals[i * 3 + 1] = (float)fn.y; flatNormals[i * 3 + 2] = (float)fn.z;
                        texcoords[i * 2] = (float)t.x; texcoords[i * 2 + 1] = (float)t.y;
                    }
                }
                ids = new int[5];
                Gl.glGenBuffersARB(4, ids);
                ids[4] = faces;
                // This order fixes the meaning of ids[0..3]: vertex, normal, texture coordinate
                // and flat normal, as read back below.
                float[][] data = { vertices, normals, texcoords, flatNormals };
                for (int b = 0; b < 4; b++)
                {
                    Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, ids[b]);
                    // The size is in bytes, 4 for each float.
                    Gl.glBufferDataARB(Gl.GL_ARRAY_BUFFER_ARB, new IntPtr(data[b].Length * 4), data[b], Gl.GL_STATIC_DRAW_ARB);
                }
                buffers[glist] = ids;
            }
            vertexBuffer = ids[0];
            normalBuffer = ids[1];
            texcoordBuffer = ids[2];
            flatNormalBuffer = ids[3];
            return true;
        }

        /// <summary>
        /// The tangent of each face vertex (the direction of growing u on the face), for normal
        /// maps; null when the display list has no faces.
        /// </summary>
        private float[] ComputeTangents(IDisplayList glist)
        {
            // Uses the same nine-floats-a-face layout as GetBuffers' vertex array, so the tangents
            // line up vertex for vertex with the drawn triangles. Each face's single tangent is
            // repeated at its three corners.
            int faces = glist.FaceCount;
            if (faces == 0)
                return null;
            float[] tangents = new float[faces * 9];
            Vector3 p0 = new Vector3(), p1 = new Vector3(), p2 = new Vector3();
            Vector2 t0 = new Vector2(), t1 = new Vector2(), t2 = new Vector2();
            int i0 = 0, i1 = 0, i2 = 0;
            for (int f = 0; f < faces; f++)
            {
                glist.GetFace(f, ref i0, ref i1, ref i2);
                glist.GetVertex(i0, p0); glist.GetVertex(i1, p1); glist.GetVertex(i2, p2);
                glist.GetTexCoord(i0, t0); glist.GetTexCoord(i1, t1); glist.GetTexCoord(i2, t2);
                // Solves e1 = du1·T + dv1·B and e2 = du2·T + dv2·B for T, giving (dv2·e1 −
                // dv1·e2)/det. For UVs (0,0), (1,0), (0,1), du1 = dv2 = 1 and du2 = dv1 = 0, so
                // det = 1 and T = e1.
                Vector3 e1 = p1 - p0, e2 = p2 - p0;
                double du1 = t1.x - t0.x, dv1 = t1.y - t0.y, du2 = t2.x - t0.x, dv2 = t2.y - t0.y;
                double det = du1 * dv2 - du2 * dv1;
                // Without a texture mapping on the face, the first edge stands in for the tangent.
                Vector3 tangent = Math.Abs(det) < 1e-12 ? e1 : e1 * (dv2 / det) - e2 * (dv1 / det);
                tangent.Normalize();
                for (int k = 0; k < 3; k++)
                {
                    tangents[f * 9 + k * 3] = (float)tangent.x;
                    tangents[f * 9 + k * 3 + 1] = (float)tangent.y;
                    tangents[f * 9 + k * 3 + 2] = (float)tangent.z;
                }
            }
            return tangents;
        }

        /// <summary>
        /// Transforms the view-space point in place by the projection to clip x, y, z and returns
        /// the clip w.
        /// </summary>
        private double ProjectToClip(Vector3 point, Matrix4 projection)
        {
            // AsArray is column-major, as OpenGL expects, with the translation in m[12..14], and
            // the point is treated as having w = 1. With the identity matrix the point is
            // unchanged and w is 1.
            double[] m = projection.AsArray;
            double x = point.x * m[0] + point.y * m[4] + point.z * m[8] + m[12];
            double y = point.x * m[1] + point.y * m[5] + point.z * m[9] + m[13];
            double z = point.x * m[2] + point.y * m[6] + point.z * m[10] + m[14];
            double w = point.x * m[3] + point.y * m[7] + point.z * m[11] + m[15];
            // The argument is overwritten in place, so a caller that still needs the view-space
            // point must pass a copy.
            point.Set(x, y, z);
            return w;
        }

        /// <summary>
        /// Renders the shadow map of the light: a depth texture seen from a spot or directional
        /// light, or a cube map of distances over zFar around a point light. Returns the texture, or
        /// -1 when the scene is empty or the frame buffer cannot be used. The frame's frame buffer,
        /// viewport, matrices and depth state are restored for the light pass.
        /// </summary>
        private int RenderShadowMap(ILightNode light, ISceneGraph rSceneGraph, ref Matrix4 shadowProjection, ref Matrix4 shadowView, ref float zFar)
        {
            // Empty bounds are marked by BoxMin.x exceeding BoxMax.x; in that case no texture or
            // frame buffer is made.
            IBounds bounds = rSceneGraph.WorldBounds;
            if (bounds.BoxMin.x > bounds.BoxMax.x)
                return -1;
            Vector3 center = bounds.BoxMin.MidPoint(bounds.BoxMax);
            // The scene is bounded by a sphere around its box. The extra 1e-3 gives a flat or
            // point-sized scene a nonzero depth range. A box from (0,0,0) to (2,2,1) has a
            // diagonal of 3, so the radius is 1.501.
            double radius = bounds.BoxMin.GetDistanceTo(bounds.BoxMax) / 2.0 + 1e-3;

            Matrix4 lightWorld = light.WorldTransform.Matrix;
            // Position and direction go to world space; the direction is transformed without
            // translation and then normalized. A light with no direction gets a cube map, so it
            // must have a position.
            Vector3 position = light.HasPosition ? light.Position.Transformed(lightWorld) : null;
            Vector3 direction = null;
            if (light.HasDirection)
            {
                direction = new Vector3(light.Direction);
                direction.TransformDirection(lightWorld);
                direction.Normalize();
            }
            bool cube = direction == null;
            // Near a ±Z beam, a Z up vector would be almost parallel to the view direction and
            // LookAt would degenerate, so Y is used instead.
            Vector3 up = direction != null && Math.Abs(direction.z) > 0.99 ? Vector3.unitY : Vector3.unitZ;

            if (shadowFramebuffer == 0)
            {
                int[] ids = new int[1];
                Gl.glGenFramebuffersEXT(1, ids);
                shadowFramebuffer = ids[0];
                Gl.glGenRenderbuffersEXT(1, ids);
                shadowDepthBuffer = ids[0];
                Gl.glBindRenderbufferEXT(Gl.GL_RENDERBUFFER_EXT, shadowDepthBuffer);
                Gl.glRenderbufferStorageEXT(Gl.GL_RENDERBUFFER_EXT, Gl.GL_DEPTH_COMPONENT24, shadowMapSize, shadowMapSize);
            }

            int texture;
            // The texture's kind is fixed when a light first gets one: RGBA32F cube faces holding
            // distances, or a 2D depth texture. A light is therefore expected to keep whether it
            // has a direction.
            if (!shadowMaps.TryGetValue(light, out texture))
            {
                int[] ids = new int[1];
                Gl.glGenTextures(1, ids);
                texture = ids[0];
                // Unit 3 is free, so the frame's bound textures stay as the light pass expects.
                Gl.glActiveTextureARB(Gl.GL_TEXTURE3_ARB);
                int target = cube ? Gl.GL_TEXTURE_CUBE_MAP : Gl.GL_TEXTURE_2D;
                Gl.glBindTexture(target, texture);
                if (cube)
                {
                    for (int face = 0; face < 6; face++)
                        Gl.glTexImage2D(Gl.GL_TEXTURE_CUBE_MAP_POSITIVE_X + face, 0, Gl.GL_RGBA32F_ARB, shadowMapSize, shadowMapSize, 0, Gl.GL_RGBA, Gl.GL_FLOAT, null);
                }
                else
                    Gl.glTexImage2D(Gl.GL_TEXTURE_2D, 0, Gl.GL_DEPTH_COMPONENT24, shadowMapSize, shadowMapSize, 0, Gl.GL_DEPTH_COMPONENT, Gl.GL_FLOAT, null);
                // Nearest filtering keeps the stored depths and distances unblended, since the
                // shader compares them directly against the fragment's own value.
                Gl.glTexParameteri(target, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_NEAREST);
                Gl.glTexParameteri(target, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_NEAREST);
                Gl.glTexParameteri(target, Gl.GL_TEXTURE_WRAP_S, Gl.GL_CLAMP_TO_EDGE);
                Gl.glTexParameteri(target, Gl.GL_TEXTURE_WRAP_T, Gl.GL_CLAMP_TO_EDGE);
                Gl.glTexParameteri(target, Gl.GL_TEXTURE_WRAP_R, Gl.GL_CLAMP_TO_EDGE);
                Gl.glBindTexture(target, 0);
                Gl.glActiveTextureARB(Gl.GL_TEXTURE0_ARB);
                shadowMaps[light] = texture;
            }

            // The depth function and both matrices are saved here, because DrawDepth loads over
            // the matrices and this method changes the depth test.
            int depthFunc;
            Gl.glGetIntegerv(Gl.GL_DEPTH_FUNC, out depthFunc);
            Gl.glMatrixMode(Gl.GL_PROJECTION);
            Gl.glPushMatrix();
            Gl.glMatrixMode(Gl.GL_MODELVIEW);
            Gl.glPushMatrix();
            Gl.glBindFramebufferEXT(Gl.GL_FRAMEBUFFER_EXT, shadowFramebuffer);
            Gl.glViewport(0, 0, shadowMapSize, shadowMapSize);
            // Blending is off so that values are stored as written rather than added. It is
            // switched back on below for the additive light passes.
            Gl.glDisable(Gl.GL_BLEND);
            Gl.glDepthMask(Gl.GL_TRUE);
            Gl.glDepthFunc(Gl.GL_LESS);

            bool complete = true;
            if (cube)
            {
                // reach is the farthest distance any point of the scene sphere can be from the
                // light. A light 5 units from the center with radius 2 gives zFar = 7 and a near
                // plane of 0.007.
                double reach = position.GetDistanceTo(center) + radius;
                zFar = (float)reach;
                shadowView = Matrix4.Translation(-position.x, -position.y, -position.z);
                // A 90° field of view with aspect 1 makes each of the six faces cover exactly one
                // side of the cube.
                shadowProjection = Matrix4.Perspective(Math.PI / 2, 1.0, reach / 1000.0, reach);
                int program = GetProgram(ref distanceProgram, distanceVertex, distanceFragment, ref distanceVertexShader, ref distanceFragmentShader);
                Gl.glUseProgram(program);
                SetUniform(program, "zFar", zFar);
                // The face order +X, −X, +Y, −Y, +Z, −Z matches GL_TEXTURE_CUBE_MAP_POSITIVE_X +
                // face. The up vectors follow the GL cube map face orientation, so a lookup with
                // sc.xyz reads the texel that was drawn in that direction.
                Vector3[] axes = { Vector3.unitX, Vector3.negativeUnitX, Vector3.unitY, Vector3.negativeUnitY, Vector3.unitZ, Vector3.negativeUnitZ };
                Vector3[] ups = { Vector3.negativeUnitY, Vector3.negativeUnitY, Vector3.unitZ, Vector3.negativeUnitZ, Vector3.negativeUnitY, Vector3.negativeUnitY };
                Gl.glFramebufferRenderbufferEXT(Gl.GL_FRAMEBUFFER_EXT, Gl.GL_DEPTH_ATTACHMENT_EXT, Gl.GL_RENDERBUFFER_EXT, shadowDepthBuffer);
                Gl.glDrawBuffer(Gl.GL_COLOR_ATTACHMENT0_EXT);
                Gl.glReadBuffer(Gl.GL_COLOR_ATTACHMENT0_EXT);
                // Clearing to 1 stores the maximum normalized distance wherever nothing is drawn,
                // so those directions stay lit.
                Gl.glClearColor(1f, 1f, 1f, 1f);
                // Stops at the first face whose frame buffer is incomplete; complete then stays
                // false and -1 is returned.
                for (int face = 0; face < 6 && complete; face++)
                {
                    Gl.glFramebufferTexture2DEXT(Gl.GL_FRAMEBUFFER_EXT, Gl.GL_COLOR_ATTACHMENT0_EXT, Gl.GL_TEXTURE_CUBE_MAP_POSITIVE_X + face, texture, 0);
                    complete = Gl.glCheckFramebufferStatusEXT(Gl.GL_FRAMEBUFFER_EXT) == Gl.GL_FRAMEBUFFER_COMPLETE_EXT;
                    if (complete)
                        DrawDepth(shadowProjection, shadowView * Matrix4.LookAt(new Vector3(), axes[face], ups[face]));
                }
                // The color attachment is removed, so the texture is not attached to a frame
                // buffer when the light pass samples it.
                Gl.glFramebufferTexture2DEXT(Gl.GL_FRAMEBUFFER_EXT, Gl.GL_COLOR_ATTACHMENT0_EXT, Gl.GL_TEXTURE_CUBE_MAP_POSITIVE_X, 0, 0);
            }
            else
            {
                if (position != null)
                {
                    // For a spot, the frustum is fitted to the sphere along the beam: near =
                    // max((reach+radius)/1000, reach−radius) and far = reach+radius. With reach 10
                    // and radius 2 this gives 8 to 12. A light inside the sphere, reach 1, gets a
                    // near plane of 0.003.
                    double reach = position.GetDistanceTo(center);
                    shadowView = Matrix4.LookAt(position, position + direction, up);
                    shadowProjection = Matrix4.Perspective(Math.Min(light.CutoffAngle, Math.PI * 0.95), 1.0,
                        Math.Max((reach + radius) / 1000.0, reach - radius), reach + radius);
                }
                else
                {
                    // A directional light's eye is placed 2·radius behind the center against the
                    // beam. The sphere then spans distances from radius to 3·radius, which are the
                    // depth limits passed to the orthographic box of width and height 2·radius.
                    shadowView = Matrix4.LookAt(center - direction * (2 * radius), center, up);
                    shadowProjection = Matrix4.Orthographic(2 * radius, 2 * radius, radius, 3 * radius);
                }
                // Depth-only drawing needs no shader and no color output.
                Gl.glUseProgram(0);
                // The shared renderbuffer is detached because the light's texture takes over as
                // the depth attachment.
                Gl.glFramebufferRenderbufferEXT(Gl.GL_FRAMEBUFFER_EXT, Gl.GL_DEPTH_ATTACHMENT_EXT, Gl.GL_RENDERBUFFER_EXT, 0);
                Gl.glFramebufferTexture2DEXT(Gl.GL_FRAMEBUFFER_EXT, Gl.GL_DEPTH_ATTACHMENT_EXT, Gl.GL_TEXTURE_2D, texture, 0);
                // Without a color attachment, the draw and read buffers must be NONE for the frame
                // buffer to count as complete.
                Gl.glDrawBuffer(Gl.GL_NONE);
                Gl.glReadBuffer(Gl.GL_NONE);
                complete = Gl.glCheckFramebufferStatusEXT(Gl.GL_FRAMEBUFFER_EXT) == Gl.GL_FRAMEBUFFER_COMPLETE_EXT;
                if (complete)
                {
                    Gl.glEnable(Gl.GL_POLYGON_OFFSET_FILL);
                    // The polygon offset pushes stored depths back, adding to the shader's 0.002
                    // bias, so lit surfaces do not shadow themselves.
                    Gl.glPolygonOffset(1.5f, 4f);
                    DrawDepth(shadowProjection, shadowView);
                    Gl.glDisable(Gl.GL_POLYGON_OFFSET_FILL);
                }
                Gl.glFramebufferTexture2DEXT(Gl.GL_FRAMEBUFFER_EXT, Gl.GL_DEPTH_ATTACHMENT_EXT, Gl.GL_TEXTURE_2D, 0, 0);
            }

            // Restores the frame's frame buffer, viewport, fixed function, blending on, depth
            // writes off and the saved depth function, which together are the state of an additive
            // light pass. RenderScene turns depth writes back on at the next frame.
            Gl.glBindFramebufferEXT(Gl.GL_FRAMEBUFFER_EXT, currentFramebuffer);
            Gl.glViewport(0, 0, Width, Height);
            Gl.glUseProgram(0);
            Gl.glEnable(Gl.GL_BLEND);
            Gl.glDepthMask(Gl.GL_FALSE);
            Gl.glDepthFunc(depthFunc);
            Gl.glMatrixMode(Gl.GL_PROJECTION);
            Gl.glPopMatrix();
            Gl.glMatrixMode(Gl.GL_MODELVIEW);
            Gl.glPopMatrix();

            if (!complete)
                Logging.Log(this, "RenderShadowMap", "The shadow map's frame buffer is not complete: no shadow.", LoggingType.Warning);
            // On failure the texture stays cached for the light, and -1 tells the caller to draw
            // without shadow.
            return complete ? texture : -1;
        }

        /// <summary>Draws the depth of every display list as seen through the given matrices.</summary>
        private void DrawDepth(Matrix4 projection, Matrix4 view)
        {
            // Color is cleared too, so every cube face starts from the clear value of 1 set by the
            // caller.
            Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);
            Gl.glMatrixMode(Gl.GL_PROJECTION);
            Gl.glLoadMatrixd(projection.AsArray);
            Gl.glMatrixMode(Gl.GL_MODELVIEW);
            Gl.glLoadMatrixd(view.AsArray);
            // Draws every recorded list in the order it was added, under its node's world matrix
            // and with smooth normals, since only depth or distance is written here.
            foreach (IDisplayList glist in sceneDisplayLists)
            {
                Gl.glPushMatrix();
                Gl.glMultMatrixd(glist.SceneNode.WorldTransform.Matrix.AsArray);
                DrawDisplayList(glist, false);
                Gl.glPopMatrix();
            }
        }
    }
}
