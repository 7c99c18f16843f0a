/*
 * The static constructor calls Initialize once, before the class is first used. Initialize does
 * nothing, and the private UnitTypes class only declares fields of this unit's types.
 */
namespace u_elvaza.Units
{
	using Borland.Delphi;
	using Borland.Vcl.Units;
	using u_load.Units;
	using u_engine.Units;
	using u_player.Units;
	using u_mesh.Units;
	
	public sealed class u_elvaza
	{
		static u_elvaza() {
			Initialize();
		}
		
		public static void Initialize() {
		}
		
		private sealed class UnitTypes
		{
			private t_coor_sprite_t t_coor_sprite_t ;
			private t_coor_sprite_t[] t_tab_coor_sprite ;
			private c_elvaza c_elvaza ;
		}
	}
}
