/*
 * Drives solo games through the Game test helper, starting each from the menu as a player does.
 * Each test feeds clicks and key presses, renders frames as text, and checks either the frame's
 * draw lines or the engine's state. That state sits in static fields of u_engine.Units.u_engine
 * (mesh, enemies, menu, form), so the tests read it through Mesh and end with Game.Stop. Calm
 * replaces the enemies and reloads the floor, so it is applied to an engine that is already
 * started.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

// A solo game on the shipped map (donjon.map), started from the menu as a player does.
public class SoloTests
{
    /// <summary>
    /// Read anew on each use, so it follows whatever mesh Calm or a new start has put in place.
    /// </summary>
    static u_mesh.c_mesh Mesh => u_engine.Units.u_engine.mymesh;

    // The floor as the map has it, with its enemies standing still, so that only the player moves.
    static u_engine.c_engine Calm(u_engine.c_engine engine)
    {
        // Runs after the start has built its own enemies and floor, and overwrites both.
        u_engine.Units.u_engine.myennemis = new u_ia.C_ennemis();
        u_engine.Units.u_engine.mymesh = new u_mesh.c_mesh("donjon.map", 'o');
        // The new mesh is loaded on the form's 3D device before any test clicks on or reads its
        // cells.
        Mesh.loader_mesh(Game.Form.Device3D, 0);
        return engine;
    }

    [Fact]
    public void ASoloGameDrawsTheFloorTheChosenCharacterTheHudAndTheChat()
    {
        // With 2 as the second argument, the player mesh is drawn with nomad.png, which the frame
        // check below looks for at 1.5 0 1.5.
        var engine = Game.StartSolo("donjon.map", 2);
        string frame = Game.Render(engine);
        Assert.Contains("mesh meshes\\mur.x", frame);
        Assert.Contains("mesh meshes\\joueur.x 1.5 0 1.5 meshes\\nomad.png", frame);
        Assert.Contains("sprite briveria menu\\in game\\barre.bmp", frame);
        Assert.Contains("sprite briveria menu\\chat_win\\", frame);
        Game.Stop(engine);
    }

    [Fact]
    public void ANameThatIsNotAFileKeepsTheMenuAndClearsTheBar()
    {
        var engine = Game.StartSolo("nowhere.map");
        Assert.True(u_engine.Units.u_engine.mymenu.show_menu());
        // The failed name must not stay in the menu's text bar in the next frame.
        Assert.DoesNotContain("nowhere", Game.Render(engine));
        Game.Stop(engine);
    }

    [Fact]
    public void AClickOnAFreeCellWalksThePlayerThereAroundTheWalls()
    {
        var engine = Calm(Game.StartSolo("donjon.map"));
        Game.ClickCell(engine, 2, 1);
        Game.Render(engine, 100);
        // Six S presses each add 0.5 to the zoom, as the camera test shows, before the next click.
        for (int i = 0; i < 6; i++) Game.Press(Keys.S);
        Game.ClickCell(engine, 1, 3);
        // The frame is checked while the walk is under way, with lolm.x drawn at an x that starts
        // with "1.".
        Assert.Contains("mesh meshes\\lolm.x 1.", Game.Render(engine));
        // Rendering again with 300 lets the walk reach cell (1,3) before its coordinates are read.
        Game.Render(engine, 300);
        Assert.Equal(1, Game.Player.get_x());
        Assert.Equal(3, Game.Player.get_y());
        Game.Stop(engine);
    }

    [Fact]
    public void TheCameraKeysTurnAndZoom()
    {
        var engine = Game.StartSolo("donjon.map");
        Game.ClickCell(engine, 2, 1);
        Game.Render(engine, 100);
        double teta = Game.Form.teta, zoom = Game.Form.zoom;
        Game.Press(Keys.A);
        // Each A or D press moves teta by 0.175, so A then D twice ends one step past the start; S
        // adds 0.5 to zoom and W takes it back off.
        Assert.Equal(teta - 0.175, Game.Form.teta, 6);
        Game.Press(Keys.D);
        Game.Press(Keys.D);
        Assert.Equal(teta + 0.175, Game.Form.teta, 6);
        Game.Press(Keys.S);
        Assert.Equal(zoom + 0.5, Game.Form.zoom, 6);
        Game.Press(Keys.W);
        Assert.Equal(zoom, Game.Form.zoom, 6);
        Game.Stop(engine);
    }

    [Fact]
    public void AClickOnAnObjectWalksThereAndPicksItUp()
    {
        var engine = Calm(Game.StartSolo("donjon.map"));
        Game.ClickCell(engine, 2, 1);
        for (int i = 0; i < 6; i++) Game.Press(Keys.S);
        Game.ClickCell(engine, 6, 1);
        Game.Render(engine, 300);
        Game.ClickCell(engine, 3, 2);
        Game.Render(engine, 300);
        // Cell [0][3][2] must no longer hold the Argent object once it is picked up.
        Assert.NotEqual("Argent", Mesh.map1[0][3][2]._type);
        Assert.DoesNotContain("mesh meshes\\or.x", Game.Render(engine));
        // Slot 0 starts at 42, and the pickup adds the 25 gold, giving 67.
        Assert.Equal(42 + 25, Game.Player.tab_contenu[0].quantite);
        Game.Stop(engine);
    }

    // The first gold into an empty inventory, and an object with no floor beside it to take its place.
    [Fact]
    public void APickupIntoAnEmptyInventoryOrWithNoFloorBesideIt()
    {
        var engine = Calm(Game.StartSolo("donjon.map"));
        var empty = new u_load.t_contenu[0];
        // The empty array is passed by ref so that suppr_obj can grow it; the pickup at (3,2)
        // leaves one slot holding 25.
        Mesh.suppr_obj(3, 2, 0, ref empty);
        Assert.Equal(25, empty[0].quantite);
        // Walls on all four neighbours of (7,6) leave no floor beside the object.
        Mesh.map1[0][6][6]._type = Mesh.map1[0][8][6]._type = Mesh.map1[0][7][5]._type = Mesh.map1[0][7][7]._type = "Mur";
        Mesh.suppr_obj(7, 6, 0, ref Game.Player.tab_contenu);
        // The object's cell still becomes none, and the inventory ends with 9 slots.
        Assert.Equal("none", Mesh.map1[0][7][6]._type);
        Assert.Equal(9, Game.Player.tab_contenu.Length);
        Game.Stop(engine);
    }

    [Fact]
    public void ICAndPOpenAndCloseThePanelsAndAnIconShowsItsTooltip()
    {
        var engine = Game.StartSolo("donjon.map");
        Game.ClickCell(engine, 2, 1);
        Game.Press(Keys.I);
        Assert.Contains("in game\\inv1.png", Game.Render(engine));
        Game.Press(Keys.C);
        Game.Press(Keys.P);
        string frame = Game.Render(engine);
        Assert.Contains("in game\\car1.png", frame);
        Assert.Contains("in game\\equi1.png", frame);
        Assert.DoesNotContain("in game\\inv1.png", frame);
        Game.Press(Keys.P);
        Assert.DoesNotContain("in game\\equi1.png", Game.Render(engine));
        Game.Press(Keys.C);
        Game.Press(Keys.I);
        Game.Render(engine);
        // The pointer at (60,160) rests on an inventory icon, so its tooltip is drawn.
        Game.Move(60, 160);
        Assert.Contains("nom: Ram256", Game.Render(engine));
        Game.Stop(engine);
    }

    [Fact]
    public void EscOpensTheGameMenuWhoseButtonsContinueGoBackAndQuit()
    {
        var engine = Game.StartSolo("donjon.map");
        Game.ClickCell(engine, 2, 1);
        int w = Game.Form.Width, h = Game.Form.Height;
        Game.Press(Keys.Escape);
        Assert.Contains("menu_princ\\continuer", Game.Render(engine, 400));
        // The buttons are hit at half width and at h/5, 3h/5 and 4h/5, less 10: continue, back to
        // the main menu, and quit.
        Game.Click(w / 2, h / 5 - 10);
        Assert.DoesNotContain("menu_princ\\continuer", Game.Render(engine));
        Game.Press(Keys.Escape);
        Game.Render(engine, 400);
        Game.Click(w / 2, 3 * h / 5 - 10);
        Assert.True(u_engine.Units.u_engine.mymenu.show_menu());
        Assert.Contains("menu_princ\\modesolo", Game.Settle(engine));
        Game.Stop(engine);

        engine = Game.StartSolo("donjon.map");
        Game.ClickCell(engine, 2, 1);
        Game.Press(Keys.Escape);
        Game.Render(engine, 400);
        Game.Click(w / 2, 4 * h / 5 - 10);
        // DoEvents lets the form process its close before Created is checked.
        Application.DoEvents();
        Assert.False(Game.Form.Created);
        Game.Stop(engine);
    }

    [Fact]
    public void KSavesTheGameAndTheSaveStartsOnTheSavedCellWithTheSavedStats()
    {
        var engine = Calm(Game.StartSolo("donjon.map"));
        Game.ClickCell(engine, 3, 1);
        Game.Render(engine, 300);
        // The stats are set after the walk to (3,1), so the save made by K holds these values.
        Game.Player.carac.Life.actuel = 77;
        Game.Player.tab_contenu[0].quantite = 500;
        Game.Press(Keys.K);
        Assert.True(File.Exists("pipicaca.map") && File.Exists("pipicaca.cladpute"));
        Game.Stop(engine);

        // With true as the third argument, the name is opened as a save rather than as a map.
        engine = Game.StartSolo("pipicaca", 1, true);
        Game.Render(engine, 3);
        Assert.Equal(3, Game.Player.get_x());
        Assert.Equal(1, Game.Player.get_y());
        Assert.Equal(77, Game.Player.carac.Life.actuel);
        Assert.Equal(500, Game.Player.tab_contenu[0].quantite);
        Game.Stop(engine);
    }

    [Fact]
    public void ASaveThatIsNotAFileKeepsTheMenuAndClearsTheSaveBar()
    {
        var engine = Game.StartSolo("nowhere", 1, true);
        Assert.True(u_engine.Units.u_engine.mymenu.show_menu());
        // The click near the bottom right corner moves on to the map choice screen, whose frame
        // must not show the failed name.
        string frame = Game.Choose(engine, Game.Form.Width - 100, Game.Form.Height - 65);
        Assert.Contains("menu_princ\\choix map", frame);
        Assert.DoesNotContain("nowhere", frame);
        Game.Stop(engine);
    }

    [Fact]
    public void AnIconOnTheInventorysSecondRowShowsItsTooltip()
    {
        var engine = Game.StartSolo("donjon.map");
        Game.ClickCell(engine, 2, 1);
        var tab = Game.Player.tab_contenu;
        System.Array.Resize(ref tab, 11);
        // Copies of slot 6 fill slots 8 to 10, each named by its index, so that the inventory gets
        // a second row of icons.
        for (int i = 8; i < 11; i++)
        {
            tab[i] = tab[6];
            tab[i].Name = "Ram" + i;
        }
        Game.Player.tab_contenu = tab;
        // Flags the inventory as changed after the array has been replaced.
        Mesh.modif_tab_cont = true;
        Game.Press(Keys.I);
        Game.Render(engine);
        // The point (60,195) lies one row below (60,160), and it shows the tooltip for Ram10.
        Game.Move(60, 195);
        Assert.Contains("nom: Ram10", Game.Render(engine));
        Game.Stop(engine);
    }
}
