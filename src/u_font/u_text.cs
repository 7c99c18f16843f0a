/*
 * Wraps a Direct3D font together with its text, screen position, color and visibility. text_render
 * draws the current text at pos_x, pos_y on each call while visible is true. The setters change
 * the state that the next draw uses.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Borland.Delphi;
using System.Drawing.Text;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;


namespace u_font
{
	[Borland.Delphi.TUnitName("u_font")]
	public class u_text
	{
		internal Microsoft.DirectX.Direct3D.Font text;
		
		internal String text_to_write;
		
		internal System.Drawing.Font font1;
		
		internal Boolean visible;
		
		internal Int32 pos_x;
		
		internal Int32 pos_y;
		
		internal System.Drawing.Color t_color;
		
		/// <summary>
		/// Builds a GDI font from the family name, size and style, then creates the Direct3D font
		/// from it. The text starts visible at (0, 0).
		/// </summary>
		public u_text(Device dev, Int32 taille, System.Drawing.Color couleur, String texte, String t_type, System.Drawing.FontStyle fontstyle_)
		{
			font1 = new System.Drawing.Font(t_type, taille, fontstyle_);
			text = new Microsoft.DirectX.Direct3D.Font(dev, font1);
			visible = true;
			text_to_write = texte;
			pos_x = 0;
			pos_y = 0;
			t_color = couleur;
		}
		
		/// <summary>
		/// Sets visible to false, so a later text_render call draws nothing.
		/// </summary>
		public void dispose()
		{
			visible = false;
			Borland.Delphi.TObjectHelper.Free(font1);
			Borland.Delphi.TObjectHelper.Free(text);
		}
		
		public void text_render()
		{
			if ( visible )
			{
				// Passing a null sprite lets the font draw on its own.
				text.DrawText(null, text_to_write, pos_x, pos_y, t_color);
			}
		}
		
		public void set_coord(Int32 x_, Int32 y_)
		{
			pos_x = x_;
			pos_y = y_;
		}
		
		public void change_text(String text)
		{
			text_to_write = text;
		}
		
		public void change_color(System.Drawing.Color color_)
		{
			t_color = color_;
		}
		
		public String get_text()
		{
			return text_to_write;
		}
		
		public void set_visible(Boolean boule)
		{
			visible = boule;
		}
	}
}
