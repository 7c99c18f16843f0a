/*
 * Runs the game's Direct3D frame loop and the resources it draws with. The c_engine constructor
 * creates the form, camera and enemy set, registers a device-reset handler, and loads three
 * textured enemy meshes and a floor mesh. Each render call clears the buffers, begins a scene and
 * draws either the start menu or the game world, then ends the scene and presents. Almost all
 * state lives in the static fields of u_engine.Units.u_engine, which render reads every frame and
 * replaces in some cases, such as rebuilding myennemis and reloading mymesh when the player
 * changes floor. The constructor must run before render, because it creates myform and the
 * Device3D that every draw call uses.
 */
using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace u_engine
{
    using u_engine = global::u_engine.Units.u_engine;

    /// <summary>
    /// Owns the camera and the enemy meshes and textures, and draws one frame per render call using
    /// the shared statics.
    /// </summary>
    [TUnitName("u_engine")]
    public class c_engine
    {
        /// <summary>
        /// render replaces this camera with a new one on every start-menu frame, so the game view
        /// begins from a fresh camera once the menu closes.
        /// </summary>
        internal u_camera.c_camera mycam;
        internal u_input.c_Input myinput;
        internal u_sound.c_sound mysound;
        internal u_load.t_object[][] map;
        internal Mesh menu_mesh;
        /// <summary>
        /// Mesh and texture pairs for the three enemy kinds drawn in game_type 'c'; each texture
        /// comes from the first material of its mesh file.
        /// </summary>
        internal Mesh m_espion;
        internal Texture t_espion;
        internal Mesh m_kamikaze;
        internal Texture t_kamikaze;
        internal Mesh m_warrior;
        internal Texture t_warrior;
        
        public c_engine()
        {
            // The form must exist before Device3D is read. The handler is attached before the
            // direct resetdevice call, so the render states are applied now and again after every
            // later device reset.
            u_engine.myform = new u_form.c_form();
            mycam = new u_camera.c_camera();
            u_engine.myennemis = new u_ia.C_ennemis();
            u_engine.myform.Device3D.DeviceReset += resetdevice;
            // Called by hand with the current device as the sender, because DeviceReset only fires
            // on resets that happen after this point.
            resetdevice(u_engine.myform.Device3D, null);

            // Starting view values: pitch 0 and zoom 4. render later keeps zoom at 2 or above.
            u_engine.myform.min = 0;
            u_engine.myform.Pitch = 0.0;
            u_engine.myform.zoom = 4.0;

            // One out-array is reused across the mesh loads. Only element 0's TextureFilename is
            // read, so each mesh file must name a texture in its first material. That name is
            // resolved inside the meshes folder.
            ExtendedMaterial[] mtrls;
            this.m_espion = Microsoft.DirectX.Direct3D.Mesh.FromFile("meshes\\pipi", Microsoft.DirectX.Direct3D.MeshFlags.SystemMemory, u_engine.myform.Device3D, out mtrls);
            this.t_espion = Microsoft.DirectX.Direct3D.TextureLoader.FromFile(u_engine.myform.Device3D, "meshes\\" + mtrls[0].TextureFilename);
            this.m_kamikaze = Microsoft.DirectX.Direct3D.Mesh.FromFile("meshes\\Zobi la mouche", Microsoft.DirectX.Direct3D.MeshFlags.SystemMemory, u_engine.myform.Device3D, out mtrls);
            this.t_kamikaze = Microsoft.DirectX.Direct3D.TextureLoader.FromFile(u_engine.myform.Device3D, "meshes\\" + mtrls[0].TextureFilename);
            this.m_warrior = Microsoft.DirectX.Direct3D.Mesh.FromFile("meshes\\caca", Microsoft.DirectX.Direct3D.MeshFlags.SystemMemory, u_engine.myform.Device3D, out mtrls);
            this.t_warrior = Microsoft.DirectX.Direct3D.TextureLoader.FromFile(u_engine.myform.Device3D, "meshes\\" + mtrls[0].TextureFilename);
            // This overload returns no materials, so no texture is paired with the floor mesh.
            this.menu_mesh = Microsoft.DirectX.Direct3D.Mesh.FromFile("sol.x", Microsoft.DirectX.Direct3D.MeshFlags.SystemMemory, u_engine.myform.Device3D);

            // Created last because it takes the device, which exists only after the form.
            u_engine.mysenar = new u_senar.c_senar(u_engine.myform.Device3D);

        }

        /// <summary>
        /// Stores the device that raised the event back into myform.Device3D. It then sets culling
        /// off, fixed-function lighting off, depth testing on and black ambient. A Direct3D device
        /// reset restores default render states, so these are applied again after each reset.
        /// </summary>
        public void resetdevice(object sender, EventArgs e)
        {
            // The as cast yields null for a sender that is not a Device, and the next line would
            // then throw.
            u_engine.myform.Device3D = sender as Device;
            u_engine.myform.Device3D.RenderState.CullMode = Cull.None;
            u_engine.myform.Device3D.RenderState.Lighting = false;
            u_engine.myform.Device3D.RenderState.ZBufferEnable = true;
            u_engine.myform.Device3D.RenderState.Ambient = System.Drawing.Color.Black;
        }
        
        /// <summary>
        /// Draws one frame, and draws nothing while the device is null or the form is paused. When
        /// the start menu is showing, it replaces all other drawing. Otherwise the world is drawn
        /// when the in-game menu is not visible, and the in-game menu calls run afterwards on every
        /// non-menu frame.
        /// </summary>
        public void render()
        {
            // Constant true. Comparing the suppr and arrive flags to it is the same as testing the
            // flags directly.
            bool or = true;
            if (u_engine.myform.Device3D != null && !u_engine.myform.fpause)
            {
                // Clears colour to black and depth to 1.0, the far value, so the first geometry
                // drawn this frame passes the depth test.
                u_engine.myform.Device3D.Clear(ClearFlags.Target | ClearFlags.ZBuffer, System.Drawing.Color.Black, 1.0f, 0);
                u_engine.myform.Device3D.BeginScene();
                if (u_engine.mymenu.show_menu())
                {
                  
                    this.mycam = new u_camera.c_camera();
                    u_engine.mymenu.show_texture(u_engine.myform.MouseX, u_engine.myform.MouseY);
                    u_engine.mymenu.render_text();
                }
                else
                {
                    if (!u_engine.mygamemenu._visible())
                    {
                        // The value initcam returns is subtracted from zoom, and the new zoom is
                        // passed in again on the next frame. Example: zoom 4 with a return of 0.5
                        // gives 3.5.
                        u_engine.myform.zoom -= this.mycam.initcam(u_engine.myform.Device3D,u_engine.myform._width, u_engine.myform._height, u_engine.myform.Pitch, u_engine.myform.teta, u_engine.myform.zoom, u_engine.myplayer.get_x(), u_engine.myplayer.get_y());
                        
                        // Example of the lower bound: zoom 2.5 minus a return of 1 gives 1.5,
                        // which is raised to 2.
                        if(u_engine.myform.zoom< 2)
                        {
                            u_engine.myform.zoom = 2;
                        }

                        // monte is checked first, so descend is looked at only on frames where
                        // monte is false.
                        if (u_engine.myplayer.prout_etage.monte)
                        {
                            // The player must be within one unit of the stair point on both axes,
                            // bounds included. With the point at (5,7), x from 4 to 6 and y from 6
                            // to 8 qualify.
                            if (u_engine.myplayer.get_x() >= u_engine.myplayer.prout_etage.x-1 && u_engine.myplayer.get_x() <= u_engine.myplayer.prout_etage.x+1 && u_engine.myplayer.get_y() >= u_engine.myplayer.prout_etage.y-1 && u_engine.myplayer.get_y() <= u_engine.myplayer.prout_etage.y+1)
                            {
                                // On the first arrival (passe false), this opens the myelvaza
                                // window, sets sur so the floor does not change yet, and drops any
                                // enemy selection.
                                if (!u_engine.myelvaza.passe)
                                {
                                    u_engine.myelvaza.visible = true;
                                    u_engine.myplayer.prout_etage.sur = true;
                                    u_engine.myplayer.selection_pos.exist = false;
                                }

                                if (u_engine.myelvaza.visible)
                                {
                                    u_engine.myelvaza.affi_menu(u_engine.myform.Height, u_engine.myform.Width, u_engine.myplayer.tab_contenu);
                                    u_engine.myelvaza.sur_bouton(u_engine.myform.MouseX, u_engine.myform.MouseY, u_engine.myform.Width, u_engine.myform.Height);
                                }

                                // Runs only while sur is false, so as long as the window leaves
                                // sur true the player stays on the current floor.
                                if (!u_engine.myplayer.prout_etage.sur)
                                {
                                    u_engine.myplayer.etage += 1;
                                    u_engine.myplayer.prout_etage.monte = false;
                                    u_engine.myplayer.prout_etage.sur = false;
                                    // Disposes every texture and mesh of the current floor before
                                    // loader_mesh loads the set for the new floor.
                                    for (int i = 0; u_engine.mymesh.tab_mesh != null && i <= u_engine.mymesh.tab_mesh.Length - 1; i += 1)
                                    {
                                        u_engine.mymesh.tab_mesh[i].texture.Dispose();
                                        u_engine.mymesh.tab_mesh[i].mesh.Dispose();
                                    }


                                    u_engine.mymesh.loader_mesh(u_engine.myform.Device3D, u_engine.myplayer.etage);
                                    // The enemy set is disposed, freed and replaced, and tableaux
                                    // then fills it for the new floor from map2, which is passed
                                    // by ref.
                                    u_engine.myennemis.dispose();
                                    u_engine.myennemis.Free();
                                    u_engine.myennemis = new u_ia.C_ennemis();
                                    u_engine.myennemis.tableaux(u_engine.myplayer.etage, ref u_engine.mymesh.map2);
                                    // Cleared so the window opens again on the next visit to a
                                    // stair point.
                                    u_engine.myelvaza.passe = false;

                                }
                            }
                        }
                        else
                        {
                            if (u_engine.myplayer.prout_etage.descend)
                            {
                                if (u_engine.myplayer.get_x() >= u_engine.myplayer.prout_etage.x-1 && u_engine.myplayer.get_x() <= u_engine.myplayer.prout_etage.x+1 && u_engine.myplayer.get_y() >= u_engine.myplayer.prout_etage.y-1 && u_engine.myplayer.get_y() <= u_engine.myplayer.prout_etage.y+1)
                                {
                                    // Going down skips the myelvaza window and changes floor on
                                    // the same frame. Meshes and enemies are reloaded the same way
                                    // as going up.
                                    u_engine.myplayer.etage -= 1;
                                    u_engine.myplayer.prout_etage.descend = false;
                                    u_engine.myplayer.selection_pos.exist = false;
                                    for (int i = 0; u_engine.mymesh.tab_mesh != null && i <= u_engine.mymesh.tab_mesh.Length - 1; i += 1)
                                    {
                                        u_engine.mymesh.tab_mesh[i].texture.Dispose();
                                        u_engine.mymesh.tab_mesh[i].mesh.Dispose();
                                    }

                                    u_engine.mymesh.loader_mesh(u_engine.myform.Device3D, u_engine.myplayer.etage);
                                    u_engine.myennemis.dispose();
                                    u_engine.myennemis.Free();
                                    u_engine.myennemis = new u_ia.C_ennemis();
                                    u_engine.myennemis.tableaux(u_engine.myplayer.etage, ref u_engine.mymesh.map2);
                                }

                            }
                        }

                        // While the myelvaza window is visible, no world geometry is drawn, so the
                        // window is drawn over the cleared black background.
                        if (!u_engine.myelvaza.visible)
                        {
                            this.affiche_mesh();

                            // In 'o' mode appel_champ receives the local player's x and y. In 's'
                            // mode appel_champres receives the player array fetched from myreseau
                            // instead.
                            if (u_engine.myplayer.game_type == 'o')
                            {
                                u_engine.myennemis.appel_champ(u_engine.myplayer.etage,u_engine.mymesh.taillex,u_engine.mymesh.tailley,u_engine.myplayer.get_x(),u_engine.myplayer.get_y(),ref u_engine.mymesh.map1,ref u_engine.mymesh.map2);
                            }

                            if (u_engine.myplayer.game_type == 's')
                            {
                                u_jresau.r_player[] renvoi_tableau = null;
                                u_engine.myplayer.myreseau.renvoi_tab_coord(ref renvoi_tableau);
                                u_engine.myennemis.appel_champres(u_engine.myplayer.etage, u_engine.mymesh.taillex, u_engine.mymesh.tailley, renvoi_tableau, ref u_engine.mymesh.map1, ref u_engine.mymesh.map2);

                            }

                            // The local player mesh is drawn right after render_player, with
                            // whatever world transform and texture are current at that moment.
                            u_engine.myplayer.render_player(u_engine.myform.Device3D);
                            u_engine.myplayer.player_mesh.DrawSubset(0);

                            u_engine.myplayer.mychat.chat_render();

                            u_jresau.r_player[] tous = null;
                            // Each entry returned by get_all_info is drawn with the local player's
                            // mesh and texture; a null array draws none.
                            u_engine.myplayer.myreseau.get_all_info(ref tous);

                            if (tous != null)
                            {
                                for (int i = 0; i <= tous.Length - 1; i += 1)
                                {
                                    // Applied to vertices left to right: a half turn about Z, a
                                    // quarter turn back about X, scaling to 0.0023 of the size,
                                    // then a move to (PosX, 0.6, PosY). Network x and y therefore
                                    // land on world x and z.
                                    u_engine.myform.Device3D.Transform.World = Matrix.RotationZ((float)Math.PI) * Matrix.RotationX((-1.5707963267948966f)) * Matrix.Scaling(0.0023f, 0.0023f, 0.0023f) * Matrix.Translation((float)tous[i].PosX, 0.6f, (float)tous[i].PosY);
                                    u_engine.myform.Device3D.SetTexture(0, u_engine.myplayer.player_texture);
                                    u_engine.myplayer.player_mesh.DrawSubset(0);

                                }
                            }

                            // renennemi is passed by ref to each query, so each call replaces it,
                            // and a null result skips that kind. Each kind is drawn with its own
                            // mesh and texture at height 0, using the same type strings that
                            // affiche_car_en matches.
                            if (u_engine.myplayer.game_type == 'c')
                            {
                                u_resennemi.r_ennemi[] renennemi = null;

                                u_engine.myplayer.myreseauennemis.get_ennemi_by_typ("Espion", ref renennemi);

                                if(renennemi != null)
                                {
                                    for (int i = 0; i <= renennemi.Length - 1; i += 1)
                                    {
                                        u_engine.myform.Device3D.Transform.World = Matrix.Translation((float)renennemi[i].x, 0, (float)renennemi[i].y);
                                        u_engine.myform.Device3D.SetTexture(0, this.t_espion);
                                        this.m_espion.DrawSubset(0);
                                    }
                                }

                                u_engine.myplayer.myreseauennemis.get_ennemi_by_typ("Kamikaze", ref renennemi);
                                if(renennemi != null)
                                {
                                    for (int i = 0; i <= renennemi.Length - 1; i += 1)
                                    {
                                        u_engine.myform.Device3D.Transform.World = Matrix.Translation((float)renennemi[i].x, 0, (float)renennemi[i].y);
                                        u_engine.myform.Device3D.SetTexture(0, this.t_kamikaze);
                                        this.m_kamikaze.DrawSubset(0);
                                    }
                                }
                                

                                u_engine.myplayer.myreseauennemis.get_ennemi_by_typ("Ennemi dynamique", ref renennemi);
                                if(renennemi != null)
                                {
                                    for (int i = 0; i <= renennemi.Length - 1; i += 1)
                                    {
                                        u_engine.myform.Device3D.Transform.World = Matrix.Translation((float)renennemi[i].x, 0, (float)renennemi[i].y);
                                        u_engine.myform.Device3D.SetTexture(0, this.t_warrior);
                                        this.m_warrior.DrawSubset(0);
                                    }
                                }
                            }

                            // plop is drawn at height 0.1, just above the objects that
                            // affiche_mesh places at height 0.
                            u_engine.myform.Device3D.SetTexture(0, u_engine.mymesh.plop.Texture);
                            u_engine.myform.Device3D.Transform.World = Matrix.Translation(u_engine.mymesh.plop.x, 0.1f, u_engine.mymesh.plop.y);
                            u_engine.mymesh.plop.mesh.DrawSubset(0);
                            // The particle effects, in-game HUD and selected-enemy panel come
                            // after the world geometry, so they are drawn over it.
                            u_engine.myplayer.particle.Render_player(u_engine.myform.Device3D);
                            u_engine.mymenu_in_game.render(u_engine.myform.Device3D, u_engine.myplayer.tab_contenu, u_engine.myform.Height, u_engine.myform.Width, u_engine.myplayer.carac, ref u_engine.mymesh.modif_tab_cont);
                            u_engine.mymenu_in_game.affiche_text_carac(u_engine.myform.Width, u_engine.myform.Height, u_engine.myplayer.tab_contenu, u_engine.myplayer.carac, u_engine.mymenu.player_name);
                            this.affiche_car_en();
                            u_engine.mymenu_in_game.find_param_bull(u_engine.myform.MouseX, u_engine.myform.MouseY, u_engine.myform.Width, u_engine.myform.Height, u_engine.myplayer.tab_contenu);

                            if (u_engine.myplayer.game_type == 'o')
                            {
                                u_engine.mysenar.affi_alli_selec(u_engine.myform._width, u_engine.myform._height, u_engine.myplayer.selection_pos.exist, u_engine.myplayer.selection_pos.EnemyKind);
                                // quete_inhit runs only when both static flags in u_briveria are
                                // true.
                                if (u_briveria.Units.u_briveria.quetelance && u_briveria.Units.u_briveria.inhit)
                                {
                                    u_engine.mysenar.quete_inhit();
                                }
                                u_engine.mysenar.affiche_quete(u_engine.myform._width, u_engine.myform._height, u_engine.myform.Device3D,u_engine.myplayer);
                                u_engine.mysenar.attente(u_engine.myplayer);
                                u_engine.myplayer.particle.render_level_up(u_engine.myform.Device3D);
                            }
                            
                            
                            /*suppression d'un objet*/
                            if (u_engine.myform.suppr == or && u_engine.myplayer.arrive == or && u_engine.myform.click_x >= 0 && u_engine.myform.click_x <= u_engine.mymesh.taillex - 1 && u_engine.myform.click_y >= 0 && u_engine.myform.click_y <= u_engine.mymesh.tailley - 1)
                            {
                                // Reached only when suppr and arrive are both true and the clicked
                                // cell lies inside the map, from 0 to taillex-1 and 0 to
                                // tailley-1. With taillex 20, click_x 20 is rejected. The deletion
                                // is sent over the network as strings and applied locally, and
                                // then both flags are cleared so it happens once.
                                if (u_engine.myplayer.game_type == 's')
                                {
                                    u_engine.myplayer.clientorserveur.send_del_obj(SysUtils.IntToStr(u_engine.myform.click_x), SysUtils.IntToStr(u_engine.myform.click_y),  SysUtils.IntToStr(u_engine.myplayer.etage));
                                }
                                if (u_engine.myplayer.game_type == 'c')
                                {
                                    u_engine.myplayer.clientorserveur.send_del_obj_client(SysUtils.IntToStr(u_engine.myform.click_x), SysUtils.IntToStr(u_engine.myform.click_y), SysUtils.IntToStr(u_engine.myplayer.etage));
                                }
                                u_engine.mymesh.suppr_obj(u_engine.myform.click_x, u_engine.myform.click_y, u_engine.myplayer.etage, ref u_engine.myplayer.tab_contenu);
                                u_engine.myplayer.arrive = false;
                                u_engine.myform.suppr = false;
                            }
                        }
                    }

                    // Called on every non-menu frame, whether or not the world was drawn above.
                    u_engine.mygamemenu.affi_menu(u_engine.myform.MouseX, u_engine.myform.MouseY, u_engine.myform.Width, u_engine.myform.Height);
                    u_engine.mygamemenu.sur_bouton(u_engine.myform.MouseX, u_engine.myform.MouseY, u_engine.myform.Width, u_engine.myform.Height);
                }
                // Pairs with BeginScene, on both the menu path and the game path.
                u_engine.myform.Device3D.EndScene();
                u_engine.myform.Device3D.Present();
            }
        }
        
        
        /// <summary>
        /// Draws every placed object on the player's current floor. Index i addresses both tab_mesh
        /// and map2[etage], so map2[etage] needs at least as many entries as tab_mesh. Each entry's
        /// tab_etage lists the positions where that mesh is drawn, and a null list draws nothing.
        /// </summary>
        public void affiche_mesh()
        {
            for (int i = 0; u_engine.mymesh.tab_mesh != null && i <= u_engine.mymesh.tab_mesh.Length - 1; i += 1)
            {
                for (int j = 0; u_engine.mymesh.map2[u_engine.myplayer.etage][i].tab_etage != null && j <= u_engine.mymesh.map2[u_engine.myplayer.etage][i].tab_etage.Length - 1; j += 1)
                {
                    u_engine.myform.Device3D.SetTexture(0, u_engine.mymesh.tab_mesh[i].texture);
                    u_engine.myform.Device3D.Material = u_engine.mymesh.tab_mesh[i].materials;
                    // Only objects named Titou get a quarter turn back about X before the move.
                    // Every other name, including none, Mur Rouge and depart, is only moved to (x,
                    // 0, y).
                    if (string.CompareOrdinal(u_engine.mymesh.map2[u_engine.myplayer.etage][i].objet.Name, "none") == 0 || string.CompareOrdinal(u_engine.mymesh.map2[u_engine.myplayer.etage][i].objet.Name, "Mur Rouge") == 0)
                    {
                        u_engine.myform.Device3D.Transform.World = Matrix.Translation((float)u_engine.mymesh.map2[u_engine.myplayer.etage][i].tab_etage[j].x, 0, (float)u_engine.mymesh.map2[u_engine.myplayer.etage][i].tab_etage[j].y);
                    }
                    else if (string.CompareOrdinal(u_engine.mymesh.map2[u_engine.myplayer.etage][i].objet.Name, "Titou") == 0)
                    {
                        u_engine.myform.Device3D.Transform.World = Matrix.RotationX((-1.5707963267948966f)) * Matrix.Translation((float)u_engine.mymesh.map2[u_engine.myplayer.etage][i].tab_etage[j].x, 0,  (float)u_engine.mymesh.map2[u_engine.myplayer.etage][i].tab_etage[j].y);
                    }
                    else if (string.CompareOrdinal(u_engine.mymesh.map2[u_engine.myplayer.etage][i].objet.Name, "depart") == 0)
                    {
                        u_engine.myform.Device3D.Transform.World = Matrix.Translation((float)u_engine.mymesh.map2[u_engine.myplayer.etage][i].tab_etage[j].x, 0, (float)u_engine.mymesh.map2[u_engine.myplayer.etage][i].tab_etage[j].y);
                    }
                    else
                    {
                        u_engine.myform.Device3D.Transform.World = Matrix.Translation((float)u_engine.mymesh.map2[u_engine.myplayer.etage][i].tab_etage[j].x, 0, (float)u_engine.mymesh.map2[u_engine.myplayer.etage][i].tab_etage[j].y);
                    }
                    u_engine.mymesh.tab_mesh[i].mesh.DrawSubset(0);
                }
            }
        }

        /// <summary>
        /// Releases the meshes and textures loaded in the constructor and frees the camera, input,
        /// sound and the shared static objects. mymenu_in_game is disposed only when show_menu
        /// returns false.
        /// </summary>
        public void dispose()
        {
            this.mycam.Free();
            this.m_espion.Dispose();
            this.t_espion.Dispose();
            this.m_kamikaze.Dispose();
            this.t_kamikaze.Dispose();
            this.m_warrior.Dispose();
            this.t_warrior.Dispose();
            this.menu_mesh.Dispose();
            TObjectHelper.Free(this.myinput);
            TObjectHelper.Free(this.mysound);
            TObjectHelper.Free(u_engine.myform);
            TObjectHelper.Free(u_engine.mymesh);
            this.Free();
            TObjectHelper.Free(u_engine.myplayer);
            u_engine.mymenu.Free();
            u_engine.myennemis.Free();
            TObjectHelper.Free(u_engine.mygamemenu);
            if (!u_engine.mymenu.show_menu())
            {
                u_engine.mymenu_in_game.dispose();
            }
        }

        /// <summary>
        /// Copies each enemy's emplacement into the map2 entry tied to it, for enemy groups 1, 2
        /// and 3, so affiche_mesh draws the map at the enemies' current places. pos.x picks the
        /// object slot in map2[etage] and pos.y the position within its tab_etage. The loops run up
        /// to and including longueur(k), so longueur(1) of 2 visits enemies 0, 1 and 2.
        /// </summary>
        public void refresh_mobs()
        {

            for(int i = 0; i <= u_engine.myennemis.longueur(1);i += 1)
            {
                u_engine.mymesh.map2[u_engine.myplayer.etage][u_engine.myennemis.acces(i,1).pos.x].tab_etage[u_engine.myennemis.acces(i,1).pos.y].x = u_engine.myennemis.acces(i,1).emplacement.x;
                u_engine.mymesh.map2[u_engine.myplayer.etage][u_engine.myennemis.acces(i,1).pos.x].tab_etage[u_engine.myennemis.acces(i,1).pos.y].y = u_engine.myennemis.acces(i,1).emplacement.y;

            }

            for (int i = 0; i <= u_engine.myennemis.longueur(2); i += 1)
            {
                u_engine.mymesh.map2[u_engine.myplayer.etage][u_engine.myennemis.acces(i,2).pos.x].tab_etage[u_engine.myennemis.acces(i,2).pos.y].x = u_engine.myennemis.acces(i,2).emplacement.x;
                u_engine.mymesh.map2[u_engine.myplayer.etage][u_engine.myennemis.acces(i,2).pos.x].tab_etage[u_engine.myennemis.acces(i,2).pos.y].y = u_engine.myennemis.acces(i,2).emplacement.y;
            }

            for (int i = 0; i <= u_engine.myennemis.longueur(3); i += 1)
            {
                u_engine.mymesh.map2[u_engine.myplayer.etage][u_engine.myennemis.acces(i,3).pos.x].tab_etage[u_engine.myennemis.acces(i,3).pos.y].x = u_engine.myennemis.acces(i,3).emplacement.x;
                u_engine.mymesh.map2[u_engine.myplayer.etage][u_engine.myennemis.acces(i,3).pos.x].tab_etage[u_engine.myennemis.acces(i,3).pos.y].y = u_engine.myennemis.acces(i,3).emplacement.y;
            }
        }

        /// <summary>
        /// Shows the life total and current life of the selected enemy. EnemyKind picks the group
        /// passed to recu_tab: Espion 1, Kamikaze 2, Ennemi dynamique 3, the same numbering
        /// refresh_mobs uses. posj indexes that group. The label shown differs from the kind string
        /// for Espion and Ennemi dynamique. Nothing is shown when exist is false or the kind
        /// matches none of the three strings.
        /// </summary>
        public void affiche_car_en()
        {
            if (string.CompareOrdinal(u_engine.myplayer.selection_pos.EnemyKind, "Kamikaze") == 0 && u_engine.myplayer.selection_pos.exist)
            {
                u_ia.C_ennemi[] tenne = u_engine.myennemis.recu_tab(2);

                u_engine.mymenu_in_game.affi_enne_selec(u_engine.myform.Width, u_engine.myform.Height, u_engine.myplayer.selection_pos.exist, tenne[u_engine.myplayer.selection_pos.posj].Life.total, tenne[u_engine.myplayer.selection_pos.posj].Life.actuel, "Kamikaze");
            }
            if (string.CompareOrdinal(u_engine.myplayer.selection_pos.EnemyKind, "Espion") == 0 && u_engine.myplayer.selection_pos.exist)
            {
                u_ia.C_ennemi[] tenne = u_engine.myennemis.recu_tab(1);

                u_engine.mymenu_in_game.affi_enne_selec(u_engine.myform.Width, u_engine.myform.Height, u_engine.myplayer.selection_pos.exist, tenne[u_engine.myplayer.selection_pos.posj].Life.total, tenne[u_engine.myplayer.selection_pos.posj].Life.actuel,"Cypher");
            }
            if (string.CompareOrdinal(u_engine.myplayer.selection_pos.EnemyKind, "Ennemi dynamique") == 0 && u_engine.myplayer.selection_pos.exist)
            {
                u_ia.C_ennemi[] tenne = u_engine.myennemis.recu_tab(3);

                u_engine.mymenu_in_game.affi_enne_selec(u_engine.myform.Width, u_engine.myform.Height, u_engine.myplayer.selection_pos.exist, tenne[u_engine.myplayer.selection_pos.posj].Life.total, tenne[u_engine.myplayer.selection_pos.posj].Life.actuel,"Warrior");
            }
        }

        /// <summary>
        /// Forwards to TObjectHelper.Free for this instance.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }
    }
}

namespace u_engine.Units
{
    /// <summary>
    /// Static state shared between units. Only myform, myennemis and mysenar are assigned in
    /// c_engine; myplayer, mymesh, mymenu, mymenu_in_game, mygamemenu and myelvaza must be set
    /// before render runs. render can replace myennemis, so it should be read through this field
    /// each time rather than kept in a local copy.
    /// </summary>
    public sealed class u_engine
    {
        public static u_form.c_form myform;
        public static u_player.c_player myplayer;
        public static u_mesh.c_mesh mymesh;
        public static u_ia.C_ennemis myennemis;
        public static u_menu.c_menu mymenu;
        public static u_menu_in_game.c_menu_in_game mymenu_in_game;
        public static u_gamemenu.c_gamemenu mygamemenu;
        public static u_elvaza.c_elvaza myelvaza;
        public static u_senar.c_senar mysenar;
    }
}
