/*
 * Drives one enemy on a tile grid. Each traitement variant does one of a few things per call,
 * gated by timers: advance one cell along the path produced by its thread object, request a new
 * path (to Waypoint, to a random cell or to a player), or test a rectangular view zone ahead of it
 * and hit a player found there. Three C_timer fields pace this: timer spaces steps, turns and
 * retries, bouge spaces Waypoint requests, and attaque spaces hits. A step moves the enemy's
 * object in mapobj from the old cell to the new one, copies the new coordinates into
 * ma[petg][posi].tab_etage[SlotColumn], and may send the move through myplayer.clientorserveur.
 * The single-player variants take one player position, while the _res variants and traitementres
 * scan an r_player array and keep the index of the player they find.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectInput;
using Microsoft.DirectX.AudioVideoPlayback;
using Microsoft.DirectX.DirectSound;
using Borland.Delphi;
using Borland.Vcl;

namespace u_ia
{
    /// <summary>
    /// Metaclass type used as the Self parameter of the static class-level methods below, such as
    /// ClassName and InheritsFrom.
    /// </summary>
    public class C_ennemiClass : TClass { }
    [TUnitNameAttribute("u_ia")]
    public partial class C_ennemi
    {
        /// <summary>
        /// Paces steps along a path, quarter turns and retries; the methods re-arm it with 100, 200
        /// or 5000 ms after path requests or when a path runs out.
        /// </summary>
        internal u_timer.C_timer timer;
        /// <summary>
        /// Cooldown between hits, re-armed with 4000 ms in traitement_k and 2000 ms in the _res
        /// variants after a hit.
        /// </summary>
        internal u_timer.C_timer attaque;
        /// <summary>
        /// Spaces requests for a path back to Waypoint; traitement and traitementres re-arm it to
        /// 30000 ms on every call in which the thread reports finished, and traitement_k pushes it
        /// back 5000 ms after steps, hits and sightings.
        /// </summary>
        internal u_timer.C_timer bouge;
        /// <summary>
        /// Path worker: SetParameters(fromX, fromY, toX, toY, floor, width, height, map) followed
        /// by Execute starts a job, is_finished selects which branch the traitement methods take,
        /// fred.retourne_ck yields the next cell, and an empty fred.chemin ends the walk.
        /// </summary>
        internal u_threadastar.fred_aster thread;
        internal u_load.objet_map objet;
        /// <summary>
        /// Patrol target, requested when bouge (in traitement_kres, timer) expires with no player
        /// in sight.
        /// </summary>
        internal u_astar.T_Move Waypoint;
        /// <summary>
        /// Sighting flag set by the player scans and by attak. traitement_k, traitement_kres and
        /// traitement_w read it to switch to pursuit or attack. Only traitement_k and
        /// traitement_wres clear it.
        /// </summary>
        internal bool Spotted;
        /// <summary>
        /// Set by traitement_w on each call to whether the single player is in the view zone;
        /// unlike Spotted it is rebuilt from scratch every call.
        /// </summary>
        internal bool pipi;
        /// <summary>
        /// Index into the joueurs array of the player last found by traitement_kres or
        /// traitement_wres; it picks the target for chasing and hitting.
        /// </summary>
        internal int id_kres;
        /// <summary>
        /// Facing 0..3: 0 looks toward smaller y, 1 toward smaller x, 2 toward larger y and 3
        /// toward larger x. Every view test switches on it.
        /// </summary>
        internal int orientation;
        /// <summary>
        /// Width of the view zone across the facing. Integer halving means widths 4 and 5 both give
        /// ±2 cells, a 5-cell band.
        /// </summary>
        internal int tlargeur;
        /// <summary>
        /// Depth of the view zone along the facing, counted inclusively from the enemy's own row or
        /// column, so a depth of 6 covers 7 rows.
        /// </summary>
        internal int tlongueur;
        internal int peur;
        internal t_detect detect;
        internal bool deplacement;
        /// <summary>
        /// Tick count from GetCurrentTime, cast to int, stamped on steps and path requests.
        /// </summary>
        internal int frequence;
        /// <summary>
        /// Hit range for traitement_kres. It is compared with fred.pythagore between the enemy and
        /// its target; at or below it the enemy hits instead of chasing.
        /// </summary>
        internal int porte;
        internal u_partic.TParticle particle;
        public Health Life;
        public bool vivant;
        /// <summary>
        /// posi, SlotColumn and petg locate this enemy's record: ma[petg][posi] holds its object,
        /// and tab_etage[SlotColumn] of that record receives each new cell.
        /// </summary>
        public int posi;
        public int SlotColumn;
        public int petg;
        /// <summary>
        /// Current cell. The stepping blocks use it to clear the old mapobj cell and, after
        /// reassignment, to fill the new one.
        /// </summary>
        public u_astar.T_Move emplacement;

        /// <summary>
        /// Single-player sentry. While the thread reports finished, it walks the path one cell per
        /// timer period. Otherwise it requests the Waypoint path when bouge expires, or else turns
        /// a quarter on each timer expiry, and then tests the player against the view zone. Returns
        /// true when (joueurx, joueury) is in the zone, after sending the enemy toward a random
        /// cell of floor etge.
        /// </summary>
        public bool traitement(int etge, int tx, int ty, int joueurx, int joueury, ref u_load.objet_map[][][] mapobj, ref u_load.t_object[][] ma, bool kam)
        {
            bool Result;
            int rand_x;
            int rand_y;
            u_astar.T_Move move;
            Result = false;
            if (this.thread.is_finished())
            {
                // Re-armed on every call in this branch, so bouge expires only 30 s after the
                // thread last reported finished.
                this.bouge.Arm(30000);
                if (this.timer.ConsumeExpired())
                {
                    // retourne_ck gives the next cell from the current one on floor etge; getting
                    // the same cell back means no step this period.
                    move = this.thread.fred.retourne_ck(this.emplacement.x, this.emplacement.y, etge, ref mapobj);
                    if (move.x != this.emplacement.x || move.y != this.emplacement.y)
                    {
                        // Only when game_type is 's' is the move sent, as old x, y, floor and then
                        // new x, y, floor, all as decimal strings.
                        if (u_engine.Units.u_engine.myplayer.game_type == 's')
                        {
                            u_engine.Units.u_engine.myplayer.clientorserveur.send_ennemi_move(Borland.Vcl.Units.SysUtils.IntToStr(this.emplacement.x), Borland.Vcl.Units.SysUtils.IntToStr(this.emplacement.y), Borland.Vcl.Units.SysUtils.IntToStr(etge), Borland.Vcl.Units.SysUtils.IntToStr(move.x), Borland.Vcl.Units.SysUtils.IntToStr(move.y), Borland.Vcl.Units.SysUtils.IntToStr(etge));
                        }
                        // The old cell must be emptied before emplacement is overwritten, because
                        // it is addressed through emplacement. Example: a step from (4,7) to (4,6)
                        // sets _type and Name of [etge][4][7] to "none", then puts
                        // ma[petg][posi].objet at [etge][4][6].
                        mapobj[etge][this.emplacement.x][this.emplacement.y]._type = "none";
                        mapobj[etge][this.emplacement.x][this.emplacement.y].Name = "none";
                        this.emplacement = move;
                        // Keeps the record in ma in step with emplacement, so the stored position
                        // matches the grid cell that holds the object.
                        ma[this.petg][this.posi].tab_etage[this.SlotColumn].x = this.emplacement.x;
                        ma[this.petg][this.posi].tab_etage[this.SlotColumn].y = this.emplacement.y;
                        mapobj[etge][this.emplacement.x][this.emplacement.y] = ma[this.petg][this.posi].objet;
                        this.frequence = (int)Borland.Vcl.Units.Windows.GetCurrentTime();
                    }
                    // A null or empty chemin counts as the end of the path: the job is finished
                    // and the next step check is held off for 5 s.
                    if ((this.thread.fred.chemin != null?this.thread.fred.chemin.Length:0) == 0)
                    {
                        this.thread.finish();
                        this.timer.Arm(5000);
                    }
                }
            }
            else
            {
                // ConsumeExpired restarts bouge's period, so while the thread stays busy the
                // Waypoint request repeats at bouge's last armed latency.
                if (this.bouge.ConsumeExpired())
                {
                    this.thread.SetParameters(this.emplacement.x, this.emplacement.y, this.Waypoint.x, this.Waypoint.y, etge, tx, ty, ma);
                    this.thread.Execute();
                    // The next timer expiry either steps or turns, depending on which branch the
                    // thread state selects.
                    this.timer.Arm(100);
                }
                else
                {
                    if (this.timer.ConsumeExpired())
                    {
                        // One quarter turn per timer period: 0, 1, 2, 3, then back to 0.
                        this.orientation = (this.orientation+1)%4;
                    }
                }
                // View zone: a rectangle tlargeur/2 cells to each side of the facing axis and
                // tlongueur cells ahead, edges included. Example: enemy at (10,10), tlargeur 4,
                // tlongueur 6, facing 0: the player is seen for x in 8..12 and y in 4..10.
                switch((this.orientation))
                {
                    case 0:
                    {
                        if ((joueurx >= this.emplacement.x - this.tlargeur/2)  &&  (joueurx <= this.emplacement.x + this.tlargeur/2)  &&  (joueury <= this.emplacement.y)  &&  (joueury >= this.emplacement.y - this.tlongueur))
                        {
                            Result = true;
                        }
                        break;
                    }
                    case 1:
                    {
                        if ((joueury >= this.emplacement.y - this.tlargeur/2)  &&  (joueury <= this.emplacement.y + this.tlargeur/2)  &&  (joueurx <= this.emplacement.x)  &&  (joueurx >= this.emplacement.x - this.tlongueur))
                        {
                            Result = true;
                        }
                        break;
                    }
                    case 2:
                    {
                        if ((joueurx >= this.emplacement.x - this.tlargeur/2)  &&  (joueurx <= this.emplacement.x + this.tlargeur/2)  &&  (joueury >= this.emplacement.y)  &&  (joueury <= this.emplacement.y + this.tlongueur))
                        {
                            Result = true;
                        }
                        break;
                    }
                    case 3:
                    {
                        if ((joueury >= this.emplacement.y - this.tlargeur/2)  &&  (joueury <= this.emplacement.y + this.tlargeur/2)  &&  (joueurx >= this.emplacement.x)  &&  (joueurx <= this.emplacement.x + this.tlongueur))
                        {
                            Result = true;
                        }
                        break;
                    }
                }
                // On a sighting the current job is dropped and a path to a random cell of
                // mapobj[etge] is started. Random(n) yields 0..n-1, and rand_y is bounded by the
                // length of the chosen column.
                if (Result)
                {
                    this.thread.finish();
                    rand_x = Borland.Delphi.Units.System.Random(mapobj[etge] != null?mapobj[etge].Length:0);
                    rand_y = Borland.Delphi.Units.System.Random(mapobj[etge][rand_x] != null?mapobj[etge][rand_x].Length:0);
                    this.thread.SetParameters(this.emplacement.x, this.emplacement.y, rand_x, rand_y, etge, tx, ty, ma);
                    this.thread.Execute();
                    this.timer.Arm(100);
                    this.frequence = (int)Borland.Vcl.Units.Windows.GetCurrentTime();
                }
            }
            return Result;
        }

        /// <summary>
        /// Single-player chaser. It first steps along the path when the thread reports finished and
        /// timer has expired. If kam is true or a sighting is carried in Spotted, it then hits the
        /// player in range or requests a path toward them. Otherwise it requests the Waypoint path
        /// when bouge expires, or looks in a random direction.
        /// </summary>
        public void traitement_k(int etge, int tx, int ty, int joueurx, int joueury, ref u_load.objet_map[][][] mapobj, ref u_load.t_object[][] ma, bool kam)
        {
            u_astar.T_Move move;
            if (this.thread.is_finished())
            {
                if (this.timer.ConsumeExpired())
                {
                    move = this.thread.fred.retourne_ck(this.emplacement.x, this.emplacement.y, etge, ref mapobj);
                    if (move.x != this.emplacement.x || move.y != this.emplacement.y)
                    {
                        if (u_engine.Units.u_engine.myplayer.game_type == 's')
                        {
                            u_engine.Units.u_engine.myplayer.clientorserveur.send_ennemi_move(Borland.Vcl.Units.SysUtils.IntToStr(this.emplacement.x), Borland.Vcl.Units.SysUtils.IntToStr(this.emplacement.y), Borland.Vcl.Units.SysUtils.IntToStr(etge), Borland.Vcl.Units.SysUtils.IntToStr(move.x), Borland.Vcl.Units.SysUtils.IntToStr(move.y), Borland.Vcl.Units.SysUtils.IntToStr(etge));
                        }
                        mapobj[etge][this.emplacement.x][this.emplacement.y]._type = "none";
                        mapobj[etge][this.emplacement.x][this.emplacement.y].Name = "none";
                        this.emplacement = move;
                        ma[this.petg][this.posi].tab_etage[this.SlotColumn].x = this.emplacement.x;
                        ma[this.petg][this.posi].tab_etage[this.SlotColumn].y = this.emplacement.y;
                        mapobj[etge][this.emplacement.x][this.emplacement.y] = ma[this.petg][this.posi].objet;
                        // Each step pushes bouge back 5 s, so the Waypoint request waits at least
                        // that long after the latest step.
                        this.bouge.Arm(5000);
                    }
                    if ((this.thread.fred.chemin != null?this.thread.fred.chemin.Length:0) == 0)
                    {
                        this.thread.finish();
                        this.bouge.Arm(5000);
                    }
                }
            }
            // kam forces pursuit whatever the view zone holds; Spotted carries a sighting from the
            // previous call or from attak.
            if (kam || this.Spotted)
            {
                // The straight-line distance must be under 5 cells. Because of the && order,
                // attaque is consumed only when the player is in range, so an out-of-range call
                // does not restart the cooldown. Example: an offset of (3,4) gives exactly 5,
                // which is out of range, so the enemy chases instead. In range but still cooling
                // down also falls through to chasing.
                if (5 > Borland.Delphi.Units.System.Sqrt(((joueurx - this.emplacement.x)*(joueurx - this.emplacement.x)) + ((joueury - this.emplacement.y)*(joueury - this.emplacement.y)))  &&  this.attaque.ConsumeExpired())
                {
                    this.particle.add_part_player(100, this.emplacement.x, this.emplacement.y, joueurx, joueury);
                    // Hit: particle.add_part_player from the enemy's cell to the player, then
                    // myplayer.suicide with 10 and both cells. attaque then blocks another hit for
                    // 4 s, the current path is dropped and bouge waits 5 s.
                    u_engine.Units.u_engine.myplayer.suicide(10, this.emplacement.x, this.emplacement.y, joueurx, joueury);
                    this.attaque.Arm(4000);
                    this.thread.finish();
                    this.bouge.Arm(5000);
                }
                else
                {
                    // While kam stays true, this requests a fresh path to the player on every call
                    // that does not hit.
                    this.thread.SetParameters(this.emplacement.x, this.emplacement.y, joueurx, joueury, etge, tx, ty, ma);
                    this.thread.Execute();
                    // With Spotted cleared, pursuit continues on the next call only if kam is true
                    // or a new scan sees the player.
                    this.Spotted = false;
                }
            }
            else
            {
                // bouge is pushed back by every step, hit and sighting, so the patrol resumes only
                // after 5 s without any of them.
                if (this.bouge.ConsumeExpired())
                {
                    this.thread.SetParameters(this.emplacement.x, this.emplacement.y, this.Waypoint.x, this.Waypoint.y, etge, tx, ty, ma);
                    this.thread.Execute();
                    this.timer.Arm(200);
                }
                else
                {
                    // Picks a random facing on each call in which bouge has not expired, and drops
                    // any earlier sighting before testing the zone.
                    this.orientation = Borland.Delphi.Units.System.Random(4);
                    this.Spotted = false;
                    switch((this.orientation))
                    {
                        case 0:
                        {
                            if ((joueurx >= this.emplacement.x - this.tlargeur/2)  &&  (joueurx <= this.emplacement.x + this.tlargeur/2)  &&  (joueury <= this.emplacement.y)  &&  (joueury >= this.emplacement.y - this.tlongueur))
                            {
                                // A sighting also pushes the Waypoint request back 5 s, and
                                // Spotted sends the next call into the pursuit branch.
                                this.Spotted = true;
                                this.bouge.Arm(5000);
                            }
                            break;
                        }
                        case 1:
                        {
                            if ((joueury >= this.emplacement.y - this.tlargeur/2)  &&  (joueury <= this.emplacement.y + this.tlargeur/2)  &&  (joueurx <= this.emplacement.x)  &&  (joueurx >= this.emplacement.x - this.tlongueur))
                            {
                                this.Spotted = true;
                                this.bouge.Arm(5000);
                            }
                            break;
                        }
                        case 2:
                        {
                            if ((joueurx >= this.emplacement.x - this.tlargeur/2)  &&  (joueurx <= this.emplacement.x + this.tlargeur/2)  &&  (joueury >= this.emplacement.y)  &&  (joueury <= this.emplacement.y + this.tlongueur))
                            {
                                this.Spotted = true;
                                this.bouge.Arm(5000);
                            }
                            break;
                        }
                        case 3:
                        {
                            if ((joueury >= this.emplacement.y - this.tlargeur/2)  &&  (joueury <= this.emplacement.y + this.tlargeur/2)  &&  (joueurx >= this.emplacement.x)  &&  (joueurx <= this.emplacement.x + this.tlongueur))
                            {
                                this.Spotted = true;
                                this.bouge.Arm(5000);
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chaser over a player list. It steps along the path while the thread reports finished.
        /// Otherwise, if kam.Seen or Spotted, it hits joueurs[id_kres] within porte or requests a
        /// path toward that player. Failing both, it alternates between Waypoint requests on timer
        /// expiry and scans of the list in the current orientation.
        /// </summary>
        public void traitement_kres(int etge, int tx, int ty, int joueurx, int joueury, u_jresau.r_player[] joueurs, ref u_load.objet_map[][][] mapobj, ref u_load.t_object[][] ma, t_repere kam)
        {
            int i;
            u_astar.T_Move move;
            if (this.thread.is_finished())
            {
                if (this.timer.ConsumeExpired())
                {
                    move = this.thread.fred.retourne_ck(this.emplacement.x, this.emplacement.y, etge, ref mapobj);
                    if (move.x != this.emplacement.x || move.y != this.emplacement.y)
                    {
                        // Unlike traitement, the move is sent whatever the value of game_type.
                        u_engine.Units.u_engine.myplayer.clientorserveur.send_ennemi_move(Borland.Vcl.Units.SysUtils.IntToStr(this.emplacement.x), Borland.Vcl.Units.SysUtils.IntToStr(this.emplacement.y), Borland.Vcl.Units.SysUtils.IntToStr(etge), Borland.Vcl.Units.SysUtils.IntToStr(move.x), Borland.Vcl.Units.SysUtils.IntToStr(move.y), Borland.Vcl.Units.SysUtils.IntToStr(etge));
                        mapobj[etge][this.emplacement.x][this.emplacement.y]._type = "none";
                        mapobj[etge][this.emplacement.x][this.emplacement.y].Name = "none";
                        this.emplacement = move;
                        ma[this.petg][this.posi].tab_etage[this.SlotColumn].x = this.emplacement.x;
                        ma[this.petg][this.posi].tab_etage[this.SlotColumn].y = this.emplacement.y;
                        mapobj[etge][this.emplacement.x][this.emplacement.y] = ma[this.petg][this.posi].objet;
                        this.frequence = (int)Borland.Vcl.Units.Windows.GetCurrentTime();
                    }
                    if ((this.thread.fred.chemin != null?this.thread.fred.chemin.Length:0) == 0)
                    {
                        this.thread.finish();
                        this.timer.Arm(5000);
                    }
                }
            }
            else
            {
                if (kam.Seen || this.Spotted)
                {
                    // The target is joueurs[id_kres], and the range test comes first, so attaque
                    // is consumed only within porte. Example: with porte 3, a pythagore value of 3
                    // hits and 4 chases.
                    if (this.porte >= this.thread.fred.pythagore(this.emplacement.x, this.emplacement.y, joueurs[this.id_kres].PosX, joueurs[this.id_kres].PosY)  &&  this.attaque.ConsumeExpired())
                    {
                        this.particle.add_part_player(100, this.emplacement.x, this.emplacement.y, joueurs[this.id_kres].PosX, joueurs[this.id_kres].PosY);
                        u_engine.Units.u_engine.myplayer.suicide(10, this.emplacement.x, this.emplacement.y, joueurs[this.id_kres].PosX, joueurs[this.id_kres].PosY);
                        this.attaque.Arm(2000);
                    }
                    else
                    {
                        // Out of range or still cooling down: request a path to the target and
                        // check the timer again after 200 ms.
                        this.thread.SetParameters(this.emplacement.x, this.emplacement.y, joueurs[this.id_kres].PosX, joueurs[this.id_kres].PosY, etge, tx, ty, ma);
                        this.thread.Execute();
                        this.timer.Arm(200);
                        this.frequence = (int)Borland.Vcl.Units.Windows.GetCurrentTime();
                    }
                }
                else
                {
                    // With no sighting, a timer expiry requests the Waypoint path; other calls
                    // scan players. Orientation is never changed in this method.
                    if (this.timer.ConsumeExpired())
                    {
                        this.thread.SetParameters(this.emplacement.x, this.emplacement.y, this.Waypoint.x, this.Waypoint.y, etge, tx, ty, ma);
                        this.thread.Execute();
                        this.timer.Arm(200);
                        this.frequence = (int)Borland.Vcl.Units.Windows.GetCurrentTime();
                    }
                    else
                    {
                        i = 0;
                        // The scan stops at the first player in the zone, so with several in view
                        // the lowest index wins, and a null or empty list is skipped. Nothing in
                        // this method clears Spotted.
                        while (((i < (joueurs != null?joueurs.Length:0)) && (!this.Spotted)))
                        {
                            switch((this.orientation))
                            {
                                case 0:
                                {
                                    if ((joueurs[i].PosX >= this.emplacement.x - this.tlargeur/2)  &&  (joueurs[i].PosX <= this.emplacement.x + this.tlargeur/2)  &&  (joueurs[i].PosY <= this.emplacement.y)  &&  (joueurs[i].PosY >= this.emplacement.y - this.tlongueur))
                                    {
                                        this.Spotted = true;
                                        this.id_kres = i;
                                    }
                                    break;
                                }
                                case 1:
                                {
                                    if ((joueurs[i].PosY >= this.emplacement.y - this.tlargeur/2)  &&  (joueurs[i].PosY <= this.emplacement.y + this.tlargeur/2)  &&  (joueurs[i].PosX <= this.emplacement.x)  &&  (joueurs[i].PosX >= this.emplacement.x - this.tlongueur))
                                    {
                                        this.Spotted = true;
                                        this.id_kres = i;
                                    }
                                    break;
                                }
                                case 2:
                                {
                                    if ((joueurs[i].PosX >= this.emplacement.x - this.tlargeur/2)  &&  (joueurs[i].PosX <= this.emplacement.x + this.tlargeur/2)  &&  (joueurs[i].PosY >= this.emplacement.y)  &&  (joueurs[i].PosY <= this.emplacement.y + this.tlongueur))
                                    {
                                        this.Spotted = true;
                                        this.id_kres = i;
                                    }
                                    break;
                                }
                                case 3:
                                {
                                    if ((joueurs[i].PosY >= this.emplacement.y - this.tlargeur/2)  &&  (joueurs[i].PosY <= this.emplacement.y + this.tlargeur/2)  &&  (joueurs[i].PosX >= this.emplacement.x)  &&  (joueurs[i].PosX <= this.emplacement.x + this.tlongueur))
                                    {
                                        this.Spotted = true;
                                        this.id_kres = i;
                                    }
                                    break;
                                }
                            }
                            i++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sight-driven variant over a player list. Every call rescans the players in the current
        /// orientation. With nobody seen, it walks the path when the thread reports finished, or on
        /// timer expiry sends the enemy toward a random cell of a tx by ty grid. With somebody
        /// seen, it hits joueurs[id_kres] whenever attaque has expired, at any distance inside the
        /// zone.
        /// </summary>
        public void traitement_wres(int etge, int tx, int ty, u_jresau.r_player[] joueurs, ref u_load.objet_map[][][] mapobj, ref u_load.t_object[][] ma)
        {
            int i;
            int rand_x;
            int rand_y;
            u_astar.T_Move move;
            // Spotted is rebuilt on every call, including any value set by attak, so hits happen
            // only while a player is in the zone on this call.
            this.Spotted = false;
            i = 0;
            while ((i <= ((joueurs != null?joueurs.Length:0) - 1)  &&  !this.Spotted))
            {
                switch((this.orientation))
                {
                    case 0:
                    {
                        if ((joueurs[i].PosX >= this.emplacement.x - this.tlargeur/2)  &&  (joueurs[i].PosX <= this.emplacement.x + this.tlargeur/2)  &&  (joueurs[i].PosY <= this.emplacement.y)  &&  (joueurs[i].PosY >= this.emplacement.y - this.tlongueur))
                        {
                            this.Spotted = true;
                            this.id_kres = i;
                        }
                        break;
                    }
                    case 1:
                    {
                        if ((joueurs[i].PosY >= this.emplacement.y - this.tlargeur/2)  &&  (joueurs[i].PosY <= this.emplacement.y + this.tlargeur/2)  &&  (joueurs[i].PosX <= this.emplacement.x)  &&  (joueurs[i].PosX >= this.emplacement.x - this.tlongueur))
                        {
                            this.Spotted = true;
                            this.id_kres = i;
                        }
                        break;
                    }
                    case 2:
                    {
                        if ((joueurs[i].PosX >= this.emplacement.x - this.tlargeur/2)  &&  (joueurs[i].PosX <= this.emplacement.x + this.tlargeur/2)  &&  (joueurs[i].PosY >= this.emplacement.y)  &&  (joueurs[i].PosY <= this.emplacement.y + this.tlongueur))
                        {
                            this.Spotted = true;
                            this.id_kres = i;
                        }
                        break;
                    }
                    case 3:
                    {
                        if ((joueurs[i].PosY >= this.emplacement.y - this.tlargeur/2)  &&  (joueurs[i].PosY <= this.emplacement.y + this.tlargeur/2)  &&  (joueurs[i].PosX >= this.emplacement.x)  &&  (joueurs[i].PosX <= this.emplacement.x + this.tlongueur))
                        {
                            this.Spotted = true;
                            this.id_kres = i;
                        }
                        break;
                    }
                }
                i++;
            }
            // A sighting skips stepping even when a path is ready, so the enemy stays on its cell
            // while hitting.
            if (this.thread.is_finished() && !this.Spotted)
            {
                if (this.timer.ConsumeExpired())
                {
                    move = this.thread.fred.retourne_ck(this.emplacement.x, this.emplacement.y, etge, ref mapobj);
                    if (move.x != this.emplacement.x || move.y != this.emplacement.y)
                    {
                        u_engine.Units.u_engine.myplayer.clientorserveur.send_ennemi_move(Borland.Vcl.Units.SysUtils.IntToStr(this.emplacement.x), Borland.Vcl.Units.SysUtils.IntToStr(this.emplacement.y), Borland.Vcl.Units.SysUtils.IntToStr(etge), Borland.Vcl.Units.SysUtils.IntToStr(move.x), Borland.Vcl.Units.SysUtils.IntToStr(move.y), Borland.Vcl.Units.SysUtils.IntToStr(etge));
                        mapobj[etge][this.emplacement.x][this.emplacement.y]._type = "none";
                        mapobj[etge][this.emplacement.x][this.emplacement.y].Name = "none";
                        this.emplacement = move;
                        ma[this.petg][this.posi].tab_etage[this.SlotColumn].x = this.emplacement.x;
                        ma[this.petg][this.posi].tab_etage[this.SlotColumn].y = this.emplacement.y;
                        mapobj[etge][this.emplacement.x][this.emplacement.y] = ma[this.petg][this.posi].objet;
                        this.frequence = (int)Borland.Vcl.Units.Windows.GetCurrentTime();
                    }
                    if ((this.thread.fred.chemin != null?this.thread.fred.chemin.Length:0) == 0)
                    {
                        this.thread.finish();
                        this.timer.Arm(5000);
                    }
                }
            }
            else
            {
                if (this.Spotted)
                {
                    if (this.attaque.ConsumeExpired())
                    {
                        this.particle.add_part_player(100, this.emplacement.x, this.emplacement.y, joueurs[this.id_kres].PosX, joueurs[this.id_kres].PosY);
                        u_engine.Units.u_engine.myplayer.suicide(10, this.emplacement.x, this.emplacement.y, joueurs[this.id_kres].PosX, joueurs[this.id_kres].PosY);
                        // Hits repeat at most every 2 s while the player stays in the zone.
                        this.attaque.Arm(2000);
                    }
                }
                else
                {
                    if (this.timer.ConsumeExpired())
                    {
                        // Random(tx) and Random(ty) give 0..tx-1 and 0..ty-1.
                        rand_x = Borland.Delphi.Units.System.Random(tx);
                        rand_y = Borland.Delphi.Units.System.Random(ty);
                        this.thread.SetParameters(this.emplacement.x, this.emplacement.y, rand_x, rand_y, etge, tx, ty, ma);
                        this.thread.Execute();
                        this.timer.Arm(200);
                        this.frequence = (int)Borland.Vcl.Units.Windows.GetCurrentTime();
                    }
                }
            }
        }

        /// <summary>
        /// Multi-player counterpart of traitement: the same stepping, Waypoint and quarter-turn
        /// logic, but every player in the list is tested. Returns a t_repere with Seen false, or
        /// with Seen true and rang set to the first index found in the zone. A sighting also sends
        /// the enemy toward a random cell of the tx by ty grid.
        /// </summary>
        public t_repere traitementres(int etge, int tx, int ty, u_jresau.r_player[] joueurs, ref u_load.objet_map[][][] mapobj, ref u_load.t_object[][] ma)
        {
            t_repere Result;
            int i;
            int rand_x;
            int rand_y;
            u_astar.T_Move move;
            // Starts from the default value, so rang keeps its default when nobody is seen.
            Result = default;
            Result.Seen = false;
            if (this.thread.is_finished())
            {
                this.bouge.Arm(30000);
                if (this.timer.ConsumeExpired())
                {
                    move = this.thread.fred.retourne_ck(this.emplacement.x, this.emplacement.y, etge, ref mapobj);
                    if (move.x != this.emplacement.x || move.y != this.emplacement.y)
                    {
                        u_engine.Units.u_engine.myplayer.clientorserveur.send_ennemi_move(Borland.Vcl.Units.SysUtils.IntToStr(this.emplacement.x), Borland.Vcl.Units.SysUtils.IntToStr(this.emplacement.y), Borland.Vcl.Units.SysUtils.IntToStr(etge), Borland.Vcl.Units.SysUtils.IntToStr(move.x), Borland.Vcl.Units.SysUtils.IntToStr(move.y), Borland.Vcl.Units.SysUtils.IntToStr(etge));
                        mapobj[etge][this.emplacement.x][this.emplacement.y]._type = "none";
                        mapobj[etge][this.emplacement.x][this.emplacement.y].Name = "none";
                        this.emplacement = move;
                        ma[this.petg][this.posi].tab_etage[this.SlotColumn].x = this.emplacement.x;
                        ma[this.petg][this.posi].tab_etage[this.SlotColumn].y = this.emplacement.y;
                        mapobj[etge][this.emplacement.x][this.emplacement.y] = ma[this.petg][this.posi].objet;
                        this.frequence = (int)Borland.Vcl.Units.Windows.GetCurrentTime();
                    }
                    if ((this.thread.fred.chemin != null?this.thread.fred.chemin.Length:0) == 0)
                    {
                        this.thread.finish();
                        this.timer.Arm(5000);
                    }
                }
            }
            else
            {
                if (this.bouge.ConsumeExpired())
                {
                    this.thread.SetParameters(this.emplacement.x, this.emplacement.y, this.Waypoint.x, this.Waypoint.y, etge, tx, ty, ma);
                    this.thread.Execute();
                    this.timer.Arm(100);
                }
                else
                {
                    if (this.timer.ConsumeExpired())
                    {
                        this.orientation = (this.orientation+1)%4;
                    }
                }
                i = 0;
                // The first match ends the loop through Result.Seen, so rang is the lowest index
                // in view.
                while (((i <= ((joueurs != null?joueurs.Length:0) - 1))  &&  (!Result.Seen)))
                {
                    switch((this.orientation))
                    {
                        case 0:
                        {
                            if ((joueurs[i].PosX >= this.emplacement.x - this.tlargeur/2)  &&  (joueurs[i].PosX <= this.emplacement.x + this.tlargeur/2)  &&  (joueurs[i].PosY <= this.emplacement.y)  &&  (joueurs[i].PosY >= this.emplacement.y - this.tlongueur))
                            {
                                Result.Seen = true;
                                Result.rang = i;
                            }
                            break;
                        }
                        case 1:
                        {
                            if ((joueurs[i].PosY >= this.emplacement.y - this.tlargeur/2)  &&  (joueurs[i].PosY <= this.emplacement.y + this.tlargeur/2)  &&  (joueurs[i].PosX <= this.emplacement.x)  &&  (joueurs[i].PosX >= this.emplacement.x - this.tlongueur))
                            {
                                Result.Seen = true;
                                Result.rang = i;
                            }
                            break;
                        }
                        case 2:
                        {
                            if ((joueurs[i].PosX >= this.emplacement.x - this.tlargeur/2)  &&  (joueurs[i].PosX <= this.emplacement.x + this.tlargeur/2)  &&  (joueurs[i].PosY >= this.emplacement.y)  &&  (joueurs[i].PosY <= this.emplacement.y + this.tlongueur))
                            {
                                Result.Seen = true;
                                Result.rang = i;
                            }
                            break;
                        }
                        case 3:
                        {
                            if ((joueurs[i].PosY >= this.emplacement.y - this.tlargeur/2)  &&  (joueurs[i].PosY <= this.emplacement.y + this.tlargeur/2)  &&  (joueurs[i].PosX >= this.emplacement.x)  &&  (joueurs[i].PosX <= this.emplacement.x + this.tlongueur))
                            {
                                Result.Seen = true;
                                Result.rang = i;
                            }
                            break;
                        }
                    }
                    i++;
                }
                if (Result.Seen)
                {
                    this.thread.finish();
                    rand_x = Borland.Delphi.Units.System.Random(tx);
                    rand_y = Borland.Delphi.Units.System.Random(ty);
                    this.thread.SetParameters(this.emplacement.x, this.emplacement.y, rand_x, rand_y, etge, tx, ty, ma);
                    this.thread.Execute();
                    this.timer.Arm(100);
                    this.frequence = (int)Borland.Vcl.Units.Windows.GetCurrentTime();
                }
            }
            return Result;
        }

        /// <summary>
        /// Single-player wanderer. pipi records whether the player is in the zone on this call.
        /// When the thread reports finished and Spotted is false, it walks the path. Otherwise it
        /// hits the player if Spotted or pipi is set and attaque has expired, and on timer expiry
        /// sends the enemy toward a random cell of the tx by ty grid.
        /// </summary>
        public void traitement_w(int etge, int tx, int ty, int joueurx, int joueury, ref u_load.objet_map[][][] mapobj, ref u_load.t_object[][] ma)
        {
            int rand_x;
            int rand_y;
            u_astar.T_Move move;
            this.pipi = false;
            switch((this.orientation))
            {
                case 0:
                {
                    if ((joueurx >= this.emplacement.x - this.tlargeur/2)  &&  (joueurx <= this.emplacement.x + this.tlargeur/2)  &&  (joueury <= this.emplacement.y)  &&  (joueury >= this.emplacement.y - this.tlongueur))
                    {
                        this.pipi = true;
                    }
                    break;
                }
                case 1:
                {
                    if ((joueury >= this.emplacement.y - this.tlargeur/2)  &&  (joueury <= this.emplacement.y + this.tlargeur/2)  &&  (joueurx <= this.emplacement.x)  &&  (joueurx >= this.emplacement.x - this.tlongueur))
                    {
                        this.pipi = true;
                    }
                    break;
                }
                case 2:
                {
                    if ((joueurx >= this.emplacement.x - this.tlargeur/2)  &&  (joueurx <= this.emplacement.x + this.tlargeur/2)  &&  (joueury >= this.emplacement.y)  &&  (joueury <= this.emplacement.y + this.tlongueur))
                    {
                        this.pipi = true;
                    }
                    break;
                }
                case 3:
                {
                    if ((joueury >= this.emplacement.y - this.tlargeur/2)  &&  (joueury <= this.emplacement.y + this.tlargeur/2)  &&  (joueurx >= this.emplacement.x)  &&  (joueurx <= this.emplacement.x + this.tlongueur))
                    {
                        this.pipi = true;
                    }
                    break;
                }
            }
            // Only Spotted stops stepping here; a sighting held in pipi alone is acted on only
            // while the thread is not finished.
            if (this.thread.is_finished() && !this.Spotted)
            {
                if (this.timer.ConsumeExpired())
                {
                    move = this.thread.fred.retourne_ck(this.emplacement.x, this.emplacement.y, etge, ref mapobj);
                    if (move.x != this.emplacement.x || move.y != this.emplacement.y)
                    {
                        if (u_engine.Units.u_engine.myplayer.game_type == 's')
                        {
                            u_engine.Units.u_engine.myplayer.clientorserveur.send_ennemi_move(Borland.Vcl.Units.SysUtils.IntToStr(this.emplacement.x), Borland.Vcl.Units.SysUtils.IntToStr(this.emplacement.y), Borland.Vcl.Units.SysUtils.IntToStr(etge), Borland.Vcl.Units.SysUtils.IntToStr(move.x), Borland.Vcl.Units.SysUtils.IntToStr(move.y), Borland.Vcl.Units.SysUtils.IntToStr(etge));
                        }
                        mapobj[etge][this.emplacement.x][this.emplacement.y]._type = "none";
                        mapobj[etge][this.emplacement.x][this.emplacement.y].Name = "none";
                        this.emplacement = move;
                        ma[this.petg][this.posi].tab_etage[this.SlotColumn].x = this.emplacement.x;
                        ma[this.petg][this.posi].tab_etage[this.SlotColumn].y = this.emplacement.y;
                        mapobj[etge][this.emplacement.x][this.emplacement.y] = ma[this.petg][this.posi].objet;
                    }
                    if ((this.thread.fred.chemin != null?this.thread.fred.chemin.Length:0) == 0)
                    {
                        this.thread.finish();
                        this.timer.Arm(5000);
                    }
                }
            }
            else
            {
                if (this.Spotted || this.pipi)
                {
                    // attaque is not re-armed here, so hits repeat at the latency of its last Arm
                    // call, which ConsumeExpired restarts. While attaque is cooling down, a timer
                    // expiry sends the enemy toward a random cell instead.
                    if (this.attaque.ConsumeExpired())
                    {
                        this.particle.add_part_player(100, this.emplacement.x, this.emplacement.y, joueurx, joueury);
                        u_engine.Units.u_engine.myplayer.suicide(10, this.emplacement.x, this.emplacement.y, joueurx, joueury);
                    }
                    else
                    {
                        if (this.timer.ConsumeExpired())
                        {
                            rand_x = Borland.Delphi.Units.System.Random(tx);
                            rand_y = Borland.Delphi.Units.System.Random(ty);
                            this.thread.SetParameters(this.emplacement.x, this.emplacement.y, rand_x, rand_y, etge, tx, ty, ma);
                            this.thread.Execute();
                            this.timer.Arm(200);
                        }
                    }
                }
                else
                {
                    if (this.timer.ConsumeExpired())
                    {
                        rand_x = Borland.Delphi.Units.System.Random(tx);
                        rand_y = Borland.Delphi.Units.System.Random(ty);
                        this.thread.SetParameters(this.emplacement.x, this.emplacement.y, rand_x, rand_y, etge, tx, ty, ma);
                        this.thread.Execute();
                        this.timer.Arm(200);
                    }
                }
            }
        }

        /// <summary>
        /// Drops the current path and requests one to a random cell of the whole mesh
        /// (mymesh.taillex by mymesh.tailley). The job runs on floor petg with mymesh.map2, and the
        /// next timer check comes after 100 ms.
        /// </summary>
        public void Flee()
        {
            int rand_x;
            int rand_y;
            this.thread.finish();
            rand_x = Borland.Delphi.Units.System.Random(u_engine.Units.u_engine.mymesh.taillex);
            rand_y = Borland.Delphi.Units.System.Random(u_engine.Units.u_engine.mymesh.tailley);
            this.thread.SetParameters(this.emplacement.x, this.emplacement.y, rand_x, rand_y, this.petg, u_engine.Units.u_engine.mymesh.taillex, u_engine.Units.u_engine.mymesh.tailley, u_engine.Units.u_engine.mymesh.map2);
            this.thread.Execute();
            this.timer.Arm(100);
        }

        /// <summary>
        /// Only raises Spotted. traitement_k, traitement_kres and traitement_w act on it on their
        /// next call, while traitement_wres resets it before scanning.
        /// </summary>
        public void attak(int x, int y)
        {
            this.Spotted = true;
        }
        /// <summary>
        /// TObject-style members forwarded to TObjectHelper: Free, class-name and type queries,
        /// field lookup and message dispatch.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }
        public TClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }
        [TMethodAttribute(4u)]
        static public string ClassName(C_ennemiClass Self)
        {
            return TObjectHelper.ClassName(Self);
        }
        [TMethodAttribute(4u)]
        static public bool ClassNameIs(C_ennemiClass Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        [TMethodAttribute(4u)]
        static public TClass ClassParent(C_ennemiClass Self)
        {
            return TObjectHelper.ClassParent(Self);
        }
        [TMethodAttribute(4u)]
        static public Type ClassInfo(C_ennemiClass Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }
        [TMethodAttribute(4u)]
        static public bool InheritsFrom(C_ennemiClass Self, TClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        [TMethodAttribute(4u)]
        static public System.Reflection.MemberInfo MethodAddress(C_ennemiClass Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        [TMethodAttribute(4u)]
        static public string MethodName(C_ennemiClass Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }
        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }
        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }
    }
}
