// Stand-in for the Tao.OpenGl binding: the OpenGL functions and constants that the scene renderer
// calls, bound to the machine's libGL (Mesa under Xvfb).
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Tao.OpenGl
{
    public static class Gl
    {
        private const string Lib = "libGL.so.1";

        public const int GL_FALSE = 0;
        public const int GL_TRUE = 1;
        public const int GL_NONE = 0;
        public const int GL_ONE = 1;
        public const int GL_LINES = 0x0001;
        public const int GL_TRIANGLES = 0x0004;
        public const int GL_TRIANGLE_FAN = 0x0006;
        public const int GL_LESS = 0x0201;
        public const int GL_EQUAL = 0x0202;
        public const int GL_LEQUAL = 0x0203;
        public const int GL_SRC_ALPHA = 0x0302;
        public const int GL_ONE_MINUS_SRC_ALPHA = 0x0303;
        public const int GL_BACK = 0x0405;
        public const int GL_CULL_FACE = 0x0B44;
        public const int GL_DEPTH_TEST = 0x0B71;
        public const int GL_DEPTH_FUNC = 0x0B74;
        public const int GL_BLEND = 0x0BE2;
        public const int GL_TEXTURE_2D = 0x0DE1;
        public const int GL_UNSIGNED_BYTE = 0x1401;
        public const int GL_FLOAT = 0x1406;
        public const int GL_MODELVIEW = 0x1700;
        public const int GL_PROJECTION = 0x1701;
        public const int GL_TEXTURE = 0x1702;
        public const int GL_DEPTH_COMPONENT = 0x1902;
        public const int GL_RGBA = 0x1908;
        public const int GL_RGBA8 = 0x8058;
        public const int GL_FLAT = 0x1D00;
        public const int GL_SMOOTH = 0x1D01;
        public const int GL_VERSION = 0x1F02;
        public const int GL_NEAREST = 0x2600;
        public const int GL_LINEAR = 0x2601;
        public const int GL_TEXTURE_MAG_FILTER = 0x2800;
        public const int GL_TEXTURE_MIN_FILTER = 0x2801;
        public const int GL_TEXTURE_WRAP_S = 0x2802;
        public const int GL_TEXTURE_WRAP_T = 0x2803;
        public const int GL_REPEAT = 0x2901;
        public const int GL_POLYGON_OFFSET_FILL = 0x8037;
        public const int GL_TEXTURE_WRAP_R = 0x8072;
        public const int GL_VERTEX_ARRAY = 0x8074;
        public const int GL_NORMAL_ARRAY = 0x8075;
        public const int GL_TEXTURE_COORD_ARRAY = 0x8078;
        public const int GL_BGRA = 0x80E1;
        public const int GL_CLAMP_TO_EDGE = 0x812F;
        public const int GL_DEPTH_COMPONENT24 = 0x81A6;
        public const int GL_TEXTURE0_ARB = 0x84C0;
        public const int GL_TEXTURE1_ARB = 0x84C1;
        public const int GL_TEXTURE2_ARB = 0x84C2;
        public const int GL_TEXTURE3_ARB = 0x84C3;
        public const int GL_TEXTURE_CUBE_MAP = 0x8513;
        public const int GL_TEXTURE_CUBE_MAP_POSITIVE_X = 0x8515;
        public const int GL_RGBA32F_ARB = 0x8814;
        public const int GL_ARRAY_BUFFER_ARB = 0x8892;
        public const int GL_STATIC_DRAW_ARB = 0x88E4;
        public const int GL_FRAGMENT_SHADER = 0x8B30;
        public const int GL_VERTEX_SHADER = 0x8B31;
        public const int GL_COMPILE_STATUS = 0x8B81;
        public const int GL_LINK_STATUS = 0x8B82;
        public const int GL_FRAMEBUFFER_COMPLETE_EXT = 0x8CD5;
        public const int GL_COLOR_ATTACHMENT0_EXT = 0x8CE0;
        public const int GL_DEPTH_ATTACHMENT_EXT = 0x8D00;
        public const int GL_FRAMEBUFFER_EXT = 0x8D40;
        public const int GL_RENDERBUFFER_EXT = 0x8D41;
        public const int GL_COLOR_BUFFER_BIT = 0x4000;
        public const int GL_DEPTH_BUFFER_BIT = 0x0100;

        [DllImport(Lib)] public static extern void glActiveTextureARB(int texture);
        [DllImport(Lib)] public static extern void glAttachShader(int program, int shader);
        [DllImport(Lib)] public static extern void glBegin(int mode);
        [DllImport(Lib)] public static extern void glBindBufferARB(int target, int buffer);
        [DllImport(Lib)] public static extern void glBindFramebufferEXT(int target, int framebuffer);
        [DllImport(Lib)] public static extern void glBindRenderbufferEXT(int target, int renderbuffer);
        [DllImport(Lib)] public static extern void glBindTexture(int target, int texture);
        [DllImport(Lib)] public static extern void glBlendFunc(int sfactor, int dfactor);
        [DllImport(Lib)] public static extern void glBufferDataARB(int target, IntPtr size, float[] data, int usage);
        [DllImport(Lib)] public static extern int glCheckFramebufferStatusEXT(int target);
        [DllImport(Lib)] public static extern void glClear(int mask);
        [DllImport(Lib)] public static extern void glClearColor(float red, float green, float blue, float alpha);
        [DllImport(Lib)] public static extern void glCompileShader(int shader);
        [DllImport(Lib)] public static extern int glCreateProgram();
        [DllImport(Lib)] public static extern int glCreateShader(int type);
        [DllImport(Lib)] public static extern void glCullFace(int mode);
        [DllImport(Lib)] public static extern void glDeleteBuffersARB(int n, int[] buffers);
        [DllImport(Lib)] public static extern void glDeleteFramebuffersEXT(int n, int[] framebuffers);
        [DllImport(Lib)] public static extern void glDeleteRenderbuffersEXT(int n, int[] renderbuffers);
        [DllImport(Lib)] public static extern void glDepthFunc(int func);
        [DllImport(Lib)] public static extern void glDepthMask(int flag);
        [DllImport(Lib)] public static extern void glDisable(int cap);
        [DllImport(Lib)] public static extern void glDisableClientState(int array);
        [DllImport(Lib)] public static extern void glDisableVertexAttribArray(int index);
        [DllImport(Lib)] public static extern void glDrawArrays(int mode, int first, int count);
        [DllImport(Lib)] public static extern void glDrawBuffer(int mode);
        [DllImport(Lib)] public static extern void glEnable(int cap);
        [DllImport(Lib)] public static extern void glEnableClientState(int array);
        [DllImport(Lib)] public static extern void glEnableVertexAttribArray(int index);
        [DllImport(Lib)] public static extern void glEnd();
        [DllImport(Lib)] public static extern void glFinish();
        [DllImport(Lib)] public static extern void glFramebufferRenderbufferEXT(int target, int attachment, int renderbuffertarget, int renderbuffer);
        [DllImport(Lib)] public static extern void glFramebufferTexture2DEXT(int target, int attachment, int textarget, int texture, int level);
        [DllImport(Lib)] public static extern void glGenBuffersARB(int n, int[] buffers);
        [DllImport(Lib)] public static extern void glGenFramebuffersEXT(int n, int[] framebuffers);
        [DllImport(Lib)] public static extern void glGenRenderbuffersEXT(int n, int[] renderbuffers);
        [DllImport(Lib)] public static extern void glGenTextures(int n, int[] textures);
        [DllImport(Lib)] public static extern int glGetAttribLocation(int program, string name);
        [DllImport(Lib)] public static extern void glGetIntegerv(int pname, out int param);
        [DllImport(Lib)] public static extern void glGetProgramInfoLog(int program, int bufSize, out int length, StringBuilder infoLog);
        [DllImport(Lib)] public static extern void glGetProgramiv(int program, int pname, out int param);
        [DllImport(Lib)] public static extern void glGetShaderInfoLog(int shader, int bufSize, out int length, StringBuilder infoLog);
        [DllImport(Lib)] public static extern void glGetShaderiv(int shader, int pname, out int param);
        [DllImport(Lib, EntryPoint = "glGetString")] private static extern IntPtr glGetStringPtr(int name);
        [DllImport(Lib)] public static extern int glGetUniformLocation(int program, string name);
        [DllImport(Lib)] public static extern void glLinkProgram(int program);
        [DllImport(Lib)] public static extern void glLoadIdentity();
        [DllImport(Lib)] public static extern void glLoadMatrixd(double[] m);
        [DllImport(Lib)] public static extern void glMatrixMode(int mode);
        [DllImport(Lib)] public static extern void glMultMatrixd(double[] m);
        [DllImport(Lib)] public static extern void glNormalPointer(int type, int stride, IntPtr pointer);
        [DllImport(Lib)] public static extern void glPolygonOffset(float factor, float units);
        [DllImport(Lib)] public static extern void glPopMatrix();
        [DllImport(Lib)] public static extern void glPushMatrix();
        [DllImport(Lib)] public static extern void glReadBuffer(int mode);
        [DllImport(Lib)] public static extern void glReadPixels(int x, int y, int width, int height, int format, int type, byte[] pixels);
        [DllImport(Lib)] public static extern void glRenderbufferStorageEXT(int target, int internalformat, int width, int height);
        [DllImport(Lib)] public static extern void glScaled(double x, double y, double z);
        [DllImport(Lib)] public static extern void glShadeModel(int mode);
        [DllImport(Lib)] public static extern void glShaderSource(int shader, int count, string[] source, int[] length);
        [DllImport(Lib)] public static extern void glTexCoordPointer(int size, int type, int stride, IntPtr pointer);
        [DllImport(Lib)] public static extern void glTexImage2D(int target, int level, int internalformat, int width, int height, int border, int format, int type, byte[] pixels);
        [DllImport(Lib)] public static extern void glTexParameteri(int target, int pname, int param);
        [DllImport(Lib)] public static extern void glTranslated(double x, double y, double z);
        [DllImport(Lib)] public static extern void glUniform1f(int location, float v0);
        [DllImport(Lib)] public static extern void glUniform1i(int location, int v0);
        [DllImport(Lib)] public static extern void glUniform3f(int location, float v0, float v1, float v2);
        [DllImport(Lib)] public static extern void glUniform4f(int location, float v0, float v1, float v2, float v3);
        [DllImport(Lib)] public static extern void glUseProgram(int program);
        [DllImport(Lib)] public static extern void glVertex3d(double x, double y, double z);
        [DllImport(Lib)] public static extern void glVertex4d(double x, double y, double z, double w);
        [DllImport(Lib, EntryPoint = "glVertexAttribPointer")] private static extern void glVertexAttribPointerPtr(int index, int size, int type, int normalized, int stride, IntPtr pointer);
        [DllImport(Lib)] public static extern void glVertexPointer(int size, int type, int stride, IntPtr pointer);
        [DllImport(Lib)] public static extern void glViewport(int x, int y, int width, int height);

        /// <summary>The array is read when drawing, so it stays pinned until the next call.</summary>
        private static GCHandle attribPin;

        /// <summary>
        /// One static handle serves every attribute index: each call frees the pin taken by the
        /// call before it, whatever that call's index was, then pins the new array and hands its
        /// address to OpenGL for later drawing.
        /// </summary>
        public static void glVertexAttribPointer(int index, int size, int type, int normalized, int stride, float[] pointer)
        {
            if (attribPin.IsAllocated)
                attribPin.Free();
            attribPin = GCHandle.Alloc(pointer, GCHandleType.Pinned);
            glVertexAttribPointerPtr(index, size, type, normalized, stride, attribPin.AddrOfPinnedObject());
        }

        public static string glGetString(int name)
        {
            return Marshal.PtrToStringAnsi(glGetStringPtr(name));
        }
    }
}
