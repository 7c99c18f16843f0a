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
			InitializeElvaza();
		}
		
		public static void InitializeElvaza() {
		}
		
		private sealed class ElvazaData
		{
			private t_coor_sprite_t t_coor_sprite_t ;
			private t_coor_sprite_t[] t_tab_coor_sprite ;
			private c_elvaza c_elvaza ;
		}
	}
}
