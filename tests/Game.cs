using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as garrofen.RunGame does, drives its form as the mouse and keys would, and reads what a frame drew (MDX_FRAME).
static class Game
{
    public static readonly string Frame = Path.Combine(Path.GetTempPath(), "garrofen-test-frame.txt");

    static Game()
    {
        Environment.SetEnvironmentVariable("MDX_FRAME", Frame);
    }

    public static u_form.c_form Form => u_engine.Units.u_engine.myform;

    public static u_engine.c_engine Start()
    {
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

    public static void Click(int x, int y)
    {
        Move(x, y);
        Raise("OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        Raise("OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
    }

    public static void Key(Keys key) => Raise("OnKeyDown", new KeyEventArgs(key));

    // Renders until the menu's buttons have stopped sliding (c_animsprite.is_moving) for a few frames.
    public static string Settle(u_engine.c_engine engine)
    {
        const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        var moving = typeof(u_animsprite.c_animsprite).GetField("is_moving", all);
        var buttons = System.Linq.Enumerable.Where(typeof(u_menu.c_menu).GetFields(all), f => f.FieldType == typeof(u_animsprite.c_animsprite));
        string frame = null;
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
        if (Form.Created) Form.Close();
        engine.dispose();
    }
}
