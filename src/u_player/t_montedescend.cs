/*
 * Value type with two integer coordinates and three flags; its static constructor first runs the
 * u_player unit's class initializer.
 */
namespace u_player
{
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
	[Borland.Delphi.TUnitName("u_player")]
	public struct t_montedescend
	{
		public int x;
		public int y;
		public bool monte;
		public bool descend;
		public bool sur;
		static t_montedescend()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(u_player.Units.u_player).TypeHandle);
		}
	}
}
