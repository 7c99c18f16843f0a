using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as garrofen.RunGame does, drives its form as the mouse and keys would, and reads what a frame drew (MDX_FRAME).
static class Game
{
    /// <summary>
    /// The process id keeps runs in separate processes from writing the same frame file.
    /// </summary>
    public static readonly string Frame = Path.Combine(Path.GetTempPath(), "garrofen-test-frame-" + System.Diagnostics.Process.GetCurrentProcess().Id + ".txt");
    /// <summary>
    /// Four folders up from the build output, where donjon.map lies.
    /// </summary>
    public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
    static readonly string StartFolder = Directory.GetCurrentDirectory();

    /// <summary>
    /// A static constructor runs before any member of Game is used, so MDX_FRAME is set before the
    /// first engine exists.
    /// </summary>
    static Game()
    {
        Environment.SetEnvironmentVariable("MDX_FRAME", Frame);
    }

    public static u_form.c_form Form => u_engine.Units.u_engine.myform;

    public static u_engine.c_engine Start()
    {
        var folder = Path.Combine(Path.GetTempPath(), "garrofen-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        // Files are copied from the current folder before moving into the new one. The game is
        // then built there, so whatever it reads or writes by relative path stays in this folder.
        foreach (var file in Directory.GetFiles(Directory.GetCurrentDirectory(), "pipicaca.*"))
            File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
        File.Copy(Path.Combine(Root, "donjon.map"), Path.Combine(folder, "donjon.map"));
        Directory.SetCurrentDirectory(folder);
        var engine = new u_engine.c_engine();
        Form.Show();
        return engine;
    }

    // Renders frames as RunGame's loop does and returns what the last one drew.
    public static string Render(u_engine.c_engine engine, int frames = 1)
    {
        for (int i = 0; i < frames; i++)
        {
            Application.DoEvents();
            engine.render();
        }
        return File.ReadAllText(Frame);
    }

    static void Raise(string name, EventArgs e) =>
        typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, new object[] { e });

    public static void Move(int x, int y) => Raise("OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, x, y, 0));

    /// <summary>
    /// Moving first gives the form the hover it would have before a real press.
    /// </summary>
    public static void Click(int x, int y)
    {
        Move(x, y);
        Raise("OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        Raise("OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
    }

    /// <summary>
    /// Both internal types are looked up when the class initializes. If either is absent, GetMethod
    /// runs on null and every member of Game fails with a TypeInitializationException.
    /// </summary>
    static readonly Type XplatUI = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI"), Msg = typeof(Form).Assembly.GetType("System.Windows.Forms.Msg");
    static readonly MethodInfo Post = XplatUI.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), Msg, typeof(IntPtr), typeof(IntPtr) }, null);

    // Presses a key as Mono's X11 driver does: WM_KEYDOWN then WM_KEYUP through the message loop, where the keyboard stand-in sees it.
    public static void Press(Keys key)
    {
        foreach (int message in new[] { 0x100, 0x101 })
        {
            Post.Invoke(null, new object[] { Form.Handle, Enum.ToObject(Msg, message), (IntPtr)(int)key, IntPtr.Zero });
            // Pumping after each post lets the key-down be handled before the key-up is queued.
            Application.DoEvents();
        }
    }

    public static void Type(string text)
    {
        // Keys.A is 65 like 'A' and Keys.D0 is 48 like '0', so upper-cased letters and digits are
        // their own key codes. A lower-case code would be another key: 'a' is 97, which is
        // NumPad1.
        foreach (char c in text) Press(c == '.' ? Keys.OemPeriod : (Keys)char.ToUpper(c));
    }

    // Clicks a point of the menu's layout (the menu adds 10 to the mouse's coordinates) and waits for its buttons.
    public static string Choose(u_engine.c_engine engine, int x, int y) => ClickAndWait(engine, x - 10, y - 10);

    // Mode solo, the map's name, Choix joueur, the character (1 to 4, by the arrow), Jouer.
    public static u_engine.c_engine StartSolo(string map, int character = 1, bool saved = false)
    {
        var engine = Start();
        Settle(engine);
        int w = Form.Width, h = Form.Height;
        Choose(engine, w / 2, h / 5);
        // A saved game adds one screen and moves the map's bar from h / 4 to 2 * h / 4.
        if (saved) Choose(engine, w / 2 + 300, 2 * h / 4);
        Choose(engine, w / 2, (saved ? 2 * h / 4 : h / 4) + 15);
        Type(map);
        Choose(engine, w / 2, 3 * h / 4);
        // Each click on the arrow moves on one character, so character 3 takes two clicks.
        for (int i = 1; i < character; i++) Choose(engine, w / 2 + 122, 292);
        Choose(engine, w / 2, 435);
        Render(engine, 5);
        return engine;
    }

    // Finds the point of the window whose cell (the form's title, from the mouse picking) is (x, y), and clicks it.
    public static void ClickCell(u_engine.c_engine engine, int x, int y)
    {
        Render(engine);
        // The window is sampled from the bottom up, every 8 pixels across and 4 down, starting 3
        // pixels in. A cell narrower than that grid can be missed. The title reads, for example,
        // "3     1", with five spaces.
        for (int sy = Form.ClientSize.Height - 3; sy > 0; sy -= 4)
            for (int sx = 3; sx < Form.ClientSize.Width; sx += 8)
            {
                Move(sx, sy);
                if (Form.Text == x + "     " + y)
                {
                    Click(sx, sy);
                    return;
                }
            }
        throw new InvalidOperationException($"cell {x} {y} is not on the screen");
    }

    public static u_player.c_player Player => u_engine.Units.u_engine.myplayer;

    // Renders until the menu's buttons have stopped sliding (c_animsprite.is_moving) for a few frames.
    public static string Settle(u_engine.c_engine engine)
    {
        const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        var moving = typeof(u_animsprite.c_animsprite).GetField("is_moving", all);
        var buttons = System.Linq.Enumerable.Where(typeof(u_menu.c_menu).GetFields(all), f => f.FieldType == typeof(u_animsprite.c_animsprite));
        string frame = null;
        // Ends after three still frames in a row or after 20000 frames. One moving button resets
        // the count.
        for (int still = 0, i = 0; still < 3 && i < 20000; i++)
        {
            frame = Render(engine);
            still = System.Linq.Enumerable.Any(buttons, f => (bool)moving.GetValue(f.GetValue(u_engine.Units.u_engine.mymenu))) ? 0 : still + 1;
        }
        return frame;
    }

    public static string ClickAndWait(u_engine.c_engine engine, int x, int y)
    {
        Click(x, y);
        return Settle(engine);
    }

    // What the game printed (the sound stand-in prints each sound it would play) while the action ran.
    public static string Console(Action action)
    {
        var saved = System.Console.Out;
        var output = new StringWriter();
        System.Console.SetOut(output);
        try { action(); }
        finally { System.Console.SetOut(saved); }
        return output.ToString();
    }

    public static void Stop(u_engine.c_engine engine)
    {
        // Quitter may have closed the form already.
        if (Form.Created) Form.Close();
        engine.dispose();
        // The next Start copies pipicaca.* from this folder.
        Directory.SetCurrentDirectory(StartFolder);
    }
}
