/*
 * Drives the main menu through mouse and key events and checks the frames it draws. Game.Render
 * returns lines such as a texture path followed by x and y, or text x y string, and Game.Console
 * captures printed sound lines. Layout points are written from the live form size.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

// The main menu (c_menu) as the form's mouse and key events drive it. The menu adds 10 to the mouse's
// coordinates, so a point (x, y) of its layout is clicked at (x - 10, y - 10).
public class MenuTests
{
    /// <summary>
    /// These are read from the form each time, so after a resize they give the new size.
    /// </summary>
    static int W => Game.Form.Width;
    static int H => Game.Form.Height;

    static void At(int x, int y) => Game.Move(x - 10, y - 10);
    static string Click(u_engine.c_engine engine, int x, int y) => Game.ClickAndWait(engine, x - 10, y - 10);
    /// <summary>
    /// Its two spaces split a texture line into five fields: sprite, briveria, menu\menu_princ\
    /// plus the file name, then x and y.
    /// </summary>
    const string Menu = "sprite briveria menu\\menu_princ\\";

    [Fact]
    public void AButtonUnderTheMouseShowsItsSecondTextureAndPlaysTheHoverSoundOnce()
    {
        var engine = Game.Start();
        Game.Settle(engine);
        At(10, H - 30);
        Game.Render(engine);
        string sounds = Game.Console(() =>
        {
            At(W / 2, H / 5);
            Assert.Contains(Menu + "modesolo1.png", Game.Render(engine, 3));
            // Moving within the same button must not replay the sound, so exactly one sound line
            // is captured.
            At(W / 2 + 20, H / 5 + 5);
            Game.Render(engine, 3);
        });
        Assert.Equal("sound Sound\\keyb1.wav\n", sounds.Replace("\r", ""));
        Assert.Contains(Menu + "modemulti", Game.Render(engine));
        Game.Stop(engine);
    }

    [Fact]
    public void EachButtonOpensItsScreenAndRetourGoesBack()
    {
        var engine = Game.Start();
        Game.Settle(engine);
        // On the main screen H / 5 is solo, 2H / 5 multi, 3H / 5 options and 4H / 5 quitter. W -
        // 100, H - 65 is the back button of each sub-screen.
        Assert.Contains(Menu + "choix map", Click(engine, W / 2, H / 5));
        Assert.Contains(Menu + "modesolo", Click(engine, W - 100, H - 65));
        // On the multi screen H / 3 opens the join screen with its ip bar, and 2H / 3 opens the
        // host screen with the map choice and pseudo.
        Assert.Contains(Menu + "client", Click(engine, W / 2, 2 * H / 5));
        Assert.Contains(Menu + "ip", Click(engine, W / 2, H / 3));
        Assert.Contains(Menu + "serveur", Click(engine, W - 100, H - 65));
        string server = Click(engine, W / 2, 2 * H / 3);
        Assert.Contains(Menu + "choix map", server);
        Assert.Contains(Menu + "pseudo", server);
        Assert.Contains(Menu + "client", Click(engine, W - 100, H - 65));
        Assert.Contains(Menu + "modesolo", Click(engine, W - 100, H - 65));
        Assert.Contains(Menu + "resolution", Click(engine, W / 2, 3 * H / 5));
        Assert.Contains(Menu + "modesolo", Click(engine, W / 2, 4 * H / 5));
        Assert.Contains(Menu + "oui", Click(engine, W / 2, 4 * H / 5));
        Assert.Contains(Menu + "modesolo", Click(engine, W / 2 + 70, 2 * H / 3));
        Game.Stop(engine);
    }

    [Fact]
    public void ABarTakesTheFocusAndTheTypedKeys()
    {
        var engine = Game.Start();
        Game.Settle(engine);
        Click(engine, W / 2, 2 * H / 5);
        Click(engine, W / 2, 2 * H / 3);
        // After hotex is typed, Back removes the x and D1 adds 1, so the first bar reads hote1.
        Click(engine, W / 2, H / 4 + 15);
        foreach (var key in new[] { Keys.H, Keys.O, Keys.T, Keys.E, Keys.X, Keys.Back, Keys.D1 })
            Game.Press(key);
        Click(engine, W / 2, 2 * H / 4 + 15);
        // Letters, OemPeriod, NumPad1, Decimal and NumPad7 give d.m1.7. Delete, Left and ShiftKey
        // add nothing, which the newline after it checks.
        foreach (var key in new[] { Keys.D, Keys.OemPeriod, Keys.M, Keys.NumPad1, Keys.Decimal, Keys.NumPad7, Keys.Delete, Keys.Left, Keys.ShiftKey })
            Game.Press(key);
        string frame = Game.Render(engine).Replace("\r", "");
        Assert.Contains($"text {W / 2 - 100} {H / 4 - 5} hote1", frame);
        Assert.Contains($"text {W / 2 - 100} {2 * H / 4 - 5} d.m1.7\n", frame);
        Game.Stop(engine);
    }

    [Fact]
    public void OptionsStepTheirValuesAndResizeTheWindow()
    {
        var engine = Game.Start();
        Game.Settle(engine);
        Click(engine, W / 2, 3 * H / 5);
        // The arrows sit 125 pixels right of centre and 15 below each row. Two steps on the 3H / 5
        // row bring dist_fog to 20.
        Click(engine, W / 2 + 125, H / 5 + 15);
        Click(engine, W / 2 + 125, 3 * H / 5 + 15);
        string frame = Click(engine, W / 2 + 125, 3 * H / 5 + 15);
        Assert.Contains(" 1024 / 768", frame);
        Assert.Contains(" 20", frame);
        Assert.Equal(20, u_engine.Units.u_engine.mymenu.dist_fog);
        Click(engine, W / 2 + 70, 2 * H / 5 + 15);
        // After W / 2 + 70 on the 2H / 5 row, hovering a button prints nothing. W / 2 - 70 turns
        // the sound lines back on, once the mouse has left and re-entered a button.
        Assert.Equal("", Game.Console(() => { At(W / 2, 4 * H / 5); Game.Render(engine, 3); }));
        Click(engine, W / 2 - 70, 2 * H / 5 + 15);
        Assert.NotEqual("", Game.Console(() => { At(10, H - 30); Game.Render(engine); At(W / 2, 4 * H / 5); Game.Render(engine, 3); }));
        // 4H / 5 + 35 applies the chosen resolution to the form's client area, and from then on W,
        // H and the layout points follow it.
        Click(engine, W / 2, 4 * H / 5 + 35);
        Assert.Equal(new System.Drawing.Size(1024, 768), Game.Form.ClientSize);
        frame = Game.Render(engine, 5);
        Assert.Contains($"text {W / 2 - 100} {H / 5 - 5} 1024 / 768", frame);
        Assert.Contains(Menu + "modesolo", Click(engine, W / 2, 4 * H / 5));
        Game.Stop(engine);
    }

    [Fact]
    public void QuitterOuiEndsTheProgramCleanly()
    {
        var engine = Game.Start();
        Game.Settle(engine);
        Click(engine, W / 2, 4 * H / 5);
        // Game.Click takes raw mouse coordinates, so this is layout point (W / 2 - 70, 2H / 3),
        // the confirming answer. The form closes, so the engine is disposed rather than stopped.
        Game.Click(W / 2 - 80, 2 * H / 3 - 10);
        Application.DoEvents();
        Assert.False(Game.Form.Created);
        engine.dispose();
    }

    [Fact]
    public void SiteRunsSiteBatWhenThereIsOne()
    {
        string folder = Path.Combine(Path.GetTempPath(), "garrofen-site"), saved = Directory.GetCurrentDirectory();
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "site.bat"), "echo ok > opened.txt\n");
        File.Delete(Path.Combine(folder, "opened.txt"));
        var engine = Game.Start();
        Game.Settle(engine);
        Directory.SetCurrentDirectory(folder);
        try
        {
            Game.Click(50, 20);
            // Polls up to 50 times at 100 ms, because the batch file may finish after the click
            // returns.
            for (int i = 0; i < 50 && !File.Exists("opened.txt"); i++) System.Threading.Thread.Sleep(100);
            Assert.True(File.Exists("opened.txt"));
            File.Delete("site.bat");
            // With no site.bat present, the click must leave the menu drawing its main screen.
            Game.Click(50, 20);
            Assert.Contains(Menu + "modesolo", Game.Render(engine));
        }
        finally { Directory.SetCurrentDirectory(saved); }
        Game.Stop(engine);
    }

    [Fact]
    public void LeavingButtonsSlideOffTheScreenWithoutAJump()
    {
        var engine = Game.Start();
        Game.Settle(engine);
        // Mode solo: the main buttons slide out one after the other, a few pixels a frame, towards a corner.
        Game.Click(W / 2 - 10, H / 5 - 10);
        var last = new System.Collections.Generic.Dictionary<string, double[]>();
        double jump = 0;
        string frame = "";
        for (int i = 0; i < 3000 && !frame.Contains(Menu + "choix map"); i++)
            foreach (string line in (frame = Game.Render(engine)).Replace("\r", "").Split('\n'))
            {
                string[] f = line.Split(' ');
                if (!line.StartsWith(Menu) || f.Length != 5 || !System.Text.RegularExpressions.Regex.IsMatch(f[2], "modesolo|modemulti|options|quitter")) continue;
                double[] at = { double.Parse(f[3], System.Globalization.CultureInfo.InvariantCulture), double.Parse(f[4], System.Globalization.CultureInfo.InvariantCulture) };
                // Hovered textures end in 1.png, so both forms map to one key: modesolo1.png and
                // modesolo.png track the same button.
                string button = f[2].Replace("1.png", ".png");
                // jump keeps the largest per-frame move, |dx| + |dy|, of any one button. A move
                // from (400, 150) to (408, 155) counts 13 and stays within the limit of 20.
                if (last.TryGetValue(button, out var was)) jump = System.Math.Max(jump, System.Math.Abs(at[0] - was[0]) + System.Math.Abs(at[1] - was[1]));
                last[button] = at;
            }
        Assert.Contains(Menu + "choix map", frame);
        Assert.InRange(jump, 0, 20);
        Game.Stop(engine);
    }
}
