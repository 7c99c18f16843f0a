/*
 * Plain value record grouping an X/Y position with an integer euro, a u_text, a t_contenu and a
 * panier flag.
 */
namespace u_elvaza {
	using Borland.Delphi;
	using u_font;
	using u_load;
	using System.Runtime.InteropServices;

	[TUnitName("u_elvaza")]
	[StructLayout(LayoutKind.Auto)]
	public struct t_coor_sprite_t {
		public int X;
		public int Y;
		public int euro;
		public u_text text;
		public t_contenu cont;
		public bool panier;
	}
}
