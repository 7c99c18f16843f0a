/*
 * Holds one loaded map as two linked views and keeps them consistent as items are picked up or
 * dropped. loadmap fills map1, a per-floor grid of cells, and derives map2, where each entry pairs
 * an object description with the list of (x, y) positions it occupies on that floor. loader_mesh
 * then loads one Direct3D mesh per map2 entry of a floor into tab_mesh at the same index.
 * suppr_obj classifies a cell with don_stat_objet and, for pickable items, moves it into the
 * caller's inventory array, refills the cell from a neighbouring floor cell and updates both
 * views; ajout_obj does the reverse, placing an inventory entry back on the grid.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Borland.Delphi;
using u_load;

namespace u_mesh
{
    //Mesh
    [TUnitNameAttribute("u_mesh")]
    public struct tmesh
    {
        /// <summary>
        /// Name of the map2 entry this mesh belongs to; loader_mesh and ajout_obj copy it from that
        /// entry.
        /// </summary>
        public string Name;
        public Microsoft.DirectX.Direct3D.Mesh mesh;
        public Microsoft.DirectX.Direct3D.Material materials;
        public Microsoft.DirectX.Direct3D.Texture texture;
    }
    
    /// <summary>
    /// Extra mesh and texture pair; loader_mesh fills the plop field of this type when a floor has
    /// a group named Depart, and this class does not set x or y.
    /// </summary>
    [TUnitNameAttribute("u_mesh")]
    public struct Fmesh
    {
        public float x, y;
        public Microsoft.DirectX.Direct3D.Mesh mesh;
        public Microsoft.DirectX.Direct3D.Texture Texture;
    }
    /// <summary>
    /// Outcome of don_stat_objet: dynamique marks items that supp_map1_2 moves into the inventory,
    /// conteneur marks Coffre cells, and statique covers everything else, including a cell with no
    /// matching group, since statique is the default value.
    /// </summary>
    [TUnitNameAttribute("u_mesh")]
    public enum t_statut { statique, dynamique, conteneur }
    /// <summary>
    /// Result of locating a cell: its classification, the index of its group in map2[z] and the
    /// index of its position inside that group's tab_etage.
    /// </summary>
    [TUnitNameAttribute("u_mesh")]
    public struct t_stat_coor_obj_map
    {
        public t_statut statut;
        public int objet_i;
        public int position_j;
    }

    /// <summary>
    /// Class-reference type passed as Self to the static class helpers of c_mesh.
    /// </summary>
    public class c_meshClass : TClass { }
    [TUnitNameAttribute("u_mesh")]
    public partial class c_mesh
    {

        /// <summary>
        /// Starting floor and start cell written by load_map; dep_eta reports them.
        /// </summary>
        internal int dep_etage, StartX, StartY;
        /// <summary>
        /// Object count written by load_map and passed on to tri_map.
        /// </summary>
        public int nbrobj;
        /// <summary>
        /// Set to true whenever supp_map1_2 appends a new inventory entry; only the constructor
        /// sets it back to false.
        /// </summary>
        public bool modif_tab_cont;
        /// <summary>
        /// Grid width and height from load_map; supp_map1_2 uses them as upper bounds when checking
        /// neighbours.
        /// </summary>
        public int taillex;
        public int tailley;
        /// <summary>
        /// Per-floor grid indexed [floor][x][y]; each cell holds the type, name and mesh path of
        /// what lies there.
        /// </summary>
        public objet_map[][][] map1;
        public int nbretage;
        /// <summary>
        /// Per-floor groups built by tri_map from map1: each entry's objet describes an object and
        /// tab_etage lists every (x, y) where it lies. Removals move the last position into the
        /// gap, so tab_etage order is not stable.
        /// </summary>
        public t_object[][] map2;
        /// <summary>
        /// Result of the last load_map call; map2 is only rebuilt when it is true.
        /// </summary>
        public bool map_ok;

        /// <summary>
        /// Meshes indexed like map2 of the floor last passed to loader_mesh, so tab_mesh[i] draws
        /// group i.
        /// </summary>
        public tmesh[] tab_mesh;
        public Fmesh plop;


        /// <summary>
        /// Clears a cell to none and drops (x, y) from any group on floor z that lists it. Each hit
        /// is overwritten by the group's last position and the array shrinks by one; for example,
        /// [(1,2),(4,5),(7,8)] with (1,2) removed becomes [(7,8),(4,5)]. Unlike supp_map1_2, it
        /// leaves the inventory alone and does not refill the cell.
        /// </summary>
        public void suppr_obj_res(int x, int y, int z)
        {
            int objet;
            int i;

            map1[z][x][y]._type = "none";

            map1[z][x][y].Name = "none";


            for (objet = 0; objet <= map2[z].Length - 1; objet++)
            {
                {
                    for (i = 0; i <= map2[z][objet].tab_etage.Length - 1; i++)
                    {
                        if ((((map2[z][objet].tab_etage[i].x == x) && (map2[z][objet].tab_etage[i].y == y))))
                        {
                            map2[z][objet].tab_etage[i].x = map2[z][objet].tab_etage[(map2[z][objet].tab_etage).Length - 1].x;
                            map2[z][objet].tab_etage[i].y = map2[z][objet].tab_etage[(map2[z][objet].tab_etage).Length - 1].y;
                            Array.Resize(ref map2[z][objet].tab_etage, (map2[z][objet].tab_etage).Length - 1);
                        }
                    }
                }
            }
        }




        /// <summary>
        /// Rebuilds tab_mesh for one floor. Resizing to a on each pass leaves exactly
        /// map2[etage].Length entries when the floor has groups, and leaves tab_mesh unchanged when
        /// it has none. Every branch that reads mtrl[0] needs a mesh file with at least one
        /// material.
        /// </summary>
        public void loader_mesh(Microsoft.DirectX.Direct3D.Device device, int etage)
        {
            int a;
            Microsoft.DirectX.Direct3D.ExtendedMaterial[] mtrl;
            for (a = 1; a <= map2[etage].Length; a++)
            {

                Array.Resize(ref tab_mesh, a);
                // Depart group: also loads plop, draws the group itself with the floor mesh, and
                // marks the group's first listed position as none in map1.
                if ((((map2[etage][a - 1].objet.Name) == ("Depart"))))
                {
                    plop.mesh = Microsoft.DirectX.Direct3D.Mesh.FromFile("meshes\\lolm.x", Microsoft.DirectX.Direct3D.MeshFlags.Managed, device, out mtrl);
                    plop.Texture = Microsoft.DirectX.Direct3D.TextureLoader.FromFile(device, "meshes\\image005.jpg");
                    tab_mesh[a - 1].Name = map2[etage][a - 1].objet.Name;
                    tab_mesh[a - 1].mesh = Microsoft.DirectX.Direct3D.Mesh.FromFile("meshes\\sol.x", Microsoft.DirectX.Direct3D.MeshFlags.Managed, device, out mtrl);
                    tab_mesh[a - 1].materials = mtrl[0].Material3D;
                    tab_mesh[a - 1].texture = Microsoft.DirectX.Direct3D.TextureLoader.FromFile(device, "meshes\\mur1.jpg");
                    map1[etage][map2[etage][a - 1].tab_etage[0].x][map2[etage][a - 1].tab_etage[0].y]._type = "none";
                }
                else if ((((map2[etage][a - 1].objet.Name) == ("Monte"))))
                {

                    // Monte uses the object's own mesh file with a fixed texture; materials keeps
                    // its default value.
                    tab_mesh[a - 1].Name = map2[etage][a - 1].objet.Name;
                    tab_mesh[a - 1].mesh = Microsoft.DirectX.Direct3D.Mesh.FromFile(map2[etage][a - 1].objet.mesh, Microsoft.DirectX.Direct3D.MeshFlags.Managed, device, out mtrl);
                    tab_mesh[a - 1].texture = Microsoft.DirectX.Direct3D.TextureLoader.FromFile(device, "meshes\\PLATEOX2.jpg");
                }
                else if ((((map2[etage][a - 1].objet.Name) == ("none"))))
                {
                    // Groups named none are drawn with the plain floor mesh and wall texture.
                    tab_mesh[a - 1].Name = map2[etage][a - 1].objet.Name;
                    tab_mesh[a - 1].mesh = Microsoft.DirectX.Direct3D.Mesh.FromFile("meshes\\sol.x", Microsoft.DirectX.Direct3D.MeshFlags.Managed, device, out mtrl);
                    tab_mesh[a - 1].materials = mtrl[0].Material3D;
                    tab_mesh[a - 1].texture = Microsoft.DirectX.Direct3D.TextureLoader.FromFile(device, "meshes\\mur1.jpg");
                }
                else
                {
                    // Any other name gets the mesh from the object's path, the first material, and
                    // the texture file named by that material, looked up under meshes.
                    tab_mesh[a - 1].Name = map2[etage][a - 1].objet.Name;
                    tab_mesh[a - 1].mesh = Microsoft.DirectX.Direct3D.Mesh.FromFile(map2[etage][a - 1].objet.mesh, Microsoft.DirectX.Direct3D.MeshFlags.Managed, device, out mtrl);

                    tab_mesh[a - 1].materials = mtrl[0].Material3D;
                    tab_mesh[a - 1].texture = Microsoft.DirectX.Direct3D.TextureLoader.FromFile(device, "meshes\\" + mtrl[0].TextureFilename);
                }


            }
        }

        /// <summary>
        /// Fills map1, the sizes and the start point through the ref parameters of load_map. map2
        /// is derived only on success, so after a failed first load it stays null.
        /// </summary>
        public void loadmap(string path, char game_type)
        {
            map_ok = u_load.Units.u_load.load_map(ref map1, ref taillex, ref tailley, ref nbretage, ref nbrobj, ref dep_etage, ref StartX, ref StartY, path, game_type);
            if (map_ok)
            {
                map2 = u_load.Units.u_load.tri_map(map1, taillex, tailley, nbretage, dep_etage, nbrobj);
            }
        }



        /// <summary>
        /// Classification must run before supp_map1_2 changes anything, because don_stat_objet
        /// matches on the cell's current type in map1. Only dynamique items are affected; other
        /// cells stay as they are.
        /// </summary>
        public void suppr_obj(int x, int y, int z, ref t_contenu[] tab_cont)
        {
            supp_map1_2(x, y, z, don_stat_objet(x, y, z), ref tab_cont);



        }

        /// <summary>
        /// Loads the map during construction; map2 is only set when map_ok comes back true.
        /// </summary>
        public c_mesh(string path, char game_type)
        {
            loadmap(path, game_type);
            modif_tab_cont = false;


        }

        /// <summary>
        /// Packs the starting floor and position into a tdepart; X is taken from StartY and Y from
        /// StartX.
        /// </summary>
        public tdepart dep_eta()
        {
            tdepart Result;
            Result.etage = dep_etage;
            Result.X = StartY;
            Result.Y = StartX;
            return Result;
        }
        /// <summary>
        /// Scans the groups of floor z for one that lists (x, y) and whose object type equals the
        /// cell's type in map1, then classifies it. If nothing matches, the default result comes
        /// back: statique with group 0 and position 0.
        /// </summary>
        public t_stat_coor_obj_map don_stat_objet(int x, int y, int z)
        {
            t_stat_coor_obj_map Result = new t_stat_coor_obj_map();

            int i, j;
            string comp;
            int fin;

            fin = 0;
            comp = map1[z][x][y]._type;
            for (i = 0; i <= map2[z].Length - 1; i++)
            {
                for (j = 0; j <= map2[z][i].tab_etage.Length - 1; j++)
                {
                    if ((((map2[z][i].tab_etage[j].x == x) && (map2[z][i].tab_etage[j].y == y))) && (((map2[z][i].objet._type) == (comp))))
                    {
                        // Argent, Ram, Carte graphique, Disque dur and Armes are pickable; Coffre
                        // is a container.
                        if ((((map2[z][i].objet._type) == ("Argent")) || ((map2[z][i].objet._type) == ("Ram")) || ((map2[z][i].objet._type) == ("Carte graphique")) || ((map2[z][i].objet._type) == ("Disque dur")) || ((map2[z][i].objet._type) == ("Armes"))))
                        {
                            Result.statut = t_statut.dynamique;
                        }
                        else if ((((map2[z][i].objet._type) == ("Coffre"))))
                        {
                            Result.statut = t_statut.conteneur;
                        }
                        else
                        {
                            Result.statut = t_statut.statique;
                        }
                        Result.objet_i = i;
                        Result.position_j = j;
                        // Setting fin to the group count and j to the last index ends both loops
                        // after the first match; the check below performs the outer break.
                        fin = map2[z].Length - 1 + 1;
                        j = map2[z][i].tab_etage.Length - 1;
                    }

                }
                if (!(((i <= map2[z].Length - 1) && (fin <= map2[z].Length - 1))))
                {
                    break;
                }
            }


            return Result;
        }


        /// <summary>
        /// Moves a dynamique item from the map into tab_cont, which may be null and is grown in
        /// place; nothing happens for other statuses.
        /// </summary>
        public void supp_map1_2(int x, int y, int z, t_stat_coor_obj_map stat, ref t_contenu[] tab_cont)
        {
            int i;
            t_contenu cont = new t_contenu();

            int comp = 0;
            int comp_y = 0;
            string comp2 = null;

            if (stat.statut == t_statut.dynamique)
            {



                cont.Name = map2[z][stat.objet_i].objet.Name;
                cont._type = map2[z][stat.objet_i].objet._type;
                cont.equip = false;
                cont.cpos = 'd';

                // Looks for an inventory entry with the same type and name. For Argent the
                // condition fails at once, so i stays 0: an empty inventory gets a new entry,
                // otherwise the amount is added to slot 0.
                i = 0;
                while (((i <= (tab_cont == null ? 0 : tab_cont.Length) - 1) && ((cont._type != "Argent") && ((cont._type != tab_cont[i]._type) || (cont.Name != tab_cont[i].Name)))))
                {
                    i++;
                }

                // No match, so a new entry is built: carac1 and carac2 take the type-specific
                // stats and quantite starts at 1, while Argent carries the map quantity.
                if (i > (tab_cont == null ? 0 : tab_cont.Length) - 1)
                {
                    if ((cont._type == ("Ram")))
                    {
                        cont.carac1 = map2[z][stat.objet_i].objet.taille;
                        cont.quantite = 1;
                        cont.icone = "briveria menu\\icone\\ram 512.png";
                    }

                    if ((cont._type == ("Carte graphique")))
                    {
                        cont.carac1 = map2[z][stat.objet_i].objet.puissance;
                        cont.quantite = 1;
                    }

                    if ((cont._type == ("Disque dur")))
                    {
                        cont.carac1 = map2[z][stat.objet_i].objet.capacite;
                        cont.quantite = 1;
                    }

                    if ((cont._type == ("Armes")))
                    {
                        cont.carac1 = map2[z][stat.objet_i].objet.portee;
                        cont.carac2 = map2[z][stat.objet_i].objet.degat;
                        cont.quantite = 1;
                    }

                    if ((cont._type == ("Argent")))
                    {
                        cont.quantite = map2[z][stat.objet_i].objet.quantite;
                    }

                    // Appending also raises modif_tab_cont for callers.
                    Array.Resize(ref tab_cont, (tab_cont == null ? 0 : tab_cont.Length) + 1);
                    u_engine.Units.u_engine.myplayer.mychat.add_text("Vous venez de ramasser: " + cont.Name);
                    tab_cont[(tab_cont).Length - 1] = cont;
                    modif_tab_cont = true;
                }

                else if ((cont._type == ("Argent")))
                {
                    cont.quantite = map2[z][stat.objet_i].objet.quantite;
                    tab_cont[i].quantite = tab_cont[i].quantite + cont.quantite;
                    u_engine.Units.u_engine.myplayer.mychat.add_text("Vous venez de ramasser: " + Borland.Vcl.Units.SysUtils.IntToStr(cont.quantite) + " pieces d'or");
                }
                else
                {
                    // Item already held: its quantite grows by one and is written back through a
                    // copy.
                    cont = tab_cont[i];
                    cont.quantite = cont.quantite + 1;
                    tab_cont[i] = cont;
                    u_engine.Units.u_engine.myplayer.mychat.add_text("Vous venez de ramasser un autre: " + cont.Name);
                }

                // Removes the picked position from its group by moving the last position into its
                // slot and shrinking, as suppr_obj_res does.
                map2[z][stat.objet_i].tab_etage[stat.position_j] = map2[z][stat.objet_i].tab_etage[(map2[z][stat.objet_i].tab_etage).Length - 1];

                Array.Resize(ref map2[z][stat.objet_i].tab_etage, (map2[z][stat.objet_i].tab_etage).Length - 1);







                // Refills the vacated cell from the first neighbour of type none or Sol, checked
                // in the order x+1, x-1, y+1, y-1 with bounds guards; at x = 0, for example, the
                // x-1 neighbour is skipped.
                if (x < taillex - 1 && ((((map1[z][x + 1][y]._type) == ("none"))) || (((map1[z][x + 1][y]._type) == ("Sol")))))
                {
                    comp = x + 1;
                    comp_y = y;
                    comp2 = map1[z][x + 1][y]._type;
                }
                else if (x > 0 && ((((map1[z][x - 1][y]._type) == ("none"))) || (((map1[z][x - 1][y]._type) == ("Sol")))))
                {
                    comp = x - 1;
                    comp_y = y;
                    comp2 = map1[z][x - 1][y]._type;
                }
                else if (y < tailley - 1 && ((((map1[z][x][y + 1]._type) == ("none"))) || (((map1[z][x][y + 1]._type) == ("Sol")))))
                {
                    comp = x;
                    comp_y = y + 1;
                    comp2 = map1[z][x][y + 1]._type;
                }
                else if (y > 0 && ((((map1[z][x][y - 1]._type) == ("none"))) || (((map1[z][x][y - 1]._type) == ("Sol")))))
                {
                    comp = x;
                    comp_y = y - 1;
                    comp2 = map1[z][x][y - 1]._type;
                }
                else
                {
                    // No eligible neighbour: the cell becomes none and is added to no group.
                    map1[z][x][y]._type = "none";
                    map1[z][x][y].Name = "none";
                    return;
                }






                // The cell copies the neighbour's mesh, type and name, so it takes on that
                // neighbour's look.
                map1[z][x][y].mesh = map1[z][comp][comp_y].mesh;
                map1[z][x][y]._type = map1[z][comp][comp_y]._type;
                map1[z][x][y].Name = map1[z][comp][comp_y].Name;


                // Adds (x, y) to the first group whose type matches the neighbour's. A group of
                // that type must exist on floor z, otherwise i reaches map2[z].Length and the
                // indexing throws.
                i = 0;
                while (((i <= map2[z].Length - 1) && ((map2[z][i].objet._type != comp2))))
                {
                    i++;
                }

                Array.Resize(ref map2[z][i].tab_etage, (map2[z][i].tab_etage).Length + 1);
                map2[z][i].tab_etage[(map2[z][i].tab_etage).Length - 1].x = x;
                map2[z][i].tab_etage[(map2[z][i].tab_etage).Length - 1].y = y;



            }



        }


        /// <summary>
        /// Places an inventory entry back at (x, y, z): builds a map cell, overwrites the grid cell
        /// with it, and lists the position in the matching group.
        /// </summary>
        public void ajout_obj(int x, int y, int z, t_contenu contenu, Microsoft.DirectX.Direct3D.Device dev)
        {
            int i;
            bool trouve;
            objet_map objtemp = new objet_map();
            Microsoft.DirectX.Direct3D.ExtendedMaterial[] mtrl;

            trouve = false;

            objtemp._type = contenu._type;

            objtemp.Name = contenu.Name;
            objtemp.mesh = contenu.mesh;
            // carac1 lands in quantite, vitesse, puissance, taille, capacite or portee depending
            // on type, and Armes also puts carac2 into degat; other types keep only type, name and
            // mesh.
            if ((objtemp._type == "Argent"))
            {
                objtemp.quantite = contenu.carac1;
            }
            else if ((((objtemp._type) == ("Processeur"))))
            {
                objtemp.vitesse = contenu.carac1;
            }
            else if ((((objtemp._type) == ("Carte graphique"))))
            {
                objtemp.puissance = contenu.carac1;
            }
            else if ((((objtemp._type) == ("Ram"))))
            {
                objtemp.taille = contenu.carac1;
            }
            else if ((((objtemp._type) == ("Disque dur"))))
            {
                objtemp.capacite = contenu.carac1;
            }
            else if ((((objtemp._type) == ("Armes"))))
            {
                objtemp.portee = contenu.carac1;
                objtemp.degat = contenu.carac2;
            }
            map1[z][x][y] = objtemp;
            // A group matches on both type and name; the first match gets the new position.
            for (i = 0; i <= (map2[z].Length - 1); i++)
            {
                if ((((map2[z][i].objet._type) == (objtemp._type)) && ((map2[z][i].objet.Name) == (objtemp.Name))))
                {
                    Array.Resize(ref map2[z][i].tab_etage, (map2[z][i].tab_etage).Length + 1);
                    map2[z][i].tab_etage[map2[z][i].tab_etage.Length - 1].x = x;

                    map2[z][i].tab_etage[map2[z][i].tab_etage.Length - 1].y = y;
                    trouve = true;
                    break;
                }
            }

            // No matching group: create one holding this single position and load its mesh at the
            // end of tab_mesh, so the group and its mesh share an index when tab_mesh already had
            // one entry per group of floor z.
            if (!(trouve))
            {
                Array.Resize(ref map2[z], map2[z].Length + 1);

                map2[z][map2[z].Length - 1].objet = objtemp;
                Array.Resize(ref map2[z][map2[z].Length - 1].tab_etage, 1);
                map2[z][map2[z].Length - 1].tab_etage[0].x = x;
                map2[z][map2[z].Length - 1].tab_etage[0].y = y;


                Array.Resize(ref tab_mesh, (tab_mesh == null ? 0 : tab_mesh.Length) + 1);
                tab_mesh[tab_mesh.Length - 1].Name = objtemp.Name;
                tab_mesh[tab_mesh.Length - 1].mesh = Microsoft.DirectX.Direct3D.Mesh.FromFile(objtemp.mesh, Microsoft.DirectX.Direct3D.MeshFlags.Managed, dev, out mtrl);
                tab_mesh[tab_mesh.Length - 1].materials = mtrl[0].Material3D;
                tab_mesh[tab_mesh.Length - 1].texture = Microsoft.DirectX.Direct3D.TextureLoader.FromFile(dev, "meshes\\" + mtrl[0].TextureFilename);


            }
        }

        /// <summary>
        /// Object helpers in the Borland.Delphi style; each one delegates to TObjectHelper with
        /// this instance.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return: TAliasTypeAttribute(typeof(TClass))]
        public TClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        /// <summary>
        /// The static forms take the class reference as Self instead of an instance.
        /// </summary>
        [TMethodAttribute(4)]
        public static string ClassName(c_meshClass Self)
        {
            return TObjectHelper.ClassName(Self);
        }

        [TMethodAttribute(4)]
        public static bool ClassNameIs(c_meshClass Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }

        [TMethodAttribute(4)]
        [return: TAliasTypeAttribute(typeof(TClass))]
        public static TClass ClassParent(c_meshClass Self)
        {
            return TObjectHelper.ClassParent(Self);
        }

        [TMethodAttribute(4)]
        public static Type ClassInfo(c_meshClass Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }

        [TMethodAttribute(4)]
        public static bool InheritsFrom(c_meshClass Self, TClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }

        [TMethodAttribute(4)]
        public static System.Reflection.MemberInfo MethodAddress(c_meshClass Self,[In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }

        [TMethodAttribute(4)]
        public static string MethodName(c_meshClass Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }
    }

}
