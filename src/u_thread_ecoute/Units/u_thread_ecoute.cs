namespace u_thread_ecoute.Units
{
    public sealed class u_thread_ecoute
    {
        static u_thread_ecoute()
        {
            ReservedHookG();
        }
        
        public static void ReservedHookG()
        {
        }
        
        private sealed class ListenFields
        {
            private ecoute ecoute;
        }
    }
}
