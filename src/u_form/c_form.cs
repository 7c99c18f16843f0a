/*
 * Hosts the game window and turns its Windows events into calls on the shared objects held in
 * u_engine. The constructor builds the Direct3D device first, then the main menu that draws with
 * it, then the two cursor textures. Each input handler checks state in a fixed order: the main
 * menu, then the chat box, then the in-game menus and panels, and only then world actions. Mouse
 * movement casts a ray from the cursor onto the floor plane and stores the cell under it in
 * mymesh.plop. A later mouse click reads plop and acts on that cell. The same handlers apply the
 * same rules to the single-player map (map1) and to the client map (map_client) in game_type 'c'.
 */
using System;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Windows.Forms;
using Borland.Delphi;
using Borland.Vcl;
namespace u_form {
	[TUnitName("u_form")]
	public class c_form : System.Windows.Forms.Form {
		/// <summary>
		/// Changed by PageUp/PageDown in steps of 0.175; a step is refused once the value already
		/// reaches ±π/2, so from 0 the lowest value reached is 0 - 9 × 0.175 = -1.575.
		/// </summary>
		public double Pitch;
		/// <summary>
		/// Changed by A/D in steps of 0.175 with no bound, so it may pass any multiple of 2π.
		/// </summary>
		public double teta;
		/// <summary>
		/// Changed by W/S in steps of 0.5 and kept within about 2 to 38.5 by the checks in
		/// OnKeyDown.
		/// </summary>
		public double zoom;
		public Microsoft.DirectX.Direct3D.Texture texture1;
		public Microsoft.DirectX.Direct3D.Texture texture2;
		/// <summary>
		/// Floor index that the O key compares with the player's etage; no descent is requested
		/// while etage equals min.
		/// </summary>
		public int min;
		public int max;
		/// <summary>
		/// Cell taken from mymesh.plop at the last world click; it is also copied into
		/// u_briveria.NpcX/NpcY when the clicked cell holds an NPC.
		/// </summary>
		public int click_x;
		public int click_y;
		/// <summary>
		/// Offset from the chat box origin to the point where a drag started; OnMouseMove subtracts
		/// it so the box keeps its grab point under the cursor.
		/// </summary>
		public int chatx;
		public int chaty;
		/// <summary>
		/// True between a mouse-down on the chat box and the next mouse-up; while true, mouse
		/// movement drags the chat instead of updating the cursor cell.
		/// </summary>
		public bool chat_focus;
		/// <summary>
		/// Set by OnMouseUp; it lets a drag record its offset only on the first mouse-down after a
		/// release.
		/// </summary>
		public bool pclick;
		public Microsoft.DirectX.Direct3D.PresentParameters presentparam;
		public Microsoft.DirectX.Direct3D.Device Device3D;
		/// <summary>
		/// Set to the requested client size in the constructor, then to the outer window size on
		/// every resize.
		/// </summary>
		public int _height;
		public int _width;
		public bool suppr;
		public int supx;
		public int supy;
		/// <summary>
		/// Last cursor position from OnMouseMove; OnMouseDown passes these, not the click event's
		/// coordinates, to the elvaza panel.
		/// </summary>
		public int MouseX;
		public int MouseY;
		/// <summary>
		/// True while the window is minimized or hidden, recomputed on every resize.
		/// </summary>
		public bool fpause;
		/// <summary>
		/// Order matters: the device must exist before the main menu and textures that are created
		/// on it.
		/// </summary>
		public c_form () {
			_width = 800;
			_height = 600;
			// Windowed, discard swap, 16-bit depth buffer, and Immediate presentation so Present
			// does not wait for vertical retrace.
			presentparam = new Microsoft.DirectX.Direct3D.PresentParameters ();
			presentparam.Windowed = true;
			presentparam.SwapEffect = Microsoft.DirectX.Direct3D.SwapEffect.Discard;
			presentparam.EnableAutoDepthStencil = true;
			presentparam.AutoDepthStencilFormat = Microsoft.DirectX.Direct3D.DepthFormat.D16;
			presentparam.PresentationInterval = Microsoft.DirectX.Direct3D.PresentInterval.Immediate;
			// Adapter 0, hardware device and hardware vertex processing, rendering into this form.
			Device3D = new Microsoft.DirectX.Direct3D.Device (0, Microsoft.DirectX.Direct3D.DeviceType.Hardware, this, Microsoft.DirectX.Direct3D.CreateFlags.HardwareVertexProcessing, presentparam);
			u_engine.Units.u_engine.mymenu = new u_menu.c_menu (Device3D);
			this.ClientSize = new System.Drawing.Size (_width, _height);
			suppr = false;
			// Paths are relative, so they resolve against the process working directory.
			texture1 = Microsoft.DirectX.Direct3D.TextureLoader.FromFile (Device3D, "meshes\\image005.jpg");
			texture2 = Microsoft.DirectX.Direct3D.TextureLoader.FromFile (Device3D, "meshes\\plop2.bmp");
			chat_focus = false;
			fpause = false;
		}
		/// <summary>
		/// Releases only the Direct3D device; the two textures and the form are not released here.
		/// </summary>
		public void dispose () {
			Device3D.Dispose ();
		}
		/// <summary>
		/// The main menu receives the outer size and the in-game menus are resized only when the
		/// main menu is hidden; while the main menu is shown they keep their old size.
		/// </summary>
		protected override void OnResize (System.EventArgs e) {
			// Pause when minimized or not visible; for example, Visible true and WindowState
			// Minimized gives fpause true.
			fpause = !(this.WindowState != System.Windows.Forms.FormWindowState.Minimized && this.Visible);
			this.Text = Borland.Vcl.Units.SysUtils.IntToStr (this.Size.Width) + (" : ") + Borland.Vcl.Units.SysUtils.IntToStr (this.Size.Height);
			u_engine.Units.u_engine.mymenu.onresize (this.Width, this.Height);
			_width = this.Width;
			_height = this.Height;
			if (!u_engine.Units.u_engine.mymenu.show_menu ()) {
				// The game menu gets the client size, while myelvaza gets the outer size of
				// u_engine's myform.
				u_engine.Units.u_engine.mygamemenu.onresize (this.ClientSize.Width, this.ClientSize.Height);
				u_engine.Units.u_engine.myelvaza.onresize (u_engine.Units.u_engine.myform.Width, u_engine.Units.u_engine.myform.Height);
			}
		}
		/// <summary>
		/// The key tests read a keyboard snapshot, not e, so every listed key reported down acts in
		/// one event, and a key that returns early ends the handler before any key tested after it.
		/// </summary>
		protected override void OnKeyDown (System.Windows.Forms.KeyEventArgs e) {
			double tmp;
			double tmp_1;
			double tmp_2;
			double tmp_3;
			double tmp_4;
			double tmp_5;
			// This first instance is replaced on the next line; only the keyboard-mode instance is
			// used.
			u_input.c_Input input=new u_input.c_Input ();
			input = new u_input.c_Input (u_input.c_Input.KeyMode.kdKeyboard);
			input.InitializeKeyboard (this);
			// Takes the key state snapshot; it is disposed right after, and KeyState is read
			// afterwards.
			input.Keybupdate ();
			input.Dispose ();
			// Priority: the main menu takes the key, else an active chat takes it, else it is
			// treated as a game key.
			if (u_engine.Units.u_engine.mymenu.show_menu ()) {
				u_engine.Units.u_engine.mymenu.on_key (e.KeyValue);
			} else if (u_engine.Units.u_engine.myplayer.mychat.isactive ()) {
				u_engine.Units.u_engine.myplayer.mychat.on_key (e.KeyValue);
			} else {
				if (input.KeyState [Microsoft.DirectX.DirectInput.Key.I]) {
					// Each of I, C and P passes its own menu first and the other two after it.
					u_engine.Units.u_engine.mymenu_in_game.menu_ouvert (ref u_engine.Units.u_engine.mymenu_in_game.InventoryMenu, ref u_engine.Units.u_engine.mymenu_in_game.StatsMenu, ref u_engine.Units.u_engine.mymenu_in_game.EquipMenu);
				}
				if (input.KeyState [Microsoft.DirectX.DirectInput.Key.C]) {
					u_engine.Units.u_engine.mymenu_in_game.menu_ouvert (ref u_engine.Units.u_engine.mymenu_in_game.StatsMenu, ref u_engine.Units.u_engine.mymenu_in_game.InventoryMenu, ref u_engine.Units.u_engine.mymenu_in_game.EquipMenu);
				}
				if (input.KeyState [Microsoft.DirectX.DirectInput.Key.P]) {
					u_engine.Units.u_engine.mymenu_in_game.menu_ouvert (ref u_engine.Units.u_engine.mymenu_in_game.EquipMenu, ref u_engine.Units.u_engine.mymenu_in_game.StatsMenu, ref u_engine.Units.u_engine.mymenu_in_game.InventoryMenu);
				}
				if (input.KeyState [Microsoft.DirectX.DirectInput.Key.O]) {
					// O requests a descent from the player's current cell unless already on floor
					// min; the flag is only set here and is handled elsewhere.
					if (u_engine.Units.u_engine.myplayer.etage != min) {
						u_engine.Units.u_engine.myplayer.prout_etage.descend = true;
						u_engine.Units.u_engine.myplayer.prout_etage.x = u_engine.Units.u_engine.myplayer.get_x ();
						u_engine.Units.u_engine.myplayer.prout_etage.y = u_engine.Units.u_engine.myplayer.get_y ();
					}
				}
				if (input.KeyState [Microsoft.DirectX.DirectInput.Key.Escape] && !u_engine.Units.u_engine.mymenu.show_menu ()) {
					if (u_engine.Units.u_engine.mygamemenu._visible ()) {
						u_engine.Units.u_engine.mygamemenu.set_visible (false);
					} else {
						u_engine.Units.u_engine.mygamemenu.set_visible (true);
					}
				}
				if (input.KeyState [Microsoft.DirectX.DirectInput.Key.PageDown]) {
					// The return skips every key tested below, not just this one.
					if (this.Pitch <= -(Math.PI / 2.0)) {
						return;
					}
					// The checked expression throws OverflowException if the new value is infinite
					// or NaN; otherwise it is stored.
					this.Pitch = (tmp = this.Pitch - 0.175) != System.Double.PositiveInfinity && !System.Double.IsNegativeInfinity (tmp) && !System.Double.IsNaN (tmp) ? tmp : throw new System.OverflowException ();
					this.Text = "caca";
				}
				if (input.KeyState [Microsoft.DirectX.DirectInput.Key.PageUp]) {
					if (this.Pitch >= Math.PI / 2.0) {
						return;
					}
					this.Pitch = (tmp_1 = this.Pitch + 0.175) != System.Double.PositiveInfinity && !System.Double.IsNegativeInfinity (tmp_1) && !System.Double.IsNaN (tmp_1) ? tmp_1 : throw new System.OverflowException ();
				}
				if (input.KeyState [Microsoft.DirectX.DirectInput.Key.A]) {
					this.teta = (tmp_2 = this.teta - 0.175) != System.Double.PositiveInfinity && !System.Double.IsNegativeInfinity (tmp_2) && !System.Double.IsNaN (tmp_2) ? tmp_2 : throw new System.OverflowException ();
				}
				if (input.KeyState [Microsoft.DirectX.DirectInput.Key.D]) {
					this.teta = (tmp_3 = this.teta + 0.175) != System.Double.PositiveInfinity && !System.Double.IsNegativeInfinity (tmp_3) && !System.Double.IsNaN (tmp_3) ? tmp_3 : throw new System.OverflowException ();
				}
				if (input.KeyState [Microsoft.DirectX.DirectInput.Key.K]) {
					// Saves the map under the fixed name "pipicaca" on every K press.
					u_load.Units.u_load.save_map ("pipicaca");
				}
				if (input.KeyState [Microsoft.DirectX.DirectInput.Key.W]) {
					// Returning at 2 or below also skips the S and X tests for this event.
					if (this.zoom <= 2.0F) {
						return;
					}
					this.zoom = (tmp_4 = this.zoom - 0.5F) != System.Double.PositiveInfinity && !System.Double.IsNegativeInfinity (tmp_4) && !System.Double.IsNaN (tmp_4) ? tmp_4 : throw new System.OverflowException ();
				}
				if (input.KeyState [Microsoft.DirectX.DirectInput.Key.S]) {
					// Allowed at 38 or below, so 38.0 becomes 38.5, which is the top value.
					if (this.zoom > 38.0F) {
						return;
					}
					this.zoom = (tmp_5 = this.zoom + 0.5F) != System.Double.PositiveInfinity && !System.Double.IsNegativeInfinity (tmp_5) && !System.Double.IsNaN (tmp_5) ? tmp_5 : throw new System.OverflowException ();
				}
				if (input.KeyState [Microsoft.DirectX.DirectInput.Key.X]) {
					// Any game type other than 'c' resolves the attack locally; 'c' sends it to
					// the network peer.
					if (u_engine.Units.u_engine.myplayer.game_type != 'c') {
					// Because && short-circuits, ConsumeExpired is called only when a selection
					// exists.
					if (u_engine.Units.u_engine.myplayer.selection_pos.exist && u_engine.Units.u_engine.myplayer.attaque.ConsumeExpired ()) {
						if (System.String.CompareOrdinal (u_engine.Units.u_engine.myplayer.selection_pos.EnemyKind, "Espion") == 0) {
							// Tables 1, 2 and 3 belong to the kinds "Espion", "Kamikaze" and
							// "Ennemi dynamique"; each branch fetches its table, attacks through
							// it, then writes it back to the same slot.
							var tabtmp = u_engine.Units.u_engine.myennemis.recu_tab (1);
							u_engine.Units.u_engine.myplayer.AttackEnemy (ref u_engine.Units.u_engine.mymesh.map1, ref u_engine.Units.u_engine.mymesh.map2, ref tabtmp);
							// A selection that no longer exists after the attack counts as a kill;
							// the mission counter increases only if the mission name matches this
							// kind.
							if (!u_engine.Units.u_engine.myplayer.selection_pos.exist) {
								if (System.String.CompareOrdinal (u_engine.Units.u_engine.mysenar.mission, "Cypher") == 0 || System.String.CompareOrdinal (u_engine.Units.u_engine.mysenar.mission, "Espion") == 0) {
							u_engine.Units.u_engine.mysenar.CurrentCount++;
						}
							}
							var test = false;
							// Repeats copy_tab until it returns true, so this blocks for as long
							// as copy_tab keeps returning false.
							while (!test) {
								test = u_engine.Units.u_engine.myennemis.copy_tab (tabtmp, 1);
							}
						} else if (System.String.CompareOrdinal (u_engine.Units.u_engine.myplayer.selection_pos.EnemyKind, "Kamikaze") == 0) {
					var tabtmp = u_engine.Units.u_engine.myennemis.recu_tab (2);
							u_engine.Units.u_engine.myplayer.AttackEnemy (ref u_engine.Units.u_engine.mymesh.map1, ref u_engine.Units.u_engine.mymesh.map2, ref tabtmp);
							if (!u_engine.Units.u_engine.myplayer.selection_pos.exist && System.String.CompareOrdinal (u_engine.Units.u_engine.mysenar.mission, "Kamikaze") == 0) {
						u_engine.Units.u_engine.mysenar.CurrentCount++;
					}
							var test = false;
							while (!test) {
								test = u_engine.Units.u_engine.myennemis.copy_tab (tabtmp, 2);
							}
						} else if (System.String.CompareOrdinal (u_engine.Units.u_engine.myplayer.selection_pos.EnemyKind, "Ennemi dynamique") == 0) {
					var tabtmp = u_engine.Units.u_engine.myennemis.recu_tab (3);
							u_engine.Units.u_engine.myplayer.AttackEnemy (ref u_engine.Units.u_engine.mymesh.map1, ref u_engine.Units.u_engine.mymesh.map2, ref tabtmp);
							if (!u_engine.Units.u_engine.myplayer.selection_pos.exist) {
								if (System.String.CompareOrdinal (u_engine.Units.u_engine.mysenar.mission, "Warrior") == 0 || System.String.CompareOrdinal (u_engine.Units.u_engine.mysenar.mission, "Ennemi dynamique") == 0) {
							u_engine.Units.u_engine.mysenar.CurrentCount++;
						}
							}
							var test = false;
							while (!test) {
								test = u_engine.Units.u_engine.myennemis.copy_tab (tabtmp, 3);
							}
						}
					}
					} else {
						if(u_engine.Units.u_engine.myplayer.selection_pos.exist && u_engine.Units.u_engine.myplayer.attaque.ConsumeExpired ()){
							// Turns the selected enemy's id into coordinates; position, floor,
							// target and "20" are all sent as strings.
							var tp = u_engine.Units.u_engine.myplayer.myreseauennemis.id_to_coord (u_engine.Units.u_engine.myplayer.selection_pos.id);
							u_engine.Units.u_engine.myplayer.clientorserveur.send_hitennemi (Borland.Vcl.Units.SysUtils.IntToStr (u_engine.Units.u_engine.myplayer.get_x ()), Borland.Vcl.Units.SysUtils.IntToStr (u_engine.Units.u_engine.myplayer.get_y ()), Borland.Vcl.Units.SysUtils.IntToStr (u_engine.Units.u_engine.myplayer.etage), Borland.Vcl.Units.SysUtils.IntToStr (tp.x), Borland.Vcl.Units.SysUtils.IntToStr (tp.y), Borland.Vcl.Units.SysUtils.IntToStr (tp.z), "20");
						}
					}
				}
			}
		}
		protected override void OnMouseMove (System.Windows.Forms.MouseEventArgs e) {
			MouseX = e.X;
			MouseY = e.Y;
			if (!u_engine.Units.u_engine.mymenu.show_menu ()) {
				if (chat_focus) {
					u_engine.Units.u_engine.myplayer.mychat.setpos (e.X - chatx, e.Y - chaty);
				} else {
					// World is set to the player translation so Unproject returns points relative
					// to the player, who is later added back.
					u_engine.Units.u_engine.myform.Device3D.Transform.World = Microsoft.DirectX.Matrix.Zero;
					u_engine.Units.u_engine.myform.Device3D.Transform.World = Microsoft.DirectX.Matrix.Translation (u_engine.Units.u_engine.myplayer.get_x (), 0, u_engine.Units.u_engine.myplayer.get_y ());
					int tmpx = e.X;
					int tmpy = e.Y;
					Microsoft.DirectX.Vector3 pos;
					Microsoft.DirectX.Vector3 posf;
					Microsoft.DirectX.Vector3 n1;
					Microsoft.DirectX.Vector3 n2;
					Microsoft.DirectX.Vector3 i;
					Microsoft.DirectX.Matrix P = Device3D.Transform.Projection;
					Microsoft.DirectX.Matrix V = Device3D.Transform.View;
					Microsoft.DirectX.Matrix W = Device3D.Transform.World;
					// The same cursor pixel at depths -100 and 100 gives two points on the cursor
					// ray.
					pos = new Microsoft.DirectX.Vector3 (tmpx, tmpy, -100);
					posf = new Microsoft.DirectX.Vector3 (tmpx, tmpy, 100);
					n1 = Microsoft.DirectX.Vector3.Unproject (pos, Device3D.Viewport, P, V, W);
					n2 = Microsoft.DirectX.Vector3.Unproject (posf, Device3D.Viewport, P, V, W);
					// With normal (0,1,0) this is the plane y = 0; the point's x and z do not move
					// it.
					Microsoft.DirectX.Plane near = Microsoft.DirectX.Plane.FromPointNormal (new Microsoft.DirectX.Vector3 (u_engine.Units.u_engine.myplayer.get_x (), 0, u_engine.Units.u_engine.myplayer.get_y ()), new Microsoft.DirectX.Vector3 (0, 1, 0));
					i = Microsoft.DirectX.Plane.IntersectLine (near, n1, n2);
					// Adding 0.5 before the int casts below rounds to the nearest cell for
					// non-negative values; for example, player x 10 and i.X 2.7 give 13.2, cell
					// 13.
					u_engine.Units.u_engine.mymesh.plop.x = (float)((double)u_engine.Units.u_engine.myplayer.get_x () + (double)i.X + 0.5);
					u_engine.Units.u_engine.mymesh.plop.y = (float)((double)u_engine.Units.u_engine.myplayer.get_y () + (double)i.Z + 0.5);
					if (u_engine.Units.u_engine.myplayer.game_type != 'c') {
						// The texture changes only for cells inside 0..taillex-1 and 0..tailley-1;
						// outside, plop keeps its previous texture.
						if ((int)(u_engine.Units.u_engine.mymesh.plop.x) >= 0 && (int)(u_engine.Units.u_engine.mymesh.plop.x) <= u_engine.Units.u_engine.mymesh.taillex - 1 && (int)(u_engine.Units.u_engine.mymesh.plop.y) >= 0 && (int)(u_engine.Units.u_engine.mymesh.plop.y) <= u_engine.Units.u_engine.mymesh.tailley - 1) {
							// "none" and "Mur" cells show texture2; every other cell type shows
							// texture1.
							if (System.String.CompareOrdinal (u_engine.Units.u_engine.mymesh.map1 [u_engine.Units.u_engine.myplayer.etage] [(int)(u_engine.Units.u_engine.mymesh.plop.x)] [(int)(u_engine.Units.u_engine.mymesh.plop.y)]._type, "none") == 0 || System.String.CompareOrdinal (u_engine.Units.u_engine.mymesh.map1 [u_engine.Units.u_engine.myplayer.etage] [(int)(u_engine.Units.u_engine.mymesh.plop.x)] [(int)(u_engine.Units.u_engine.mymesh.plop.y)]._type, "Mur") == 0) {
								u_engine.Units.u_engine.mymesh.plop.Texture = texture2;
							} else {
								u_engine.Units.u_engine.mymesh.plop.Texture = texture1;
							}
						}
					} else {
						if ((int)(u_engine.Units.u_engine.mymesh.plop.x) >= 0 && (int)(u_engine.Units.u_engine.mymesh.plop.x) <= u_engine.Units.u_engine.mymesh.taillex - 1 && (int)(u_engine.Units.u_engine.mymesh.plop.y) >= 0 && (int)(u_engine.Units.u_engine.mymesh.plop.y) <= u_engine.Units.u_engine.mymesh.tailley - 1) {
							// Client mode checks the same bounds but reads the cell type from
							// map_client, not from map1.
							if (System.String.CompareOrdinal (u_engine.Units.u_engine.myplayer.myreseauennemis.map_client[(int)(u_engine.Units.u_engine.mymesh.plop.x)][(int)(u_engine.Units.u_engine.mymesh.plop.y)], "none") == 0 || System.String.CompareOrdinal (u_engine.Units.u_engine.myplayer.myreseauennemis.map_client[(int)(u_engine.Units.u_engine.mymesh.plop.x)][(int)(u_engine.Units.u_engine.mymesh.plop.y)], "Mur") == 0) {
								u_engine.Units.u_engine.mymesh.plop.Texture = texture2;
							} else {
								u_engine.Units.u_engine.mymesh.plop.Texture = texture1;
							}
						}
					}
					// The title shows the cell under the cursor, overwriting the size text set by
					// OnResize.
					this.Text = Borland.Vcl.Units.SysUtils.IntToStr ((int)(u_engine.Units.u_engine.mymesh.plop.x)) + ("     ") + Borland.Vcl.Units.SysUtils.IntToStr ((int)(u_engine.Units.u_engine.mymesh.plop.y));
				}
			}
		}
		/// <summary>
		/// Priority: main menu, chat box, game menu, elvaza panel, then a world click on the cell
		/// stored by the last mouse move.
		/// </summary>
		protected override void OnMouseDown (System.Windows.Forms.MouseEventArgs e) {
			if (u_engine.Units.u_engine.mymenu.show_menu ()) {
				u_engine.Units.u_engine.mymenu.on_click (e.X, e.Y);
			} else {
				if (u_engine.Units.u_engine.myplayer.mychat.is_clicked (e.X, e.Y)) {
					// The offset is captured only on the first down after an up, so repeated down
					// events during one drag keep the original grab point.
					if (pclick) {
						chatx = e.X - u_engine.Units.u_engine.myplayer.mychat.coordx;
						chaty = e.Y - u_engine.Units.u_engine.myplayer.mychat.coordy;
						pclick = false;
					}
					chat_focus = true;
				} else {
					if (u_engine.Units.u_engine.mygamemenu._visible ()) {
							u_engine.Units.u_engine.mygamemenu.onclick (e.X, e.Y , this.Width , this.Height);
							this.Text = Borland.Vcl.Units.SysUtils.IntToStr (e.X) + (" : ") + Borland.Vcl.Units.SysUtils.IntToStr (e.Y);
					} else {
						// Both elvaza branches return, so click_x, HasDeparted and suppr are left
						// unchanged.
						if(u_engine.Units.u_engine.myelvaza.visible  && !u_engine.Units.u_engine.myelvaza.goto_elvaza){
							u_engine.Units.u_engine.myelvaza.onclick(MouseX,MouseY,this.Width,this.Height);
							return;
						}
						else if(u_engine.Units.u_engine.myelvaza.visible  && u_engine.Units.u_engine.myelvaza.goto_elvaza){
							u_engine.Units.u_engine.myelvaza.click(MouseX,MouseY,this.Height,this.Width,ref u_engine.Units.u_engine.myplayer.tab_contenu);
							return;
						}
						// The click uses plop from the last OnMouseMove, not e.X/e.Y.
						click_x = (int)(u_engine.Units.u_engine.mymesh.plop.x);
						click_y = (int)(u_engine.Units.u_engine.mymesh.plop.y);
						if (u_engine.Units.u_engine.myplayer.game_type == 'c') {
							string[][] map_client = u_engine.Units.u_engine.myplayer.myreseauennemis.map_client;
							// Bounds come from the real array lengths; a null map or column gives
							// length 0, so no index passes.
							if ((int)(u_engine.Units.u_engine.mymesh.plop.x) >= 0 && (int)(u_engine.Units.u_engine.mymesh.plop.x) <= (map_client != null ? map_client.Length : 0) - 1) {
								string[] column = map_client[(int)(u_engine.Units.u_engine.mymesh.plop.x)];
								if ((int)(u_engine.Units.u_engine.mymesh.plop.y) >= 0 && (int)(u_engine.Units.u_engine.mymesh.plop.y) <= (column != null ? column.Length : 0) - 1) {
									if (System.String.CompareOrdinal (u_engine.Units.u_engine.myplayer.myreseauennemis.map_client[(int)(u_engine.Units.u_engine.mymesh.plop.x)][(int)(u_engine.Units.u_engine.mymesh.plop.y)], "Espion") == 0 || System.String.CompareOrdinal (u_engine.Units.u_engine.myplayer.myreseauennemis.map_client[(int)(u_engine.Units.u_engine.mymesh.plop.x)][(int)(u_engine.Units.u_engine.mymesh.plop.y)], "Kamikaze") == 0 || System.String.CompareOrdinal (u_engine.Units.u_engine.myplayer.myreseauennemis.map_client[(int)(u_engine.Units.u_engine.mymesh.plop.x)][(int)(u_engine.Units.u_engine.mymesh.plop.y)], "Ennemi dynamique") == 0) {
										// The cell is read from map_client, but the type passed to
										// selection comes from map1 floor 0.
										u_engine.Units.u_engine.myplayer.selection ((int)(u_engine.Units.u_engine.mymesh.plop.x), (int)(u_engine.Units.u_engine.mymesh.plop.y), u_engine.Units.u_engine.mymesh.map1[0][(int)(u_engine.Units.u_engine.mymesh.plop.x)][(int)(u_engine.Units.u_engine.mymesh.plop.y)]._type, ref u_engine.Units.u_engine.mymesh.map2);
									} else {
										// Any other cell starts pathfinding to it and arms the
										// player timer with 100.
										u_engine.Units.u_engine.myplayer.calcul_astar ((int)(u_engine.Units.u_engine.mymesh.plop.x), (int)(u_engine.Units.u_engine.mymesh.plop.y));
										u_engine.Units.u_engine.myplayer.timer.Arm (100);
									}
								}
							}
						} else {
							// Outside client mode the level is map1 at the player's current floor.
							u_load.objet_map[][] level = u_engine.Units.u_engine.mymesh.map1[u_engine.Units.u_engine.myplayer.etage];
							if ((int)(u_engine.Units.u_engine.mymesh.plop.x) >= 0 && (int)(u_engine.Units.u_engine.mymesh.plop.x) <= (level != null ? level.Length : 0) - 1) {
								u_load.objet_map[] column = level[(int)(u_engine.Units.u_engine.mymesh.plop.x)];
								if ((int)(u_engine.Units.u_engine.mymesh.plop.y) >= 0 && (int)(u_engine.Units.u_engine.mymesh.plop.y) <= (column != null ? column.Length : 0) - 1) {
									// Enemy kinds and "Gentil petit briveria" are selected instead
									// of walked to; the last also opens the chat.
									if (System.String.CompareOrdinal (u_engine.Units.u_engine.mymesh.map1 [u_engine.Units.u_engine.myplayer.etage] [(int)(u_engine.Units.u_engine.mymesh.plop.x)] [(int)(u_engine.Units.u_engine.mymesh.plop.y)]._type, "Espion") == 0 || System.String.CompareOrdinal (u_engine.Units.u_engine.mymesh.map1 [u_engine.Units.u_engine.myplayer.etage] [(int)(u_engine.Units.u_engine.mymesh.plop.x)] [(int)(u_engine.Units.u_engine.mymesh.plop.y)]._type, "Kamikaze") == 0 || System.String.CompareOrdinal (u_engine.Units.u_engine.mymesh.map1 [u_engine.Units.u_engine.myplayer.etage] [(int)(u_engine.Units.u_engine.mymesh.plop.x)] [(int)(u_engine.Units.u_engine.mymesh.plop.y)]._type, "Ennemi dynamique") == 0 || System.String.CompareOrdinal (u_engine.Units.u_engine.mymesh.map1 [u_engine.Units.u_engine.myplayer.etage] [(int)(u_engine.Units.u_engine.mymesh.plop.x)] [(int)(u_engine.Units.u_engine.mymesh.plop.y)]._type, "Gentil petit briveria") == 0) {
										u_engine.Units.u_engine.myplayer.selection ((int)(u_engine.Units.u_engine.mymesh.plop.x), (int)(u_engine.Units.u_engine.mymesh.plop.y), u_engine.Units.u_engine.mymesh.map1[u_engine.Units.u_engine.myplayer.etage][(int)(u_engine.Units.u_engine.mymesh.plop.x)][(int)(u_engine.Units.u_engine.mymesh.plop.y)]._type, ref u_engine.Units.u_engine.mymesh.map2);
										if (System.String.CompareOrdinal (u_engine.Units.u_engine.mymesh.map1 [u_engine.Units.u_engine.myplayer.etage] [(int)(u_engine.Units.u_engine.mymesh.plop.x)] [(int)(u_engine.Units.u_engine.mymesh.plop.y)]._type, "Gentil petit briveria") == 0) {
											u_engine.Units.u_engine.myplayer.mychat.reduite = false;
											u_engine.Units.u_engine.myplayer.mychat.is_active = true;
											// Dialogue state is cleared unless q_or_not is set,
											// before the NPC script text is added.
											if (!u_briveria.Units.u_briveria.q_or_not) {
												u_briveria.Units.u_briveria.dialoge.tabdial = null;
											}
											u_engine.Units.u_engine.myplayer.mychat.add_text (u_briveria.Units.u_briveria.affichage (u_engine.Units.u_engine.mymesh.map1 [u_engine.Units.u_engine.myplayer.etage] [(int)(u_engine.Units.u_engine.mymesh.plop.x)] [(int)(u_engine.Units.u_engine.mymesh.plop.y)].script, ref u_engine.Units.u_engine.myplayer.mychat.wait));
											u_briveria.Units.u_briveria.NpcX = click_x;
											u_briveria.Units.u_briveria.NpcY = click_y;
										}
									} else {
										// Stair cells set the climb or descent flag with the stair
										// cell and still pathfind to it, so the floor change is
										// requested together with the walk.
										if (System.String.CompareOrdinal (u_engine.Units.u_engine.mymesh.map1 [u_engine.Units.u_engine.myplayer.etage] [(int)(u_engine.Units.u_engine.mymesh.plop.x)] [(int)(u_engine.Units.u_engine.mymesh.plop.y)]._type, "Escalier montant") == 0) {
											u_engine.Units.u_engine.myplayer.prout_etage.monte = true;
											u_engine.Units.u_engine.myplayer.prout_etage.x = (int)(u_engine.Units.u_engine.mymesh.plop.x);
											u_engine.Units.u_engine.myplayer.prout_etage.y = (int)(u_engine.Units.u_engine.mymesh.plop.y);
										} else if (System.String.CompareOrdinal (u_engine.Units.u_engine.mymesh.map1 [u_engine.Units.u_engine.myplayer.etage] [(int)(u_engine.Units.u_engine.mymesh.plop.x)] [(int)(u_engine.Units.u_engine.mymesh.plop.y)]._type, "Escalier descendant") == 0) {
											u_engine.Units.u_engine.myplayer.prout_etage.descend = true;
											u_engine.Units.u_engine.myplayer.prout_etage.x = (int)(u_engine.Units.u_engine.mymesh.plop.x);
											u_engine.Units.u_engine.myplayer.prout_etage.y = (int)(u_engine.Units.u_engine.mymesh.plop.y);
										}
										u_engine.Units.u_engine.myplayer.calcul_astar ((int)(u_engine.Units.u_engine.mymesh.plop.x), (int)(u_engine.Units.u_engine.mymesh.plop.y));
										u_engine.Units.u_engine.myplayer.timer.Arm (100);
									}
								}
							}
						}
						// These run for every world click that reaches this point, including
						// clicks outside the map bounds.
						u_engine.Units.u_engine.myplayer.HasDeparted = false;
						suppr = true;
					}
				}
			}
		}
		/// <summary>
		/// Ends any chat drag and re-enables offset capture for the next drag.
		/// </summary>
		protected override void OnMouseUp (System.Windows.Forms.MouseEventArgs e) {
			pclick = true;
			chat_focus = false;
		}
		public void show_cursor (bool show) {
			Borland.Vcl.Units.Windows.ShowCursor (true);
		}
		/// <summary>
		/// Sets the client area; OnResize then records the resulting outer size.
		/// </summary>
		public void change_size (int _w, int _h) {
			this.ClientSize = new System.Drawing.Size (_w, _h);
		}
		public void set_max (bool _set) {
			if (_set) {
				this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			} else {
				this.WindowState = System.Windows.Forms.FormWindowState.Normal;
			}
		}
		/// <summary>
		/// Forces the class constructor of u_form.Units.u_form to run before c_form is first used.
		/// </summary>
		static c_form() {
			RuntimeHelpers.RunClassConstructor(typeof(u_form.Units.u_form).TypeHandle);
		}
	}
}
