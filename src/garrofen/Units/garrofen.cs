/*
 * Entry point that seeds the random generator, builds the engine, shows its form and renders
 * frames until the form is gone, then disposes the engine.
 */
namespace garrofen.Units
{
	using Borland.Delphi;
	using Borland.Vcl.Units;
	using u_form.Units;
	using u_mesh.Units;
	using u_load.Units;
	using u_input.Units;
	using u_engine.Units;
	using u_camera.Units;
	using u_astar.Units;
	using u_jresau.Units;
	using u_player.Units;
	using u_server.Units;
	using u_thread_ecoute.Units;
	using u_ia.Units;
	using u_resennemi.Units;
	using u_elvaza.Units;
	using u_briveria.Units;
	
	public sealed class garrofen
	{
		[System.STAThread]
		public static void Main() {
			RunGame();
		}
		
		public static void RunGame() {
			Borland.Delphi.Units.System.Randomize();
			global::u_engine.c_engine engine = new global::u_engine.c_engine() ;
			global::u_engine.Units.u_engine.myform.Show();
			// DoEvents handles queued window messages on each pass. Without it the form could not
			// respond, and the close that ends this loop could not be processed.
			while (global::u_engine.Units.u_engine.myform.Created) {
				engine.render();
				System.Windows.Forms.Application.DoEvents();
			}
			engine.dispose();
		}
	}
}
