namespace u_jresau.Units
{
    public sealed class u_jresau
    {
        static u_jresau()
        {
            ReservedHookD();
        }
        
        public static void ReservedHookD()
        {
        }
        
        private sealed class ResourceFields
        {
            private r_player r_player;
            
            private r_player[] t_player;
            
            private c_res_joueur c_res_joueur;
        }
    }
}
