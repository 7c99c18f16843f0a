using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

// A multiplayer game on port 4545 (shared/notes/protocol.md), hosted or joined from the menu, against plain TCP peers on 127.0.0.1.
public class MultiTests
{
    static int W => Game.Form.Width;
    static int H => Game.Form.Height;
    static readonly string Map = Path.Combine(Game.Root, "donjon.map");

    // A peer speaking lines as Indy's ReadLn / WriteLn do.
    sealed class Peer : IDisposable
    {
        readonly TcpClient tcp;
        readonly StreamReader reader;
        readonly StreamWriter writer;

        public Peer(TcpClient tcp)
        {
            this.tcp = tcp;
            // Reads that wait longer than 10 s throw IOException, so a missing line fails the test
            // instead of hanging it.
            tcp.ReceiveTimeout = 10000;
            reader = new StreamReader(tcp.GetStream());
            // Lines end in CRLF and are flushed one by one, so the game sees each line at once.
            writer = new StreamWriter(tcp.GetStream()) { NewLine = "\r\n", AutoFlush = true };
        }

        public static Peer Join(string nick)
        {
            // The nick goes first, before any line is read.
            var peer = new Peer(new TcpClient("127.0.0.1", 4545));
            peer.Send(nick);
            return peer;
        }

        /// <summary>
        /// A closed stream gives null, which is turned into an exception so the Expect loop cannot
        /// spin on it.
        /// </summary>
        public string Read() => reader.ReadLine() ?? throw new EndOfStreamException();

        public void Send(params string[] lines)
        {
            foreach (string line in lines) writer.WriteLine(line);
        }

        // Reads up to these lines (the other messages pass by), and gives all it read.
        public System.Collections.Generic.List<string> Expect(params string[] lines)
        {
            var seen = new System.Collections.Generic.List<string>();
            while (seen.Count < lines.Length || !seen.Skip(seen.Count - lines.Length).SequenceEqual(lines)) seen.Add(Read());
            return seen;
        }

        public void Dispose() => tcp.Close();
    }

    // Mode multi, Serveur or Client, the pseudo, the map or the server's IP, Jouer.
    static u_engine.c_engine StartMulti(bool server, string pseudo, string mapOrIp, u_engine.c_engine engine = null)
    {
        engine = engine ?? Game.Start();
        u_engine.Units.u_engine.mymesh = null; // as at the program's start: no map yet
        Game.Settle(engine);
        Game.Choose(engine, W / 2, 2 * H / 5);
        // On the multi screen 2H / 3 is Serveur and H / 3 is Client. The two bars below take the
        // pseudo and then the map file or IP, and 3H / 4 is Jouer.
        Game.Choose(engine, W / 2, server ? 2 * H / 3 : H / 3);
        Game.Choose(engine, W / 2, H / 4 + 15);
        Game.Type(pseudo);
        Game.Choose(engine, W / 2, 2 * H / 4 + 15);
        Game.Type(mapOrIp);
        Game.Choose(engine, W / 2, 3 * H / 4);
        return engine;
    }

    // Renders while the other threads (server, listening thread) do their part.
    static string Wait(u_engine.c_engine engine)
    {
        // The second frame, drawn after 300 ms, is the one returned, so work done meanwhile shows
        // in it.
        Game.Render(engine);
        Thread.Sleep(300);
        return Game.Render(engine);
    }

    // Opens the chat by its corner: the frame's text lines show it.
    static string Chat(u_engine.c_engine engine)
    {
        Game.Click(5, 5);
        return Wait(engine);
    }

    // bob joins once carol's join is done (two joins at once mix their lines).
    static Peer Joined(Peer carol)
    {
        carol.Expect("#msg", "carol : vient de se connecter");
        var bob = Peer.Join("bob");
        carol.Expect("#msg", "bob : vient de se connecter");
        return bob;
    }

    static void Stop(u_engine.c_engine engine)
    {
        // The server object is private to C_server, so it is reached by reflection. Turning it off
        // frees port 4545 for the next test before the engine stops.
        var server = (IdTCPServer.TIdTCPServer)typeof(u_server.C_server).GetField("server", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game.Player.clientorserveur);
        if (server.Active) server.Active = false;
        Game.Stop(engine);
    }

    [Fact]
    public void AHostedGameRunsAndSendsAJoiningClientTheMapTheSizesThePlayersAndTheEnemyMoves()
    {
        var engine = StartMulti(true, "alice", "donjon.map");
        try
        {
            Assert.Contains("**Serveur, créé sans souci**", Chat(engine));
            using (var bob = Peer.Join("bob"))
            {
                // OK comes first, before the handshake proper.
                Assert.Equal("OK", bob.Read());
                // Reads exactly as many lines as expected, in order and whatever they hold, then
                // compares them: the map file, endomap, the sizes 10 and 10, the welcome line, the
                // host at 1, 1, 0 and the first enemy tag.
                var join = File.ReadAllLines(Map).Concat(new[] { "endomap", "10", "10", "Yo tranquille t'es sur le serveur!", "#newclient", "alice", "1", "1", "0", "#newennemi" }).ToArray();
                Assert.Equal(join, join.Select(line => bob.Read()).ToArray());
                bob.Expect("Espion", "#newennemi");
                bob.Expect("#newclient", "bob", "1", "1", "0");
                bob.Expect("#msg", "bob : vient de se connecter");
                string frame = Wait(engine);
                Assert.Contains("mesh meshes\\joueur.x 1.5 0 1.5 meshes\\garnovan.png", frame);
                // A remote player at cell (x, y) is drawn as joueur.x at x 0.6 y; here the peer is
                // at (1, 1).
                Assert.Contains("mesh meshes\\joueur.x 1 0.6 1", frame);
                // Frames until an enemy moves (its #ennmove is then sent), for up to a minute: a walk to a cell that no path reaches waits 5 s.
                var enemies = new[] { 1, 2, 3 }.SelectMany(kind => u_engine.Units.u_engine.myennemis.recu_tab(kind)).ToArray();
                var places = enemies.Select(e => e.emplacement).ToArray();
                // Renders until any enemy position differs from the snapshot or 60 s have passed.
                for (var clock = System.Diagnostics.Stopwatch.StartNew(); enemies.Select(e => e.emplacement).SequenceEqual(places) && clock.ElapsedMilliseconds < 60000;) Game.Render(engine);
                bob.Expect("#ennmove");
            }
        }
        finally { Stop(engine); }
    }

    [Fact]
    public void AHostedWarriorThatSeesAPlayerHitsOnlyWhenItsAttackTimerAllows()
    {
        var engine = StartMulti(true, "alice", "donjon.map");
        try
        {
            using (var bob = Peer.Join("bob"))
            {
                bob.Expect("#msg", "bob : vient de se connecter");
                var warrior = u_engine.Units.u_engine.myennemis.recu_tab(3)[0];
                warrior.emplacement.x = 1;
                warrior.emplacement.y = 7;
                typeof(u_ia.C_ennemi).GetField("orientation", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(warrior, 0); // looking up column 1 to the start corner
                for (var clock = System.Diagnostics.Stopwatch.StartNew(); clock.ElapsedMilliseconds < 4000;) Game.Render(engine);
                // The peer's own chat line comes back to it, so reading up to its echo collects
                // everything the host sent during the 4 s.
                bob.Send("#msg", "bob : fin");
                var seen = bob.Expect("#msg", "bob : fin");
                // Counts the triples #hitjoueur, 1, 7, which are hits carrying the warrior's cell
                // first. Within 4 s the attack timer must allow one or two of them.
                Assert.InRange(Enumerable.Range(2, seen.Count - 2).Count(i => seen[i - 2] == "#hitjoueur" && seen[i - 1] == "1" && seen[i] == "7"), 1, 2);
            }
        }
        finally { Stop(engine); }
    }

    // The host is the last (here the only) player of the list its enemies look through.
    [Fact]
    public void AHostedKamikazeThatSeesTheHostBlowsUp()
    {
        var engine = StartMulti(true, "alice", "donjon.map");
        try
        {
            var enemies = u_engine.Units.u_engine.myennemis;
            while (!enemies.copy_tab(new u_ia.C_ennemi[0], 1) || !enemies.copy_tab(new u_ia.C_ennemi[0], 3)) Game.Render(engine); // only the kamikazes play
            var orientation = typeof(u_ia.C_ennemi).GetField("orientation", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (var kamikaze in enemies.recu_tab(2)) orientation.SetValue(kamikaze, kamikaze.emplacement.x == 2 && kamikaze.emplacement.y == 4 ? 0 : 2); // (2, 4) looks up at the host (1, 1), the others away
            int life = Game.Player.carac.Life.actuel;
            for (var clock = System.Diagnostics.Stopwatch.StartNew(); clock.ElapsedMilliseconds < 6000;) Game.Render(engine);
            // Any loss of the host's life within 6 s counts as the blow.
            Assert.True(Game.Player.carac.Life.actuel < life);
        }
        finally { Stop(engine); }
    }

    [Fact]
    public void TheHostRelaysChatLinesAndMovesAndSendsItsOwnChat()
    {
        var engine = StartMulti(true, "alice", "donjon.map");
        try
        {
            using (var carol = Peer.Join("carol"))
            using (var bob = Joined(carol))
            {
                bob.Send("#msg", "bob : yo");
                carol.Expect("#msg", "bob : yo");
                // A move lists the old cell and then the new one, as x, y and floor each. The host
                // relays the same six fields to the other peer as #newposjoueur and draws the
                // mover at 2 0.6 1.
                bob.Send("#newposcli", "1", "1", "0", "2", "1", "0");
                carol.Expect("#newposjoueur", "1", "1", "0", "2", "1", "0");
                Assert.Contains("mesh meshes\\joueur.x 2 0.6 1", Chat(engine));
                // Raw point (60, 112) is the input line of the opened chat. Return sends the line
                // to the peers, prefixed with the host's nick.
                Game.Click(60, 112);
                Game.Type("salut");
                Game.Press(Keys.Return);
                carol.Expect("#msg", "alice : salut");
                Assert.Contains("alice : salut", Wait(engine));
            }
        }
        finally { Stop(engine); }
    }

    [Fact]
    public void TheHostAppliesAClientsHitAnswersItAndTellsWhenTheClientLeaves()
    {
        var engine = StartMulti(true, "alice", "donjon.map");
        try
        {
            using (var carol = Peer.Join("carol"))
            {
                var bob = Joined(carol);
                Game.Render(engine);
                var kamikaze = u_engine.Units.u_engine.myennemis.recu_tab(2)[0].emplacement;
                // recu_tab(2) holds three kamikazes here: indexes 0 and 2 are used, and two remain
                // after one kill.
                var selected = u_engine.Units.u_engine.myennemis.recu_tab(2)[2]; // the host's selection, moved in place of the killed one
                Game.Player.selection(selected.emplacement.x, selected.emplacement.y, "Kamikaze", ref u_engine.Units.u_engine.mymesh.map2);
                string x = kamikaze.x.ToString(), y = kamikaze.y.ToString();
                // The fields are the attacker's cell 1, 1, 0, then the enemy's cell on floor 0,
                // then 100 damage, which removes it.
                bob.Send("#hitennemi", "1", "1", "0", x, y, "0", "100");
                // The host announces the removal to the other peer and relays the hit itself as
                // #hitjoueur with the same fields.
                carol.Expect("#enndelpos", x, y, "0");
                carol.Expect("#hitjoueur", "1", "1", "0", x, y, "0", "100");
                Wait(engine);
                Assert.Equal(2, u_engine.Units.u_engine.myennemis.recu_tab(2).Length);
                // The removed enemy's cell in map1 is empty again.
                Assert.Equal("none", u_engine.Units.u_engine.mymesh.map1[0][kamikaze.x][kamikaze.y]._type);
                Assert.Same(selected, u_engine.Units.u_engine.myennemis.recu_tab(2)[Game.Player.selection_pos.posj]);
                bob.Send("#hitennemi", "1", "1", "0", selected.emplacement.x.ToString(), selected.emplacement.y.ToString(), "0", "100");
                carol.Expect("#enndelpos", selected.emplacement.x.ToString(), selected.emplacement.y.ToString(), "0");
                Wait(engine);
                // Killing the selected enemy clears the host's selection.
                Assert.False(Game.Player.selection_pos.exist);
                // Closing the socket is how the peer leaves. The host then sends #delclient and a
                // chat line, and drops the peer from the list that get_all_info fills.
                bob.Dispose();
                carol.Expect("#delclient", "bob");
                carol.Expect("#msg", "bob : vient de se déconnecter");
                u_jresau.r_player[] players = null;
                Game.Player.myreseau.get_all_info(ref players);
                Assert.DoesNotContain("bob", players.Select(player => player.name));
                Assert.Contains("bob : vient de se déconnecter", Chat(engine));
            }
        }
        finally { Stop(engine); }
    }

    [Fact]
    public void AJoinedGameLoadsTheServersMapShowsItsPlayersAndEnemiesAndSendsItsMovesChatAndHits()
    {
        var listener = new TcpListener(IPAddress.Loopback, 4545);
        listener.Start();
        var server = Task.Run(() =>
        {
            // Accepts one client, waits for its nick and scripts a host's handshake with one
            // enemy, a Kamikaze at (2, 4, 0).
            var peer = new Peer(listener.AcceptTcpClient());
            peer.Expect("bob");
            peer.Send("#newposjoueur", "1", "1", "0", "2", "1", "0", "OK"); // a broadcast made before the host's handshake
            peer.Send(File.ReadAllLines(Map));
            peer.Send("endomap", "10", "10", "bienvenue", "#newclient", "alice", "1", "1", "0", "#newennemi", "2", "4", "0", "Kamikaze");
            return peer;
        });
        u_engine.c_engine engine = null;
        try
        {
            engine = StartMulti(false, "bob", "127.0.0.1");
            // Result blocks until the fake host has sent its lines.
            using (var alice = server.Result)
            {
                // The client writes the received map lines to titoujtecul.tmp in the working
                // directory, and they must match the file line for line.
                Assert.Equal(File.ReadAllLines(Map), File.ReadAllLines("titoujtecul.tmp"));
                string frame = Wait(engine);
                Assert.Contains("mesh meshes\\joueur.x 1 0.6 1", frame);
                // The enemy from the handshake is drawn at 2 0 4 for its cell (2, 4).
                Assert.Contains("mesh meshes\\Zobi la mouche 2 0 4", frame);
                alice.Send("#msg", "alice : " + new string('x', 40), "#msg", "alice : salut", "#newposjoueur", "1", "1", "0", "3", "1", "0");
                frame = Chat(engine);
                Assert.Contains("alice : salut", frame);
                Assert.Contains("text 5 82 " + new string('x', 7), frame); // the long line goes on over two chat lines
                Assert.Contains("mesh meshes\\joueur.x 3 0.6 1", frame);
                Game.Click(60, 112);
                Game.Type("coucou");
                Game.Click(215, 113);
                alice.Expect("#msg", "bob : coucou");
                // Clicking cell (2, 1) walks there over 30 frames, and the client reports the move
                // with the old cell first.
                Game.ClickCell(engine, 2, 1);
                Game.Render(engine, 30);
                alice.Expect("#newposcli", "1", "1", "0", "2", "1", "0");
                for (int i = 0; i < 6; i++) Game.Press(Keys.S);
                Game.ClickCell(engine, 2, 4);
                Thread.Sleep(2000); // c_player.attaque: one hit each 2 s
                Game.Press(Keys.X);
                // The client's hit carries its cell 2, 1, 0, the target 2, 4, 0 and 20 damage.
                alice.Expect("#hitennemi", "2", "1", "0", "2", "4", "0", "20");
                alice.Send("#hitjoueur", "2", "1", "0", "2", "4", "0", "20");
                Assert.Contains("mesh meshes\\carre.x 2", Wait(engine));
                // Adds an enemy at (4, 4), removes the one at (2, 4) and adds one at (3, 4), so
                // the next hit must name (3, 4).
                alice.Send("#newennemi", "4", "4", "0", "Kamikaze", "#enndelpos", "2", "4", "0", "#newennemi", "3", "4", "0", "Kamikaze");
                Wait(engine);
                Game.ClickCell(engine, 3, 4);
                Thread.Sleep(2000);
                Game.Press(Keys.X);
                alice.Expect("#hitennemi", "2", "1", "0", "3", "4", "0", "20");
                Game.ClickCell(engine, 2, 4); // the removed enemy's cell is hovered as an empty one
                Assert.Contains("meshes\\plop2.bmp", Wait(engine));
            }
        }
        finally
        {
            listener.Stop();
            // engine stays null when StartMulti threw, and then there is nothing to stop.
            if (engine != null) Game.Stop(engine);
        }
    }

    // Two joins at once each read a whole handshake; a connection that leaves before its nick leaves the host serving; serverstop closes the port.
    [Fact]
    public void JoinsAtOnceAndADroppedJoinKeepTheHostServingUntilItStops()
    {
        var engine = StartMulti(true, "alice", "donjon.map");
        try
        {
            var join = File.ReadAllLines(Map).Concat(new[] { "endomap" }).ToArray();
            using (var carol = Peer.Join("carol"))
            using (var bob = Peer.Join("bob"))
            {
                foreach (var peer in new[] { carol, bob })
                {
                    peer.Expect("OK");
                    // Each of two joins made back to back reads OK and then the map and endomap
                    // unbroken, so the handshakes do not interleave.
                    Assert.Equal(join, join.Select(line => peer.Read()).ToArray());
                }
                // This connection closes without sending a nick; the later chat relay shows the
                // host still serves.
                new TcpClient("127.0.0.1", 4545).Close();
                Thread.Sleep(500);
                carol.Send("#msg", "carol : yo");
                bob.Expect("#msg", "carol : yo");
                Game.Player.clientorserveur.serverstop();
                // After serverstop nothing listens on 4545, so connecting is refused.
                Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", 4545));
            }
        }
        finally { Stop(engine); }
    }

    // A host that turns the nick down closes the connection: the join fails, and the client's sends don't wait for ever.
    [Fact]
    public void AJoinTurnedDownLeavesTheClientsSendsFree()
    {
        var listener = new TcpListener(IPAddress.Loopback, 4545);
        listener.Start();
        Task.Run(() =>
        {
            // The fake host reads the nick and closes without sending OK, turning the join down.
            using (var host = new Peer(listener.AcceptTcpClient())) host.Expect("bob");
        });
        var engine = Game.Start();
        try
        {
            // The running engine is passed in so that finally can stop it even though StartMulti
            // throws.
            Assert.ThrowsAny<Exception>(() => StartMulti(false, "bob", "127.0.0.1", engine));
            // Wait returns false if msg_client is still blocked after 5 s.
            Assert.True(Task.Run(() => Game.Player.clientorserveur.msg_client("bob : hop")).Wait(5000));
        }
        finally
        {
            listener.Stop();
            Game.Stop(engine);
        }
    }
}
