/*
 * A static constructor runs Initialize, whose body is empty, once before first use. The private
 * UnitTypes class only declares fields of the unit's types, such as Selection, Health and
 * C_ennemi, plus a C_ennemi array.
 */
namespace u_ia.Units
{
    public sealed class u_ia
    {
        static u_ia()
        {
            Initialize();
        }
        
        public static void Initialize()
        {
        }
        
        private sealed class UnitTypes
        {
            private Selection sel;
            
            private t_repere t_repere;
            
            private t_nutella t_nutella;
            
            private Health t_vie_en;
            
            private t_detect t_detect;
            
            private C_ennemi C_ennemi;
            
            private C_ennemi[] T_tabennemi;
            
            private t_pipi t_pipi;
            
            private C_ennemis C_ennemis;
        }
    }
}
