/*
 * Draws an ally portrait with a name label and relays text from u_briveria.reprise into the
 * player's chat. It also turns the global objective string into a target count and description,
 * and shows a "current/target" progress label. quete_inhit must run before affiche_quete so that
 * targetCount and mission hold the parsed objective. Once the count reaches the target, the
 * progress label clears the quest globals in u_briveria.
 */
namespace u_senar {
	using Borland.Delphi;
	using u_briveria.Units;
	using u_engine.Units;
	using u_font;
	using u_player;
	using Microsoft.DirectX.Direct3D;
	using System.Drawing;
	using Microsoft.DirectX;

	[TUnitName("u_senar")]
	public class c_senar {
		internal Texture allie;
		internal Sprite _sprite;
		internal int targetCount;
		internal string type_enne;
		internal u_text progressText;
		internal u_text nameText;
		public int CurrentCount;
		public string mission;

		public c_senar(Device dev) {
			_sprite = new Sprite(dev);
			allie = TextureLoader.FromFile(dev, "briveria menu\\in game\\boulla_c.png");
			CurrentCount = 0;
			targetCount = 0;
			mission = "";
			// The label starts as "0/0", since both counters are zero and mission is empty.
			progressText = new u_text(dev, 14, Color.Yellow, Borland.Vcl.Units.SysUtils.IntToStr(CurrentCount) + "/" + Borland.Vcl.Units.SysUtils.IntToStr(targetCount) + mission, "Comic Sans MS", FontStyle.Regular);
			progressText.set_coord(u_engine.myform._width - 100, 50);
			progressText.set_visible(false);
			nameText = new u_text(u_engine.myform.Device3D, 14, Color.Black, "boullaynator", "Comic Sans MS", FontStyle.Regular);
			nameText.set_coord(150,u_engine.myform._height - 150);
			progressText.set_visible(false);
		}

		public void affi_alli_selec(int width, int height, bool selec, string _type) {
			if (selec && (_type == "Gentil petit briveria")) {
				_sprite.Begin(SpriteFlags.AlphaBlend);
				// The portrait sits at x 20 and height - 150, the same row the name label uses
				// through the form height.
				_sprite.Draw(allie, new Microsoft.DirectX.Vector3(0, 0, 0), new Microsoft.DirectX.Vector3(20, height - 150, 0), Color.White.ToArgb());
				_sprite.End();
				nameText.set_visible(true);
				nameText.text_render();
			}
			else
				nameText.set_visible(false);
		}

		public void attente(c_player myplayer) {
			// wait is passed by reference so reprise can update it, and only a non-empty result is
			// added to the chat.
			var t = u_briveria.reprise(ref myplayer.mychat.wait, myplayer.mychat.textrec);
			if (!string.IsNullOrEmpty(t)) 
				myplayer.mychat.add_text(t);
		}

		public void quete_inhit() {
			string desc = "";
			int length = u_briveria.objectif_mission != null ? u_briveria.objectif_mission.Length : 0;
			// Indexing is 1-based. For "Tuer 12 loups" the first loop stops at '1', the second
			// builds targetCount 12, and the third collects "loups".
			int index = 1;
			while (index <= length && (u_briveria.objectif_mission[index - 1] < '0' || u_briveria.objectif_mission[index - 1] > '9')) 
				index++;
			targetCount = 0;
			while (index <= length && u_briveria.objectif_mission[index - 1] >= '0' && u_briveria.objectif_mission[index - 1] <= '9') {
				targetCount = targetCount * 10 + Borland.Vcl.Units.SysUtils.StrToInt(u_briveria.objectif_mission[index - 1].ToString());
				index++;
			}
			// Skips exactly one character after the digits, usually the separating space.
			index++;
			while (index <= length) {
				desc += u_briveria.objectif_mission[index - 1];
				index++;
			}
			u_briveria.inhit = false;
			mission = desc;
			CurrentCount = 0;
		}

		public void affiche_quete(int w,int h,Device dev,c_player myplay) {
			if (u_briveria.quetelance) {
				progressText.set_visible(true);
				progressText.change_text(Borland.Vcl.Units.SysUtils.IntToStr(CurrentCount) + "/" + Borland.Vcl.Units.SysUtils.IntToStr(targetCount) + mission);
				progressText.text_render();
				// If the objective held no digits, targetCount is 0 and this test passes on the
				// first render.
				if (CurrentCount == targetCount) {
					u_briveria.obj = true;
					u_briveria.quetelance = false;
					u_briveria.konner = true;
					u_briveria.objectif_mission = "";
					mission = "";
					// Appends a digit 1 in base ten, so 1 becomes 11.
					u_briveria.mars = u_briveria.mars * 10 + 1;
					u_briveria.counter = 1;
				}
			}
		}
	}
}
