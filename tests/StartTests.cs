/*
 * Starts the game, checks that the first rendered frame draws every main menu button, then closes
 * the shared form.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void TheFirstFrameDrawsTheMainMenu()
    {
        var engine = Game.Start();
        string frame = Game.Render(engine);
        foreach (var button in new[] { "modesolo", "modemulti", "options", "quitter", "site" })
            Assert.Contains("sprite briveria menu\\menu_princ\\" + button, frame);
        u_engine.Units.u_engine.myform.Close();
    }
}
