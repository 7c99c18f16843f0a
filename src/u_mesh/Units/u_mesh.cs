/*
 * The static constructor runs the empty Initialize before first use; the private UnitTypes class
 * declares seven fields: one each of t_statut, t_stat_coor_obj_map, tdepart, tmesh, Fmesh and
 * c_mesh, plus a tmesh array.
 */
namespace u_mesh.Units
{
    public sealed class u_mesh
    {
        static u_mesh()
        {
            Initialize();
        }
        
        public static void Initialize()
        {
        }
        
        private sealed class UnitTypes
        {
            private t_statut t_statut;
            
            private t_stat_coor_obj_map t_stat_coor_obj_map;
            
            private tdepart tdepart;
            
            private tmesh tmesh;
            
            private Fmesh Fmesh;
            
            private tmesh[] t_tab_mesh;
            
            private c_mesh c_mesh;
        }
    }
}
