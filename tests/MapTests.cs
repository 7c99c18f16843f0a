/*
 * Checks the map loader, the sort of its cells and the A* path on the shipped map. The loader
 * gives the [floor][x][y] cell array, the sizes and the start cell through ref parameters, or
 * false on a bad file; the sort turns that array into per-floor groups that each pair an object
 * with its cells. The path test reads the static mesh, and the last test reloads what a running
 * solo game saves on K.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The map loader and sort (u_load) and the A* path (C_Astar) that a solo game rests on.
public class MapTests
{
    static readonly string Map = Path.Combine(Game.Root, "donjon.map");

    [Fact]
    public void TheLoaderReadsTheShippedMapAndTheSortGroupsEveryCell()
    {
        u_load.objet_map[][][] map = null;
        int x = 0, y = 0, floors = 0, count = 0, floor = 0, startX = 0, startY = 0;
        Assert.True(u_load.Units.u_load.load_map(ref map, ref x, ref y, ref floors, ref count, ref floor, ref startX, ref startY, Map, 'o'));
        // floors works as the last floor index: it reads 1, and the loop below visits floors 0 and
        // 1. The start cell is (1, 1).
        Assert.Equal(new[] { 10, 10, 1, 0, 1, 1 }, new[] { x, y, floors, floor, startX, startY });
        Assert.Equal("Gentil petit briveria", map[0][7][2]._type);
        var groups = u_load.Units.u_load.tri_map(map, x, y, floors, floor, count);
        var npc = System.Array.Find(groups[0], g => g.objet._type == "Gentil petit briveria");
        Assert.Equal((7, 2), (npc.tab_etage[0].x, npc.tab_etage[0].y));
        for (int f = 0; f <= floors; f++)
        {
            var cells = new System.Collections.Generic.HashSet<(int, int)>();
            foreach (var group in groups[f])
                foreach (var cell in group.tab_etage)
                    cells.Add((cell.x, cell.y));
            // The set drops cells listed twice, so 100 entries for a 10 by 10 floor means every
            // cell falls in at least one group.
            Assert.Equal(x * y, cells.Count);
        }
    }

    [Fact]
    public void TheLoaderRefusesAMapWithABadNumber()
    {
        string broken = Path.Combine(Path.GetTempPath(), "garrofen-broken.map");
        // "dix" stands where a number is read, so load_map must return false instead of throwing.
        File.WriteAllLines(broken, new[] { "10", "dix", "1", "100" });
        u_load.objet_map[][][] map = null;
        int x = 0, y = 0, floors = 0, count = 0, floor = 0, startX = 0, startY = 0;
        Assert.False(u_load.Units.u_load.load_map(ref map, ref x, ref y, ref floors, ref count, ref floor, ref startX, ref startY, broken, 'o'));
    }

    [Fact]
    public void ThePathGoesAroundWhatBlocksItOneCellAtATime()
    {
        u_engine.Units.u_engine.mymesh = new u_mesh.c_mesh(Map, 'o');
        var astar = new u_astar.C_Astar();
        astar.init_sg(1, 1, 1, 3, 0, 10, 10, u_engine.Units.u_engine.mymesh.map2);
        int px = 1, py = 1;
        // chemin runs goal-first, so it is walked from its end. Each step must touch the previous
        // one, diagonals allowed, and be a "none" cell in map1. An empty path leaves (1, 1) and
        // fails the final check.
        for (int i = astar.chemin.Length - 1; i >= 0; i--)
        {
            var step = astar.chemin[i];
            Assert.True(System.Math.Abs(step.X - px) <= 1 && System.Math.Abs(step.Y - py) <= 1);
            Assert.Equal("none", u_engine.Units.u_engine.mymesh.map1[0][step.X][step.Y]._type);
            px = step.X;
            py = step.Y;
        }
        Assert.Equal((1, 3), (px, py));
    }

    // K saves the map the game started from: a Boss and a chest cell come back as the loader reads them, and the loader lets the file go.
    [Fact]
    public void ASavedMapWithABossAndAChestLoadsBack()
    {
        var engine = Game.StartSolo("donjon.map");
        Game.ClickCell(engine, 3, 1);
        Game.Render(engine, 5);
        var lines = File.ReadAllLines("donjon.map").ToList();
        lines[4] = "Boss";
        lines.InsertRange(10, new[] { "Gros", "3", "Bob<quest>Salut</quest>" });
        lines[13] = "Coffre";
        lines.Insert(19, "Epee");
        File.WriteAllLines("donjon.map", lines);
        Game.Press(Keys.K);
        string saved = Path.GetFullPath("pipicaca.map");
        Game.Stop(engine);
        u_load.objet_map[][][] map = null;
        int x = 0, y = 0, floors = 0, count = 0, floor = 0, startX = 0, startY = 0;
        Assert.True(u_load.Units.u_load.load_map(ref map, ref x, ref y, ref floors, ref count, ref floor, ref startX, ref startY, saved, 'o'));
        Assert.Equal(("Gros", 3, "Bob<quest>Salut</quest>"), (map[0][0][0].contenu.Name, map[0][0][0].niveau, map[0][0][0].script));
        Assert.Equal(("Coffre", "Epee"), (map[0][0][1]._type, map[0][0][1].contenu.Name));
        Assert.Equal("Mur", map[0][0][2]._type);
        // Appending nothing leaves the file unchanged but opens it for writing, which throws if a
        // handle without write sharing still holds it.
        File.AppendAllText(saved, "");
    }
}
