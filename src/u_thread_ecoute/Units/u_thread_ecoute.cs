/*
 * A static constructor calls the empty Initialize; private UnitTypes holds one field of type
 * ecoute.
 */
namespace u_thread_ecoute.Units
{
    public sealed class u_thread_ecoute
    {
        static u_thread_ecoute()
        {
            Initialize();
        }
        
        public static void Initialize()
        {
        }
        
        private sealed class UnitTypes
        {
            private ecoute ecoute;
        }
    }
}
