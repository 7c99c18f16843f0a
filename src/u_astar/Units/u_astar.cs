/*
 * Declares two shared static ints, longueur and largeur, and a private UnitTypes class holding
 * fields of the unit's types (T_case, T_Move, C_Astar) and of arrays, including the int[][]
 * T_map_astar. The static constructor runs the empty Initialize once.
 */
namespace u_astar.Units
{
    public sealed class u_astar
    {
        public static int longueur;
        public static int largeur;
        
        static u_astar()
        {
            Initialize();
        }
        
        public static void Initialize()
        {
        }
        
        private sealed class UnitTypes
        {
            private T_case T_case;
            
            private T_case[] T_Liste;
            
            private bool[] T_TabBool;
            
            private T_Move T_Move;
            
            private T_Move[] T_Path;
            
            private int[][] T_map_astar;
            
            private T_Move[] t_tabk;
            
            private C_Astar C_Astar;
        }
    }
}
