using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The enemies (C_ennemis, C_ennemi) as c_engine.render runs them each frame (appel_champ) and the player fights them.
public class EnemyTests
{
    static u_ia.C_ennemis Enemies => u_engine.Units.u_engine.myennemis;
    static u_mesh.c_mesh Mesh => u_engine.Units.u_engine.mymesh;

    // Renders frames for a while (the enemies' steps and attacks run on timers), or until a frame draws the text.
    static bool Run(u_engine.c_engine engine, int milliseconds, string text = "\0")
    {
        // With the default text the call only passes time, and callers then ignore its result.
        for (var clock = Stopwatch.StartNew(); clock.ElapsedMilliseconds < milliseconds;)
            if (Game.Render(engine).Contains(text)) return true;
        return false;
    }

    // Renders frames until the enemy has made the move that the test checks, for up to a minute: a walk heads for a random cell,
    // and one that no path reaches costs a 5 s wait before the next pick.
    static void RunUntilMoved(u_engine.c_engine engine, u_ia.C_ennemi enemy, (int, int) from)
    {
        // Stops as soon as the position differs from the start or a minute has passed. The
        // caller's assertion then decides.
        for (var clock = Stopwatch.StartNew(); from.Equals((enemy.emplacement.x, enemy.emplacement.y)) && clock.ElapsedMilliseconds < 60000;) Game.Render(engine);
    }

    // Turns the spy at (2, 6) up its column, where the player starts (1, 1); it starts facing left.
    static void SpyFacesThePlayer() =>
        typeof(u_ia.C_ennemi).GetField("orientation", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Enemies.recu_tab(1)[0], 0);

    /// <summary>
    /// Chebyshev distance, so a diagonal neighbour counts as 1: (2, 2) is 1 from (1, 1).
    /// </summary>
    static int Distance(u_ia.C_ennemi e, int x, int y) => System.Math.Max(System.Math.Abs(e.emplacement.x - x), System.Math.Abs(e.emplacement.y - y));

    // Clicks on an enemy where it stands (the first click, on the player, also takes the keys from the chat); again if it stepped away as the frame before the click ran.
    static u_ia.C_ennemi Select(u_engine.c_engine engine, int kind)
    {
        Game.ClickCell(engine, 1, 1);
        // S zooms out (see FloorTests.Overview). Six presses widen the view before the enemy's
        // cell is clicked.
        for (int i = 0; i < 6; i++) Game.Press(Keys.S);
        var enemy = Enemies.recu_tab(kind)[0];
        // The position is read again on each try because the enemy may have moved. The loop stops
        // at a selection with posj 0, or after 5 clicks.
        for (int tries = 0; tries < 5 && !(Game.Player.selection_pos.exist && Game.Player.selection_pos.posj == 0); tries++)
            Game.ClickCell(engine, enemy.emplacement.x, enemy.emplacement.y);
        return enemy;
    }

    // A game as the menu starts one, whose enemies have not run yet.
    static u_ia.C_ennemis Fresh(out u_engine.c_engine engine)
    {
        engine = Game.Start();
        // A new player and a new enemy list, filled from floor 0 by tableaux, replace those that
        // StartSolo already ran.
        u_engine.Units.u_engine.myplayer = new u_player.c_player('o', "", "donjon.map");
        Game.Player.InitParticles(Game.Form.Device3D);
        u_engine.Units.u_engine.myennemis = new u_ia.C_ennemis();
        Enemies.tableaux(0, ref Mesh.map2);
        return Enemies;
    }

    [Fact]
    public void ASpyThatSeesThePlayerFleesAndTheKamikazesComeAroundHim()
    {
        var engine = Game.StartSolo("donjon.map");
        SpyFacesThePlayer();
        Run(engine, 3000);
        // Three seconds of frames must bring at least one kamikaze next to (1, 1), diagonals
        // included.
        Assert.Contains(Enemies.recu_tab(2), k => Distance(k, 1, 1) == 1);
        RunUntilMoved(engine, Enemies.recu_tab(1)[0], (2, 6));
        Assert.NotEqual((2, 6), (Enemies.recu_tab(1)[0].emplacement.x, Enemies.recu_tab(1)[0].emplacement.y));
        Game.Stop(engine);
    }

    [Fact]
    public void AKamikazeChasesThePlayerAndBlowsUp()
    {
        var engine = Game.StartSolo("donjon.map");
        int life = Game.Player.carac.Life.actuel;
        Assert.True(Run(engine, 4500, "mesh meshes\\carre.x"));
        Run(engine, 100);
        Assert.True(Game.Player.carac.Life.actuel < life);
        Game.Stop(engine);
    }

    [Fact]
    public void AWarriorWalksItsRoundAndOnceAttackedAttacksThePlayer()
    {
        var engine = Game.StartSolo("donjon.map");
        var start = (Enemies.recu_tab(3)[0].emplacement.x, Enemies.recu_tab(3)[0].emplacement.y);
        // Kind 2 becomes an empty array, so no kamikaze is left to change the player's life that
        // is measured below.
        Assert.True(Enemies.copy_tab(new u_ia.C_ennemi[0], 2));
        Run(engine, 2500);
        RunUntilMoved(engine, Enemies.recu_tab(3)[0], start);
        Assert.NotEqual(start, (Enemies.recu_tab(3)[0].emplacement.x, Enemies.recu_tab(3)[0].emplacement.y));
        Game.ClickCell(engine, 2, 1);
        var warrior = Enemies.recu_tab(3)[0];
        Game.Player.selection(warrior.emplacement.x, warrior.emplacement.y, "Ennemi dynamique", ref Mesh.map2);
        Game.Press(Keys.X);
        // 100 - 25: a warrior takes 25 per blow (see the table in
        // EachKindTakesItsDamageAndGivesItsExperience).
        Assert.Equal(75, Enemies.recu_tab(3)[0].Life.actuel);
        int life = Game.Player.carac.Life.actuel;
        Run(engine, 3500);
        Assert.True(Game.Player.carac.Life.actuel < life);
        Game.Stop(engine);
    }

    [Fact]
    public void AClickOnAnEnemySelectsItAndTheHudShowsItsLife()
    {
        var engine = Game.StartSolo("donjon.map");
        Select(engine, 2);
        Assert.True(Game.Player.selection_pos.exist);
        Assert.Equal("Kamikaze", Game.Player.selection_pos.EnemyKind);
        string frame = Game.Render(engine);
        Assert.Contains(" Kamikaze", frame);
        Assert.Contains(" 100 %", frame);
        Game.Stop(engine);
    }

    [Fact]
    public void XHitsTheSelectedEnemyAndAKillGivesExperienceAndALevel()
    {
        var engine = Game.StartSolo("donjon.map");
        var kamikaze = Select(engine, 2);
        // The 2.1 s waits let the attack timer run out before each X.
        System.Threading.Thread.Sleep(2100);
        Game.Press(Keys.X);
        // 100 - 20: a kamikaze takes 20 per blow.
        Assert.Equal(80, kamikaze.Life.actuel);
        // Life 20 makes the next blow a kill. 70 + 40 experience = 110, and reaching level 2 with
        // 10 left over means 100 was spent. The next level then asks 150.
        kamikaze.Life.actuel = 20;
        Game.Player.carac.Experience.actuel = 70;
        System.Threading.Thread.Sleep(2100);
        Game.Press(Keys.X);
        // One of the three kamikazes is gone.
        Assert.Equal(2, Enemies.recu_tab(2).Length);
        Assert.False(Game.Player.selection_pos.exist);
        Assert.Equal("none", Mesh.map1[0][kamikaze.emplacement.x][kamikaze.emplacement.y]._type);
        Assert.Equal((2, 10, 150), (Game.Player.carac.niveau.actuel, Game.Player.carac.Experience.actuel, Game.Player.carac.Experience.stuff));
        Game.Stop(engine);
    }

    // The spy at (2, 6) starts facing left (orientation 1): it sees the left of its row, not its right nor above it.
    [Fact]
    public void ASpySeesOnlyWhatIsInItsViewCone()
    {
        var spy = Fresh(out var engine).recu_tab(1)[0];
        Assert.False(spy.traitement(0, 10, 10, 5, 6, ref Mesh.map1, ref Mesh.map2, false));
        Assert.False(spy.traitement(0, 10, 10, 2, 1, ref Mesh.map1, ref Mesh.map2, false));
        Assert.True(spy.traitement(0, 10, 10, 0, 7, ref Mesh.map1, ref Mesh.map2, false));
        Enemies.tableaux(0, ref Mesh.map2);
        var players = new[] { (5, 6), (2, 1), (0, 7) }.Select(p => new u_jresau.r_player { PosX = p.Item1, PosY = p.Item2 }).ToArray();
        var seen = Enemies.recu_tab(1)[0].traitementres(0, 10, 10, players, ref Mesh.map1, ref Mesh.map2);
        // rang 2 is the index of (0, 7), the only player of the three inside the cone.
        Assert.Equal((true, 2), (seen.Seen, seen.rang));
        Game.Stop(engine);
    }

    [Fact]
    public void AKamikazeBlowsUpOnlyWithinFiveCells()
    {
        var kamikaze = Fresh(out var engine).recu_tab(2).First(k => k.emplacement.x == 5 && k.emplacement.y == 2);
        int life = Game.Player.carac.Life.actuel;
        // The 4.1 s wait lets the kamikaze's timer run out before the first call.
        System.Threading.Thread.Sleep(4100);
        // (5, 7) is 5 cells from (5, 2) and does nothing. (5, 6), 4 cells away, costs 5 life, so
        // "within five" means fewer than five.
        kamikaze.traitement_k(0, 10, 10, 5, 7, ref Mesh.map1, ref Mesh.map2, true);
        Assert.Equal(life, Game.Player.carac.Life.actuel);
        kamikaze.traitement_k(0, 10, 10, 5, 6, ref Mesh.map1, ref Mesh.map2, true);
        Assert.Equal(life - 5, Game.Player.carac.Life.actuel);
        Game.Player.carac.armure.actuel = 0;
        Game.Player.suicide(10, 5, 6, 5, 6);
        // With armour 0 the 10 of suicide all count: life - 5 - 10.
        Assert.Equal(life - 15, Game.Player.carac.Life.actuel);
        Game.Stop(engine);
    }

    [Fact]
    public void EachKindTakesItsDamageAndGivesItsExperience()
    {
        Fresh(out var engine);
        foreach (var (kind, name, damage, experience) in new[] { (1, "Espion", 50, 10), (2, "Kamikaze", 20, 40), (3, "Ennemi dynamique", 25, 30) })
        {
            var tab = Enemies.recu_tab(kind);
            Game.Player.selection(tab[0].emplacement.x, tab[0].emplacement.y, name, ref Mesh.map2);
            Game.Player.AttackEnemy(ref Mesh.map1, ref Mesh.map2, ref tab);
            Assert.Equal(100 - damage, tab[0].Life.actuel);
            int xp = Game.Player.carac.Experience.actuel;
            // Life 1 makes the second blow a kill, which pays that kind's experience.
            tab[0].Life.actuel = 1;
            Game.Player.AttackEnemy(ref Mesh.map1, ref Mesh.map2, ref tab);
            Assert.Equal(xp + experience, Game.Player.carac.Experience.actuel);
        }
        Game.Stop(engine);
    }
}
