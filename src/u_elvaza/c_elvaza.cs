/*
 * Runs a two-stage shop screen drawn with a Direct3D sprite. First comes a save prompt with
 * animated save, Yes and No buttons, then a shop where four fixed items move between a stock list
 * and a basket and can be bought. The caller drives it through affi_menu each frame, onclick and
 * sur_bouton on the prompt, click in the shop and onresize for layout. A Yes or No click sets
 * menu_save, and once the save button has left the screen affi_menu copies it into goto_elvaza to
 * switch to the shop. Buying or passing clears visible, goto_elvaza and menu_save, sets passe, and
 * settles money through tab[0].quantite.
 */
namespace u_elvaza
{
	using Borland.Delphi;
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.DirectX.Direct3D;
	using Microsoft.DirectX;
	using Borland.Vcl.Units;
	using u_animsprite;
	using u_font;
	using u_load;
	
	public class c_elvaza
	{
		/// <summary>
		/// One sprite object shared by every draw method here; each draw opens and closes its own
		/// Begin/End pair on it, so the batches never overlap.
		/// </summary>
		internal Sprite _sprite;
		internal Texture fond, fond_sur, icone, text_cadre, ajout, suppr, petit_cadre, cadre_ag, selec, baluchon;
		internal u_text text_euro, euro_panier;
		internal u_text portemonai;
		internal c_animsprite b_save, NoButton, YesButton;
		/// <summary>
		/// Gates all drawing in affi_menu; acheter and passer set it false, and nothing in this
		/// class sets it true.
		/// </summary>
		public bool visible;
		/// <summary>
		/// False while the save prompt is shown, true once the shop screen is active; affi_menu
		/// only sets it from menu_save after b_save reports being outside.
		/// </summary>
		public bool goto_elvaza;
		/// <summary>
		/// Requested next stage, written by onclick; onresize also reads it to decide whether the
		/// buttons are put in their out state.
		/// </summary>
		public bool menu_save;
		internal u_text t_acheter, t_passer;
		/// <summary>
		/// selec_bool marks a current selection whose highlight is drawn at SelectedX, SelectedY;
		/// num_tab is the selected index into tab_coor_sprite.
		/// </summary>
		internal bool selec_bool;
		internal int SelectedX, SelectedY;
		internal int num_tab;
		/// <summary>
		/// Cleared by acheter for each bought item; a disabled row is neither drawn nor selectable,
		/// and nothing here sets it back to true.
		/// </summary>
		internal bool Row1Enabled, Row2Enabled, Row3Enabled, Row4Enabled;
		/// <summary>
		/// Set true when the shop is left by buying or passing; only the constructor sets it false.
		/// </summary>
		public bool passe;
		
		
		/// <summary>
		/// The four items for sale, indexed 0 to 3; each holds its label, the content record handed
		/// to the buyer, the label position, the price in euros and the panier flag that says
		/// whether it sits in the basket.
		/// </summary>
		internal t_coor_sprite_t[] tab_coor_sprite = null;
		
		/// <summary>
		/// Loads every texture and sets up the items with fixed names and prices on rows 24 pixels
		/// apart. The animated buttons take their vertical position before the horizontal one, the
		/// reverse of the order used with change_resolution in onresize.
		/// </summary>
		public c_elvaza(Device dev, int width, int height)
		{
			this._sprite = new Sprite(dev);
			this.fond = TextureLoader.FromFile(dev, "briveria menu\\menu_princ\\fond.png");
			this.icone = TextureLoader.FromFile(dev, "briveria menu\\elvaza\\logo_elvaza.png");
			this.fond_sur = TextureLoader.FromFile(dev, "briveria menu\\elvaza\\fond_sur.png");
			this.text_cadre = TextureLoader.FromFile(dev, "briveria menu\\elvaza\\cadre.png");
			this.ajout = TextureLoader.FromFile(dev, "briveria menu\\elvaza\\ajouter.png");
			this.suppr = TextureLoader.FromFile(dev, "briveria menu\\elvaza\\suppr.png");
			this.petit_cadre = TextureLoader.FromFile(dev, "briveria menu\\elvaza\\petit_cadre.png");
			this.cadre_ag = TextureLoader.FromFile(dev, "briveria menu\\elvaza\\cadre_ag.png");
			this.selec = TextureLoader.FromFile(dev, "briveria menu\\elvaza\\selec.png");
			this.baluchon = TextureLoader.FromFile(dev, "briveria menu\\elvaza\\baluchon.png");
			this.b_save = new c_animsprite(dev, "briveria menu\\menu_princ\\save.png", "briveria menu\\menu_princ\\save_s.png", 2 * height / 5, width / 2 - 137);
			this.NoButton = new c_animsprite(dev, "briveria menu\\menu_princ\\non.png", "briveria menu\\menu_princ\\non1.png", 2 * height / 5 + 35, width / 2 + 5);
			this.YesButton = new c_animsprite(dev, "briveria menu\\menu_princ\\oui.png", "briveria menu\\menu_princ\\oui1.png", 2 * height / 5 + 35, width / 2 - 140);
			this.visible = false;
			this.goto_elvaza = false;
			// Elements are filled in place without being constructed, so t_coor_sprite_t and its
			// cont member are value types.
			this.tab_coor_sprite = new t_coor_sprite_t[4];
			this.tab_coor_sprite[0].text = new u_text(dev, 14, Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			this.tab_coor_sprite[0].cont.Name = "AK 47";
			this.tab_coor_sprite[0].cont._type = "Armes";
			this.tab_coor_sprite[0].cont.carac1 = 10;
			this.tab_coor_sprite[0].cont.equip = false;
			this.tab_coor_sprite[0].cont.icone = "briveria menu\\icone\\arme2.png";
			this.tab_coor_sprite[0].cont.cpos = 'd';
			this.tab_coor_sprite[0].cont.carac2 = 8;
			this.tab_coor_sprite[0].cont.quantite = 1;
			this.tab_coor_sprite[0].X = 25;
			// With height 600 the base is 200, giving label Y values 206, 230, 254 and 278 for
			// items 0 to 3.
			this.tab_coor_sprite[0].Y = height / 3 + 6;
			this.tab_coor_sprite[0].euro = 100;
			this.tab_coor_sprite[0].text.change_text(this.tab_coor_sprite[0].cont.Name);
			this.tab_coor_sprite[0].panier = false;
			this.tab_coor_sprite[1].text = new u_text(dev, 14, Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			this.tab_coor_sprite[1].cont.Name = "FX 6800 GT";
			this.tab_coor_sprite[1].cont._type = "Carte graphique";
			this.tab_coor_sprite[1].cont.carac1 = 12;
			this.tab_coor_sprite[1].cont.equip = false;
			this.tab_coor_sprite[1].cont.icone = "briveria menu\\icone\\g2.png";
			this.tab_coor_sprite[1].cont.cpos = 'd';
			this.tab_coor_sprite[1].cont.quantite = 1;
			this.tab_coor_sprite[1].X = 25;
			this.tab_coor_sprite[1].Y = height / 3 + 30;
			this.tab_coor_sprite[1].euro = 200;
			this.tab_coor_sprite[1].text.change_text(this.tab_coor_sprite[1].cont.Name);
			this.tab_coor_sprite[1].panier = false;
			this.tab_coor_sprite[2].text = new u_text(dev, 14, Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			this.tab_coor_sprite[2].cont.Name = "WD caviar 200";
			this.tab_coor_sprite[2].cont._type = "Disque dur";
			this.tab_coor_sprite[2].cont.carac1 = 10;
			this.tab_coor_sprite[2].cont.equip = false;
			this.tab_coor_sprite[2].cont.icone = "briveria menu\\icone\\dd200.png";
			this.tab_coor_sprite[2].cont.cpos = 'd';
			this.tab_coor_sprite[2].cont.quantite = 1;
			this.tab_coor_sprite[2].X = 25;
			this.tab_coor_sprite[2].Y = height / 3 + 54;
			this.tab_coor_sprite[2].euro = 100;
			this.tab_coor_sprite[2].text.change_text(this.tab_coor_sprite[2].cont.Name);
			this.tab_coor_sprite[2].panier = false;
			this.tab_coor_sprite[3].text = new u_text(dev, 14, Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			this.tab_coor_sprite[3].cont.Name = "intel 2GHz";
			this.tab_coor_sprite[3].cont._type = "Processeur";
			this.tab_coor_sprite[3].cont.carac1 = 12;
			this.tab_coor_sprite[3].cont.equip = false;
			this.tab_coor_sprite[3].cont.icone = "briveria menu\\icone\\intel2.png";
			this.tab_coor_sprite[3].cont.cpos = 'd';
			this.tab_coor_sprite[3].X = 25;
			this.tab_coor_sprite[3].Y = height / 3 + 78;
			this.tab_coor_sprite[3].euro = 150;
			this.tab_coor_sprite[3].text.change_text(this.tab_coor_sprite[3].cont.Name);
			this.tab_coor_sprite[3].panier = false;
			this.tab_coor_sprite[3].cont.quantite = 1;
			this.Row1Enabled = true;
			this.Row2Enabled = true;
			this.Row3Enabled = true;
			this.Row4Enabled = true;
			this.text_euro = new u_text(dev, 14, Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			this.euro_panier = new u_text(dev, 14, Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			this.t_acheter = new u_text(dev, 14, Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			this.t_passer = new u_text(dev, 14, Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			this.portemonai = new u_text(dev, 14, Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			this.menu_save = false;
			this.goto_elvaza = false;
			this.selec_bool = false;
			// -1 means nothing selected; ajouter and suppr_panier index with it, so they are only
			// reached through click after selec_bool has been set together with a valid index.
			this.num_tab = -1;
			this.passe = false;
		}
		
		/// <summary>
		/// Per-frame draw, doing nothing unless visible. On the prompt stage it draws the
		/// background and the three buttons; on the shop stage it draws the shop only while b_save
		/// reports being outside, so the switch waits for the exit animation.
		/// </summary>
		public void  affi_menu(int height, int width, t_contenu[] tab)
		{
			if (this.visible)
			{
				if (!this.goto_elvaza)
				{
					this._sprite.Begin(SpriteFlags.AlphaBlend);
					this._sprite.Draw(this.fond, new Vector3(0, 0, 0), new Vector3(0, 0, 0), Color.White.ToArgb());
					this._sprite.End();
					// Once the save button is out, either a pending request is applied (menu_save
					// differs from goto_elvaza after a Yes or No click) or, with nothing pending,
					// the buttons are brought back in.
					if (this.b_save.est_dehors())
					{
						if (this.goto_elvaza != this.menu_save)
						{
							this.goto_elvaza = this.menu_save;
						}
						else
						{
							this.b_save.faire_venir();
							this.NoButton.faire_venir();
							this.NoButton.set_in();
							this.YesButton.faire_venir();
						}
					}
					this.b_save.render();
					this.NoButton.render();
					this.YesButton.render();
				}
				else
				{
					if (this.b_save.est_dehors())
					{
						this.aff_elvaza(width, height, ref tab);
					}
				}
			}
		}
		
		/// <summary>
		/// Prompt clicks. With width 800 and height 600 the No box covers x 405..542 and the Yes
		/// box x 260..397, both y 275..290. The two answers are handled identically.
		/// </summary>
		public void  onclick(int mousex, int mousey, int width, int height)
		{
			if (mousex >= width / 2 + 5 && mousex <= width / 2 + 5 + 137 && mousey >= 2 * height / 5 + 35 && mousey <= 2 * height / 5 + 35 + 15)
			{
				this.b_save.faire_sortir();
				this.NoButton.faire_sortir();
				this.YesButton.faire_sortir();
				// With goto_elvaza still false this requests the shop, which affi_menu applies
				// after the buttons have left; called while goto_elvaza is true it sets menu_save
				// to false.
				this.menu_save = !this.goto_elvaza;
			}
			if (mousex >= width / 2 - 140 && mousex <= width / 2 - 140 + 137 && mousey >= 2 * height / 5 + 35 && mousey <= 2 * height / 5 + 35 + 15)
			{
				this.b_save.faire_sortir();
				this.NoButton.faire_sortir();
				this.YesButton.faire_sortir();
				this.menu_save = !this.goto_elvaza;
			}
		}
		
		/// <summary>
		/// Repositions for a new window size: the buttons while on the prompt stage, the item
		/// labels while in the shop, left column at x 20 or basket column at width - 271.
		/// </summary>
		public void  onresize(int width, int height)
		{
			if (!this.goto_elvaza)
			{
				this.b_save.change_resolution(width, height, width / 2 - 137, 2 * height / 5);
				this.NoButton.change_resolution(width, height, width / 2 + 5, 2 * height / 5 + 35);
				this.YesButton.change_resolution(width, height, width / 2 - 140, 2 * height / 5 + 35);
			}
			// Without a pending request the buttons are put in their out state; affi_menu calls
			// faire_venir on them whenever b_save reports being outside.
			if (!this.menu_save)
			{
				this.b_save.set_out();
				this.NoButton.set_out();
				this.YesButton.set_out();
			}
			// aff_text sets every label position again on each frame, using x 25 for the left
			// column, so these positions only last until the next draw.
			if (this.goto_elvaza)
			{
				if (!this.tab_coor_sprite[0].panier)
				{
					this.tab_coor_sprite[0].text.set_coord(20, height / 3 + 6);
				}
				else if (this.tab_coor_sprite[0].panier)
				{
					this.tab_coor_sprite[0].text.set_coord(width - 256 - 15, height / 3 + 6);
				}
				if (!this.tab_coor_sprite[1].panier)
				{
					this.tab_coor_sprite[1].text.set_coord(20, height / 3 + 30);
				}
				else if (this.tab_coor_sprite[1].panier)
				{
					this.tab_coor_sprite[1].text.set_coord(width - 256 - 15, height / 3 + 30);
				}
				if (!this.tab_coor_sprite[2].panier)
				{
					this.tab_coor_sprite[2].text.set_coord(20, height / 3 + 54);
				}
				else if (this.tab_coor_sprite[2].panier)
				{
					this.tab_coor_sprite[2].text.set_coord(width - 256 - 15, height / 3 + 54);
				}
				
				if (!this.tab_coor_sprite[3].panier)
				{
					this.tab_coor_sprite[3].text.set_coord(20, height / 3 + 78);
				}
				else if (this.tab_coor_sprite[3].panier)
				{
					this.tab_coor_sprite[3].text.set_coord(width - 256 - 15, height / 3 + 78);
				}
				
			}
		}
		
		/// <summary>
		/// Hover handling for the prompt stage only. Each button is paused while the cursor is over
		/// its box and it reports being in, and played otherwise. These boxes sit 10 pixels left of
		/// the click boxes in onclick; the save button's box is 275 wide and 30 high.
		/// </summary>
		public void  sur_bouton(int mousex, int mousey, int width, int height)
		{
			if (!this.goto_elvaza)
			{
				if (mousex >= width / 2 - 137 - 10 && mousex <= width / 2 - 137 + 275 - 10 && mousey >= 2 * height / 5 && mousey <= 2 * height / 5 + 30)
				{
					if (this.b_save.est_dedans())
					{
						this.b_save.pause();
					}
				}
				else
				{
					this.b_save.Play();
				}
				if (mousex >= width / 2 + 5 - 10 && mousex <= width / 2 + 5 + 137 - 10 && mousey >= 2 * height / 5 + 35 && mousey <= 2 * height / 5 + 35 + 15)
				{
					if (this.NoButton.est_dedans())
					{
						this.NoButton.pause();
					}
				}
				else
				{
					this.NoButton.Play();
				}
				if (mousex >= width / 2 - 140 - 10 && mousex <= width / 2 - 140 + 137 - 10 && mousey >= 2 * height / 5 + 35 && mousey <= 2 * height / 5 + 35 + 15)
				{
					if (this.YesButton.est_dedans())
					{
						this.YesButton.pause();
					}
				}
				else
				{
					this.YesButton.Play();
				}
			}
		}
		
		/// <summary>
		/// Draws the shop in one batch: background, logo, bag, stock frame at x 20, basket frame at
		/// width - 276, add and remove buttons centred on width / 2, and four small frames for buy,
		/// pass, bank and basket total. The batch is closed before aff_selec opens its own, and
		/// text is drawn last so it lies over frames and highlight.
		/// </summary>
		public void  aff_elvaza(int width, int height, ref t_contenu[] tab)
		{
			this._sprite.Begin(SpriteFlags.AlphaBlend);
			this._sprite.Draw(this.fond_sur, new Vector3(0, 0, 0), new Vector3(0, 0, 0), Color.White.ToArgb());
			this._sprite.Draw(this.icone, new Vector3(0, 0, 0), new Vector3(width / 2 - 175, 40, 0), Color.White.ToArgb());
			this._sprite.Draw(this.baluchon, new Vector3(0, 0, 0), new Vector3(20, 20, 0), Color.White.ToArgb());
			this._sprite.Draw(this.text_cadre, new Vector3(0, 0, 0), new Vector3(20, height / 3, 0), Color.White.ToArgb());
			this._sprite.Draw(this.text_cadre, new Vector3(0, 0, 0), new Vector3(width - 256 - 20, height / 3, 0), Color.White.ToArgb());
			this._sprite.Draw(this.ajout, new Vector3(0, 0, 0), new Vector3(width / 2 - 16, height / 3 + 100 - 36, 0), Color.White.ToArgb());
			this._sprite.Draw(this.suppr, new Vector3(0, 0, 0), new Vector3(width / 2 - 16, height / 3 + 100 + 20, 0), Color.White.ToArgb());
			this._sprite.Draw(this.petit_cadre, new Vector3(0, 0, 0), new Vector3(width - 128 - 30, height - 64 - 50, 0), Color.White.ToArgb());
			this._sprite.Draw(this.petit_cadre, new Vector3(0, 0, 0), new Vector3(width - 128 - 30, height - 64 - 15, 0), Color.White.ToArgb());
			this._sprite.Draw(this.petit_cadre, new Vector3(0, 0, 0), new Vector3(118, height / 3 + 260, 0), Color.White.ToArgb());
			this._sprite.Draw(this.petit_cadre, new Vector3(0, 0, 0), new Vector3(width - 128 - 30, height / 3 + 260, 0), Color.White.ToArgb());
			
			this._sprite.End();
			if (this.selec_bool)
			{
				this.aff_selec(this.SelectedX, this.SelectedY);
			}
			this.aff_text(width, height, tab);
		}
		
		/// <summary>
		/// Writes each enabled item's name and price in the column chosen by its panier flag; rows
		/// disabled by a purchase draw nothing. The single text_euro object is repositioned and
		/// re-texted before each render. Stock prices sit at x 176; basket names at width - 271
		/// with prices 156 pixels further right, e.g. 529 and 685 for width 800.
		/// </summary>
		public void  aff_text(int width, int height, t_contenu[] tab)
		{
			if (!this.tab_coor_sprite[0].panier && this.Row1Enabled)
			{
				this.text_euro.set_coord(176, this.tab_coor_sprite[0].Y);
				this.text_euro.change_text(SysUtils.IntToStr(this.tab_coor_sprite[0].euro) + " euros");
				this.text_euro.text_render();
				this.tab_coor_sprite[0].text.set_coord(this.tab_coor_sprite[0].X, this.tab_coor_sprite[0].Y);
				this.tab_coor_sprite[0].text.text_render();
			}
			else if (this.tab_coor_sprite[0].panier && this.Row1Enabled)
			{
				this.text_euro.set_coord(width - 256 - 15 + 256 - 100, this.tab_coor_sprite[0].Y);
				this.text_euro.change_text(SysUtils.IntToStr(this.tab_coor_sprite[0].euro) + " euros");
				this.text_euro.text_render();
				this.tab_coor_sprite[0].text.set_coord(width - 256 - 15, this.tab_coor_sprite[0].Y);
				this.tab_coor_sprite[0].text.text_render();
			}
			if (!this.tab_coor_sprite[1].panier && this.Row2Enabled)
			{
				this.text_euro.set_coord(176, this.tab_coor_sprite[1].Y);
				this.text_euro.change_text(SysUtils.IntToStr(this.tab_coor_sprite[1].euro) + " euros");
				this.text_euro.text_render();
				this.tab_coor_sprite[1].text.set_coord(this.tab_coor_sprite[1].X, this.tab_coor_sprite[1].Y);
				this.tab_coor_sprite[1].text.text_render();
			}
			else if (this.tab_coor_sprite[1].panier && this.Row2Enabled)
			{
				this.text_euro.set_coord(width - 256 - 15 + 256 - 100, this.tab_coor_sprite[1].Y);
				this.text_euro.change_text(SysUtils.IntToStr(this.tab_coor_sprite[1].euro) + " euros");
				this.text_euro.text_render();
				this.tab_coor_sprite[1].text.set_coord(width - 256 - 15, this.tab_coor_sprite[1].Y);
				this.tab_coor_sprite[1].text.text_render();
			}
			if (!this.tab_coor_sprite[2].panier && this.Row3Enabled)
			{
				this.text_euro.set_coord(176, this.tab_coor_sprite[2].Y);
				this.text_euro.change_text(SysUtils.IntToStr(this.tab_coor_sprite[2].euro) + " euros");
				this.text_euro.text_render();
				this.tab_coor_sprite[2].text.set_coord(this.tab_coor_sprite[2].X, this.tab_coor_sprite[2].Y);
				this.tab_coor_sprite[2].text.text_render();
			}
			else if (this.tab_coor_sprite[2].panier && this.Row3Enabled)
			{
				this.text_euro.set_coord(width - 256 - 15 + 256 - 100, this.tab_coor_sprite[2].Y);
				this.text_euro.change_text(SysUtils.IntToStr(this.tab_coor_sprite[2].euro) + " euros");
				this.text_euro.text_render();
				this.tab_coor_sprite[2].text.set_coord(width - 256 - 15, this.tab_coor_sprite[2].Y);
				this.tab_coor_sprite[2].text.text_render();
			}
			if (!this.tab_coor_sprite[3].panier && this.Row4Enabled)
			{
				this.text_euro.set_coord(176, this.tab_coor_sprite[3].Y);
				this.text_euro.change_text(SysUtils.IntToStr(this.tab_coor_sprite[3].euro) + " euros");
				this.text_euro.text_render();
				this.tab_coor_sprite[3].text.set_coord(this.tab_coor_sprite[3].X, this.tab_coor_sprite[3].Y);
				this.tab_coor_sprite[3].text.text_render();
			}
			else if (this.tab_coor_sprite[3].panier && this.Row4Enabled)
			{
				this.text_euro.set_coord(width - 256 - 15 + 256 - 100, this.tab_coor_sprite[3].Y);
				this.text_euro.change_text(SysUtils.IntToStr(this.tab_coor_sprite[3].euro) + " euros");
				this.text_euro.text_render();
				this.tab_coor_sprite[3].text.set_coord(width - 256 - 15, this.tab_coor_sprite[3].Y);
				this.tab_coor_sprite[3].text.text_render();
			}
			// tab[0].quantite is shown as the bank balance; acheter checks and debits the same
			// field, so tab must hold at least one entry.
			this.portemonai.set_coord(125, height / 3 + 262);
			this.portemonai.change_text("banque :" + SysUtils.IntToStr(tab[0].quantite));
			this.portemonai.text_render();
			// Basket total, recomputed every frame from the panier flags.
			this.euro_panier.set_coord(width - 128 - 23, height / 3 + 262);
			this.euro_panier.change_text(SysUtils.IntToStr(this.calcul_euro()) + " euros");
			this.euro_panier.text_render();
			
			this.t_passer.set_coord(width - 128 - 23, height - 64 - 15);
			this.t_passer.change_text("passer");
			this.t_passer.text_render();
			
			this.t_acheter.set_coord(width - 128 - 23, height - 64 - 50);
			this.t_acheter.change_text("acheter");
			this.t_acheter.text_render();
		}
		
		public void  aff_selec(int x, int y)
		{
			this._sprite.Begin(SpriteFlags.AlphaBlend);
			this._sprite.Draw(this.selec, new Vector3(0, 0, 0), new Vector3(x, y, 0), Color.White.ToArgb());
			this._sprite.End();
		}
		
		/// <summary>
		/// Shop clicks. Row boxes are 256 wide and 25 high from height / 3 + 1; with height 600 row
		/// 1 covers y 201..226 and row 2 226..251, so a click at 226 matches both and the later
		/// test, row 2, wins. A row is selected by position only, whichever column its item
		/// currently shows in.
		/// </summary>
		public void  click(int mousex, int mousey, int height, int width, ref t_contenu[] tab)
		{
			if (mousex >= 20 && mousex <= 20 + 256 && mousey >= height / 3 + 1 && mousey <= height / 3 + 1 + 25)
			{
				if (this.Row1Enabled)
				{
					this.SelectedX = 20;
					this.SelectedY = height / 3 + 1;
					this.selec_bool = true;
					this.num_tab = 0;
				}
			}
			if (mousex >= 20 && mousex <= 20 + 256 && mousey >= height / 3 + 26 && mousey <= height / 3 + 1 + 50)
			{
				if (this.Row2Enabled)
				{
					this.SelectedX = 20;
					this.SelectedY = height / 3 + 26;
					this.selec_bool = true;
					this.num_tab = 1;
				}
			}
			if (mousex >= 20 && mousex <= 20 + 256 && mousey >= height / 3 + 51 && mousey <= height / 3 + 1 + 75)
			{
				if (this.Row3Enabled)
				{
					this.SelectedX = 20;
					this.SelectedY = height / 3 + 51;
					this.selec_bool = true;
					this.num_tab = 2;
				}
			}
			if (mousex >= 20 && mousex <= 20 + 256 && mousey >= height / 3 + 76 && mousey <= height / 3 + 1 + 100)
			{
				if (this.Row4Enabled)
				{
					this.SelectedX = 20;
					this.SelectedY = height / 3 + 76;
					this.selec_bool = true;
					this.num_tab = 3;
				}
			}
			// The basket column reuses the same row bands and indices, at x from width - 276 to
			// width - 20.
			if (mousex >= width - 256 - 20 && mousex <= width - 256 - 20 + 256 && mousey >= height / 3 + 1 && mousey <= height / 3 + 1 + 25)
			{
				if (this.Row1Enabled)
				{
					this.SelectedX = width - 256 - 20;
					this.SelectedY = height / 3 + 1;
					this.selec_bool = true;
					this.num_tab = 0;
				}
			}
			if (mousex >= width - 256 - 20 && mousex <= width - 256 - 20 + 256 && mousey >= height / 3 + 26 && mousey <= height / 3 + 1 + 50)
			{
				if (this.Row2Enabled)
				{
					this.SelectedX = width - 256 - 20;
					this.SelectedY = height / 3 + 26;
					this.selec_bool = true;
					this.num_tab = 1;
				}
			}
			if (mousex >= width - 256 - 20 && mousex <= width - 256 - 20 + 256 && mousey >= height / 3 + 51 && mousey <= height / 3 + 1 + 75)
			{
				if (this.Row3Enabled)
				{
					this.SelectedX = width - 256 - 20;
					this.SelectedY = height / 3 + 51;
					this.selec_bool = true;
					this.num_tab = 2;
				}
			}
			if (mousex >= width - 256 - 20 && mousex <= width - 256 - 20 + 256 && mousey >= height / 3 + 76 && mousey <= height / 3 + 1 + 100)
			{
				if (this.Row4Enabled)
				{
					this.SelectedX = width - 256 - 20;
					this.SelectedY = height / 3 + 76;
					this.selec_bool = true;
					this.num_tab = 3;
				}
			}
			// Add and remove act only with a selection and both end it; with width 800 and height
			// 600 add covers x 384..416, y 264..280, and remove y 320..336.
			if (mousex >= width / 2 - 16 && mousex <= width / 2 - 16 + 32 && mousey >= height / 3 + 100 - 36 && mousey <= height / 3 + 100 - 36 + 16 && this.selec_bool)
			{
				this.ajouter();
				this.selec_bool = false;
			}
			if (mousex >= width / 2 - 16 && mousex <= width / 2 - 16 + 32 && mousey >= height / 3 + 100 + 20 && mousey <= height / 3 + 100 + 20 + 16 && this.selec_bool)
			{
				this.suppr_panier();
				this.selec_bool = false;
			}
			// Buy and pass need no selection but still clear it; with width 800 and height 600 buy
			// covers x 642..770, y 486..518, and pass y 521..553.
			if (mousex >= width - 128 - 30 && mousex <= width - 128 - 30 + 128 && mousey >= height - 64 - 50 && mousey <= height - 64 - 50 + 32)
			{
				this.acheter(ref tab);
				this.selec_bool = false;
			}
			if (mousex >= width - 128 - 30 && mousex <= width - 128 - 30 + 128 && mousey >= height - 64 - 15 && mousey <= height - 64 - 15 + 32)
			{
				this.passer();
				this.selec_bool = false;
			}
		}
		
		/// <summary>
		/// Moves the selected item into the basket; num_tab must be 0 to 3, which click ensures.
		/// Adding an item already in the basket changes nothing.
		/// </summary>
		public void  ajouter()
		{
			this.tab_coor_sprite[this.num_tab].panier = true;
		}
		
		/// <summary>
		/// Returns the selected item to the stock list, under the same precondition as ajouter.
		/// </summary>
		public void  suppr_panier()
		{
			this.tab_coor_sprite[this.num_tab].panier = false;
		}
		
		/// <summary>
		/// Sums the prices of items whose panier flag is set, returning 0 for a null or empty
		/// array; e.g. the first item (100) and the last (150) in the basket give 250.
		/// </summary>
		public int calcul_euro()
		{
			int result = 0;
			int i;
			i = 0;
			int _stop;
			// _stop starts as the last index and is incremented to become the exclusive end of the
			// do-while; the guard skips the loop when there is nothing to visit.
			_stop = ((this.tab_coor_sprite != null)?this.tab_coor_sprite.Length:0) - 1;
			if (_stop >= i)
			{
				_stop++;
				do
				{
					if (this.tab_coor_sprite[i].panier)
					{
						result += this.tab_coor_sprite[i].euro;
					}
					i++;
				}
				while (i != _stop);
			}
			return result;
		}
		
		/// <summary>
		/// Buys the whole basket if tab[0].quantite covers its total; otherwise nothing changes and
		/// the shop stays open. Each basketed item has its row disabled, is appended to tab and
		/// leaves the basket, then the shop closes as in passer and the total is debited. An empty
		/// basket costs 0, so buying it just closes the shop.
		/// </summary>
		public void  acheter(ref t_contenu[] tab)
		{
			int i, _stop;
			// The total is taken before the loop, because the loop clears the panier flags and a
			// later calcul_euro call would return 0.
			int total_euro = this.calcul_euro();
			if (tab[0].quantite >= this.calcul_euro())
			{
				i = 0;
				_stop = ((this.tab_coor_sprite != null)?this.tab_coor_sprite.Length:0) - 1;
				if (_stop >= i)
				{
					_stop++;
					do
					{
						if (this.tab_coor_sprite[i].panier)
						{
							switch (i)
							{
									case 0: 
									this.Row1Enabled = false;
									break;
									case 1: 
									this.Row2Enabled = false;
									break;
									case 2: 
									this.Row3Enabled = false;
									break;
									case 3: 
									this.Row4Enabled = false;
									break;
							}
							// Grows tab by one: a new array of length + 1 receives all old entries
							// and the item goes into the last slot; e.g. length 3 becomes 4 with
							// the item at index 3. This happens once per bought item.
							t_contenu[] tabx = new t_contenu[(((tab != null)?tab.Length:0) + 1) >= 0?((tab != null)?tab.Length:0) + 1:0];
							if (((((tabx != null)?tabx.Length:0) + 1) > 0) && tab != null)
							{
								int _length = tab.Length;
								if (_length > (((tabx != null)?tabx.Length:0) + 1))
								{
									_length = ((tabx != null)?tabx.Length:0) + 1;
								}
								if (_length > 0)
								{
									System.Array.Copy(tab, tabx, _length);
								}
							}
							// tab is passed by ref, so the caller receives the enlarged array.
							tab = tabx;
							tab[((tab != null)?tab.Length:0) - 1] = this.tab_coor_sprite[i].cont;
							this.tab_coor_sprite[i].panier = false;
							u_engine.Units.u_engine.mymesh.modif_tab_cont = true;
						}
						i++;
					}
					while (i != _stop);
				}
				this.visible = false;
				this.goto_elvaza = false;
				this.menu_save = false;
				this.passe = true;
				u_engine.Units.u_engine.myplayer.prout_etage.sur = false;
				// The debit goes to tab[0] of the enlarged array, where the balance was carried
				// over by Array.Copy.
				tab[0].quantite -= total_euro;
			}
		}
		
		/// <summary>
		/// Leaves the shop without buying, clearing the same flags as acheter and setting passe;
		/// items left in the basket keep their panier flag.
		/// </summary>
		public void  passer()
		{
			this.visible = false;
			this.goto_elvaza = false;
			this.menu_save = false;
			this.passe = true;
			u_engine.Units.u_engine.myplayer.prout_etage.sur = false;
		}
	}
}
