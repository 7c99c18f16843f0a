using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as garrofen.RunGame does and reads what a frame drew (MDX_FRAME).
static class Game
{
    public static readonly string Frame = Path.Combine(Path.GetTempPath(), "garrofen-test-frame.txt");

    static Game()
    {
        Environment.SetEnvironmentVariable("MDX_FRAME", Frame);
    }

    public static u_engine.c_engine Start()
    {
        var engine = new u_engine.c_engine();
        u_engine.Units.u_engine.myform.Show();
        return engine;
    }

    public static string Render(u_engine.c_engine engine)
    {
        Application.DoEvents();
        engine.render();
        return File.ReadAllText(Frame);
    }
}
