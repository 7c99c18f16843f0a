/*
 * Finds a route across a tile grid with A*. init_sg or init_sg_k sets the grid bounds and the
 * start and goal, builds a 0/1 obstacle grid from one floor's objects, and calls astar, which
 * leaves the route in chemin. retourne or retourne_ck then hands out one step per call from the
 * end of chemin. open, closed, now and temp are instance state shared by astar and adjacente, so
 * searches on one instance must not overlap. Costs are integers: 10 for a straight step, 14 for a
 * diagonal, and a truncated Euclidean distance to the goal as the heuristic.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;

namespace u_astar
{
	[TUnitName("u_astar")]
	public partial class C_Astar
	{
		public class C_AstarClass : TClass { }
		/// <summary>
		/// Indexed [x][y] and sized tx by ty; a value of 1 blocks a cell and 0 leaves it free.
		/// </summary>
		internal int[][] map_astar;
		/// <summary>
		/// Unsorted, so plus_petit scans it linearly for the lowest FCost on each pass.
		/// </summary>
		internal T_case[] open;
		internal T_case[] closed;
		/// <summary>
		/// One flag per straight neighbour: 0 is y+1, 1 is y-1, 2 is x+1 and 3 is x-1. A flag is
		/// cleared only when that neighbour is in bounds and blocked; a diagonal is tried when
		/// either straight neighbour it touches is still flagged.
		/// </summary>
		internal bool[] diagonale;
		internal T_case start;
		internal T_case goal;
		internal T_case now;
		internal T_case temp;
		/// <summary>
		/// After astar, the step right after the start is the last element and the goal end is at
		/// index 0, so callers pop from the end.
		/// </summary>
		public T_case[] chemin;

		/// <summary>
		/// Ties keep the earliest index because the test is strict. FCosts [30, 24, 24] give 1. An
		/// empty or null list gives 0.
		/// </summary>
		internal int plus_petit(T_case[] liste)
		{
			int Result;
			int i;
			int min;
			min = 0;
			i = (((liste)!=null)?liste.Length:0)-1;
			for (int index = 0; index <= i; index++) {
				if (liste[index].FCost < liste[min].FCost) min = index;
			}
			Result = min;
			return Result;
		}

		/// <summary>
		/// Matches on X and Y only, ignoring costs, and returns the first hit or -1.
		/// </summary>
		internal int present(T_case[] liste, T_case c)
		{
			int Result;
			int i;
			Result = -1;
			if (((liste)!=null?liste.Length:0) > 0) {
				i = 0;
				while ((i <= ((((liste)!=null)?liste.Length:0)-1)) && (Result==-1)) {
					if ((liste[i].X==c.X) && (liste[i].Y==c.Y)) {
						Result = i;
					} 
					i = 1+i;
				}
			}
			return Result;
		}

		/// <summary>
		/// Scores the up to eight neighbours of now. A new cell is appended to open. An open cell
		/// is updated in place when the new FCost is lower. A closed cell is moved back to open
		/// when a cheaper route to it turns up.
		/// </summary>
		internal void adjacente(int[][] map)
		{
			int i;
			int x;
			int y;
			// The flags are reset on every call because each call scores a different cell.
			for (int k = 0; k <= 3; k++) {
				diagonale[k] = true;
			}
			x = now.X;
			y = now.Y+1;
			// y is checked against largeur and x against longueur; both are statics set by init_sg
			// or init_sg_k.
			if (y < u_astar.Units.u_astar.largeur) {
				if (map[x][y]!=1) {
					temp.X = x;
					temp.Y = y;
					// Example: now.GCost 20, neighbour (3,4), goal (6,8) gives H = sqrt(9+16) = 5
					// and F = 30 + 5 = 35.
					temp.GCost = now.GCost+10;
					temp.HCost = pythagore(x, y, goal.X, goal.Y);
					temp.FCost = temp.GCost+temp.HCost;
					temp.ParentX = now.X;
					temp.ParentY = now.Y;
					i = present(closed, temp);
					if (i==(-1)) {
						i = present(open, temp);
						if (i!=(-1)) {
							// HCost is not copied because the same cell always has the same
							// heuristic.
							if (this.open[i].FCost > temp.FCost) {
								this.open[i].GCost = temp.GCost;
								this.open[i].FCost = temp.FCost;
								this.open[i].ParentX = temp.ParentX;
								this.open[i].ParentY = temp.ParentY;
							}
						} else {
							this.inserer(ref open, temp);
						}
					} else if (closed[i].FCost > temp.FCost) {
						this.supprimer_rang(ref closed, i);
						this.inserer(ref open, temp);
					}
				} else {
					// This record is what lets the diagonal checks below skip corners that are
					// boxed in.
					diagonale[0] = false;
				}
			} 
			x = now.X;
			y = now.Y-1;
			if (y >= 0) {
				if (map[x][y]!=1) {
					temp.X = x;
					temp.Y = y;
					temp.GCost = now.GCost+10;
					temp.HCost = pythagore(x, y, goal.X, goal.Y);
					temp.FCost = temp.GCost+temp.HCost;
					temp.ParentX = now.X;
					temp.ParentY = now.Y;
					i = present(closed, temp);
					if (i==(-1)) {
						i = present(open, temp);
						if (i!=(-1)) {
							if (this.open[i].FCost > temp.FCost) {
								this.open[i].GCost = temp.GCost;
								this.open[i].FCost = temp.FCost;
								this.open[i].ParentX = temp.ParentX;
								this.open[i].ParentY = temp.ParentY;
							}
						} else {
							this.inserer(ref open, temp);
						}
					} else if (closed[i].FCost > temp.FCost) {
						this.supprimer_rang(ref closed, i);
						this.inserer(ref open, temp);
					}
				} else {
					diagonale[1] = false;
				}
			} 
			x = now.X+1;
			y = now.Y;
			if (x < u_astar.Units.u_astar.longueur) {
				if (map[x][y]!=1) {
					temp.X = x;
					temp.Y = y;
					temp.GCost = now.GCost+10;
					temp.HCost = pythagore(x, y, goal.X, goal.Y);
					temp.FCost = temp.GCost+temp.HCost;
					temp.ParentX = now.X;
					temp.ParentY = now.Y;
					i = present(closed, temp);
					if (i==(-1)) {
						i = present(open, temp);
						if (i!=(-1)) {
							if (this.open[i].FCost > temp.FCost) {
								this.open[i].GCost = temp.GCost;
								this.open[i].FCost = temp.FCost;
								this.open[i].ParentX = temp.ParentX;
								this.open[i].ParentY = temp.ParentY;
							}
						} else {
							this.inserer(ref open, temp);
						}
					} else if (closed[i].FCost > temp.FCost) {
						this.supprimer_rang(ref closed, i);
						this.inserer(ref open, temp);
					}
				} else {
					diagonale[2] = false;
				}
			} 
			x = now.X-1;
			y = now.Y;
			if (x >= 0) {
				if (map[x][y]!=1) {
					temp.X = x;
					temp.Y = y;
					temp.GCost = now.GCost+10;
					temp.HCost = pythagore(x, y, goal.X, goal.Y);
					temp.FCost = temp.GCost+temp.HCost;
					temp.ParentX = now.X;
					temp.ParentY = now.Y;
					i = present(open, temp);
					i = present(closed, temp);
					if (i==(-1)) {
						i = present(open, temp);
						if (i!=(-1)) {
							if (this.open[i].FCost > temp.FCost) {
								this.open[i].GCost = temp.GCost;
								this.open[i].FCost = temp.FCost;
								this.open[i].ParentX = temp.ParentX;
								this.open[i].ParentY = temp.ParentY;
							}
						} else {
							this.inserer(ref open, temp);
						}
					} else if (closed[i].FCost > temp.FCost) {
						this.supprimer_rang(ref closed, i);
						this.inserer(ref open, temp);
					}
				} else {
					diagonale[3] = false;
				}
			} 
			// Diagonal steps cost 14, roughly 10 times the square root of 2. Each one is skipped
			// only when both straight neighbours it touches are blocked.
			x = now.X+1;
			y = now.Y-1;
			if ((x < u_astar.Units.u_astar.longueur) && (y >= 0)) {
				if (diagonale[1] | diagonale[2]) {
					if (map[x][y]!=1) {
						temp.X = x;
						temp.Y = y;
						temp.GCost = now.GCost+14;
						temp.HCost = pythagore(x, y, goal.X, goal.Y);
						temp.FCost = temp.GCost+temp.HCost;
						temp.ParentX = now.X;
						temp.ParentY = now.Y;
						i = present(closed, temp);
						if (i==(-1)) {
							i = present(open, temp);
							if (i!=(-1)) {
								if (this.open[i].FCost > temp.FCost) {
									this.open[i].GCost = temp.GCost;
									this.open[i].FCost = temp.FCost;
									this.open[i].ParentX = temp.ParentX;
									this.open[i].ParentY = temp.ParentY;
								}
							} else {
								this.inserer(ref open, temp);
							}
						} else if (closed[i].FCost > temp.FCost) {
							this.supprimer_rang(ref closed, i);
							this.inserer(ref open, temp);
						}
					} 
				} 
			} 
			x = now.X+1;
			y = now.Y+1;
			if ((x < u_astar.Units.u_astar.longueur) && (y < u_astar.Units.u_astar.largeur)) {
				if (diagonale[0] | diagonale[2]) {
					if (map[x][y]!=1) {
						temp.X = x;
						temp.Y = y;
						temp.GCost = now.GCost+14;
						temp.HCost = pythagore(x, y, goal.X, goal.Y);
						temp.FCost = temp.GCost+temp.HCost;
						temp.ParentX = now.X;
						temp.ParentY = now.Y;
						i = present(closed, temp);
						if (i==(-1)) {
							i = present(open, temp);
							if (i!=(-1)) {
								if (this.open[i].FCost > temp.FCost) {
									this.open[i].GCost = temp.GCost;
									this.open[i].FCost = temp.FCost;
									this.open[i].ParentX = temp.ParentX;
									this.open[i].ParentY = temp.ParentY;
								}
							} else {
								this.inserer(ref open, temp);
							}
						} else if (closed[i].FCost > temp.FCost) {
							this.supprimer_rang(ref closed, i);
							this.inserer(ref open, temp);
						}
					} 
				} 
			} 
			x = now.X-1;
			y = now.Y-1;
			if ((x >= 0) && (y >= 0)) {
				if (diagonale[1] | diagonale[3]) {
					if (map[x][y]!=1) {
						temp.X = x;
						temp.Y = y;
						temp.GCost = now.GCost+14;
						temp.HCost = pythagore(x, y, goal.X, goal.Y);
						temp.FCost = temp.GCost+temp.HCost;
						temp.ParentX = now.X;
						temp.ParentY = now.Y;
						i = present(closed, temp);
						if (i==(-1)) {
							i = present(open, temp);
							if (i!=(-1)) {
								if (this.open[i].FCost > temp.FCost) {
									this.open[i].GCost = temp.GCost;
									this.open[i].FCost = temp.FCost;
									this.open[i].ParentX = temp.ParentX;
									this.open[i].ParentY = temp.ParentY;
								}
							} else {
								this.inserer(ref open, temp);
							}
						} else if (closed[i].FCost > temp.FCost) {
							this.supprimer_rang(ref closed, i);
							this.inserer(ref open, temp);
						}
					} 
				} 
			} 
			x = now.X-1;
			y = now.Y+1;
			if ((x >= 0) && (y < u_astar.Units.u_astar.largeur)) {
				if (diagonale[0] | diagonale[3]) {
					if (map[x][y]!=1) {
						temp.X = x;
						temp.Y = y;
						temp.GCost = now.GCost+14;
						temp.HCost = pythagore(x, y, goal.X, goal.Y);
						temp.FCost = temp.GCost+temp.HCost;
						temp.ParentX = now.X;
						temp.ParentY = now.Y;
						i = present(closed, temp);
						if (i==(-1)) {
							i = present(open, temp);
							if (i!=(-1)) {
								if (this.open[i].FCost > temp.FCost) {
									this.open[i].GCost = temp.GCost;
									this.open[i].FCost = temp.FCost;
									this.open[i].ParentX = temp.ParentX;
									this.open[i].ParentY = temp.ParentY;
								}
							} else {
								this.inserer(ref open, temp);
							}
						} 
					} 
				} 
			} 
		}

		/// <summary>
		/// Grows the array by one and writes c into the new last slot, copying the whole array each
		/// time.
		/// </summary>
		internal void inserer(ref T_case[] liste, T_case c)
		{
			int k;
			k = ((liste)!=null)?liste.Length:0;
			System.Array.Resize(ref liste, k+1);
			liste[k] = c;
		}

		/// <summary>
		/// Shifts later items down one and shrinks by one, so order is kept: [a,b,c] with i=0
		/// becomes [b,c].
		/// </summary>
		internal void supprimer_rang(ref T_case[] liste, int i)
		{
			int j;
			if (i==(((liste)!=null)?liste.Length:0)-1) {
				System.Array.Resize(ref liste, ((liste)!=null?liste.Length:0)-1);
			} else {
				int limit = ((((liste)!=null)?liste.Length:0)-1)-1;
				for (j = i; j <= limit; j++) {
					liste[j] = liste[j+1];
				}
				System.Array.Resize(ref liste, ((liste)!=null?liste.Length:0)-1);
			}
		}

		/// <summary>
		/// The scan stops only on a coordinate match, so the cell must already be in the list.
		/// </summary>
		internal void supprimer_element(ref T_case[] liste, T_case c)
		{
			int i;
			i = 0;
			while ((liste[i].X!=c.X) || (liste[i].Y!=c.Y)) {
				i++;
			}
			supprimer_rang(ref liste, i);
		}

		/// <summary>
		/// Grows by one, shifts items from i onward up a slot, and writes e at i: [a,b] with i=1
		/// becomes [a,e,b].
		/// </summary>
		internal void inserer_rang(ref T_Move[] liste, int i, T_Move e)
		{
			int j;
			System.Array.Resize(ref liste, ((liste)!=null?liste.Length:0)+1);
			int last = (((liste)!=null)?liste.Length:0)-1;
			for (j = last; j >= i+1; j--) {
				liste[j] = liste[j-1];
			}
			liste[i] = e;
		}

		/// <summary>
		/// Builds map_astar for floor etage, marking with 1 every cell covered by an object whose
		/// type is not "none".
		/// </summary>
		internal void creation_map(int etage, int tx, int ty, u_load.t_object[][] map)
		{
			int i;
			int j;
			int k;
			int v;
			int x;

			// Resize keeps any rows from a previous call, which is why every cell is cleared to 0
			// below.
			System.Array.Resize(ref this.map_astar, tx);
			int rowLimit = (((this.map_astar)!=null)?this.map_astar.Length:0)-1;
			for (i = 0; i <= rowLimit; i++) {
				System.Array.Resize(ref this.map_astar[i], ty);
			}
			int clearLimit = (((this.map_astar)!=null)?this.map_astar.Length:0)-1;
			for (v = 0; v <= clearLimit; v++) {
				int columnLimit = (((this.map_astar[v])!=null)?this.map_astar[v].Length:0)-1;
				for (j = 0; j <= columnLimit; j++) {
					this.map_astar[v][j] = 0;
				}
			}
			int objectLimit = (((map[etage])!=null)?map[etage].Length:0)-1;
			for (x = 0; x <= objectLimit; x++) {
				if (string.CompareOrdinal(map[etage][x].objet._type, "none")!=0) {
					int cellLimit = (((map[etage][x].tab_etage)!=null)?map[etage][x].tab_etage.Length:0)-1;
					for (k = 0; k <= cellLimit; k++) {
						// Each object lists the cells it covers in tab_etage; these must fall
						// inside tx by ty.
						this.map_astar[map[etage][x].tab_etage[k].x][map[etage][x].tab_etage[k].y] = 1;
					}
				} 
			}
		}

		/// <summary>
		/// Same as creation_map, but the cells listed in ka are also blocked.
		/// </summary>
		internal void creation_map_k(int etage, int tx, int ty, u_load.t_object[][] map, T_Move[] ka)
		{
			int i;
			int j;
			int k;
			int v;
			int x;
			int y;

			System.Array.Resize(ref map_astar, tx);
			int rowLimit = (((map_astar)!=null)?map_astar.Length:0)-1;
			for (i = 0; i <= rowLimit; i++) {
				System.Array.Resize(ref map_astar[i], ty);
			}
			int clearLimit = (((map_astar)!=null)?map_astar.Length:0)-1;
			for (v = 0; v <= clearLimit; v++) {
				int columnLimit = (((map_astar[v])!=null)?map_astar[v].Length:0)-1;
				for (j = 0; j <= columnLimit; j++) {
					map_astar[v][j] = 0;
				}
			}
			int objectLimit = (((map[etage])!=null)?map[etage].Length:0)-1;
			for (x = 0; x <= objectLimit; x++) {
				if (string.CompareOrdinal(map[etage][x].objet._type, "none")!=0) {
					int cellLimit = (((map[etage][x].tab_etage)!=null)?map[etage][x].tab_etage.Length:0)-1;
					for (k = 0; k <= cellLimit; k++) {
						map_astar[map[etage][x].tab_etage[k].x][map[etage][x].tab_etage[k].y] = 1;
					}
				} 
			}
			int blockedLimit = (((ka)!=null)?ka.Length:0)-1;
			for (y = 0; y <= blockedLimit; y++) {
				map_astar[ka[y].x][ka[y].y] = 1;
			}
		}

		/// <summary>
		/// Truncated Euclidean distance: (0,0) to (3,4) gives 5, and (0,0) to (1,1) gives 1 because
		/// 1.41 is cut down.
		/// </summary>
		public int pythagore(int x, int y, int z, int t)
		{
			int Result;
			Result = ((int)(Borland.Delphi.Units.System.Sqrt((x-z)*(x-z)+(y-t)*(y-t))));
			return Result;
		}

		/// <summary>
		/// Runs A* from start to goal over map and leaves the route in chemin. chemin stays empty
		/// when no route exists.
		/// </summary>
		public void astar(int[][] map)
		{
			int p;
			int go;
			go = 1;
			System.Array.Resize(ref this.open, 1);
			System.Array.Resize(ref this.closed, 0);
			System.Array.Resize(ref this.chemin, 0);
			// A blocked goal is cleared for the search so it can still be reached. p = 0 records
			// this, so the goal is blocked again afterwards and left out of chemin, and the route
			// ends beside it.
			if (map[goal.X][goal.Y]==1) {
				p = 0;
				map[goal.X][goal.Y] = 0;
			} else {
				p = 1;
			}
			// Only the start's X and Y are set by the init methods, so its costs and parent come
			// from whatever the field held before.
			open[0] = start;
			now.X = start.X;
			now.Y = start.Y;
			// go holds the size of open, so the loop ends when the goal is picked or open runs
			// empty.
			while (go!=0) {
				this.now = this.open[this.plus_petit(this.open)];
				if ((now.X==goal.X) && (now.Y==goal.Y)) {
					go = 0;
				} else {
					// open has not changed since the line above, so plus_petit returns the same
					// index again.
					supprimer_rang(ref open, this.plus_petit(open));
					this.adjacente(map);
					this.inserer(ref closed, now);
					go = ((open)!=null)?open.Length:0;
				}
			}
			// True only when the loop stopped on the goal.
			if ((now.X==goal.X) && (now.Y==goal.Y)) {
				if (p!=0) {
					this.inserer(ref chemin, now);
				} else {
					map[now.X][now.Y] = 1;
				}
				// Follows ParentX/ParentY through closed back to the start, appending each cell so
				// the start ends up last.
				while ((now.X!=start.X) || (now.Y!=start.Y)) {
					temp.X = now.ParentX;
					temp.Y = now.ParentY;
					now = this.closed[this.present(closed, temp)];
					supprimer_rang(ref closed, this.present(closed, temp));
					this.inserer(ref chemin, now);
				}
			} 
			// Removes the start itself, leaving the next step at the end of chemin.
			if (((chemin)!=null?chemin.Length:0) > 0) {
				System.Array.Resize(ref this.chemin, ((chemin)!=null?chemin.Length:0)-1);
			}
		}

		/// <summary>
		/// Pops the next step off the end of chemin. With no steps left it returns (x,y), so the
		/// mover stays where it is.
		/// </summary>
		public T_Move retourne(int x, int y)
		{
			T_Move Result;
			if (((chemin)!=null?chemin.Length:0)==0) {
				Result.x = x;
				Result.y = y;
			} else {
				Result.x = chemin[((chemin)!=null?chemin.Length:0)-1].X;
				Result.y = chemin[((chemin)!=null?chemin.Length:0)-1].Y;
				System.Array.Resize(ref chemin, ((chemin)!=null?chemin.Length:0)-1);
			}
			return Result;
		}

		/// <summary>
		/// Like retourne, but if the next cell on floor etge now holds something other than "none",
		/// it returns (x,y) and keeps the step for a later call.
		/// </summary>
		public T_Move retourne_ck(int x, int y, int etge, ref u_load.objet_map[][][] map)
		{
			T_Move Result;
			if (((chemin)!=null?chemin.Length:0)==0) {
				Result.x = x;
				Result.y = y;
			} else {
				if (string.CompareOrdinal(map[etge][chemin[((chemin)!=null?chemin.Length:0)-1].X][chemin[((chemin)!=null?chemin.Length:0)-1].Y]._type, "none")!=0) {
					Result.x = x;
					Result.y = y;
				} else {
					Result.x = chemin[((chemin)!=null?chemin.Length:0)-1].X;
					Result.y = chemin[((chemin)!=null?chemin.Length:0)-1].Y;
					System.Array.Resize(ref chemin, ((chemin)!=null?chemin.Length:0)-1);
				}
			}
			return Result;
		}

		public void init_sg(int depx, int depy, int arrx, int arry, int etage, int tx, int ty, u_load.t_object[][] map)
		{
			// These statics are shared by every instance and bound the neighbour checks in
			// adjacente.
			u_astar.Units.u_astar.largeur = ty;
			u_astar.Units.u_astar.longueur = tx;
			start.X = depx;
			start.Y = depy;
			goal.X = arrx;
			goal.Y = arry;
			this.creation_map(etage, tx, ty, map);
			this.astar(map_astar);
		}

		/// <summary>
		/// Returns true only when chemin holds at least one step. If start equals goal, the single
		/// cell found is trimmed off, so the result is false.
		/// </summary>
		public bool init_sg_k(int depx, int depy, int arrx, int arry, int etage, int tx, int ty, u_load.t_object[][] map, T_Move[] ka)
		{
			bool Result;
			u_astar.Units.u_astar.largeur = ty;
			u_astar.Units.u_astar.longueur = tx;
			Result = false;
			start.X = depx;
			start.Y = depy;
			goal.X = arrx;
			goal.Y = arry;
			this.creation_map_k(etage, tx, ty, map, ka);
			this.astar(map_astar);
			if (((chemin)!=null?chemin.Length:0) > 0) {
				Result = true;
			} 
			return Result;
		}

		/// <summary>
		/// Seeds chemin with one entry from dep_eta(), so the first retourne call returns that
		/// point.
		/// </summary>
		public C_Astar()
		{
			diagonale = new bool[4];
			System.Array.Resize(ref chemin, 1);
			chemin[0].X = u_engine.Units.u_engine.mymesh.dep_eta().X;
			chemin[0].Y = u_engine.Units.u_engine.mymesh.dep_eta().Y;
		}

		/// <summary>
		/// This and the members below forward to TObjectHelper to give the class its runtime type
		/// and dispatch services.
		/// </summary>
		public void Free()
		{
			TObjectHelper.Free(this);
		}

		public TClass ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		[TMethod(4u)]
		public static string ClassName(C_Astar.C_AstarClass Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		[TMethod(4u)]
		public static bool ClassNameIs(C_Astar.C_AstarClass Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[TMethod(4u)]
		public static TClass ClassParent(C_Astar.C_AstarClass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		[TMethod(4u)]
		public static Type ClassInfo(C_Astar.C_AstarClass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		[TMethod(4u)]
		public static bool InheritsFrom(C_Astar.C_AstarClass Self, TClass AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		[TMethod(4u)]
		public static System.Reflection.MemberInfo MethodAddress(C_Astar.C_AstarClass Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		[TMethod(4u)]
		public static string MethodName(C_Astar.C_AstarClass Self, System.Reflection.MemberInfo ACode)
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

		/// <summary>
		/// Forces the unit's static constructor to run, so statics such as largeur and longueur are
		/// initialised before use.
		/// </summary>
		static C_Astar()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(u_astar.Units.u_astar).TypeHandle);
		}
	}

	/// <summary>
	/// One search node: a grid cell with its path cost so far (GCost), heuristic (HCost), their sum
	/// (FCost), and the cell it was reached from.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	[TUnitName("u_astar")]
	public struct T_case
	{
		public int X;
		public int Y;
		public int GCost;
		public int HCost;
		public int FCost;
		public int ParentX;
		public int ParentY;

		static T_case()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(u_astar.Units.u_astar).TypeHandle);
		}
	}
}
