/*
 * A static constructor runs the empty Initialize once; private UnitTypes declares fields of
 * r_player, an r_player array and c_res_joueur.
 */
namespace u_jresau.Units
{
    public sealed class u_jresau
    {
        static u_jresau()
        {
            Initialize();
        }
        
        public static void Initialize()
        {
        }
        
        private sealed class UnitTypes
        {
            private r_player r_player;
            
            private r_player[] t_player;
            
            private c_res_joueur c_res_joueur;
        }
    }
}
