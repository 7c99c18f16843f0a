/*
 * Moves a textured sprite on and off the screen and draws it once per call to render. faire_venir
 * and faire_sortir pick a random corner, set the target (arr_x, arr_y) and a per-frame step equal
 * to the distance divided by Step. render adds the step each frame until the sprite is near the
 * target on either axis, then snaps to the target and unpauses. While idle on screen, the sprite
 * jitters near the target. Off-screen spots are -400 or the resolution plus 400 on each axis. The
 * paused state draws the second texture and the playing state draws the first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Borland.Delphi;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;


namespace u_animsprite
{
	[Borland.Delphi.TUnitName("u_animsprite")]
	public class c_animsprite
	{
		internal Sprite s_sprite;
		
		internal Texture s_texture;
		
		internal Texture s_texture_sel;
		
		internal float HomeX;
		
		internal float HomeY;
		
		internal Int32 Step;
		
		internal float StepX;
		
		internal float StepY;
		
		internal Int32 res_x;
		
		internal Int32 res_y;
		
		internal float pos_x;
		
		internal float pos_y;
		
		internal float arr_x;
		
		internal float arr_y;
		
		internal Boolean is_moving;
		
		internal Boolean is_paused;
		
		/// <summary>
		/// The sprite starts off screen at (-400, -400) and paused, and moves take 300 frames.
		/// res_x and res_y stay 0 until change_resolution is called.
		/// </summary>
		public c_animsprite(Device dev, String f_name1, String f_name2, float posy, float posx)
		{
			s_texture_sel = TextureLoader.FromFile(dev, f_name2);
			s_texture = TextureLoader.FromFile(dev, f_name1);
			HomeY = posy;
			HomeX = posx;
			pos_x = -400;
			pos_y = -400;
			is_moving = false;
			is_paused = true;
			s_sprite = new Sprite(dev);
			Step = 300;
		}
		
		/// <summary>
		/// Moves a right or bottom off-screen target to the new edge, moves a parked sprite that is
		/// not on the -400 side to the new outer edge, and snaps an idle on-screen sprite to the
		/// new home.
		/// </summary>
		public void change_resolution(Int32 t_x, Int32 t_y, Int32 _newx, Int32 _newy)
		{
			_newx = (System.Convert.ToInt32((((Double) ((_newx))))));
			_newy = (System.Convert.ToInt32((((Double) ((_newy))))));
			if ( arr_x == res_x + 400 ) arr_x = t_x + 400;
			if ( arr_y == res_y + 400 ) arr_y = t_y + 400;
			res_x = t_x;
			res_y = t_y;
			HomeX = _newx;
			HomeY = _newy;
			// est_dehors tests only pos_x, so each axis is checked against -400 on its own.
			if ( est_dehors() )
			{
				if ( pos_x != -400 )
				{
					pos_x = res_x + 400;
				}
				if ( pos_y != -400 )
				{
					pos_y = res_y + 400;
				}
			}
			if ( ! is_moving )
			{
				if ( est_dedans() )
				{
					arr_x = _newx;
					pos_x = _newx;
					arr_y = _newy;
					pos_y = _newy;
				}
			}
		}
		
		public void faire_venir()
		{
			is_paused = true;
			arr_x = HomeX;
			arr_y = HomeY;
			is_moving = true;
			// Random(4)+1 gives a corner from 1 to 4. For example, with case 1, arr_x 200 and Step
			// 300, StepX is (200+400)/300 = 2 pixels per frame.
			switch (Borland.Delphi.Units.System.Random(4) + 1)
			{
				case 1:		
					pos_x = -400;
					pos_y = -400;
					StepX = (float) ((Double) (arr_x + 400) / Step);
					StepY = (float) ((Double) (arr_y + 400) / Step);
					break;
				case 2:		
					pos_x = res_x + 400;
					pos_y = -400;
					StepX = (float) ((Double) (- res_x + arr_x - 400) / Step);
					StepY = (float) ((Double) (arr_y + 400) / Step);
					break;
				case 3:		
					pos_x = -400;
					pos_y = res_y + 400;
					StepX = (float) ((Double) (arr_x + 400) / Step);
					StepY = (float) ((Double) (- res_y + arr_y - 400) / Step);
					break;
				case 4:		
					pos_x = res_x + 400;
					pos_y = res_y + 400;
					StepX = (float) ((Double) (- res_x + arr_x - 400) / Step);
					StepY = (float) ((Double) (- res_y + arr_y - 400) / Step);
					break;
			}
		}
		
		/// <summary>
		/// The sprite leaves from where it is now. For example, with case 2, pos_x 200, res_x 800
		/// and Step 300, StepX is (1200-200)/300 ≈ 3.33.
		/// </summary>
		public void faire_sortir()
		{
			is_moving = true;
			is_paused = true;
			switch (Borland.Delphi.Units.System.Random(4) + 1)
			{
				case 1:		
					arr_x = -400;
					arr_y = -400;
					StepX = (float) (-1.0 * (pos_x + 400) / Step);
					StepY = (float) (-1.0 * (pos_y + 400) / Step);
					break;
				case 2:		
					arr_x = res_x + 400;
					arr_y = -400;
					StepX = (float) ((Double) (res_x + 400 - pos_x) / Step);
					StepY = (float) (-1.0 * (pos_y + 400) / Step);
					break;
				case 3:		
					arr_x = -400;
					arr_y = res_y + 400;
					StepX = (float) (-1.0 * (pos_x + 400) / Step);
					StepY = (float) ((Double) (res_y + 400 - pos_y) / Step);
					break;
				case 4:		
					arr_x = res_x + 400;
					arr_y = res_y + 400;
					StepX = (float) ((Double) (res_x + 400 - pos_x) / Step);
					StepY = (float) ((Double) (res_y + 400 - pos_y) / Step);
					break;
			}
		}
		
		/// <summary>
		/// True only when the sprite is not moving and pos_x is on neither off-screen column. pos_y
		/// is not tested.
		/// </summary>
		public Boolean est_dedans()
		{
			return !(is_moving || pos_x == -400 || pos_x == res_x + 400);
		}
		
		/// <summary>
		/// True only when the sprite is not moving and pos_x is exactly -400 or res_x+400.
		/// </summary>
		public Boolean est_dehors()
		{
			return !(is_moving || (!(pos_x == -400) && !(pos_x == res_x + 400)));
		}
		
		public void render()
		{
			if ( is_moving )
			{
				pos_x = pos_x + StepX;
				pos_y = pos_y + StepY;
				// Convert.ToInt32 rounds the gap to the nearest whole number. Both axes snap, so
				// the sprite lands exactly on the target even when the other axis still lags
				// behind.
				if ( (Math.Abs(System.Convert.ToInt32(pos_x - arr_x))) < 4 )
				{
					pos_x = arr_x;
					pos_y = arr_y;
					is_moving = false;
					is_paused = false;
				}
				if ( (Math.Abs(System.Convert.ToInt32(pos_y - arr_y))) < 4 )
				{
					pos_y = arr_y;
					pos_x = arr_x;
					is_moving = false;
					is_paused = false;
				}
			}
			else
			{
				// Random(10)-5 over 5 gives a change from -1 to 0.8 per frame. Past 10 pixels from
				// the target, an extra 1 pixel pulls the sprite back.
				if ( est_dedans() && !is_paused )
				{
					pos_x = (float) (pos_x + ((Double) (Borland.Delphi.Units.System.Random(10)) - 5) / 5);
					pos_y = (float) (pos_y + ((Double) (Borland.Delphi.Units.System.Random(10)) - 5) / 5);
					if ( (pos_x - arr_x) > 10 )
					{
						pos_x = pos_x - 1;
					}
					if ( (pos_x - arr_x) < ( - 10) )
					{
						pos_x = pos_x + 1;
					}
					if ( (pos_y - arr_y) > 10 )
					{
						pos_y = pos_y - 1;
					}
					if ( (pos_y - arr_y) < ( - 10) )
					{
						pos_y = pos_y + 1;
					}
				}
			}
			// Begin and End wrap each draw so that alpha blending is applied.
			s_sprite.Begin(SpriteFlags.AlphaBlend);
			if ( is_paused )
			{
				s_sprite.Draw(s_texture_sel, new Vector3(0, 0, 0), new Vector3(pos_x, pos_y, 0), (System.Drawing.Color.White).ToArgb());
			}
			else
			{
				s_sprite.Draw(s_texture, new Vector3(0, 0, 0), new Vector3(pos_x, pos_y, 0), (System.Drawing.Color.White).ToArgb());
			}
			s_sprite.End();
		}
		
		public void dispose()
		{
			s_sprite.Dispose();
			s_texture.Dispose();
			s_texture_sel.Dispose();
		}
		
		public void pause()
		{
			is_paused = true;
		}
		
		public void Play()
		{
			is_paused = false;
		}
		
		/// <summary>
		/// Jumps at once without animation. arr_x and arr_y are left as they were.
		/// </summary>
		public void set_out()
		{
			is_moving = false;
			pos_x = -400;
			pos_y = -400;
		}
		
		public void set_in()
		{
			is_moving = false;
			pos_x = HomeX;
			pos_y = HomeY;
		}
		
		/// <summary>
		/// StepX and StepY are worked out only in faire_venir and faire_sortir, so a new value
		/// takes effect on the next move.
		/// </summary>
		public void set_pas(Int32 _n)
		{
			Step = _n;
		}
	}
}
