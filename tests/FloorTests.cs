/*
 * Drives the shipped donjon.map through the Game helpers: clicks, key presses and rendered frames,
 * checked against the frame text and the engine's statics. Most tests start a solo game, some
 * clear enemies with Kill, and the stair tests climb with Upstairs before acting on floor one. Aim
 * and Kill avoid rendering between moves so that enemies stay where they were found. Other tests
 * set the static state of the dialogue, quest and shop directly and call those units without the
 * menus. Every test that starts an engine ends with Game.Stop, which closes the form and restores
 * the working folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Briveria = u_briveria.Units.u_briveria;

// The chat, Bob's dialogue and quest, the stairs with the Elvaza shop, and the two floors of the shipped map.
public class FloorTests
{
    /// <summary>
    /// Reads the engine's current array each time, so callers see enemies removed by a kill.
    /// </summary>
    static u_ia.C_ennemi[] Enemies(int kind) => u_engine.Units.u_engine.myennemis.recu_tab(kind);

    static void Mouse(string name, int x, int y) =>
        typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Game.Form, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });

    // Clicks the cell (x, y) as Game.ClickCell does, without rendering first (the enemies move on render).
    static void Aim(int x, int y)
    {
        // Scans from the bottom up in 4-pixel rows and 8-pixel columns, moving the mouse so the
        // picking writes the cell into the form's title as "x     y".
        for (int sy = Game.Form.ClientSize.Height - 3; sy > 0; sy -= 4)
            for (int sx = 3; sx < Game.Form.ClientSize.Width; sx += 8)
            {
                Game.Move(sx, sy);
                if (Game.Form.Text == x + "     " + y)
                {
                    Game.Click(sx, sy);
                    return;
                }
            }
        throw new InvalidOperationException($"cell {x} {y} is not on the screen");
    }

    /// <summary>
    /// Clicks the chat's input line, types the text and posts it with Enter; the dialogue tests
    /// answer Bob by posting "1".
    /// </summary>
    static void Say(string text)
    {
        Game.Click(50, 112);
        Game.Type(text);
        Game.Press(Keys.Enter);
    }

    // Selects each enemy of a kind (1 Espion, 2 Kamikaze) and strikes it with X until it dies (the attack timer let go before each blow).
    static void Kill(int kind)
    {
        // A kamikaze takes 20 per blow from 100 life (see EnemyTests), so five blows kill it: 100
        // - 5 × 20 = 0. The assert stops the loop if an enemy survives, since its selection would
        // remain.
        while (Enemies(kind).Length > 0)
        {
            Aim(Enemies(kind)[0].emplacement.x, Enemies(kind)[0].emplacement.y);
            for (int hit = 0; hit < 5; hit++)
            {
                Game.Player.attaque.Arm(0);
                Game.Press(Keys.X);
            }
            Assert.False(Game.Player.selection_pos.exist);
        }
    }

    // Zooms out (S) until the whole floor is on the screen.
    static void Overview(u_engine.c_engine engine)
    {
        // Thirty S presses, then one frame so the zoom is drawn before cells are searched.
        for (int i = 0; i < 30; i++) Game.Press(Keys.S);
        Game.Render(engine);
    }

    static u_engine.c_engine Start()
    {
        var engine = Game.StartSolo("donjon.map");
        Game.Click(400, 300);
        Overview(engine);
        return engine;
    }

    // Clears the kamikazes that close in on the start, walks along row 1 to the Escalier montant (8,1), answers the save question: the shop is open.
    static u_engine.c_engine Upstairs()
    {
        // Kill(2) runs before the walk, so no kamikaze is in the way when the player reaches the
        // stairs.
        var engine = Start();
        Kill(2);
        Game.ClickCell(engine, 8, 1);
        // The 300 frames give the walk time to reach the stairs before the save question is drawn.
        Assert.Contains("menu_princ\\save.png", Game.Render(engine, 300));
        Game.Click(Game.Form.Width / 2 - 70, 2 * Game.Form.Height / 5 + 40);
        Assert.Contains("elvaza\\fond_sur.png", Game.Render(engine, 400));
        return engine;
    }

    static void Passer(u_engine.c_engine engine)
    {
        // Clicks near the bottom-right corner, then renders two frames; the floor tests call this
        // right after Upstairs.
        Game.Click(Game.Form.Width - 100, Game.Form.Height - 64);
        Game.Render(engine, 2);
    }

    /// <summary>
    /// Tests expect 1 after the player climbs and 0 after the return, so the spy moves with the
    /// loaded floor.
    /// </summary>
    static int FloorOfTheSpy => Enemies(1)[0].petg;

    [Fact]
    public void TheChatOpensTakesKeysPostsWithEnterOrEnvoyerAndIsDraggedMinimisedAndReopened()
    {
        var engine = Game.StartSolo("donjon.map");
        Assert.Contains("chat_win\\cross_bas.png 0 0", Game.Render(engine));
        Game.Click(7, 7);
        Game.Click(50, 112);
        Game.Type("salut");
        Assert.Contains("text 7 106 salut", Game.Render(engine));
        Game.Press(Keys.Enter);
        Assert.Contains("text 5 91 salut", Game.Render(engine));
        Game.Click(50, 112);
        Game.Type("hop");
        Game.Click(200, 112);
        Assert.Contains("text 5 91 hop", Game.Render(engine));
        // A drag from (100, 10) to (300, 200) moves the window by (200, 190), the offset the next
        // frame draws fond2.png at.
        Mouse("OnMouseDown", 100, 10);
        Game.Move(300, 200);
        Mouse("OnMouseUp", 300, 200);
        Assert.Contains("chat_win\\fond2.png 200 190", Game.Render(engine));
        // This point lies on the moved window; clicking it hides the window, and (7, 7) brings it
        // back at the same place.
        Game.Click(442, 202);
        Assert.DoesNotContain("fond2.png", Game.Render(engine));
        Game.Click(7, 7);
        Assert.Contains("chat_win\\fond2.png 200 190", Game.Render(engine));
        Game.Stop(engine);
    }

    [Fact]
    public void BobsDialogueStartsTheQuestWhoseKamikazeKillsCountAndThatPaysItsReward()
    {
        var engine = Start();
        Game.ClickCell(engine, 7, 2);
        string frame = Game.Render(engine);
        Assert.Contains("Bob dit:Salut", frame);
        Assert.Contains("1) vous dites: Une mission?", frame);
        Say("1");
        Assert.Contains("1) vous dites: Accepter", Game.Render(engine, 2));
        Say("1");
        Assert.Contains("0/3Kamikaze", Game.Render(engine, 2));
        // Kill(2) removes the three kamikazes, which the quest counts up to 3/3.
        Kill(2);
        Assert.Contains("3/3Kamikaze", Game.Render(engine));
        Game.ClickCell(engine, 7, 2);
        Assert.Contains("150 xp", Game.Render(engine, 2));
        Assert.Equal(3, Game.Player.carac.niveau.actuel);
        Game.Stop(engine);
    }

    [Fact]
    public void ARewardTooSmallForALevelStillEndsTheQuest()
    {
        var engine = Start();
        Game.ClickCell(engine, 7, 2);
        Say("1");
        Game.Render(engine, 2);
        Say("1");
        Assert.Contains("0/3Kamikaze", Game.Render(engine, 2));
        // Sets the kill count to the target without any fight.
        u_engine.Units.u_engine.mysenar.CurrentCount = 3;
        // The 150 xp reward stays below this threshold, so the level remains 1 while the quest
        // still ends.
        Game.Player.carac.Experience.stuff = 1000;
        Game.ClickCell(engine, 7, 2);
        Assert.Contains("150 xp", Game.Render(engine, 2));
        Assert.Equal(1, Game.Player.carac.niveau.actuel);
        Game.ClickCell(engine, 7, 2);
        Assert.Contains("Bob dit:vous avez deja fait", Game.Render(engine, 2));
        Game.Stop(engine);
    }

    // A gift or an objective that ends its branch ends the dialogue there.
    [Fact]
    public void ADialogueThatEndsOnAGiftOrAnObjectiveStopsThere()
    {
        foreach (var (script, said) in new[] { ("Al<quest>Salut<rep>Un cadeau?<givobj>epee</givobj></rep></quest>", "Al vous donne: "), ("Al<quest>Salut<rep>Une mission?<obj>tuer:3 Kamikaze</obj></rep></quest>", "tuer:3 Kamikaze") })
        {
            // The dialogue is kept in Briveria's statics, so each script starts from a new Tscript
            // and a cleared q_or_not.
            Briveria.dialoge = new u_briveria.Tscript();
            Briveria.q_or_not = false;
            bool wait = false;
            Assert.Contains("Al dit:Salut", Briveria.affichage(script, ref wait));
            wait = true;
            // Answering "1" takes the only reply, which ends on the gift or objective; reprise
            // returns that text.
            Assert.Equal(said, Briveria.reprise(ref wait, "1"));
        }
    }

    [Fact]
    public void TheStairsUpOpenTheShopWhoseBasketIsBoughtWithGoldThenFloorOneIsLoaded()
    {
        var engine = Upstairs();
        int w = Game.Form.Width, h = Game.Form.Height;
        string basket = $"text {w - 151} {h / 3 + 262} ";
        Game.Click(100, h / 3 + 10);
        Game.Click(w / 2, h / 3 + 70);
        Assert.Contains(basket + "100 euros", Game.Render(engine));
        Game.Click(w - 200, h / 3 + 10);
        Game.Click(w / 2, h / 3 + 125);
        Assert.Contains(basket + "0 euros", Game.Render(engine));
        Game.Click(100, h / 3 + 35);
        Game.Click(w / 2, h / 3 + 70);
        // The gold is set after the basket is filled. The purchase leaves 300, so the basket cost
        // 500 - 300 = 200.
        Game.Player.tab_contenu[0].quantite = 500;
        Game.Click(w - 100, h - 100);
        string frame = Game.Render(engine, 100);
        Assert.Equal(7, Game.Player.get_x());
        Assert.Equal(300, Game.Player.tab_contenu[0].quantite);
        Assert.Equal("FX 6800 GT", Game.Player.tab_contenu.Last().Name);
        Assert.Equal(1, Game.Player.etage);
        Assert.Contains("mesh meshes\\escalier.x 8 0 1 meshes\\escalier.png", frame);
        Assert.Single(Enemies(2));
        Assert.Equal(1, FloorOfTheSpy);
        Game.Stop(engine);
    }

    [Fact]
    public void OnFloorOneTheWalkFollowsFloorOnesWalls()
    {
        var engine = Upstairs();
        Passer(engine);
        Overview(engine);
        Kill(2);
        Kill(1);
        Game.ClickCell(engine, 3, 2);
        Game.Render(engine, 300);
        Assert.Equal(3, Game.Player.get_x());
        Assert.Equal(2, Game.Player.get_y());
        Game.Stop(engine);
    }

    [Fact]
    public void TheStairsDownOrTheOKeyBringBackFloorZero()
    {
        var engine = Upstairs();
        Passer(engine);
        Game.ClickCell(engine, 8, 1);
        string frame = Game.Render(engine, 300);
        Assert.Equal(0, Game.Player.etage);
        Assert.Contains("mesh meshes\\briveria.x 7 0 2", frame);
        Assert.Equal(0, FloorOfTheSpy);
        Game.Stop(engine);

        engine = Upstairs();
        Passer(engine);
        Game.Press(Keys.O);
        frame = Game.Render(engine, 2);
        Assert.Equal(0, Game.Player.etage);
        Assert.Contains("mesh meshes\\briveria.x 7 0 2", frame);
        Assert.Equal(0, FloorOfTheSpy);
        Game.Stop(engine);
    }

    [Fact]
    public void TheParserReadsTheShippedScriptIntoNumberedNodes()
    {
        // Reads Bob's script from the first line of the shipped map that starts with "Bob<".
        string script = File.ReadAllLines(Path.Combine(Game.Root, "donjon.map")).First(line => line.StartsWith("Bob<"));
        var dialog = new u_briveria.Tscript();
        Briveria.traite_script(ref dialog, script);
        Assert.Equal("Bob", dialog.Name);
        // Each node's number is its parent's number with one more digit for its place. 1111 and
        // 1112 are the first and second answers under node 111.
        Assert.Equal("0 <quest>Salut|1 <rep>Une mission?|11 <quest>Tue 3 Kamikaze|111 <obj>tuer:3 Kamikaze|1111 <rep>Accepter|11111 <obj>150|1112 <rep>Non",
            string.Join("|", dialog.tabdial.Select(node => node.numquest + " " + node.balise_ouvre + node.dial)));
    }

    [Fact]
    public void TheQuestCounterReadsItsTargetAndEndsTheQuestWhenReached()
    {
        var engine = Game.StartSolo("donjon.map");
        Game.Render(engine);
        var senar = u_engine.Units.u_engine.mysenar;
        // Sets the statics the dialogue would leave once the quest is accepted, then quete_inhit
        // reads the target from objective_mission.
        Briveria.objectif_mission = "3 Kamikaze";
        Briveria.quetelance = true;
        Briveria.mars = 111;
        senar.quete_inhit();
        senar.CurrentCount = 2;
        senar.affiche_quete(800, 600, Game.Form.Device3D, Game.Player);
        Assert.True(Briveria.quetelance);
        senar.CurrentCount = 3;
        // Reaching the count ends the quest, sets obj and moves mars from 111 to 1111.
        senar.affiche_quete(800, 600, Game.Form.Device3D, Game.Player);
        Assert.False(Briveria.quetelance);
        Assert.True(Briveria.obj);
        Assert.Equal(1111, Briveria.mars);
        // With "12 Kamikaze" a count of 2 keeps the quest running, so the whole two-digit target
        // is read.
        Briveria.objectif_mission = "12 Kamikaze";
        Briveria.quetelance = true;
        senar.quete_inhit();
        senar.CurrentCount = 2;
        senar.affiche_quete(800, 600, Game.Form.Device3D, Game.Player);
        Assert.True(Briveria.quetelance);
        Game.Stop(engine);
    }

    [Fact]
    public void TheShopSellsOnlyWhatTheGoldPays()
    {
        var engine = Game.StartSolo("donjon.map");
        var shop = u_engine.Units.u_engine.myelvaza;
        var tab = Game.Player.tab_contenu;
        // Picks the item at that point in an 800 × 600 layout, and ajouter puts it in the basket.
        shop.click(30, 210, 600, 800, ref tab);
        shop.ajouter();
        tab[0].quantite = 99;
        // With 99 gold the purchase fails, leaving the gold and the eight inventory entries as
        // they were.
        shop.acheter(ref tab);
        Assert.Equal(99, tab[0].quantite);
        Assert.Equal(8, tab.Length);
        tab[0].quantite = 100;
        // With 100 gold the AK 47 is bought: the gold drops to 0 and a ninth entry is added.
        shop.acheter(ref tab);
        Assert.Equal(0, tab[0].quantite);
        Assert.Equal("AK 47", tab[8].Name);
        tab[0].quantite = 100;
        // A second purchase with 100 gold buys nothing more.
        shop.acheter(ref tab);
        Assert.Equal(100, tab[0].quantite);
        Assert.Equal(9, tab.Length);
        Game.Stop(engine);
    }

    [Fact]
    public void TheFloorChangesOnlyNextToTheStairsAndLoadsThatFloor()
    {
        var engine = Game.StartSolo("donjon.map");
        Game.Render(engine);
        var player = Game.Player;
        // Sets passe and the climb request directly instead of going through the shop.
        u_engine.Units.u_engine.myelvaza.passe = true;
        player.prout_etage.monte = true;
        player.prout_etage.x = 3;
        player.prout_etage.y = 1;
        // At (3, 1) the floor stays 0, and at (2, 1) it changes to 1.
        Game.Render(engine);
        Assert.Equal(0, player.etage);
        player.prout_etage.x = 2;
        Game.Render(engine);
        Assert.Equal(1, player.etage);
        // After the change, the meshes match floor one's map2, and one kamikaze is left there.
        Assert.Equal(u_engine.Units.u_engine.mymesh.map2[1].Length, u_engine.Units.u_engine.mymesh.tab_mesh.Length);
        Assert.Single(Enemies(2));
        Game.Stop(engine);
    }
}
