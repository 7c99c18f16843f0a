/*
 * The static constructor runs the empty Initialize once, on first use of u_form. The private
 * UnitTypes class declares a single c_form field and contains no code.
 */
namespace u_form.Units
{
	using Borland.Delphi;
	using u_input.Units;
	using Borland.Vcl.Units;
	using u_load.Units;
	using u_astar.Units;
	using u_briveria.Units;
	using u_resennemi.Units;
	using u_elvaza.Units;
	using u_mesh.Units;
	using u_engine.Units;
	using u_ia.Units;
	using u_player.Units;
	using u_server.Units;
	
	public sealed class u_form
	{
		static u_form() {
			Initialize();
		}
		
		public static void Initialize() {
		}
		
		private sealed class UnitTypes
		{
			private c_form c_form ;
		}
	}
}
