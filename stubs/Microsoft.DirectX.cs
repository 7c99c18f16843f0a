// Stand-in for Managed DirectX 9 (Microsoft.DirectX, .Direct3D, .DirectInput, .DirectSound, .AudioVideoPlayback):
// only what garrofen calls. It draws nothing, plays nothing and reads no art or sound file.
// The maths is real (Direct3D: left-handed, row vectors). The keyboard state is the keys held down on the game window.
// If MDX_FRAME names a file, Device.Present() writes over it what the frame drew, one line a call:
//   sprite <texture path> <x> <y> | text <x> <y> <text> | mesh <mesh path> <x> <y> <z> (world translation) <texture path>
// With MDX_FRAME set, a sound buffer's Play prints `sound <file>` on the console instead of playing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.DirectX
{
    public struct Vector3
    {
        public float X, Y, Z;
        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3 operator *(Vector3 a, float s) => new Vector3(a.X * s, a.Y * s, a.Z * s);
        internal static float Dot(Vector3 a, Vector3 b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        internal static Vector3 Norm(Vector3 a) => a * (float)(1 / Math.Sqrt(Dot(a, a)));

        // viewport point (pixels, MinZ..MaxZ) -> clip space -> inverse(world*view*proj), with the homogeneous divide
        public static Vector3 Unproject(Vector3 v, Direct3D.Viewport p, Matrix proj, Matrix view, Matrix world)
        {
            double[] m = Matrix.Invert((world * view * proj).A), i = { (v.X - p.X) * 2.0 / p.Width - 1, 1 - (v.Y - p.Y) * 2.0 / p.Height, (v.Z - p.MinZ) / (p.MaxZ - p.MinZ), 1 }, o = new double[4];
            for (int j = 0; j < 4; j++) for (int k = 0; k < 4; k++) o[j] += i[k] * m[k * 4 + j];
            return new Vector3((float)(o[0] / o[3]), (float)(o[1] / o[3]), (float)(o[2] / o[3]));
        }
    }

    public struct Matrix
    {
        public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;
        internal float[] A => new[] { M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44 };
        static Matrix F(params float[] a) => new Matrix { M11 = a[0], M12 = a[1], M13 = a[2], M14 = a[3], M21 = a[4], M22 = a[5], M23 = a[6], M24 = a[7], M31 = a[8], M32 = a[9], M33 = a[10], M34 = a[11], M41 = a[12], M42 = a[13], M43 = a[14], M44 = a[15] };
        public static Matrix Zero => new Matrix();
        public static Matrix Multiply(Matrix l, Matrix r)
        {
            float[] a = l.A, b = r.A, c = new float[16];
            for (int i = 0; i < 16; i++) for (int k = 0; k < 4; k++) c[i] += a[i / 4 * 4 + k] * b[k * 4 + i % 4];
            return F(c);
        }
        public static Matrix operator *(Matrix l, Matrix r) => Multiply(l, r);
        public static Matrix Translation(float x, float y, float z) => F(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, x, y, z, 1);
        public static Matrix Scaling(float x, float y, float z) => F(x, 0, 0, 0, 0, y, 0, 0, 0, 0, z, 0, 0, 0, 0, 1);
        public static Matrix RotationX(float a) { float c = (float)Math.Cos(a), s = (float)Math.Sin(a); return F(1, 0, 0, 0, 0, c, s, 0, 0, -s, c, 0, 0, 0, 0, 1); }
        public static Matrix RotationZ(float a) { float c = (float)Math.Cos(a), s = (float)Math.Sin(a); return F(c, s, 0, 0, -s, c, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1); }
        public static Matrix LookAtLH(Vector3 eye, Vector3 at, Vector3 up)
        {
            Vector3 z = Vector3.Norm(at - eye), x = Vector3.Norm(Vector3.Cross(up, z)), y = Vector3.Cross(z, x);
            return F(x.X, y.X, z.X, 0, x.Y, y.Y, z.Y, 0, x.Z, y.Z, z.Z, 0, -Vector3.Dot(x, eye), -Vector3.Dot(y, eye), -Vector3.Dot(z, eye), 1);
        }
        public static Matrix PerspectiveFovLH(float fovy, float aspect, float zn, float zf)
        {
            float h = (float)(1 / Math.Tan(fovy / 2)), q = zf / (zf - zn);
            return F(h / aspect, 0, 0, 0, 0, h, 0, 0, 0, 0, q, 1, 0, 0, -q * zn, 0);
        }
        // Gauss-Jordan with partial pivoting, row-major 4x4
        internal static double[] Invert(float[] a)
        {
            var t = new double[4, 8];
            for (int i = 0; i < 4; i++) { for (int j = 0; j < 4; j++) t[i, j] = a[i * 4 + j]; t[i, i + 4] = 1; }
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int r = c + 1; r < 4; r++) if (Math.Abs(t[r, c]) > Math.Abs(t[p, c])) p = r;
                for (int j = 0; j < 8; j++) { double s = t[c, j]; t[c, j] = t[p, j]; t[p, j] = s; }
                double d = t[c, c];
                for (int j = 0; j < 8; j++) t[c, j] /= d;
                for (int r = 0; r < 4; r++) if (r != c) { double f = t[r, c]; for (int j = 0; j < 8; j++) t[r, j] -= f * t[c, j]; }
            }
            var o = new double[16];
            for (int i = 0; i < 16; i++) o[i] = t[i / 4, i % 4 + 4];
            return o;
        }
    }

    public struct Plane
    {
        public float A, B, C, D;
        public static Plane FromPointNormal(Vector3 p, Vector3 n) => new Plane { A = n.X, B = n.Y, C = n.Z, D = -Vector3.Dot(p, n) };
        // point where the infinite line through a and b meets the plane
        public static Vector3 IntersectLine(Plane p, Vector3 a, Vector3 b)
        {
            Vector3 n = new Vector3(p.A, p.B, p.C), d = b - a;
            return a + d * (-(Vector3.Dot(n, a) + p.D) / Vector3.Dot(n, d));
        }
    }
}

namespace Microsoft.DirectX.Direct3D
{
    public enum DeviceType { Hardware }
    public enum CreateFlags { HardwareVertexProcessing }
    public enum SwapEffect { Discard }
    public enum DepthFormat { D16 }
    public enum PresentInterval { Immediate }
    public enum ClearFlags { Target = 1, ZBuffer = 2 }
    public enum Cull { None }
    public enum MeshFlags { SystemMemory, Managed }
    public enum SpriteFlags { AlphaBlend }

    public class PresentParameters
    {
        public bool Windowed, EnableAutoDepthStencil;
        public SwapEffect SwapEffect;
        public DepthFormat AutoDepthStencilFormat;
        public PresentInterval PresentationInterval;
    }

    public struct Viewport { public int X, Y, Width, Height; public float MinZ, MaxZ; }
    public struct Material { }
    public struct ExtendedMaterial { public Material Material3D; public string TextureFilename; }
    public class RenderStates { public Cull CullMode; public bool Lighting, ZBufferEnable; public Color Ambient; }
    public class Transforms { static readonly Matrix I = Matrix.Scaling(1, 1, 1); public Matrix World = I, View = I, Projection = I; }

    public class Device
    {
        static readonly string Out = Environment.GetEnvironmentVariable("MDX_FRAME");
        readonly List<string> frame = new List<string>();
        readonly Control win;
        public event EventHandler DeviceReset { add { } remove { } } // never reset
        public RenderStates RenderState = new RenderStates();
        public Transforms Transform = new Transforms();
        public Material Material;

        public Device(int adapter, DeviceType type, Control c, CreateFlags flags, params PresentParameters[] pp)
        {
            win = c;
            DirectInput.Device.Watch(c); // so that keys are known from the first press on
        }
        public Viewport Viewport => new Viewport { Width = win.ClientSize.Width, Height = win.ClientSize.Height, MaxZ = 1 };
        public void Clear(ClearFlags f, Color c, float z, int stencil) { }
        public void BeginScene() { }
        public void EndScene() { }
        internal Texture texture;
        /// <summary>
        /// The stage is ignored. Direct3D keeps one texture per stage, but this stub keeps a single
        /// texture, so a call for any stage changes the path that later mesh lines log.
        /// </summary>
        public void SetTexture(int stage, Texture t) { texture = t; }
        public void Dispose() { }
        public void Present()
        {
            if (Out != null)
            {
                File.WriteAllLines(Out + ".tmp", frame);
                if (File.Exists(Out)) File.Replace(Out + ".tmp", Out, null); else File.Move(Out + ".tmp", Out);
            }
            frame.Clear();
        }
        internal void Log(params object[] a) { if (Out != null) frame.Add(string.Join(" ", a.Select(o => Convert.ToString(o, CultureInfo.InvariantCulture)))); }
    }

    public class Texture { internal string Path; public void Dispose() { } }
    public static class TextureLoader { public static Texture FromFile(Device d, string file) => new Texture { Path = file }; }

    public class Mesh
    {
        Device dev;
        string path;
        public static Mesh FromFile(string file, MeshFlags f, Device d) => new Mesh { dev = d, path = file };
        // one material, whose texture is the mesh's file name with .png
        public static Mesh FromFile(string file, MeshFlags f, Device d, out ExtendedMaterial[] m)
        {
            m = new[] { new ExtendedMaterial { TextureFilename = System.IO.Path.ChangeExtension(file.Substring(file.LastIndexOfAny(new[] { '\\', '/' }) + 1), ".png") } };
            return FromFile(file, f, d);
        }
        /// <summary>
        /// The subset number is ignored. Direct3D draws only that subset's faces, but here each
        /// call logs the whole mesh, at the world matrix's translation, with the last texture set.
        /// </summary>
        public void DrawSubset(int subset) { Matrix w = dev.Transform.World; dev.Log("mesh", path, w.M41, w.M42, w.M43, dev.texture?.Path); }
        public void Dispose() { }
    }

    public class Sprite
    {
        readonly Device dev;
        public Sprite(Device d) { dev = d; }
        public void Begin(SpriteFlags f) { }
        /// <summary>
        /// Center and colour are ignored, and the logged point is pos itself. Direct3D instead
        /// places the texture's center point at pos and tints the texture with the colour.
        /// </summary>
        public void Draw(Texture t, Vector3 center, Vector3 pos, int color) => dev.Log("sprite", t?.Path, pos.X, pos.Y);
        /// <summary>
        /// The source rectangle and colour are ignored. Direct3D draws only that part of the
        /// texture, tinted, but here the whole texture's path is logged at pos.
        /// </summary>
        public void Draw(Texture t, Rectangle src, Vector3 center, Vector3 pos, Color c) => Draw(t, center, pos, 0);
        public void End() { }
        public void Dispose() { }
    }

    public class Font
    {
        readonly Device dev;
        public Font(Device d, System.Drawing.Font f) { dev = d; }
        public void DrawText(Sprite s, string text, int x, int y, Color c) => dev.Log("text", x, y, text.Replace("\r", "").Replace("\n", "\\n"));
    }
}

namespace Microsoft.DirectX.DirectInput
{
    public enum Key { A, C, D, I, K, O, P, S, W, X, Escape, PageUp, PageDown }
    public enum CooperativeLevelFlags { NonExclusive = 1, Background = 2 }
    public enum DeviceDataFormat { Keyboard, Mouse }
    public static class SystemGuid
    {
        public static readonly Guid Keyboard = new Guid("6f1d2b61-d5a0-11cf-bfc7-444553540000"), Mouse = new Guid("6f1d2b60-d5a0-11cf-bfc7-444553540000");
    }
    public struct MouseState { }

    // a snapshot of the keys held down, named as in Windows Forms (Key.PageUp <-> Keys.PageUp, ...)
    public class KeyboardState
    {
        readonly HashSet<Keys> down;
        internal KeyboardState(HashSet<Keys> d) { down = d; }
        public bool this[Key k] => down.Contains((Keys)Enum.Parse(typeof(Keys), k.ToString()));
    }

    public class Device
    {
        static readonly HashSet<Keys> held = new HashSet<Keys>();
        static Control win;

        // held keys are learnt from the key messages to the window (or its children) that pass Application.Run/DoEvents
        class Filter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                int t = m.Msg & ~4; // WM_SYSKEYDOWN/UP -> WM_KEYDOWN/UP
                if (t == 0x100 || t == 0x101)
                    for (Control c = Control.FromChildHandle(m.HWnd); c != null; c = c.Parent)
                        if (c == win) { Keys k = (Keys)(int)m.WParam & Keys.KeyCode; if (t == 0x100) held.Add(k); else held.Remove(k); break; }
                return false;
            }
        }
        internal static void Watch(Control c)
        {
            if (c == null || c == win) return;
            if (win == null) Application.AddMessageFilter(new Filter());
            win = c;
            held.Clear();
            if (c is Form f) f.Deactivate += (s, e) => held.Clear();
        }

        public Device(Guid g) { }
        /// <summary>
        /// The flags are ignored. DirectInput with Background reads the keyboard even when the
        /// window lacks focus. This stub sees keys only while the window gets key messages, and it
        /// forgets them all when the form is deactivated.
        /// </summary>
        public void SetCooperativeLevel(Control c, CooperativeLevelFlags f) => Watch(c);
        public void SetDataFormat(DeviceDataFormat f) { }
        public void Acquire() { }
        public KeyboardState GetCurrentKeyboardState() => new KeyboardState(new HashSet<Keys>(held));
        /// <summary>
        /// This is always an empty state, since this stub's MouseState has no axes or buttons.
        /// DirectInput's mouse state reports movement and button presses.
        /// </summary>
        public MouseState CurrentMouseState => new MouseState();
        public void Dispose() { }
    }
}

namespace Microsoft.DirectX.DirectSound
{
    public enum CooperativeLevel { Normal }
    public enum BufferPlayFlags { Default }
    public class Device { public void SetCooperativeLevel(Control c, CooperativeLevel l) { } }
    public class SecondaryBuffer
    {
        readonly string file;
        public SecondaryBuffer(string file, Device d) { this.file = file; }
        public void Play(int priority, BufferPlayFlags f) { if (Environment.GetEnvironmentVariable("MDX_FRAME") != null) Console.WriteLine("sound " + file); }
        public void Stop() { }
        public void Dispose() { }
    }
}

namespace Microsoft.DirectX.AudioVideoPlayback
{
    public class Audio { }
}
