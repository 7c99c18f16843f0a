/*
 * Draws the in-game HUD with Direct3D sprites and text. That means the bottom bar with the
 * player's life bar and portrait, up to two side panels (inventory, stats, equipment), an enemy
 * panel, and item tooltips. The three menus share two panel slots: Index 1 places a panel at
 * FirstPanelX and Index 2 at SecondPanelX. menu_ouvert moves menus between these slots. The caller
 * keeps an array of t_contenu items, from which rempli_tab_tex_inv_equip builds icon textures. The
 * inventory grid and equipment slots then use those icons for drawing and for mouse hit-testing.
 * Sprite drawing happens in render and affi_enne_selec between Begin and End. Text drawing happens
 * in the affiche_text_* methods and tooltip code outside any sprite batch.
 */
using Borland.Delphi;
using Borland.Vcl.Units;
using Microsoft.DirectX.Direct3D;
using System;
using System.Drawing;
using u_load;
using u_player;
using DelphiSystem = Borland.Delphi.Units.System;

namespace u_menu_in_game
{
	[TUnitName("u_menu_in_game")]
	public class c_menu_in_game
	{
		/// <summary>
		/// Shows the "Argent" quantity at the bottom of the inventory panel; it is created with
		/// size 10, while most value texts use size 8.
		/// </summary>
		internal u_font.u_text text_or;

		internal u_font.u_text LifeMinText;

		internal u_font.u_text LifeActualText;

		internal u_font.u_text LifeMaxText;

		internal u_font.u_text XpMinText;

		internal u_font.u_text XpActualText;

		internal u_font.u_text XpMaxText;

		internal u_font.u_text ForceMinText;

		internal u_font.u_text ForceActualText;

		internal u_font.u_text ForceMaxText;

		internal u_font.u_text DiscretionMinText;

		internal u_font.u_text DiscretionActualText;

		internal u_font.u_text DiscretionMaxText;

		internal u_font.u_text SpeedMinText;

		internal u_font.u_text SpeedActualText;

		internal u_font.u_text SpeedMaxText;

		internal u_font.u_text LevelText;

		internal u_font.u_text f_armure;

		internal u_font.u_text f_degats;

		internal u_font.u_text LifeLabel;

		internal u_font.u_text LevelLabel;

		internal u_font.u_text XpLabel;

		internal u_font.u_text ForceLabel;

		internal u_font.u_text DiscretionLabel;

		internal u_font.u_text SpeedLabel;

		internal u_font.u_text ti_armure;

		internal u_font.u_text ti_port_deg;

		internal u_font.u_text HpLabel;

		internal u_font.u_text EnemyHpLabel;

		internal u_font.u_text EnemyHpValue;

		internal u_font.u_text HpValue;

		internal u_font.u_text pseudo;

		internal u_font.u_text EnemyNameText;

		internal u_font.u_text text_bull;

		/// <summary>
		/// Set to false in the constructor; the open/closed state the drawing code reads is the
		/// ouvert field of the three t_menu_bool_int values.
		/// </summary>
		internal bool invbool;

		internal bool caracbool;

		internal Texture inventaire;

		internal Texture photo;

		internal Texture _carac;

		internal Texture barre_vie;

		internal Texture ennemi;

		internal Texture empl;

		internal Sprite _sprite;

		internal Sprite _sprite2;

		internal Texture equip;

		internal Texture b_progre;

		internal Texture barre_bas;

		internal Texture ligneh;

		internal Texture lignev;

		internal Texture trait;

		internal Texture bulle;

		/// <summary>
		/// Assigned nowhere in this class; set_car_x_y and barre_carac compute their base X from
		/// StatsMenu.Index instead.
		/// </summary>
		internal int x_carac;

		internal int y_carac;

		/// <summary>
		/// Left edge of the panel slot with Index 1; the constructor sets it to 50. GetPanelX adds
		/// 5 to it for slot contents.
		/// </summary>
		internal int FirstPanelX;

		/// <summary>
		/// Left edge of the panel slot with Index 2; the constructor sets it to 200.
		/// </summary>
		internal int SecondPanelX;

		/// <summary>
		/// Icons of equipped items, each with its slot type, side character cpos and its index in
		/// the item array (pos_con); rebuilt by rempli_tab_tex_inv_equip.
		/// </summary>
		internal t_text_pos_type[] tab_text_equip;

		/// <summary>
		/// Icons of unequipped items in item-array order; an entry's position in this array is its
		/// inventory grid cell, and pos_con maps it back to the item array.
		/// </summary>
		internal t_text_pos_type[] tab_text_inv;

		/// <summary>
		/// ouvert says whether the inventory panel is shown; Index is its slot (1 = FirstPanelX, 2
		/// = SecondPanelX, 0 = closed).
		/// </summary>
		public t_menu_bool_int InventoryMenu;

		public t_menu_bool_int EquipMenu;

		public t_menu_bool_int StatsMenu;

		public bool move_menu;

		/// <summary>
		/// Draws the whole sprite layer in one Begin/End batch: the bottom bar first, then each
		/// open panel with its contents. modif is a ref flag. When set, the icon arrays are rebuilt
		/// from tab before the inventory is drawn and the flag is cleared for the caller, so
		/// textures are reloaded only after the item list changes. Panel text is not drawn here;
		/// affiche_text_carac does that.
		/// </summary>
		public void render(Device dev, t_contenu[] tab, int heigth, int width, t_carac_player carac, ref bool modif)
		{
			_sprite.Begin(SpriteFlags.AlphaBlend);
			_sprite.Draw(barre_bas, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3((float)(width * 0 / 800), heigth - 150, 0f), System.Drawing.Color.White.ToArgb());
			// A zero maximum would divide by zero, so the bar is skipped entirely.
			if (carac.Life.stuff > 0)
			{
				// Life as a percentage of its maximum. Example: actuel 30, stuff 60 gives 50, so
				// the loop draws 50 one-column copies of b_progre from width-245 to width-196.
				float percent = (float)((double)(carac.Life.actuel * 100) / (double)carac.Life.stuff);
				for (int i = 0; i < percent; i++)
				{
					_sprite.Draw(b_progre, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(width - 245 + i, heigth - 75, 0f), System.Drawing.Color.White.ToArgb());
				}
			}
			_sprite.Draw(barre_vie, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(width - 246, heigth - 76, 0f), System.Drawing.Color.White.ToArgb());
			_sprite.Draw(photo, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(width - 125, heigth - 150, 0f), System.Drawing.Color.White.ToArgb());
			// Icon textures are only rebuilt while the inventory is open, so modif stays set until
			// it is next opened.
			if (InventoryMenu.ouvert)
			{
				if (modif)
				{
					rempli_tab_tex_inv_equip(dev, tab);
					modif = false;
				}
				// An Index other than 1 or 2 draws no panel background, but the slots and icons
				// below are still drawn through GetPanelX.
				switch (InventoryMenu.Index)
				{
					case 1:
						_sprite.Draw(inventaire, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(FirstPanelX, 140f, 0f), System.Drawing.Color.White.ToArgb());
						break;
					case 2:
						_sprite.Draw(inventaire, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(SecondPanelX, 140f, 0f), System.Drawing.Color.White.ToArgb());
						break;
				}
				gestion_emplacement_inv(carac);
				dess_emplace_inv();
			}
			if (StatsMenu.ouvert)
			{
				switch (StatsMenu.Index)
				{
					case 1:
						// The stats panel background is drawn with a small nonzero Z, unlike the
						// other two panels, which use 0.
						_sprite.Draw(_carac, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(FirstPanelX, 140f, 0.0001f), System.Drawing.Color.White.ToArgb());
						break;
					case 2:
						_sprite.Draw(_carac, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(SecondPanelX, 140f, 0.0001f), System.Drawing.Color.White.ToArgb());
						break;
				}
				dess_barre_carac();
				barre_carac(carac);
			}
			if (EquipMenu.ouvert)
			{
				switch (EquipMenu.Index)
				{
					case 1:
						_sprite.Draw(equip, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(FirstPanelX, 140f, 0f), System.Drawing.Color.White.ToArgb());
						break;
					case 2:
						_sprite.Draw(equip, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(SecondPanelX, 140f, 0f), System.Drawing.Color.White.ToArgb());
						break;
				}
				gestion_emplacement_equip();
				dess_emplace_equip();
			}
			_sprite.End();
		}

		/// <summary>
		/// Creates both sprites, loads every HUD texture from files under a relative menu folder,
		/// and creates all text objects. All menus start closed with Index 0, and the panel slots
		/// are placed at X 50 and 200. The portrait texture file is named after the player argument
		/// plus ".png". The icon arrays are still null when rempli_tab_tex_inv_equip runs at the
		/// end; its null checks cover that case.
		/// </summary>
		public c_menu_in_game(Device dev, t_carac_player carac, t_contenu[] tab, string player)
		{
			_sprite = new Sprite(dev);
			_sprite2 = new Sprite(dev);
			inventaire = TextureLoader.FromFile(dev, "briveria menu\\in game\\inv1.png");
			_carac = TextureLoader.FromFile(dev, "briveria menu\\in game\\car1.png");
			b_progre = TextureLoader.FromFile(dev, "briveria menu\\in game\\b_prog.png");
			equip = TextureLoader.FromFile(dev, "briveria menu\\in game\\equi1.png");
			barre_bas = TextureLoader.FromFile(dev, "briveria menu\\in game\\barre.bmp");
			photo = TextureLoader.FromFile(dev, "briveria menu\\in game\\" + player + ".png");
			empl = TextureLoader.FromFile(dev, "briveria menu\\in game\\empl1.png");
			ennemi = TextureLoader.FromFile(dev, "briveria menu\\in game\\archertransp.png");
			barre_vie = TextureLoader.FromFile(dev, "briveria menu\\in game\\barre_vie.png");
			trait = TextureLoader.FromFile(dev, "briveria menu\\in game\\b_plate.png");
			bulle = TextureLoader.FromFile(dev, "briveria menu\\in game\\bulle.png");
			ligneh = TextureLoader.FromFile(dev, "briveria menu\\in game\\ligne.png");
			lignev = TextureLoader.FromFile(dev, "briveria menu\\in game\\lignev.png");
			invbool = false;
			caracbool = false;
			// Size-10 regular font with initial text "0".
			text_or = new u_font.u_text(dev, 10, System.Drawing.Color.Black, "0", "Comic Sans MS", FontStyle.Regular);
			LifeMinText = new u_font.u_text(dev, 8, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			LifeActualText = new u_font.u_text(dev, 8, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			LifeMaxText = new u_font.u_text(dev, 8, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			XpMinText = new u_font.u_text(dev, 8, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			XpActualText = new u_font.u_text(dev, 8, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			XpMaxText = new u_font.u_text(dev, 8, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			ForceMinText = new u_font.u_text(dev, 8, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			ForceActualText = new u_font.u_text(dev, 8, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			ForceMaxText = new u_font.u_text(dev, 8, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			DiscretionMinText = new u_font.u_text(dev, 8, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			DiscretionActualText = new u_font.u_text(dev, 8, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			DiscretionMaxText = new u_font.u_text(dev, 8, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			SpeedMinText = new u_font.u_text(dev, 8, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			SpeedActualText = new u_font.u_text(dev, 8, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			SpeedMaxText = new u_font.u_text(dev, 8, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			LevelText = new u_font.u_text(dev, 8, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			f_degats = new u_font.u_text(dev, 8, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			f_armure = new u_font.u_text(dev, 8, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			// Labels use size 10; all except LifeLabel are bold.
			LifeLabel = new u_font.u_text(dev, 10, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			LevelLabel = new u_font.u_text(dev, 10, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Bold);
			XpLabel = new u_font.u_text(dev, 10, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Bold);
			ForceLabel = new u_font.u_text(dev, 10, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Bold);
			DiscretionLabel = new u_font.u_text(dev, 10, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Bold);
			SpeedLabel = new u_font.u_text(dev, 10, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Bold);
			ti_armure = new u_font.u_text(dev, 10, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Bold);
			ti_port_deg = new u_font.u_text(dev, 10, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Bold);
			// The bottom-bar HP labels, player name and enemy name use bold size 12.
			HpLabel = new u_font.u_text(dev, 12, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Bold);
			EnemyHpLabel = new u_font.u_text(dev, 12, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Bold);
			EnemyHpValue = new u_font.u_text(dev, 10, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Bold);
			HpValue = new u_font.u_text(dev, 10, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Bold);
			pseudo = new u_font.u_text(dev, 12, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Bold);
			EnemyNameText = new u_font.u_text(dev, 12, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Bold);
			text_bull = new u_font.u_text(dev, 8, System.Drawing.Color.Black, "", "Comic Sans MS", FontStyle.Regular);
			// Index 0 means a menu is in no slot; GetPanelX would treat it as the second slot.
			InventoryMenu.ouvert = false;
			EquipMenu.ouvert = false;
			StatsMenu.ouvert = false;
			InventoryMenu.Index = 0;
			EquipMenu.Index = 0;
			StatsMenu.Index = 0;
			FirstPanelX = 50;
			SecondPanelX = 200;
			rempli_tab_tex_inv_equip(dev, tab);
			move_menu = false;
		}

		/// <summary>
		/// Finds the first item whose _type is exactly "Argent" (case-sensitive ordinal compare)
		/// and writes its quantity at the bottom of the inventory panel. If no such item exists
		/// nothing is drawn. Text output must happen outside a sprite batch; affiche_text_carac
		/// calls this after set-up.
		/// </summary>
		public void menu_inv_argent(t_contenu[] tab)
		{
			int i = 0;
			int x = GetPanelX(InventoryMenu.Index);
			text_or.set_coord(x + 15, 364);
			while (i < tab.Length && DelphiSystem.CompareStr(tab[i]._type, "Argent") != 0)
			{
				i++;
			}
			// The loop also stops at the end of the array, so the type must be checked again
			// before tab[i] is read.
			if (i < tab.Length && DelphiSystem.CompareStr(tab[i]._type, "Argent") == 0)
			{
				text_or.change_text("Euros :  " + SysUtils.IntToStr(tab[i].quantite));
				text_or.text_render();
			}
		}

		/// <summary>
		/// Draws the stat bars inside the stats panel; it must run inside render's sprite batch.
		/// Force, discretion and speed are each shown as a single marker whose X offset equals the
		/// stat. For example, force 40 in slot 1 puts the marker at 50+12+40 = 102, y 242. Life and
		/// experience are filled bars, one column per percent, starting at posCarac+14.
		/// </summary>
		public void barre_carac(t_carac_player carac)
		{
			int posCarac;
			if (StatsMenu.Index == 1)
			{
				posCarac = FirstPanelX;
			}
			else
			{
				posCarac = SecondPanelX;
			}
			// Only values 1 to 100 get a marker, matching the 0–100 scale text_menu_carac prints;
			// 0 or more than 100 shows no marker.
			if (carac.force.stuff >= 1 && carac.force.stuff < 101)
			{
				_sprite.Draw(b_progre, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(posCarac + 12 + carac.force.stuff, 242f, 0f), System.Drawing.Color.White.ToArgb());
			}
			if (carac.discretion.stuff >= 1 && carac.discretion.stuff < 101)
			{
				_sprite.Draw(b_progre, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(posCarac + 12 + carac.discretion.stuff, 274f, 0f), System.Drawing.Color.White.ToArgb());
			}
			if (carac.vitesse.stuff >= 1 && carac.vitesse.stuff < 101)
			{
				_sprite.Draw(b_progre, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(posCarac + 12 + carac.vitesse.stuff, 306f, 0f), System.Drawing.Color.White.ToArgb());
			}
			if (carac.Life.stuff > 0)
			{
				float percent = (float)((double)(carac.Life.actuel * 100) / (double)carac.Life.stuff);
				for (int i = 0; i < percent; i++)
				{
					_sprite.Draw(b_progre, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(posCarac + 14 + i, 174f, 0f), System.Drawing.Color.White.ToArgb());
				}
			}
			if (carac.Experience.stuff > 0)
			{
				float percent = (float)((double)(carac.Experience.actuel * 100) / (double)carac.Experience.stuff);
				for (int j = 0; j < percent; j++)
				{
					_sprite.Draw(b_progre, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(posCarac + 14 + j, 210f, 0f), System.Drawing.Color.White.ToArgb());
				}
			}
		}

		/// <summary>
		/// Toggles menu and rearranges the two panel slots, with autre1 and autre2 as the other two
		/// menus. Opening always puts the menu in slot 1. Any menu already in slot 2 is closed, and
		/// a menu in slot 1 is pushed to slot 2, so at most two panels are open. Example: inventory
		/// in slot 1, stats in slot 2, then equipment opens. Stats closes, inventory moves to slot
		/// 2, and equipment takes slot 1. Closing the menu in slot 1 moves the slot-2 menu up to
		/// slot 1.
		/// </summary>
		public void menu_ouvert(ref t_menu_bool_int menu, ref t_menu_bool_int autre1, ref t_menu_bool_int autre2)
		{
			bool flag = true;
			if (!menu.ouvert)
			{
				// autre2 is checked before autre1, and each else-if changes only one menu per
				// step.
				if (autre2.Index == 2)
				{
					autre2.Index = 0;
					autre2.ouvert = false;
				}
				else if (autre1.Index == 2)
				{
					autre1.Index = 0;
					autre1.ouvert = false;
				}
				if (autre2.Index == 1)
				{
					autre2.Index = 2;
				}
				else if (autre1.Index == 1)
				{
					autre1.Index = 2;
				}
				menu.Index = 1;
				menu.ouvert = true;
			}
			else if (menu.ouvert == flag)
			{
				if (menu.Index == 1)
				{
					if (autre2.Index == 2)
					{
						autre2.Index = 1;
					}
					else if (autre1.Index == 2)
					{
						autre1.Index = 1;
					}
				}
				// The closed menu gets Index 0 so it no longer counts as holding a slot.
				menu.ouvert = false;
				menu.Index = 0;
			}
		}

		/// <summary>
		/// Places every stats-panel text on its row relative to the panel's slot. Three columns sit
		/// at offsets 12, 60 and 105 for minimum, current and maximum values. It must run before
		/// text_menu_carac, because the panel may have changed slot since the last frame.
		/// </summary>
		public void set_car_x_y()
		{
			int posCarac;
			if (StatsMenu.Index == 1)
			{
				posCarac = FirstPanelX;
			}
			else
			{
				posCarac = SecondPanelX;
			}
			LifeMinText.set_coord(posCarac + 12, 183);
			LifeActualText.set_coord(posCarac + 60, 183);
			LifeMaxText.set_coord(posCarac + 105, 183);
			XpMinText.set_coord(posCarac + 12, 217);
			XpActualText.set_coord(posCarac + 60, 217);
			XpMaxText.set_coord(posCarac + 105, 217);
			ForceMinText.set_coord(posCarac + 12, 250);
			ForceActualText.set_coord(posCarac + 60, 250);
			ForceMaxText.set_coord(posCarac + 105, 250);
			DiscretionMinText.set_coord(posCarac + 12, 281);
			DiscretionActualText.set_coord(posCarac + 60, 281);
			DiscretionMaxText.set_coord(posCarac + 105, 281);
			SpeedMinText.set_coord(posCarac + 12, 313);
			SpeedActualText.set_coord(posCarac + 60, 313);
			SpeedMaxText.set_coord(posCarac + 105, 313);
			LevelText.set_coord(posCarac + 60, 145);
			f_armure.set_coord(posCarac + 75, 364);
			f_degats.set_coord(posCarac + 40, 347);
			LifeLabel.set_coord(posCarac + 60, 158);
			LevelLabel.set_coord(posCarac + 15, 142);
			XpLabel.set_coord(posCarac + 60, 192);
			ForceLabel.set_coord(posCarac + 45, 226);
			DiscretionLabel.set_coord(posCarac + 35, 258);
			SpeedLabel.set_coord(posCarac + 45, 289);
			ti_armure.set_coord(posCarac + 15, 361);
			ti_port_deg.set_coord(posCarac + 15, 330);
		}

		/// <summary>
		/// Writes and renders each stats-panel text for this frame. Life and experience show 0,
		/// current and maximum. Force, discretion and speed show 0, the stat and a fixed 100.
		/// Damage and range are combined as "degats / portee", e.g. "12 / 3".
		/// </summary>
		public void text_menu_carac(t_carac_player carac)
		{
			LifeMinText.change_text(SysUtils.IntToStr(0));
			LifeMinText.text_render();
			LifeActualText.change_text(SysUtils.IntToStr(carac.Life.actuel));
			LifeActualText.text_render();
			LifeMaxText.change_text(SysUtils.IntToStr(carac.Life.stuff));
			LifeMaxText.text_render();
			XpMinText.change_text(SysUtils.IntToStr(0));
			XpMinText.text_render();
			XpActualText.change_text(SysUtils.IntToStr(carac.Experience.actuel));
			XpActualText.text_render();
			XpMaxText.change_text(SysUtils.IntToStr(carac.Experience.stuff));
			XpMaxText.text_render();
			ForceMinText.change_text(SysUtils.IntToStr(0));
			ForceMinText.text_render();
			ForceActualText.change_text(SysUtils.IntToStr(carac.force.stuff));
			ForceActualText.text_render();
			ForceMaxText.change_text(SysUtils.IntToStr(100));
			ForceMaxText.text_render();
			DiscretionMinText.change_text(SysUtils.IntToStr(0));
			DiscretionMinText.text_render();
			DiscretionActualText.change_text(SysUtils.IntToStr(carac.discretion.stuff));
			DiscretionActualText.text_render();
			DiscretionMaxText.change_text(SysUtils.IntToStr(100));
			DiscretionMaxText.text_render();
			SpeedMinText.change_text(SysUtils.IntToStr(0));
			SpeedMinText.text_render();
			SpeedActualText.change_text(SysUtils.IntToStr(carac.vitesse.stuff));
			SpeedActualText.text_render();
			SpeedMaxText.change_text(SysUtils.IntToStr(100));
			SpeedMaxText.text_render();
			LevelText.change_text(SysUtils.IntToStr(carac.niveau.actuel));
			LevelText.text_render();
			f_armure.change_text(SysUtils.IntToStr(carac.armure.actuel));
			f_armure.text_render();
			f_degats.change_text(SysUtils.IntToStr(carac.degats.stuff) + " / " + SysUtils.IntToStr(carac.portee.stuff));
			f_degats.text_render();
			LifeLabel.change_text("Vie :");
			LifeLabel.text_render();
			LevelLabel.change_text("Lvl :");
			LevelLabel.text_render();
			XpLabel.change_text("Xp :");
			XpLabel.text_render();
			ForceLabel.change_text("Force :");
			ForceLabel.text_render();
			DiscretionLabel.change_text("Discretion :");
			DiscretionLabel.text_render();
			SpeedLabel.change_text("Vitesse :");
			SpeedLabel.text_render();
			ti_armure.change_text("Armure :");
			ti_armure.text_render();
			ti_port_deg.change_text("Degats / portee :");
			ti_port_deg.text_render();
		}

		/// <summary>
		/// Draws one empty slot image for each unit of carac.taille.stuff in a 4-wide grid, then a
		/// separator at y 355. The counter i skips every multiple of 5, so it consumes five values
		/// per row of four slots, and last grows by one per row to compensate. Example with taille
		/// 6: i=1..4 draws row one at y 155 and stops at 5. last becomes 7 and i becomes 6. Cells 6
		/// and 7 are drawn at y 190, and the loop ends with 6 slots. A size of 0 or less draws only
		/// the separator.
		/// </summary>
		public void gestion_emplacement_inv(t_carac_player carac)
		{
			int y = 120;
			int i = 1;
			int panelX = GetPanelX(InventoryMenu.Index);
			int last = carac.taille.stuff;
			if (i <= last)
			{
				do
				{
					y += 35;
					int x = panelX;
					while (i <= last && i % 5 > 0)
					{
						_sprite.Draw(empl, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(x, y, 0f), System.Drawing.Color.White.ToArgb());
						x += 31;
						i++;
					}
					// i is at least 1 here, so last is extended once per row.
					if (i != 0)
					{
						last++;
					}
					i++;
				}
				while (i <= last);
			}
			// Drawn 5 px left of the grid so it starts at the panel's own X.
			_sprite.Draw(trait, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(panelX - 5, 355f, 0f), System.Drawing.Color.White.ToArgb());
		}

		/// <summary>
		/// Draws the eight fixed equipment slots at the same offsets calcul_x_y_emplacement_equip
		/// and find_param_bull use. Four slots form the top row at y 146, two sit in the middle row
		/// at the ends at y 176, and two sit in the bottom row at y 355.
		/// </summary>
		public void gestion_emplacement_equip()
		{
			int x = GetPanelX(EquipMenu.Index);
			_sprite.Draw(empl, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(x + 1, 146f, 0f), System.Drawing.Color.White.ToArgb());
			_sprite.Draw(empl, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(x + 32, 146f, 0f), System.Drawing.Color.White.ToArgb());
			_sprite.Draw(empl, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(x + 63, 146f, 0f), System.Drawing.Color.White.ToArgb());
			_sprite.Draw(empl, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(x + 94, 146f, 0f), System.Drawing.Color.White.ToArgb());
			_sprite.Draw(empl, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(x + 1, 176f, 0f), System.Drawing.Color.White.ToArgb());
			_sprite.Draw(empl, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(x + 94, 176f, 0f), System.Drawing.Color.White.ToArgb());
			_sprite.Draw(empl, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(x + 32, 355f, 0f), System.Drawing.Color.White.ToArgb());
			_sprite.Draw(empl, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(x + 63, 355f, 0f), System.Drawing.Color.White.ToArgb());
		}

		/// <summary>
		/// Returns the X of a panel's content area: the slot's left edge plus 5. Any index other
		/// than 1, including 0 for a closed menu, yields the second slot.
		/// </summary>
		public int GetPanelX(int index)
		{
			int result;
			if (index == 1)
			{
				result = FirstPanelX + 5;
			}
			else
			{
				result = SecondPanelX + 5;
			}
			return result;
		}

		/// <summary>
		/// Draws each unequipped item icon in the grid cell given by its position in tab_text_inv.
		/// Icons therefore fill cells in item-array order regardless of the slot images drawn by
		/// gestion_emplacement_inv.
		/// </summary>
		public void dess_emplace_inv()
		{
			t_text_pos_type[] array = tab_text_inv;
			int count = (array != null) ? array.Length : 0;
			for (int i = 0; i < count; i++)
			{
				t_coor coor = calcul_x_y_emplacement_inv(i);
				_sprite.Draw(tab_text_inv[i].texture, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(coor.x, coor.y, 0f), System.Drawing.Color.White.ToArgb());
			}
		}

		/// <summary>
		/// Draws the frames for the five stats bars (life, experience, force, discretion, speed) at
		/// the rows barre_carac fills.
		/// </summary>
		public void dess_barre_carac()
		{
			int x = GetPanelX(StatsMenu.Index);
			_sprite.Draw(barre_vie, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(x + 8, 173f, 0f), System.Drawing.Color.White.ToArgb());
			_sprite.Draw(barre_vie, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(x + 8, 209f, 0f), System.Drawing.Color.White.ToArgb());
			_sprite.Draw(barre_vie, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(x + 7, 241f, 0f), System.Drawing.Color.White.ToArgb());
			_sprite.Draw(barre_vie, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(x + 7, 273f, 0f), System.Drawing.Color.White.ToArgb());
			_sprite.Draw(barre_vie, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(x + 7, 305f, 0f), System.Drawing.Color.White.ToArgb());
		}

		/// <summary>
		/// Draws each equipped item's icon at the slot chosen from its type and side character.
		/// </summary>
		public void dess_emplace_equip()
		{
			t_text_pos_type[] array = tab_text_equip;
			int count = (array != null) ? array.Length : 0;
			for (int i = 0; i < count; i++)
			{
				t_coor coor = calcul_x_y_emplacement_equip(tab_text_equip[i]._type, tab_text_equip[i].cpos);
				_sprite.Draw(tab_text_equip[i].texture, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(coor.x, coor.y, 0f), System.Drawing.Color.White.ToArgb());
			}
		}

		/// <summary>
		/// Maps an index in tab_text_inv to its grid cell: four columns 31 px apart and rows 35 px
		/// apart starting at y 155. Example: pos 5 gives column 1 and row 1, so x = panelX+31 and y
		/// = 190. This is the same layout gestion_emplacement_inv and find_param_bull use.
		/// </summary>
		public t_coor calcul_x_y_emplacement_inv(int pos)
		{
			int panelX = GetPanelX(InventoryMenu.Index);
			int column = pos % 4;
			int row = pos / 4;
			t_coor result;
			result.x = panelX + 31 * column;
			result.y = 155 + row * 35;
			return result;
		}

		/// <summary>
		/// Picks an equipment slot from the item type. For "Ram", "Processeur" and "Armes", the
		/// side character 'd' selects the left slot of the pair and any other character selects the
		/// right one. "Carte graphique" and "Disque dur" have one slot each and ignore empla. An
		/// unknown type returns the default (0, 0).
		/// </summary>
		public t_coor calcul_x_y_emplacement_equip(string _type, char empla)
		{
			int panelX = GetPanelX(EquipMenu.Index);
			t_coor result = default(t_coor);
			if (DelphiSystem.CompareStr(_type, "Carte graphique") == 0)
			{
				result.x = panelX + 1;
				result.y = 176;
			}
			else if (DelphiSystem.CompareStr(_type, "Disque dur") == 0)
			{
				result.x = panelX + 94;
				result.y = 176;
			}
			else if (DelphiSystem.CompareStr(_type, "Ram") == 0)
			{
				if (empla == 'd')
				{
					result.x = panelX + 1;
					result.y = 146;
				}
				else
				{
					result.x = panelX + 94;
					result.y = 146;
				}
			}
			else if (DelphiSystem.CompareStr(_type, "Processeur") == 0)
			{
				if (empla == 'd')
				{
					result.x = panelX + 32;
					result.y = 146;
				}
				else
				{
					result.x = panelX + 63;
					result.y = 146;
				}
			}
			else if (DelphiSystem.CompareStr(_type, "Armes") == 0)
			{
				if (empla == 'd')
				{
					result.x = panelX + 32;
					result.y = 355;
				}
				else
				{
					result.x = panelX + 63;
					result.y = 355;
				}
			}
			return result;
		}

		/// <summary>
		/// Rebuilds both icon arrays from the item list. It first disposes every existing icon
		/// texture, then empties the arrays. Two passes over tab follow: unequipped items go to
		/// tab_text_inv and equipped items to tab_text_equip, with "Argent" entries and items with
		/// an empty icon path left out. Each kept item loads a new texture from its icon path.
		/// pos_con keeps the item's index in tab so a hit-tested icon can be traced back to its
		/// item.
		/// </summary>
		public void rempli_tab_tex_inv_equip(Device dev, t_contenu[] tab)
		{
			bool flag = true;
			for (int k = 0; k < ((tab_text_equip != null) ? tab_text_equip.Length : 0); k++)
			{
				tab_text_equip[k].texture.Dispose();
			}
			for (int k = 0; k < ((tab_text_inv != null) ? tab_text_inv.Length : 0); k++)
			{
				tab_text_inv[k].texture.Dispose();
			}
			System.Array.Resize(ref tab_text_equip, 0);
			System.Array.Resize(ref tab_text_inv, 0);
			// invLast is incremented before the loop, so the do-while runs i from 0 to
			// tab.Length-1; a null or empty tab skips the pass.
			int invLast = ((tab != null) ? tab.Length : 0) - 1;
			int i = 0;
			if (invLast >= i)
			{
				invLast++;
				do
				{
					if (!tab[i].equip && DelphiSystem.CompareStr(tab[i]._type, "Argent") != 0 && DelphiSystem.CompareStr(tab[i].icone, "") != 0)
					{
						// The array grows one element at a time, so entries keep the item order of
						// tab.
						System.Array.Resize(ref tab_text_inv, tab_text_inv.Length + 1);
						tab_text_inv[tab_text_inv.Length - 1].texture = TextureLoader.FromFile(dev, tab[i].icone);
						tab_text_inv[tab_text_inv.Length - 1].pos_con = i;
					}
					i++;
				}
				while (invLast != i);
			}
			int equipLast = ((tab != null) ? tab.Length : 0) - 1;
			i = 0;
			if (equipLast >= i)
			{
				equipLast++;
				do
				{
					// flag is always true, so this selects equipped items.
					if (tab[i].equip == flag && DelphiSystem.CompareStr(tab[i]._type, "Argent") != 0 && DelphiSystem.CompareStr(tab[i].icone, "") != 0)
					{
						System.Array.Resize(ref tab_text_equip, tab_text_equip.Length + 1);
						tab_text_equip[tab_text_equip.Length - 1].texture = TextureLoader.FromFile(dev, tab[i].icone);
						// The side character and type are copied so drawing and hit-testing do not
						// need the item array.
						tab_text_equip[tab_text_equip.Length - 1].cpos = tab[i].cpos;
						tab_text_equip[tab_text_equip.Length - 1]._type = tab[i]._type;
						tab_text_equip[tab_text_equip.Length - 1].pos_con = i;
					}
					i++;
				}
				while (equipLast != i);
			}
		}

		/// <summary>
		/// Draws the text layer: stats-panel texts when that panel is open (positions first, then
		/// values), the money line when the inventory is open, and always the bottom-bar name and
		/// HP. It draws no sprites, so it is meant to run outside render's batch.
		/// </summary>
		public void affiche_text_carac(int width, int height, t_contenu[] tab, t_carac_player carac, string name)
		{
			if (StatsMenu.ouvert)
			{
				set_car_x_y();
				text_menu_carac(carac);
			}
			if (InventoryMenu.ouvert)
			{
				menu_inv_argent(tab);
			}
			affiche_text_b_bas(width, height, carac, name);
		}

		/// <summary>
		/// Places the player's name, "PV :" label and HP percentage over the bottom-right bar. The
		/// percentage is truncated. Example: 37 of 120 life gives 30.83, shown as "30 %".
		/// </summary>
		public void affiche_text_b_bas(int width, int height, t_carac_player carac, string name)
		{
			HpLabel.set_coord(width - 210, height - 97);
			HpValue.set_coord(width - 210, height - 63);
			pseudo.set_coord(width - 193, height - 140);
			pseudo.change_text(name);
			pseudo.text_render();
			HpLabel.change_text("PV :");
			HpLabel.text_render();
			HpValue.change_text(SysUtils.IntToStr(DelphiSystem.Trunc((double)(carac.Life.actuel * 100) / (double)carac.Life.stuff)) + " %");
			HpValue.text_render();
		}

		/// <summary>
		/// Same as affiche_text_b_bas but for the selected enemy at fixed positions on the left.
		/// viea is current and viet is maximum life, so 45 of 60 shows "75 %".
		/// </summary>
		public void affiche_text_b_bas_e(int width, int height, int viet, int viea, string _type)
		{
			EnemyHpLabel.set_coord(195, height - 97);
			EnemyHpValue.set_coord(195, height - 63);
			EnemyNameText.set_coord(120, height - 140);
			EnemyNameText.change_text(_type);
			EnemyNameText.text_render();
			EnemyHpLabel.change_text("PV :");
			EnemyHpLabel.text_render();
			EnemyHpValue.change_text(SysUtils.IntToStr(DelphiSystem.Trunc((double)(viea * 100) / (double)viet)) + " %");
			EnemyHpValue.text_render();
		}

		/// <summary>
		/// Draws the enemy portrait, health frame and fill bar in their own sprite batch, then the
		/// enemy texts after End. The fill uses one column per percent starting at x 160. A maximum
		/// of 0 or less skips the fill.
		/// </summary>
		public void affi_enne_selec(int width, int height, bool selec, int viet, int viea, string _type)
		{
			_sprite.Begin(SpriteFlags.AlphaBlend);
			_sprite.Draw(ennemi, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(20f, height - 150, 0f), System.Drawing.Color.White.ToArgb());
			_sprite.Draw(barre_vie, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(159f, height - 76, 0f), System.Drawing.Color.White.ToArgb());
			if (viet > 0)
			{
				float percent = (float)((double)(viea * 100) / (double)viet);
				for (int i = 0; i < percent; i++)
				{
					_sprite.Draw(b_progre, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(160 + i, height - 75, 0f), System.Drawing.Color.White.ToArgb());
				}
			}
			_sprite.End();
			affiche_text_b_bas_e(width, height, viet, viea, _type);
		}

		/// <summary>
		/// Draws a tooltip next to the mouse for item tab[posi]. 0 is the no-selection value passed
		/// by find_param_bull, and it draws nothing. The box is 7 px per character of the longer of
		/// name and type, plus four characters. Example: name length 8 and type "Ram" give (8+4)*7
		/// = 84 px. The height is 39, or 52 when carac2 is nonzero, to fit the extra weapon line.
		/// </summary>
		public void affi_bulle(int mousex, int mousey, int posi, t_contenu[] tab)
		{
			if (posi != 0)
			{
				string itemName = tab[posi].Name;
				int nameLength = (itemName != null) ? itemName.Length : 0;
				string itemType = tab[posi]._type;
				int typeLength = (itemType != null) ? itemType.Length : 0;
				int bubbleWidth = (System.Math.Max(nameLength, typeLength) + 4) * 7;
				int bubbleHeight;
				if (tab[posi].carac2 == 0)
				{
					bubbleHeight = 39;
				}
				else
				{
					bubbleHeight = 52;
				}
				// The source rectangles crop the background and 1-px line textures to the box
				// size. The two line textures are stretched into a top edge, a bottom edge and two
				// side edges.
				System.Drawing.Rectangle bubbleRect = new System.Drawing.Rectangle(0, 0, bubbleWidth, bubbleHeight);
				System.Drawing.Rectangle verticalRect = new System.Drawing.Rectangle(0, 0, 1, bubbleHeight);
				System.Drawing.Rectangle horizontalRect = new System.Drawing.Rectangle(0, 0, bubbleWidth, 1);
				// _sprite2 is used here instead of _sprite, and its batch ends before the text is
				// rendered on top.
				_sprite2.Begin(SpriteFlags.AlphaBlend);
				_sprite2.Draw(bulle, bubbleRect, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(mousex + 15, mousey, 0f), System.Drawing.Color.White);
				_sprite2.Draw(ligneh, horizontalRect, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(mousex + 15, mousey, 0f), System.Drawing.Color.White);
				_sprite2.Draw(ligneh, horizontalRect, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(mousex + 15, mousey + bubbleHeight, 0f), System.Drawing.Color.White);
				_sprite2.Draw(lignev, verticalRect, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(mousex + 15, mousey, 0f), System.Drawing.Color.White);
				_sprite2.Draw(lignev, verticalRect, new Microsoft.DirectX.Vector3(0f, 0f, 0f), new Microsoft.DirectX.Vector3(mousex + 15 + bubbleWidth, mousey, 0f), System.Drawing.Color.White);
				_sprite2.End();
				// Text lines are 12 px apart, at +1, +13, +25 and +37, starting 4 px inside the
				// box.
				text_bull.set_coord(mousex + 19, mousey + 1);
				text_bull.change_text("nom: " + tab[posi].Name);
				text_bull.text_render();
				text_bull.set_coord(mousex + 19, mousey + 13);
				text_bull.change_text("type: " + tab[posi]._type);
				text_bull.text_render();
				// The third line depends on the type. Ram, processor and graphics card show the
				// stat carac1 raises, and a disk shows carac1 as a number of places. A weapon
				// shows range from carac1 and damage from carac2 on a fourth line.
				if (DelphiSystem.CompareStr(tab[posi]._type, "Ram") == 0)
				{
					text_bull.set_coord(mousex + 19, mousey + 25);
					text_bull.change_text("vitesse + " + SysUtils.IntToStr(tab[posi].carac1));
					text_bull.text_render();
				}
				else if (DelphiSystem.CompareStr(tab[posi]._type, "Processeur") == 0)
				{
					text_bull.set_coord(mousex + 19, mousey + 25);
					text_bull.change_text("force + " + SysUtils.IntToStr(tab[posi].carac1));
					text_bull.text_render();
				}
				else if (DelphiSystem.CompareStr(tab[posi]._type, "Carte graphique") == 0)
				{
					text_bull.set_coord(mousex + 19, mousey + 25);
					text_bull.change_text("discretion + " + SysUtils.IntToStr(tab[posi].carac1));
					text_bull.text_render();
				}
				else if (DelphiSystem.CompareStr(tab[posi]._type, "Disque dur") == 0)
				{
					text_bull.set_coord(mousex + 19, mousey + 25);
					text_bull.change_text(SysUtils.IntToStr(tab[posi].carac1) + " places");
					text_bull.text_render();
				}
				else if (DelphiSystem.CompareStr(tab[posi]._type, "Armes") == 0)
				{
					text_bull.set_coord(mousex + 19, mousey + 25);
					text_bull.change_text("Portee + " + SysUtils.IntToStr(tab[posi].carac1));
					text_bull.text_render();
					text_bull.set_coord(mousex + 19, mousey + 37);
					text_bull.change_text("degats + " + SysUtils.IntToStr(tab[posi].carac2));
					text_bull.text_render();
				}
			}
		}

		/// <summary>
		/// Finds the item under the mouse and draws its tooltip. The inventory grid is checked
		/// first, then the equipment slots, and each match overwrites selected, so the last
		/// matching icon wins. When nothing matches, selected stays 0 and affi_bulle draws nothing.
		/// width and height are not used in the search.
		/// </summary>
		public void find_param_bull(int mousex, int mousey, int width, int height, t_contenu[] tab)
		{
			int selected = 0;
			if (InventoryMenu.ouvert)
			{
				int panelX = GetPanelX(InventoryMenu.Index);
				t_text_pos_type[] array = tab_text_inv;
				int last = ((array != null) ? array.Length : 0) - 1;
				int i = 0;
				if (last >= i)
				{
					last++;
					do
					{
						int column = i % 4;
						int row = i / 4;
						// A hit box starts at the cell origin used by calcul_x_y_emplacement_inv:
						// 22 px wide (0–21) and 26 px tall (155–180 on row 0).
						if (mousex >= panelX + column * 31 && mousex <= panelX + 21 + column * 31 && mousey >= 155 + row * 35 && mousey <= 180 + row * 35)
						{
							selected = tab_text_inv[i].pos_con;
						}
						i++;
					}
					while (last != i);
				}
			}
			if (EquipMenu.ouvert)
			{
				int panelX = GetPanelX(EquipMenu.Index);
				t_text_pos_type[] array2 = tab_text_equip;
				int last = ((array2 != null) ? array2.Length : 0) - 1;
				int i = 0;
				if (last >= i)
				{
					last++;
					do
					{
						// Each equipment hit box is 26×26 px at the same slot positions as
						// calcul_x_y_emplacement_equip. The graphics card and disk boxes match
						// only when cpos is 'd'.
						if (DelphiSystem.CompareStr(tab_text_equip[i]._type, "Ram") == 0 && tab_text_equip[i].cpos == 'd' && mousex >= panelX + 1 && mousex <= panelX + 26 && mousey >= 146 && mousey <= 171)
						{
							selected = tab_text_equip[i].pos_con;
						}
						else if (DelphiSystem.CompareStr(tab_text_equip[i]._type, "Ram") == 0 && tab_text_equip[i].cpos == 'g' && mousex >= panelX + 94 && mousex <= panelX + 119 && mousey >= 146 && mousey <= 171)
						{
							selected = tab_text_equip[i].pos_con;
						}
						else if (DelphiSystem.CompareStr(tab_text_equip[i]._type, "Processeur") == 0 && tab_text_equip[i].cpos == 'd' && mousex >= panelX + 32 && mousex <= panelX + 57 && mousey >= 146 && mousey <= 171)
						{
							selected = tab_text_equip[i].pos_con;
						}
						else if (DelphiSystem.CompareStr(tab_text_equip[i]._type, "Processeur") == 0 && tab_text_equip[i].cpos == 'g' && mousex >= panelX + 63 && mousex <= panelX + 88 && mousey >= 146 && mousey <= 171)
						{
							selected = tab_text_equip[i].pos_con;
						}
						else if (DelphiSystem.CompareStr(tab_text_equip[i]._type, "Carte graphique") == 0 && tab_text_equip[i].cpos == 'd' && mousex >= panelX + 1 && mousex <= panelX + 26 && mousey >= 176 && mousey <= 201)
						{
							selected = tab_text_equip[i].pos_con;
						}
						else if (DelphiSystem.CompareStr(tab_text_equip[i]._type, "Disque dur") == 0 && tab_text_equip[i].cpos == 'd' && mousex >= panelX + 94 && mousex <= panelX + 119 && mousey >= 176 && mousey <= 201)
						{
							selected = tab_text_equip[i].pos_con;
						}
						else if (DelphiSystem.CompareStr(tab_text_equip[i]._type, "Armes") == 0 && tab_text_equip[i].cpos == 'd' && mousex >= panelX + 32 && mousex <= panelX + 57 && mousey >= 355 && mousey <= 380)
						{
							selected = tab_text_equip[i].pos_con;
						}
						else if (DelphiSystem.CompareStr(tab_text_equip[i]._type, "Armes") == 0 && tab_text_equip[i].cpos == 'g' && mousex >= panelX + 63 && mousex <= panelX + 88 && mousey >= 355 && mousey <= 380)
						{
							selected = tab_text_equip[i].pos_con;
						}
						i++;
					}
					while (last != i);
				}
			}
			affi_bulle(mousex, mousey, selected, tab);
		}

		/// <summary>
		/// Releases every text object, both sprites and each HUD texture loaded by the constructor;
		/// the instance must not be used afterwards.
		/// </summary>
		public void dispose()
		{
			XpMinText.dispose();
			XpActualText.dispose();
			XpMaxText.dispose();
			ForceMinText.dispose();
			ForceActualText.dispose();
			ForceMaxText.dispose();
			DiscretionMinText.dispose();
			DiscretionActualText.dispose();
			DiscretionMaxText.dispose();
			SpeedMinText.dispose();
			SpeedActualText.dispose();
			SpeedMaxText.dispose();
			LevelText.dispose();
			f_armure.dispose();
			f_degats.dispose();
			LifeLabel.dispose();
			LevelLabel.dispose();
			XpLabel.dispose();
			ForceLabel.dispose();
			DiscretionLabel.dispose();
			SpeedLabel.dispose();
			ti_armure.dispose();
			ti_port_deg.dispose();
			HpLabel.dispose();
			EnemyHpLabel.dispose();
			EnemyHpValue.dispose();
			HpValue.dispose();
			pseudo.dispose();
			EnemyNameText.dispose();
			text_bull.dispose();
			text_or.dispose();
			LifeMinText.dispose();
			LifeActualText.dispose();
			LifeMaxText.dispose();
			_sprite.Dispose();
			_sprite2.Dispose();
			inventaire.Dispose();
			_carac.Dispose();
			b_progre.Dispose();
			equip.Dispose();
			barre_bas.Dispose();
			photo.Dispose();
			empl.Dispose();
			ennemi.Dispose();
			barre_vie.Dispose();
			trait.Dispose();
			bulle.Dispose();
			ligneh.Dispose();
			lignev.Dispose();
		}
	}
}
