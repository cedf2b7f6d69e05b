/*
 * Draws the scene for this renderer, plus two debug overlays: vertex and face normals, and
 * snap-point markers. Draw first renders opaque display lists with ambient and emissive color. It
 * then loops over each enabled light that has a position or direction and adds that light's share
 * with additive blending, optionally with a shadow map and a normal map. DrawNormals and
 * DrawSnapPoints share one fixed-color shader program through a ready flag passed by reference, so
 * a caller running both binds it once. Shader handles filled lazily by GetProgram, the texture
 * cache, clipSnapPoints and hilitedSnapPointIndex persist between calls. Draw keeps the current
 * material, texture, program, culling and depth test in locals so that unchanged GL state is not
 * sent again.
 */
using System;

using Tao.OpenGl;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Color4 = Brivelin.CyVisu.Color4;

namespace OpenGlRendering
{
    internal partial class OpenGlSceneRenderer : SceneRendererBase
    {
        /// <summary>
        /// Draws vertex normals as green line segments and face normals as red ones for every
        /// display list, all in world space. Each segment's length is one sixtieth of its node's
        /// world bounding-box diagonal. For example, a box from (0,0,0) to (60,0,80) has a diagonal
        /// of 100, so every segment is about 1.67 long.
        /// </summary>
        private void DrawNormals(Boolean vertexNormals, Boolean faceNormals, ref bool rReady)
        {
            // The current program in fixedColorProgram is reused when rReady is already true, so callers sharing
            // rReady bind the fixed-color program only once per frame.
            int prog = fixedColorProgram;

            if (!rReady)
            {
                // GetProgram receives the program and shader handles by ref, so the objects it
                // creates can stay in those fields and be reused by later calls.
                prog = GetProgram(ref fixedColorProgram, fixedColorVertex, fixedColorFragment, ref fixedColorVertexShader, ref fixedColorFragmentShader);
                Gl.glUseProgram(prog);
                rReady = true;
            }

            foreach (IDisplayList glist in sceneDisplayLists)
            {
                IBounds bounds = glist.SceneNode.WorldBounds;
                // The length scales with the object, so the segments stay visible relative to the
                // model whatever its size.
                double length = bounds.BoxMax.GetDistanceTo(bounds.BoxMin) / 60.0;
                Matrix4 world = glist.SceneNode.WorldTransform.Matrix;
                // The normal matrix starts as a copy of the world matrix with its translation
                // entries cleared, because normals are directions and must not be shifted.
                Matrix4 normal_matrix = new Matrix4(world);
                normal_matrix[3, 0] = normal_matrix[3, 1] = normal_matrix[3, 2] = 0;
                // The inverse transpose keeps normals perpendicular under non-uniform scaling. For
                // example, a world matrix that doubles x makes this matrix halve the x part of a
                // normal, so a normal on a slanted face tilts the correct way.
                normal_matrix = normal_matrix.Inverse().Transposed();

                // These three vectors are passed to GetVertex, GetNormal and GetFaceNormal and
                // read back afterwards, so one set serves every vertex and face of the list.
                Vector3 point = new Vector3();
                Vector3 normal = new Vector3();
                Vector3 corner = new Vector3();

                // Both overlays can be drawn in the same call; each flag only adds its own line
                // batch.
                if (vertexNormals)
                {
                    // Vertex normals get their green color before the batch starts; face normals
                    // below switch the same uniform to red.
                    PassVertexNormals(prog);
                    Gl.glBegin(Gl.GL_LINES);
                    // Each pass adds two vertices, the point and the tip of its normal, and
                    // GL_LINES joins each consecutive pair into one segment.
                    for (int i = 0; i < glist.VertexCount; i++)
                    {
                        glist.GetVertex(i, point);
                        glist.GetNormal(i, normal);
                        point.Transform(world);
                        // Points use the world matrix while normals use the normal matrix.
                        // Normalizing afterwards is needed because the inverse transpose changes a
                        // normal's length, and only the length value should set the segment size.
                        normal.Transform(normal_matrix);
                        normal.Normalize();
                        Gl.glVertex3d(point.x, point.y, point.z);
                        Gl.glVertex3d(point.x + normal.x * length,
                                      point.y + normal.y * length,
                                      point.z + normal.z * length);
                    }
                    Gl.glEnd();
                }

                if (faceNormals)
                {
                    SetUniform(prog, "fixedColor", new Color4(1.0, 0.0, 0.0));
                    Gl.glBegin(Gl.GL_LINES);
                    for (int f = 0; f < glist.FaceCount; f++)
                    {
                        // GetFace writes the three corner indices of face f through the ref
                        // arguments, so the zero start values are overwritten.
                        int i0 = 0;
                        int i1 = 0;
                        int i2 = 0;
                        glist.GetFace(f, ref i0, ref i1, ref i2);

                        // Face center
                        glist.GetVertex(i0, point);
                        // The center is the sum of the three corners divided by three. For
                        // example, corners (0,0,0), (3,0,0) and (0,3,0) give (1,1,0).
                        glist.GetVertex(i1, corner);
                        point.Translate(corner);
                        glist.GetVertex(i2, corner);
                        point.Translate(corner);
                        point.x /= 3.0;
                        point.y /= 3.0;
                        point.z /= 3.0;
                        // The center is averaged in local coordinates and only then moved to world
                        // space. This gives the same point as averaging transformed corners,
                        // because the world transform is affine.
                        point.Transform(world);

                        // The face normal comes from the display list instead of a cross product
                        // of the corners, and it passes through the same normal matrix and
                        // normalization as the vertex normals.
                        glist.GetFaceNormal(f, normal);
                        normal.Transform(normal_matrix);
                        normal.Normalize();
                        Gl.glVertex3d(point.x, point.y, point.z);
                        Gl.glVertex3d(point.x + normal.x * length,
                                      point.y + normal.y * length,
                                      point.z + normal.z * length);
                    }
                    Gl.glEnd();
                }
            }
        }

        private void PassVertexNormals(int prog)
        {
            SetUniform(prog, "fixedColor", new Color4(0.0, 1.0, 0.0));
        }

        /// <summary>
        /// Projects every snap point of the nodes listed in rSceneGraph.ObjectsWithSnapPoints into
        /// clip coordinates and stores them in clipSnapPoints. It then draws each one as a filled
        /// disc SnapPointRadius pixels wide. One highlighted point, if it matches HilitedSnapPoint,
        /// gets SnapPointHiliteColor.
        /// </summary>
        private void DrawSnapPoints(ISceneGraph rSceneGraph, ref bool rReady)
        {
            // NB: Defer any drawing until we actually have some snap points to
            //     render, instead of wasting the performance with all the
            //     adjustments even if there ends up being nothing to actually
            //     draw...

            Matrix4 world_to_npc =
                GetVrc2Npc();

            // The list and the highlight index are rebuilt from scratch on each call, so points
            // and highlights from an earlier frame never linger. id counts points across all nodes
            // in visiting order.
            clipSnapPoints.Clear();
            hilitedSnapPointIndex = -1;
            int id = 0;

            // The matrix from GetVrc2Npc is computed once before these loops and applied to points
            // already moved into view coordinates.
            foreach (ISceneNode node in rSceneGraph.ObjectsWithSnapPoints)
            {
                foreach (Vector3 v in node.SnapPoints)
                {
                    // hilitedSnapPointIndex stores the running index of the highlighted point across all nodes,
                    // matching the order in which points are later drawn from clipSnapPoints; it stays -1 when
                    // none matches.
                    if (v == HilitedSnapPoint)
                        hilitedSnapPointIndex = id;
                    ++id;
                    // The point is copied before transforming so the node's own snap point is left
                    // as it was. It then moves from local to world space through the node's world
                    // matrix, and from world to view space through GetWc2Vrc.
                    Vector3 transformed_point =
                         new Vector3(v);
                    transformed_point.Transform(node.WorldTransform.Matrix);
                    transformed_point.Transform(GetWc2Vrc());
                    // The fourth component carries the value from ProjectToClip as w, and each disc is drawn
                    // with glVertex4d, so the radius offsets scaled by w survive the perspective
                    // divide with constant size in normalized coordinates.
                    double depth = ProjectToClip(transformed_point, world_to_npc);
                    // x, y and z come from transformed_point after ProjectToClip, and w is the
                    // value it returned.
                    Vector4 v4 =
                        new Vector4(transformed_point.x, transformed_point.y,
                                    transformed_point.z, depth);
                    clipSnapPoints.Add(v4);
                }
            }

            if (clipSnapPoints.Count == 0)
                return;

            // The fixed-color program is bound the same way as in DrawNormals, and only once
            // points exist to draw.
            int prog = fixedColorProgram;

            if (!rReady)
            {
                prog = GetProgram(ref fixedColorProgram, fixedColorVertex, fixedColorFragment, ref fixedColorVertexShader, ref fixedColorFragmentShader);
                Gl.glUseProgram(prog);
                rReady = true;
            }

            // The starting color is the highlight color only when the first point is highlighted;
            // otherwise the normal color is used and the loop below switches colors as needed.
            if (hilitedSnapPointIndex == 0)
            {
                Brivelin.CyVisu.Color4 c =
                    new Brivelin.CyVisu.Color4(SnapPointHiliteColor);
                // NB: We flip the color of the snap points since we are
                //     blending them with the drawing in progress!
                c.a = 1 - c.a;
                // For example, a color with alpha 0.2 is sent with alpha 0.8.
                SetUniform(prog, "fixedColor", c);
            }
            else
            {
                Brivelin.CyVisu.Color4 c =
                    new Brivelin.CyVisu.Color4(SnapPointColor);
                // NB: We flip the color of the snap points since we are
                //     blending them with the drawing in progress!
                c.a = 1 - c.a;
                SetUniform(prog, "fixedColor", c);
            }

            // Both matrices are set to identity because the stored points are already projected.
            // Each is pushed first so the caller's matrices come back at the end.
            Gl.glMatrixMode(Gl.GL_MODELVIEW);
            Gl.glPushMatrix();
            Gl.glLoadIdentity();

            Gl.glMatrixMode(Gl.GL_PROJECTION);
            Gl.glPushMatrix();
            Gl.glLoadIdentity();

            // Blending is turned on only when SnapPointTransparency exceeds 0.05, and the same
            // test at the end turns it off again.
            if (SnapPointTransparency > 0.05)
            {
                Gl.glEnable(Gl.GL_BLEND); // Turn Blending On
                Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
            }

            // yratio works out to SnapPointRadius divided by Height, and xratio to SnapPointRadius
            // divided by Width, so the disc is round in pixels even in a non-square view. For
            // example, radius 6 at 800x600 gives yratio 0.01 and xratio 0.0075.
            double yratio = 1.0 / Height * SnapPointRadius; // NB: In NPC
            double xratio = yratio * ((double)Height / (double)Width); // NB: In NPC
            // id2 counts points in the same order id did, so it meets hilitedSnapPointIndex at the
            // highlighted point. inverted records that the highlight color was sent.
            int id2 = 0;
            Boolean inverted = false;
            foreach (Vector4 v in clipSnapPoints)
            {
                // Once inverted is set it stays true, so each point after the highlighted one
                // sends the normal color again.
                if (id2 == hilitedSnapPointIndex)
                {
                    Brivelin.CyVisu.Color4 c =
                        new Brivelin.CyVisu.Color4(SnapPointHiliteColor);
                    // NB: We flip the color of the snap points since we are
                    //     blending them with the drawing in progress!
                    c.a = 1 - c.a;
                    SetUniform(prog, "fixedColor", c);
                    inverted = true;
                }
                else if (inverted)
                {
                    Brivelin.CyVisu.Color4 c =
                        new Brivelin.CyVisu.Color4(SnapPointColor);
                    // NB: We flip the color of the snap points since we are
                    //     blending them with the drawing in progress!
                    c.a = 1 - c.a;
                    SetUniform(prog, "fixedColor", c);
                }
                ++id2;

                // Multiplying by w cancels the perspective divide. For example, w 4 and xratio
                // 0.0075 give rx 0.03, which becomes 0.0075 again after the divide.
                double rx = v.w * xratio;
                double ry = v.w * yratio;

                // The fan's first vertex is the disc center. The loop then adds slices + 1 rim
                // vertices.
                Gl.glBegin(Gl.GL_TRIANGLE_FAN);
                Gl.glVertex4d(v.x, v.y, v.z, v.w);
                // Slice count is half the pixel radius, at least 3, e.g. radius 12 gives 6 slices
                // and a radius below 6 gives 3, so the angle never divides by zero.
                int slices = Math.Max(3, SnapPointRadius / 2);

                // The bound is inclusive so the last rim vertex, at an angle of 2π, lands on the
                // first and closes the fan.
                for (int i = 0; i <= slices; i++)
                {
                    double rad = i * 2.0 * Math.PI / slices;
                    double cos = Math.Cos(rad);
                    double sin = Math.Sin(rad);
                    Gl.glVertex4d(v.x + rx * cos,
                                  v.y + ry * sin,
                                  v.z, v.w);
                }
                Gl.glEnd();
            }

            if (SnapPointTransparency > 0.05)
            {
                Gl.glDisable(Gl.GL_BLEND); // Turn Blending Off
            }

            // The matrices are popped in the reverse order of their pushes, which leaves MODELVIEW
            // as the current matrix mode.
            Gl.glMatrixMode(Gl.GL_PROJECTION);
            Gl.glPopMatrix();
            Gl.glMatrixMode(Gl.GL_MODELVIEW);
            Gl.glPopMatrix();
        }

        /// <summary>
        /// Renders the scene in two phases. An ambient and emissive pass covers opaque display
        /// lists. An additive pass per light then covers every display list. flat selects flat
        /// shading and flat normals, tex enables material textures (white otherwise), normals
        /// enables normal maps, and shadows enables shadow maps where the light and the
        /// capabilities allow.
        /// </summary>
        private void Draw(ISceneGraph rSceneGraph, ICameraNode rCamera, Boolean flat, Boolean tex, Boolean normals, Boolean shadows)
        {
            // The frame starts with back faces culled and blending off. The ONE, ONE blend
            // function set here takes effect only once the light pass enables blending.
            Gl.glEnable(Gl.GL_CULL_FACE);
            Gl.glCullFace(Gl.GL_BACK);

            bool current_2_sided = false;
            Gl.glDisable(Gl.GL_BLEND);
            Gl.glBlendFunc(Gl.GL_ONE, Gl.GL_ONE);

            // Configure fixed-state properties
            if (flat)
                Gl.glShadeModel(Gl.GL_FLAT);
            else
                Gl.glShadeModel(Gl.GL_SMOOTH);


            ITexture current_color_texture = null;

            // Ambient light is the sum of color times AmbientIntensity over enabled, visible
            // lights that have ambient. For example, two white lights at 0.3 and 0.5 give 0.8 per
            // channel before Normalize is applied.
            Color4 l_ambient = new Color4(0.0, 0.0, 0.0, 0.0);
            foreach (ISceneNode n in rSceneGraph.Lights)
            {
                // The direct cast throws for a node that is not an ILightNode, so the null test
                // only skips null entries.
                ILightNode ln = (ILightNode)n;
                if (ln == null) continue;
                if (!ln.Enabled || !ln.Visible) continue;
                if (!ln.HasAmbient) continue;

                l_ambient.r += ln.LightColor.r * ln.AmbientIntensity;
                l_ambient.g += ln.LightColor.g * ln.AmbientIntensity;
                l_ambient.b += ln.LightColor.b * ln.AmbientIntensity;
            }
            l_ambient.Normalize();

            // These trackers start empty (-1 meaning no program), so the first display list sets
            // every piece of state.
            IMaterial current_material = null;
            int current_shader_prog = -1;

            Color4 diffuse_color = null;

            // Ambient and emissive pass for the opaque objects
            foreach (IDisplayList glist in sceneDisplayLists)
            {
                // The material is chosen in priority order: selection material (only in Material
                // selection mode), transparent, highlighted, customized, and otherwise the list's
                // own material or the default. The selection material is shared, so its TwoSided
                // is overwritten with the underlying material's value before each use.
                IMaterial mat = glist.Material;
                if (mat == null)
                    mat = SceneManager.DefaultMaterial;

                if (SelectionMethod == SelectionMode.Material &&
                    glist.SceneNode.IsSelected)
                {
                    SceneManager.SelectionMaterial.TwoSided = mat.TwoSided;
                    mat = SceneManager.SelectionMaterial;
                }
                else if (glist.SceneNode.IsTransparent)
                {
                    mat = SceneManager.TransparentMaterial;
                }
                else if (glist.SceneNode.IsHighlighted)
                {
                    mat = SceneManager.HighlightMaterial;
                }
                else if (glist.SceneNode.IsCustomized)
                {
                    mat = SceneManager.CustomMaterial;
                }

                // Only materials with Transparency at most 0.02 are drawn in this pass. More
                // transparent ones get no ambient contribution and appear only through the light
                // pass.
                if (!(mat.Transparency > 0.02))
                {
                    // State is sent only when the material instance changes, so consecutive lists
                    // sharing a material reuse the culling, texture, program and color uniforms
                    // already set.
                    if (!ReferenceEquals(current_material, mat))
                    {
                        Color4 c = mat.BaseColor;
                        // A textured material without modulation uses unmodulatedBaseColor as its base color instead
                        // of its own.
                        if (mat.HasTexture && !mat.TextureModulation)
                            c = unmodulatedBaseColor;

                        diffuse_color = c * mat.DiffuseIntensity;


                        // Two-sided materials turn culling off. current_2_sided mirrors the GL
                        // state so the switch happens only when the value changes.
                        if (mat.TwoSided != current_2_sided)
                        {
                            if (mat.TwoSided)
                            {
                                Gl.glDisable(Gl.GL_CULL_FACE);
                            }
                            else
                            {
                                Gl.glEnable(Gl.GL_CULL_FACE);
                            }
                            current_2_sided = mat.TwoSided;
                        }

                        // Handle texture, defaulting to debug texture as necessary
                        ITexture tex_to_use = mat.BaseTexture;
                        // When texturing is off or the material has no texture, whiteTexture is bound so
                        // the shader always has a texture to sample.
                        if (!tex || tex_to_use == null)
                            tex_to_use = whiteTexture;

                        // When TextureToGL returns a negative id, nothing is bound and the tracker
                        // keeps its old value, so a later material tries the same texture again.
                        if (!ReferenceEquals(tex_to_use,
                                             current_color_texture))
                        {
                            int texID = textureCache.TextureToGL(tex_to_use);
                            if (texID >= 0)
                            {
                                Gl.glActiveTextureARB(Gl.GL_TEXTURE0_ARB);
                                Gl.glBindTexture(Gl.GL_TEXTURE_2D, texID);
                                current_color_texture = tex_to_use;
                            }
                        }

                        int shader_prog = -1;

                        // Textures with an alpha channel use a separate shader program; the
                        // program is created or fetched lazily by GetProgram.
                        if (tex_to_use.AlphaChannel)
                            shader_prog = GetProgram(ref ambientAlphaProgram, ambientVertex, ambientAlphaFragment, ref ambientVertexShader, ref ambientAlphaFragmentShader);
                        else
                            shader_prog = GetProgram(ref ambientProgram, ambientVertex, ambientFragment, ref ambientVertexShader, ref ambientFragmentShader);

                        // tex (unit 0) and lt_color do not change within this pass, so they are
                        // sent only when a different program becomes active.
                        if (shader_prog != current_shader_prog)
                        {
                            Gl.glUseProgram(shader_prog);
                            SetUniform(shader_prog, "tex", 0);
                            SetUniform(shader_prog, "lt_color", l_ambient);
                            current_shader_prog = shader_prog;
                        }

                        // Both colors depend on the material and are sent for every material
                        // change. The diffuse color serves as the ambient_color uniform.
                        SetUniform(shader_prog, "ambient_color", diffuse_color);
                        SetUniform(shader_prog, "emissive_color", mat.EmissiveColor * mat.EmissiveIntensity);

                        current_material = mat;
                    }

                    // The node's texture transform is loaded into the texture matrix for each
                    // list, since it differs per node even when the material is shared.
                    Gl.glMatrixMode(Gl.GL_TEXTURE);
                    Gl.glLoadIdentity();
                    matrixValues = glist.SceneNode.TextureTransform.Matrix.AsArray;
                    Gl.glLoadMatrixd(matrixValues);

                    // The world matrix is multiplied onto the current modelview inside a push and
                    // pop, so each list starts from the same matrix.
                    Gl.glMatrixMode(Gl.GL_MODELVIEW);
                    Gl.glPushMatrix();
                    matrixValues = glist.SceneNode.WorldTransform.Matrix.AsArray;
                    Gl.glMultMatrixd(matrixValues);

                    DrawDisplayList(glist, flat);

                    Gl.glPopMatrix();
                }
            }

            // Additive pass for each positional or directional light
            Gl.glEnable(Gl.GL_BLEND);
            // Each light's result is added on top of the image. With depth writes off and an EQUAL
            // depth test, only the surfaces that won the depth test in the ambient pass are lit,
            // once per light.
            Gl.glBlendFunc(Gl.GL_ONE, Gl.GL_ONE);
            Gl.glDepthMask(Gl.GL_FALSE);
            Gl.glDepthFunc(Gl.GL_EQUAL);

            bool current_transparent = false;
            current_color_texture = null;
            ITexture current_normal_map = null;
            // The trackers are reset because light-pass programs and bindings differ from the
            // ambient pass. vrc_to_wc is needed only to build the shadow texture matrix.
            Matrix4 vrc_to_wc = null;

            if (shadows)
                vrc_to_wc = GetWc2Vrc().Inverse();

            // Every light gets a full pass over all display lists, so the cost grows with lights
            // times lists.
            foreach (ISceneNode n in rSceneGraph.Lights)
            {
                ILightNode light = (ILightNode)n;
                // Lights with neither a position nor a direction add nothing here; their ambient
                // share was already counted.
                if (light == null) continue;
                if (!light.Enabled || !light.Visible) continue;
                if (!light.HasPosition && !light.HasDirection) continue;

                // Per-light state is reset so the first list under each light chooses its program
                // and uploads every uniform.
                int loc_diffuse = -1;
                int loc_color_texture = -1;
                int loc_specular = -1;
                int loc_shininess = -1;
                int loc_transparency = -1;
                int loc_normal_texture = -1;
                int loc_tangent = -1;
                int loc_normal_gain = -1;
                bool shadowed = false;
                int shadow_map = -1;
                current_material = null;
                Color4 diffuse = null;
                Color4 specular = null;
                double shininess = 0;
                ITexture color_texture = null;
                ITexture normal_map = null;
                double opacity = 1;
                double normal_gain = 1;
                bool dirty = false;
                float z_far = -1f;
                current_shader_prog = -1;

                // A shadow map is rendered only when shadows are requested, the hardware supports
                // shadow mapping, and the light casts shadows.
                if (shadows && capabilities.CanDoShadowMapping && light.CastsShadows)
                {
                    Matrix4 shadow_projection = null;
                    Matrix4 shadow_view = null;
                    // RenderShadowMap returns a texture id, or a negative value when no map is
                    // produced, and fills the light's projection, view and far distance through
                    // the ref arguments.
                    shadow_map = RenderShadowMap(light, rSceneGraph, ref shadow_projection, ref shadow_view, ref z_far);
                    if (shadow_map >= 0)
                    {
                        // The texture matrix of unit 2 maps view coordinates back to world through
                        // vrc_to_wc and then into the light's view. Lights with a direction also
                        // get projection, scale and bias, so clip-space -1..1 maps to 0..1 texture
                        // space: -1 becomes 0 and 1 becomes 1.
                        Gl.glActiveTextureARB(Gl.GL_TEXTURE2_ARB);
                        Gl.glMatrixMode(Gl.GL_TEXTURE);
                        Gl.glLoadIdentity();
                        // Because lights without position or direction were skipped, this test is
                        // true exactly for lights with a direction. A position-only light keeps
                        // just the view part, for a cube-map lookup scaled by zFar.
                        if (!light.HasPosition || light.HasDirection)
                        {
                            Gl.glTranslated(0.5, 0.5, 0.5);
                            Gl.glScaled(0.5, 0.5, 0.5);
                            matrixValues = shadow_projection.AsArray;
                            Gl.glMultMatrixd(matrixValues);
                        }
                        matrixValues = shadow_view.AsArray;
                        Gl.glMultMatrixd(matrixValues);
                        matrixValues = vrc_to_wc.AsArray;
                        Gl.glMultMatrixd(matrixValues);
                        Gl.glActiveTextureARB(Gl.GL_TEXTURE0_ARB);
                        Gl.glMatrixMode(Gl.GL_MODELVIEW);
                        shadowed = true;
                        // After the shadow map render, the culling tracker is reset to false, so
                        // the next two-sided material sends the culling change again.
                        current_2_sided = false;
                    }
                }

                Vector3 light_dir = null;
                Vector3 light_pos = null;
                Color4 light_color = null;
                double a_min = 0;
                double a_max = 1;

                // A light with both position and direction is a spot light. Its direction is moved
                // into view space, normalized and inverted to point toward the light.
                if (light.HasPosition && light.HasDirection)
                {
                    light_dir = new Vector3(light.Direction);
                    light_dir.TransformDirection(light.WorldTransform.Matrix);
                    light_dir.TransformDirection(GetWc2Vrc());
                    light_dir.Normalize();
                    light_dir.Invert();
                    light_pos = light.Position.Transformed(light.WorldTransform.Matrix);
                    light_pos.Transform(GetWc2Vrc());
                    // The cone limits are cosines of half-angles. For example, CutoffAngle π/2 and
                    // CutoffExponent 0.5 give a_max = cos(π/4) ≈ 0.707 and a_min = cos(π/8) ≈
                    // 0.924.
                    a_min = System.Math.Cos(light.CutoffAngle * (1 - light.CutoffExponent) / 2);
                    a_max = System.Math.Cos(light.CutoffAngle / 2);
                }
                else if (light.HasDirection)
                {
                    // A direction-only light is directional: only its inverted view-space
                    // direction is used, with no position or attenuation.
                    light_dir = new Vector3(light.Direction);
                    light_dir.TransformDirection(light.WorldTransform.Matrix);
                    light_dir.TransformDirection(GetWc2Vrc());
                    light_dir.Normalize();
                    light_dir.Invert();
                }
                else
                {
                    // A position-only light is a point light: its position is copied, then moved
                    // through world and view space.
                    light_pos = new Vector3(light.Position);
                    light_pos.Transform(light.WorldTransform.Matrix);
                    light_pos.Transform(GetWc2Vrc());
                }

                // Color is scaled by Intensity. For example, (1, 0.5, 0) at intensity 2 becomes
                // (2, 1, 0).
                light_color = new Color4(light.LightColor.r * light.Intensity,
                                         light.LightColor.g * light.Intensity,
                                         light.LightColor.b * light.Intensity);

                // Transparent lists are drawn here as well; they are separated from opaque ones
                // only by the depth test chosen below.
                foreach (IDisplayList glist in sceneDisplayLists)
                {
                    IMaterial mat = glist.Material;
                    if (mat == null)
                        mat = SceneManager.DefaultMaterial;

                    if (SelectionMethod == SelectionMode.Material &&
                        glist.SceneNode.IsSelected)
                    {
                        SceneManager.SelectionMaterial.TwoSided = mat.TwoSided;
                        mat = SceneManager.SelectionMaterial;
                    }
                    else if (glist.SceneNode.IsTransparent)
                    {
                        mat = SceneManager.TransparentMaterial;
                    }
                    else if (glist.SceneNode.IsHighlighted)
                    {
                        mat = SceneManager.HighlightMaterial;
                    }
                    else if (glist.SceneNode.IsCustomized)
                    {
                        mat = SceneManager.CustomMaterial;
                    }

                    // On a material change every material value is recomputed, and dirty forces
                    // the uniforms to be uploaded below.
                    if (!ReferenceEquals(current_material, mat))
                    {
                        Color4 c = mat.BaseColor;
                        if (mat.HasTexture && !mat.TextureModulation)
                            c = unmodulatedBaseColor;

                        diffuse = c * mat.DiffuseIntensity;
                        // Shininess is stored as a fraction and scaled to an exponent, so 0.25
                        // becomes 32.
                        shininess = mat.Shininess * 128.0;
                        // Specular intensity is capped at 1, so 1.5 acts as 1.
                        specular = mat.SpecularColor * System.Math.Min(1.0, mat.SpecularIntensity);

                        // Handle texture, defaulting to debug texture as necessary
                        color_texture = mat.BaseTexture;
                        if (!tex || color_texture == null)
                            color_texture = whiteTexture;

                        if (!ReferenceEquals(color_texture,
                                             current_color_texture))
                        {
                            int texID = textureCache.TextureToGL(color_texture);
                            if (texID >= 0)
                            {
                                Gl.glActiveTextureARB(Gl.GL_TEXTURE0_ARB);
                                Gl.glBindTexture(Gl.GL_TEXTURE_2D, texID);
                                current_color_texture = color_texture;
                            }
                        }

                        // Normal maps go to texture unit 1 and are bound only when they differ
                        // from the current one. With normals off, normal_map stays null for the
                        // whole light, which selects the non-normal-mapped programs.
                        if (normals)
                        {
                            normal_map = mat.NormalMap;
                            if (normal_map != null &&
                                !ReferenceEquals(normal_map, current_normal_map))
                            {
                                Gl.glActiveTextureARB(Gl.GL_TEXTURE1_ARB);
                                int normalID = textureCache.NormalMapToGL(normal_map);
                                if (normalID >= 0)
                                {
                                    Gl.glActiveTextureARB(Gl.GL_TEXTURE1_ARB);
                                    Gl.glBindTexture(Gl.GL_TEXTURE_2D, normalID);
                                }
                                Gl.glActiveTextureARB(Gl.GL_TEXTURE0_ARB);
                            }
                            normal_gain = mat.NormalMapGain;
                            current_normal_map = normal_map;
                        }
                        else
                        {
                            current_normal_map = null;
                        }

                        // Transparent materials switch to LEQUAL because the ambient pass left no
                        // depth for them to equal. Opacity is 1 minus Transparency, so 0.3 gives
                        // 0.7.
                        bool transparent = mat.HasTransparency;
                        opacity = 1;
                        if (transparent)
                            opacity = 1 - mat.Transparency;

                        if (transparent != current_transparent)
                        {
                            if (transparent)
                                Gl.glDepthFunc(Gl.GL_LEQUAL);
                            else
                                Gl.glDepthFunc(Gl.GL_EQUAL);
                            current_transparent = transparent;
                        }

                        if (mat.TwoSided != current_2_sided)
                        {
                            if (mat.TwoSided)
                            {
                                Gl.glDisable(Gl.GL_CULL_FACE);
                            }
                            else
                            {
                                Gl.glEnable(Gl.GL_CULL_FACE);
                            }
                            current_2_sided = mat.TwoSided;
                        }

                        current_material = mat;
                        dirty = true;
                    }

                    // The program depends on light kind (spot, directional, point), on whether a
                    // shadow map exists, and on whether a normal map is in use.
                    int shader_prog = -1;

                    if (light_dir != null && light_pos != null)
                    {
                        if (shadowed)
                        {
                            if (normal_map != null)
                                shader_prog = GetProgram(ref spotShadowNormalMapProgram, spotShadowNormalMapVertex, spotShadowNormalMapFragment, ref spotShadowNormalMapVertexShader, ref spotShadowNormalMapFragmentShader);
                            else
                                shader_prog = GetProgram(ref spotShadowProgram, spotShadowVertex, spotShadowFragment, ref spotShadowVertexShader, ref spotShadowFragmentShader);
                        }
                        else if (normal_map != null)
                            shader_prog = GetProgram(ref spotNormalMapProgram, spotNormalMapVertex, spotNormalMapFragment, ref spotNormalMapVertexShader, ref spotNormalMapFragmentShader);
                        else
                            shader_prog = GetProgram(ref spotProgram, spotVertex, spotFragment, ref spotVertexShader, ref spotFragmentShader);
                    }
                    else if (light_dir != null)
                    {
                        if (shadowed)
                        {
                            if (normal_map != null)
                                shader_prog = GetProgram(ref directionalShadowNormalMapProgram, directionalShadowNormalMapVertex, directionalShadowNormalMapFragment, ref directionalShadowNormalMapVertexShader, ref directionalShadowNormalMapFragmentShader);
                            else
                                shader_prog = GetProgram(ref directionalShadowProgram, directionalShadowVertex, directionalShadowFragment, ref directionalShadowVertexShader, ref directionalShadowFragmentShader);
                        }
                        else if (normal_map != null)
                            shader_prog = GetProgram(ref directionalNormalMapProgram, directionalNormalMapVertex, directionalNormalMapFragment, ref directionalNormalMapVertexShader, ref directionalNormalMapFragmentShader);
                        else
                            shader_prog = GetProgram(ref directionalProgram, directionalVertex, directionalFragment, ref directionalVertexShader, ref directionalFragmentShader);
                    }
                    else if (shadowed)
                    {
                        if (normal_map != null)
                            shader_prog = GetProgram(ref pointShadowNormalMapProgram, pointShadowNormalMapVertex, pointShadowNormalMapFragment, ref pointShadowNormalMapVertexShader, ref pointShadowNormalMapFragmentShader);
                        else
                            shader_prog = GetProgram(ref pointShadowProgram, pointShadowVertex, pointShadowFragment, ref pointShadowVertexShader, ref pointShadowFragmentShader);
                    }
                    else if (normal_map != null)
                        shader_prog = GetProgram(ref pointNormalMapProgram, pointNormalMapVertex, pointNormalMapFragment, ref pointNormalMapVertexShader, ref pointNormalMapFragmentShader);
                    else
                        shader_prog = GetProgram(ref pointProgram, pointVertex, pointFragment, ref pointVertexShader, ref pointFragmentShader);

                    // Light uniforms are sent only when the program changes. Because
                    // current_shader_prog is reset per light, the first list of each light always
                    // sends them.
                    if (current_shader_prog != shader_prog)
                    {
                        Gl.glUseProgram(shader_prog);

                        if (light_dir != null && light_pos != null)
                        {
                            SetUniform(shader_prog, "beam_dir", light_dir);
                            SetUniform(shader_prog, "lt_pos", light_pos);
                            SetUniform(shader_prog, "c_att", light.ConstantAttenuation);
                            SetUniform(shader_prog, "l_att", light.LinearAttenuation);
                            SetUniform(shader_prog, "q_att", light.QuadraticAttenuation);
                            SetUniform(shader_prog, "a_min", a_min);
                            SetUniform(shader_prog, "a_max", a_max);
                            // The shadow map uses unit 2 when a normal map occupies unit 1, and
                            // unit 1 otherwise. Unit 0 is made active again afterwards for the
                            // color texture.
                            if (shadowed)
                            {
                                if (normal_map != null)
                                {
                                    Gl.glActiveTextureARB(Gl.GL_TEXTURE2_ARB);
                                    Gl.glBindTexture(Gl.GL_TEXTURE_2D, shadow_map);
                                    SetUniform(shader_prog, "shadowMap", 2);
                                }
                                else
                                {
                                    Gl.glActiveTextureARB(Gl.GL_TEXTURE1_ARB);
                                    Gl.glBindTexture(Gl.GL_TEXTURE_2D, shadow_map);
                                    SetUniform(shader_prog, "shadowMap", 1);
                                }
                                Gl.glActiveTextureARB(Gl.GL_TEXTURE0_ARB);
                                // PCF bias is half a texel of the shadow map, e.g. 0.5/1024 when
                                // shadowMapSize is 1024.
                                SetUniform(shader_prog, "pcfBias", 0.5 / shadowMapSize);
                            }
                        }
                        else if (light_dir != null)
                        {
                            SetUniform(shader_prog, "lt_dir", light_dir);
                            if (shadowed)
                            {
                                if (normal_map != null)
                                {
                                    Gl.glActiveTextureARB(Gl.GL_TEXTURE2_ARB);
                                    Gl.glBindTexture(Gl.GL_TEXTURE_2D, shadow_map);
                                    SetUniform(shader_prog, "shadowMap", 2);
                                }
                                else
                                {
                                    Gl.glActiveTextureARB(Gl.GL_TEXTURE1_ARB);
                                    Gl.glBindTexture(Gl.GL_TEXTURE_2D, shadow_map);
                                    SetUniform(shader_prog, "shadowMap", 1);
                                }
                                Gl.glActiveTextureARB(Gl.GL_TEXTURE0_ARB);
                                SetUniform(shader_prog, "pcfBias", 0.5 / shadowMapSize);
                            }
                        }
                        else
                        {
                            SetUniform(shader_prog, "lt_pos", light_pos);
                            SetUniform(shader_prog, "c_att", light.ConstantAttenuation);
                            SetUniform(shader_prog, "l_att", light.LinearAttenuation);
                            SetUniform(shader_prog, "q_att", light.QuadraticAttenuation);
                            if (shadowed)
                            {
                                // Point-light shadows are read from a cube map, and zFar carries
                                // the far distance used when that map was rendered.
                                Gl.glEnable(Gl.GL_TEXTURE_CUBE_MAP);
                                if (normal_map != null)
                                {
                                    Gl.glActiveTextureARB(Gl.GL_TEXTURE2_ARB);
                                    Gl.glBindTexture(Gl.GL_TEXTURE_CUBE_MAP, shadow_map);
                                    SetUniform(shader_prog, "shadowMap", 2);
                                }
                                else
                                {
                                    Gl.glActiveTextureARB(Gl.GL_TEXTURE1_ARB);
                                    Gl.glBindTexture(Gl.GL_TEXTURE_CUBE_MAP, shadow_map);
                                    SetUniform(shader_prog, "shadowMap", 1);
                                }
                                Gl.glActiveTextureARB(Gl.GL_TEXTURE0_ARB);
                                SetUniform(shader_prog, "zFar", z_far);
                            }
                        }

                        SetUniform(shader_prog, "lt_color", light_color);

                        // Uniform locations are looked up once per program switch. Names a program
                        // does not declare yield -1, which GL ignores in glUniform calls.
                        loc_diffuse = Gl.glGetUniformLocation(shader_prog, "diffuse_color");
                        loc_color_texture = Gl.glGetUniformLocation(shader_prog, "colorTexture");
                        loc_specular = Gl.glGetUniformLocation(shader_prog, "specular_color");
                        loc_shininess = Gl.glGetUniformLocation(shader_prog, "shininess");
                        loc_transparency = Gl.glGetUniformLocation(shader_prog, "transparency");
                        if (normal_map != null)
                        {
                            loc_normal_texture = Gl.glGetUniformLocation(shader_prog, "normalTexture");
                            loc_tangent = Gl.glGetAttribLocation(shader_prog, "tangent");
                            loc_normal_gain = Gl.glGetUniformLocation(shader_prog, "normalGain");
                        }

                        current_shader_prog = shader_prog;
                        dirty = true;
                    }

                    // Material uniforms are uploaded after a material or program change, or after
                    // a ghost draw; other lists reuse the values already set.
                    if (dirty)
                    {
                        Gl.glUniform3f(loc_diffuse, (float)diffuse.r, (float)diffuse.g, (float)diffuse.b);
                        Gl.glUniform1i(loc_color_texture, 0);
                        Gl.glUniform3f(loc_specular, (float)specular.r, (float)specular.g, (float)specular.b);
                        Gl.glUniform1f(loc_shininess, (float)shininess);
                        Gl.glUniform1f(loc_transparency, (float)opacity);
                        if (normal_map != null)
                        {
                            Gl.glUniform1i(loc_normal_texture, 1);
                            Gl.glUniform1f(loc_normal_gain, (float)normal_gain);
                        }
                        dirty = false;
                    }

                    Gl.glMatrixMode(Gl.GL_TEXTURE);
                    matrixValues = glist.SceneNode.TextureTransform.Matrix.AsArray;
                    Gl.glLoadMatrixd(matrixValues);

                    Gl.glMatrixMode(Gl.GL_MODELVIEW);
                    Gl.glPushMatrix();
                    matrixValues = glist.SceneNode.WorldTransform.Matrix.AsArray;
                    Gl.glMultMatrixd(matrixValues);

                    // Normal-mapped lists are drawn from vertex buffers instead of the
                    // display-list path, because they need a per-vertex tangent attribute.
                    if (normals && normal_map != null)
                    {
                        int vertex_buffer, normal_buffer, texcoord_buffer, flat_normal_buffer;
                        // The normal-mapped path draws from the buffers returned by GetBuffers plus
                        // tangents from ComputeTangents, and it draws nothing when GetBuffers fails.
                        if (GetBuffers(glist, out vertex_buffer, out normal_buffer, out texcoord_buffer, out flat_normal_buffer))
                        {
                            Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, vertex_buffer);
                            Gl.glVertexPointer(3, Gl.GL_FLOAT, 0, IntPtr.Zero);
                            Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, texcoord_buffer);
                            Gl.glTexCoordPointer(2, Gl.GL_FLOAT, 0, IntPtr.Zero);
                            // Flat shading uses the buffer of per-face normals; smooth shading
                            // uses per-vertex normals.
                            Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, flat ? flat_normal_buffer : normal_buffer);
                            Gl.glNormalPointer(Gl.GL_FLOAT, 0, IntPtr.Zero);

                            float[] tangents = ComputeTangents(glist);
                            if (tangents != null)
                            {
                                Gl.glEnableVertexAttribArray(loc_tangent);
                                // Unbinding the array buffer makes the tangent pointer refer to
                                // the client-side array from ComputeTangents instead of an offset
                                // into a buffer.
                                Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, 0);
                                Gl.glVertexAttribPointer(loc_tangent, 3, Gl.GL_FLOAT, Gl.GL_FALSE, 0, tangents);
                            }

                            // Vertices are not indexed: each face takes three consecutive
                            // vertices, so FaceCount * 3 are drawn.
                            Gl.glDrawArrays(Gl.GL_TRIANGLES, 0, glist.FaceCount * 3);

                            if (tangents != null)
                                Gl.glDisableVertexAttribArray(loc_tangent);
                        }
                    }
                    else
                    {
                        DrawDisplayList(glist, flat);
                    }

                    // A ghost is the same geometry drawn again, shifted by GhostOffset, at half
                    // opacity. For example, opacity 0.8 gives 0.4.
                    if (glist.SceneNode.HasGhost)
                    {
                        // The inverse world matrix with translation cleared turns the world-space
                        // offset into a local direction, so the translation applies inside the
                        // node's transform. The ghost is drawn from the arrays currently bound.
                        Matrix4 im = new Matrix4(glist.SceneNode.WorldTransform.InverseMatrix);
                        im[3, 1] = im[3, 2] = im[3, 0] = 0;
                        Vector3 off =
                            glist.SceneNode.GhostOffset.Transformed(im);

                        Gl.glTranslated(-off.x, -off.y, -off.z);
                        SetUniform(shader_prog, "transparency", opacity * 0.5);

                        Gl.glDrawArrays(Gl.GL_TRIANGLES, 0, glist.FaceCount * 3);
                        // Setting dirty makes the next list upload its own transparency again,
                        // replacing the halved value.
                        dirty = true;
                    }

                    Gl.glPopMatrix();
                }

                // Shadow bindings are undone after each light so the next light starts without a
                // cube map enabled or a map on unit 2.
                if (shadowed)
                {
                    Gl.glDisable(Gl.GL_TEXTURE_CUBE_MAP);
                    Gl.glActiveTextureARB(Gl.GL_TEXTURE2_ARB);
                    Gl.glBindTexture(Gl.GL_TEXTURE_2D, 0);
                    Gl.glActiveTextureARB(Gl.GL_TEXTURE0_ARB);
                }
            }

            // Restore normal OGL-switches to their typical values
            Gl.glDepthFunc(Gl.GL_LEQUAL);
            // Depth writes, culling, blending and the program are returned to their usual defaults
            // for whatever is drawn after the scene.
            Gl.glDepthMask(Gl.GL_TRUE);
            Gl.glEnable(Gl.GL_CULL_FACE);
            Gl.glCullFace(Gl.GL_BACK);
            Gl.glDisable(Gl.GL_BLEND);
            // Smooth shading is restored only when this call set flat shading.
            Gl.glUseProgram(0);

            if (flat)
                Gl.glShadeModel(Gl.GL_SMOOTH);
        }
    }
}
