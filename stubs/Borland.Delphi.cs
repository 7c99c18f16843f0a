// Stand-in for the Borland Delphi for .NET runtime (Borland.Delphi.*, Borland.Vcl.*): the attributes, class
// references (TClass/TObjectHelper), the System unit (random, maths, Text files), TThread, TList,
// SysUtils and Windows routines that src/ calls, done over the .NET framework; plus empty VCL types src names.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Borland.Delphi
{
    public sealed class TUnitNameAttribute : Attribute { public TUnitNameAttribute(string unitName) { } }
    public sealed class TMethodAttribute : Attribute { public TMethodAttribute(uint flags) { } }
    public sealed class TAliasTypeAttribute : Attribute { public TAliasTypeAttribute(Type type) { } }
    public sealed class TSetElementTypeAttribute : Attribute { public TSetElementTypeAttribute(Type type) { } }
    public sealed class TSubrangeAttribute : Attribute { }
    public sealed class TUInt32SubrangeAttribute : Attribute { public TUInt32SubrangeAttribute(uint min, uint max, Type type) { } }
    public sealed class TInt32SubrangeAttribute : Attribute { public TInt32SubrangeAttribute(int min, int max, Type type) { } }
    public sealed class TIdentifierAttribute : Attribute { public TIdentifierAttribute(string name) { } }
    public sealed class HWNDAttribute : Attribute { }

    // A Delphi class reference ("class of X"): stands for InstanceType. A metaclass nested in its class stands for that class.
    public class TClass
    {
        public readonly Type InstanceType;
        public TClass(Type type = null) { InstanceType = type ?? GetType().DeclaringType; }
    }

    public static class TObjectHelper
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.IgnoreCase;
        static readonly Dictionary<Type, TClass> refs = new Dictionary<Type, TClass>();

        static TClass Of(Type t)
        {
            if (t == null) return null;
            lock (refs)
            {
                if (refs.TryGetValue(t, out var c)) return c;
                var meta = t.GetNestedTypes(All).FirstOrDefault(n => n.IsSubclassOf(typeof(TClass)));
                return refs[t] = meta != null ? (TClass)Activator.CreateInstance(meta, true) : new TClass(t);
            }
        }

        public static void Free(object o) => (o as IDisposable)?.Dispose();
        public static TClass ClassType(object o) => Of(o.GetType());
        public static string ClassName(TClass c) => c.InstanceType.Name;
        public static bool ClassNameIs(TClass c, string name) => string.Equals(c.InstanceType.Name, name, StringComparison.OrdinalIgnoreCase);
        public static TClass ClassParent(TClass c) => Of(c.InstanceType.BaseType);
        public static Type ClassInfo(TClass c) => c.InstanceType;
        public static bool InheritsFrom(TClass c, TClass parent) => parent != null && parent.InstanceType.IsAssignableFrom(c.InstanceType);
        public static MemberInfo MethodAddress(TClass c, string name) => c.InstanceType.GetMember(name, MemberTypes.Method, All).FirstOrDefault();
        public static string MethodName(TClass c, MemberInfo code) => code != null && code.DeclaringType.IsAssignableFrom(c.InstanceType) ? code.Name : "";
        /// <summary>
        /// Returns the field's value, not a reference, unlike Delphi, which returns the field's
        /// address; writing to the result leaves the object unchanged.
        /// </summary>
        public static object FieldAddress(object o, string name) => o.GetType().GetField(name, All)?.GetValue(o);

        // No message-method table in this program: every message goes to DefaultHandler, if the class has one.
        public static void Dispatch(object o, ref object message)
        {
            var h = o.GetType().GetMethod("DefaultHandler", All, null, new[] { typeof(object).MakeByRefType() }, null);
            if (h == null) return;
            var args = new[] { message };
            h.Invoke(o, args);
            message = args[0];
        }
    }

    // A Delphi text file (TextFile); Units.System opens and closes it, src reads/writes through it.
    public class Text
    {
        internal string path;
        internal TextReader reader;
        internal TextWriter writer;

        // Reads up to (not including) the end of the current line.
        public string ReadWideString()
        {
            var sb = new StringBuilder();
            for (int c; (c = reader.Peek()) >= 0 && c != '\r' && c != '\n';) sb.Append((char)reader.Read());
            return sb.ToString();
        }

        public void ReadLn() { for (int c; (c = reader.Read()) >= 0 && c != '\n';) { } }
        public Text WriteWideString(string s, int width) { writer.Write((s ?? "").PadLeft(width)); return this; }
        public Text WriteInteger(int i, int width) => WriteWideString(i.ToString(CultureInfo.InvariantCulture), width);
        public Text WriteWideChar(char c, int width) => WriteWideString(c.ToString(), width);
        public void WriteLn() => writer.WriteLine();
    }

    public static class TextOutput
    {
        public static readonly Text Output = new Text { writer = Console.Out };
    }
}

namespace Borland.Delphi.Units
{
    public static class System
    {
        static global::System.Random random = new global::System.Random(0);
        [ThreadStatic] static Exception ioError;
        [ThreadStatic] public static Exception ExceptObject;

        public static void Randomize() => random = new global::System.Random();
        public static int Random(int range) => random.Next(range);
        public static double Sin(double x) => Math.Sin(x);
        public static double Cos(double x) => Math.Cos(x);
        public static double Sqrt(double x) => Math.Sqrt(x);
        public static long Round(double x) => (long)Math.Round(x);
        public static long Trunc(double x) => (long)x;
        public static string CharToStr(char c) => c.ToString();
        public static int CompareStr(string a, string b) => string.CompareOrdinal(a ?? "", b ?? "");

        // File routines record their I/O error; the check that follows each call raises it ({$I+}).
        static void Io(Action op) { try { op(); } catch (Exception e) { ioError = e; } }
        public static void AssignFile(ref Text f, string path) => f = new Text { path = path };
        public static void Reset(Text f) => Io(() => f.reader = new StreamReader(f.path, Encoding.Default, true));
        public static void Rewrite(Text f) => Io(() => f.writer = new StreamWriter(f.path, false, Encoding.Default));
        public static void CloseFile(Text f) => Io(() => { f.reader?.Dispose(); f.writer?.Dispose(); f.reader = null; f.writer = null; });

        public static void IOTest()
        {
            var e = ioError;
            ioError = null;
            if (e != null) throw e;
        }
    }
}

namespace Borland.Delphi.System { internal static class NamespaceAnchor { } }

namespace Borland.Vcl
{
    // Delphi's TThread: Execute runs on its own background thread unless created suspended. The start is posted to the
    // creating thread's synchronization context (its message loop, or the thread pool), so it comes after the constructors.
    public class TThread
    {
        readonly Thread thread;
        volatile bool terminated;

        public TThread(bool createSuspended)
        {
            thread = new Thread(Run) { IsBackground = true };
            if (!createSuspended) (SynchronizationContext.Current ?? new SynchronizationContext()).Post(_ => thread.Start(), null);
        }

        void Run()
        {
            if (terminated) return;
            // An exception from Execute is printed to the error stream and then dropped, unlike
            // Delphi, which keeps it in the thread's FatalException property.
            try { Execute(); } catch (Exception e) { Console.Error.WriteLine(e); }
        }

        public virtual void Execute() { }
        protected bool Terminated => terminated;
        public void Terminate() => terminated = true;

        public void Free()
        {
            Terminate();
            if (thread.IsAlive && thread != Thread.CurrentThread) thread.Join();
        }
    }

    public class TList : List<object>
    {
        public object get_Items(int index) => this[index];
    }

    /// <summary>
    /// These VCL types have no members here, unlike the VCL, where for example TStringList holds
    /// strings and TPoint has X and Y.
    /// </summary>
    public class TBasicAction { }
    public class TStream { }
    public class TFiler { }
    public class TDockZone { }
    public class TDragObject { }
    public class TStringList { }
    public class TMenuItem { }
    public interface IDesignerNotify { }
    public struct TMessage { }
    public struct TPoint { }
    public struct TRect { }
    public struct TCreateParams { }
    public struct tagMSG { }
    public struct TWMKey { }
    public enum TColor { }
    public enum TShortCut : ushort { }
    [Flags] public enum TShiftState : byte { }
    [Flags] public enum TOwnerDrawState : ushort { }
}

namespace Borland.Vcl.Units
{
    public static class SysUtils
    {
        public static string IntToStr(long i) => i.ToString(CultureInfo.InvariantCulture);
        public static int StrToInt(string s) => int.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture);

        // True/False (any case) or a number (non-zero is true); anything else gives the default.
        public static bool StrToBool(string s, bool def) =>
            bool.TryParse(s, out var b) ? b : double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d != 0 : def;

        public static string BoolToStr(bool b, bool useBoolStrs = false) => useBoolStrs ? (b ? "True" : "False") : (b ? "-1" : "0");
        public static bool FileExists(string fileName) => File.Exists(fileName);
        public static void Sleep(int milliseconds) => Thread.Sleep(milliseconds);
    }

    public static class Windows
    {
        static int cursorCount;

        public static int ShowCursor(bool show)
        {
            if (show) Cursor.Show(); else Cursor.Hide();
            return show ? ++cursorCount : --cursorCount;
        }

        // Toggle keys: low bit set when on; Shift/Ctrl/Alt: high bit set when down. Other keys read as up.
        public static short GetKeyState(int key)
        {
            var k = (Keys)key;
            // Unlike Win32, where GetKeyState reports any pressed key through the high bit and a
            // held toggle key sets it too, here only the toggle state of lock keys is read.
            if (k == Keys.CapsLock || k == Keys.NumLock || k == Keys.Scroll) return (short)(Control.IsKeyLocked(k) ? 1 : 0);
            var mod = k == Keys.ShiftKey ? Keys.Shift : k == Keys.ControlKey ? Keys.Control : k == Keys.Menu ? Keys.Alt : Keys.None;
            return (short)(mod != Keys.None && (Control.ModifierKeys & mod) != 0 ? -128 : 0);
        }

        // Runs the command line through the shell if its program file exists; 2 (file not found) otherwise, as Win32 does.
        public static uint WinExec(string cmdLine, uint cmdShow)
        {
            if (!File.Exists(cmdLine.Split(' ')[0])) return 2;
            bool win = Path.DirectorySeparatorChar == '\\';
            Process.Start(new ProcessStartInfo(win ? "cmd" : "/bin/sh", (win ? "/c " : "") + cmdLine) { UseShellExecute = false, CreateNoWindow = cmdShow == 0 });
            return 33;
        }

        public static uint GetCurrentTime() => (uint)Environment.TickCount;
    }
}

namespace Borland.Vcl.SysUtils { internal static class NamespaceAnchor { } }
namespace Borland.Vcl.Controls { internal static class NamespaceAnchor { } }
namespace Borland.Vcl.Dialogs { internal static class NamespaceAnchor { } }
namespace Borland.Vcl.StdCtrls { internal static class NamespaceAnchor { } }
namespace Borland.Vcl.Forms { internal static class NamespaceAnchor { } }
