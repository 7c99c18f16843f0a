/*
 * The static constructor runs the empty Initialize once; private UnitTypes declares fields of
 * r_ennemi, an r_ennemi array and c_res_ennemi.
 */
namespace u_resennemi.Units
{
    public sealed class u_resennemi
    {
        static u_resennemi()
        {
            Initialize();
        }
        
        public static void Initialize()
        {
        }
        
        private sealed class UnitTypes
        {
            private r_ennemi r_ennemi;
            
            private r_ennemi[] t_ennemi;
            
            private c_res_ennemi c_res_ennemi;
        }
    }
}
