/*
 * Builds and runs the three enemy groups of one floor: spies, kamikazes and the "Ennemi dynamique"
 * group held in warriors. tableaux fills the groups from the floor's map object list, then
 * appel_champ (one player) or appel_champres (a player array) runs each group's own update once
 * per call, spies first. A spy that reports the player sends kamikazes picked at random to the
 * cells around the player. The three Ready flags are false while their group is being updated and
 * true afterwards, and copy_tab swaps in a replacement array only while the matching flag is true.
 * suicide_ennemi applies damage and removes a dead enemy from its group and from the map's
 * position list together, which relies on each enemy's posi and SlotColumn pointing back at its
 * own map entry and slot.
 */
using System;
using u_threadastar;
using u_load;
using u_timer;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using u_engine;
using u_partic;
using Borland.Delphi;
using Borland.Vcl;
using u_ia;
using u_player;
using u_astar;
using u_jresau;
using Borland.Delphi.Units;

namespace u_ia {
/// <summary>
/// Class-reference type passed as Self to the static Delphi-style class methods at the end of
/// C_ennemis.
/// </summary>
public class C_ennemisClass : Borland.Delphi.TClass { }
[Borland.Delphi.TUnitNameAttribute("u_ia")]
public partial class C_ennemis {
    
    /// <summary>
    /// Spies, built from map entries whose object type is "Espion"; this is the group numbered 0 by
    /// acces and longueur and 1 by recu_tab and copy_tab.
    /// </summary>
    internal C_ennemi[] cyphers;
    
    /// <summary>
    /// Kamikazes, built from map entries of type "Kamikaze"; group 1 for acces and longueur, 2 for
    /// recu_tab and copy_tab.
    /// </summary>
    internal C_ennemi[] kamikazes;
    
    /// <summary>
    /// Built from map entries of type "Ennemi dynamique"; group 2 for acces and longueur, 3 for
    /// recu_tab and copy_tab, and the fallback group for recu_tab and suicide_ennemi.
    /// </summary>
    internal C_ennemi[] warriors;
    
    /// <summary>
    /// Set to false at the start of a spy pass and to true once it ends; copy_tab(tab, 1) replaces
    /// cyphers only while it is true.
    /// </summary>
    internal bool SpiesReady;
    
    internal bool WarriorsReady;
    
    internal bool KamikazesReady;
    
    /// <summary>
    /// Works like Delphi's SetLength, always returning a new array: a negative length becomes 0,
    /// the first min(old, new) elements are copied and extra slots stay default (null for
    /// C_ennemi). Example: a 4-element array resized to 3 keeps elements 0 to 2, and a null array
    /// resized to 2 gives two nulls.
    /// </summary>
    private static T[] SetLength<T>(T[] array, int length) {
        if (length < 0) {
            length = 0;
        }
        
        T[] resized = new T[length];
        if (array != null) {
            Array.Copy(array, resized, Math.Min(array.Length, length));
        }
        
        return resized;
    }
    
    /// <summary>
    /// Builds the enemy groups for floor etge from mapobj[etge], whose entries each hold an object
    /// type and a tab_etage list of grid positions. Each matching entry yields one enemy per
    /// position, and every enemy records its entry index in posi and its slot in SlotColumn so that
    /// suicide_ennemi can find and remove the slot later. The enemy gets a new timer set, a new
    /// fred_aster and 100 out of 100 life.
    /// </summary>
    public void tableaux(int etge, ref t_object[][] mapobj) {
        int i = 0;
        int g = 0;
        // A null floor list gives temp = -1, so the loop body never runs and only the enemy count
        // below can change.
        int temp = (mapobj[etge] != null ? mapobj[etge].Length : 0) - 1;
        for (g = i; g <= temp; g++) {
            // Each matching entry resizes its group to that entry's position count and rewrites
            // slots 0 onward. If two entries share a type, the later entry's positions replace the
            // earlier ones, so every enemy in a group ends up with the same posi.
            if (string.Equals(mapobj[etge][g].objet._type, "Espion")) {
                cyphers = SetLength(cyphers, (mapobj[etge][g].tab_etage != null ? mapobj[etge][g].tab_etage.Length : 0));
                int temp_2 = (cyphers != null ? cyphers.Length : 0) - 1;
                for (i = 0; i <= temp_2; i++) {
                    cyphers[i] = new C_ennemi();
                    cyphers[i].timer = new C_timer();
                    cyphers[i].bouge = new C_timer();
                    // Spies arm bouge with 30000 and timer with 5000 and get no attaque timer or
                    // particle, which is why dispose frees only timer, bouge and thread for them.
                    cyphers[i].bouge.Arm(30000);
                    cyphers[i].timer.Arm(5000);
                    cyphers[i].objet = mapobj[etge][g].objet;
                    // Spawn position and first waypoint are both the map slot's coordinates.
                    cyphers[i].emplacement.x = mapobj[etge][g].tab_etage[i].x;
                    cyphers[i].emplacement.y = mapobj[etge][g].tab_etage[i].y;
                    cyphers[i].Waypoint.x = mapobj[etge][g].tab_etage[i].x;
                    cyphers[i].Waypoint.y = mapobj[etge][g].tab_etage[i].y;
                    cyphers[i].orientation = 1;
                    cyphers[i].tlargeur = 5;
                    cyphers[i].tlongueur = 15;
                    // posi is the index of the map entry and SlotColumn the index inside its
                    // tab_etage. Both must keep matching the map, because suicide_ennemi uses them
                    // to delete the slot.
                    cyphers[i].posi = g;
                    cyphers[i].SlotColumn = i;
                    cyphers[i].frequence = 0;
                    cyphers[i].petg = etge;
                    cyphers[i].deplacement = false;
                    cyphers[i].Life.actuel = 100;
                    cyphers[i].Life.total = 100;
                    cyphers[i].thread = new fred_aster();
                }
            }
            else if (string.Equals(mapobj[etge][g].objet._type, "Kamikaze")) {
                kamikazes = SetLength(kamikazes, (mapobj[etge][g].tab_etage != null ? mapobj[etge][g].tab_etage.Length : 0));
                int temp_3 = (kamikazes != null ? kamikazes.Length : 0) - 1;
                for (i = 0; i <= temp_3; i++) {
                    kamikazes[i] = new C_ennemi();
                    kamikazes[i].timer = new C_timer();
                    kamikazes[i].attaque = new C_timer();
                    kamikazes[i].bouge = new C_timer();
                    kamikazes[i].attaque.Arm(4000);
                    kamikazes[i].bouge.Arm(5000);
                    kamikazes[i].objet = mapobj[etge][g].objet;
                    kamikazes[i].emplacement.x = mapobj[etge][g].tab_etage[i].x;
                    kamikazes[i].emplacement.y = mapobj[etge][g].tab_etage[i].y;
                    kamikazes[i].Waypoint.x = mapobj[etge][g].tab_etage[i].x;
                    kamikazes[i].Waypoint.y = mapobj[etge][g].tab_etage[i].y;
                    // Delphi's Random(4) returns 0, 1, 2 or 3, so the starting orientation is one
                    // of four values. Spies always start at 1.
                    kamikazes[i].orientation = Borland.Delphi.Units.System.Random(4);
                    kamikazes[i].tlargeur = 5;
                    kamikazes[i].tlongueur = 10;
                    kamikazes[i].posi = g;
                    kamikazes[i].SlotColumn = i;
                    kamikazes[i].petg = etge;
                    kamikazes[i].frequence = 0;
                    kamikazes[i].deplacement = false;
                    kamikazes[i].Life.actuel = 100;
                    kamikazes[i].Life.total = 100;
                    kamikazes[i].thread = new fred_aster();
                    kamikazes[i].Spotted = false;
                    kamikazes[i].porte = 5;
                    // The particle is created on the engine form's Direct3D device. appel_champ
                    // and appel_champres render it for kamikazes and warriors each pass, and
                    // dispose frees it.
                    kamikazes[i].particle = new TParticle(u_engine.Units.u_engine.myform.Device3D);
                }
            }
            else if (string.Equals(mapobj[etge][g].objet._type, "Ennemi dynamique")) {
                warriors = SetLength(warriors, (mapobj[etge][g].tab_etage != null ? mapobj[etge][g].tab_etage.Length : 0));
                int temp_4 = (warriors != null ? warriors.Length : 0) - 1;
                for (i = 0; i <= temp_4; i++) {
                    warriors[i] = new C_ennemi();
                    // Warriors only arm attaque (3000); timer and bouge are created but not armed
                    // here. peur starts at 0, and detection and the update loops read it.
                    warriors[i].timer = new C_timer();
                    warriors[i].attaque = new C_timer();
                    warriors[i].bouge = new C_timer();
                    warriors[i].attaque.Arm(3000);
                    warriors[i].objet = mapobj[etge][g].objet;
                    warriors[i].emplacement.x = mapobj[etge][g].tab_etage[i].x;
                    warriors[i].emplacement.y = mapobj[etge][g].tab_etage[i].y;
                    warriors[i].orientation = Borland.Delphi.Units.System.Random(4);
                    warriors[i].tlargeur = 5;
                    warriors[i].tlongueur = 10;
                    warriors[i].peur = 0;
                    warriors[i].posi = g;
                    warriors[i].SlotColumn = i;
                    warriors[i].petg = etge;
                    warriors[i].frequence = 0;
                    warriors[i].deplacement = false;
                    warriors[i].Life.actuel = 100;
                    warriors[i].Life.total = 100;
                    warriors[i].thread = new fred_aster();
                    warriors[i].Spotted = false;
                    warriors[i].porte = 5;
                    warriors[i].particle = new TParticle(u_engine.Units.u_engine.myform.Device3D);
                }
            }
        }
        // In game type 's' the player's enemy count is set to the total size of all three groups.
        // Example: 2 spies, 3 kamikazes and 4 warriors give 9.
        if (u_engine.Units.u_engine.myplayer.game_type == 's') {
            u_engine.Units.u_engine.myplayer.ngbennemis = ((cyphers != null ? cyphers.Length : 0) + (kamikazes != null ? kamikazes.Length : 0)) + (warriors != null ? warriors.Length : 0);
        }
        
    }
    
    /// <summary>
    /// Gives the same t_detect to every kamikaze and to each warrior whose peur is below 7;
    /// warriors at 7 or more keep their previous detect value.
    /// </summary>
    public void detection(t_detect det) {
        int g = 0;
        int temp = (kamikazes != null ? kamikazes.Length : 0) - 1;
        for (int i = g; i <= temp; i++) {
            kamikazes[i].detect = det;
        }
        
        int temp_2 = (warriors != null ? warriors.Length : 0) - 1;
        for (g = 0; g <= temp_2; g++) {
            if (warriors[g].peur < 7) {
                warriors[g].detect = det;
            }
            
        }
        
    }
    
    /// <summary>
    /// One update pass for a single player at (joueurx, joueury) on a taillemx by taillemy grid.
    /// Each spy runs traitement. A true result sends up to six randomly picked kamikazes to the
    /// cells beside the player. After that, every kamikaze runs traitement_k and every warrior runs
    /// traitement_w, and each one's particle is rendered.
    /// </summary>
    public void appel_champ(int etge, int taillemx, int taillemy, int joueurx, int joueury, ref objet_map[][][] mapobj, ref t_object[][] ma) {
        int i = 0;
        int n = 0;
        bool respu = false;
        // Cleared before the spy loop so that copy_tab(…, 1) refuses to replace cyphers while
        // spies are being updated.
        SpiesReady = false;
        int temp = (cyphers != null ? cyphers.Length : 0) - 1;
        for (n = i; n <= temp; n = n + 1) {
            respu = cyphers[n].traitement(etge, taillemx, taillemy, joueurx, joueury, ref mapobj, ref ma, false);
            if (respu) {
                if ((kamikazes != null ? kamikazes.Length : 0) > 0) {
                    KamikazesReady = false;
                    // Targets are the columns x+1 and x-1, each with rows y, y+1 and y-1, giving
                    // up to six calls. x+1 and y+1 must be below the grid size and x-1 and y-1
                    // must be above 0, so column 0 and row 0 are never targets. Example: a player
                    // at (1, 5) on a 10 by 10 grid yields only the three x = 2 calls, because x-1
                    // = 0 fails the test.
                    if (joueurx + 1 < taillemx) {
                        // Random(n) returns 0 to n-1, so the index is always valid. The same
                        // kamikaze may be drawn for several of the cells.
                        i = Borland.Delphi.Units.System.Random((kamikazes != null ? kamikazes.Length : 0));
                        kamikazes[i].traitement_k(etge, taillemx, taillemy, joueurx + 1, joueury, ref mapobj, ref ma, respu);
                        if (joueury + 1 < taillemy) {
                            i = Borland.Delphi.Units.System.Random((kamikazes != null ? kamikazes.Length : 0));
                            kamikazes[i].traitement_k(etge, taillemx, taillemy, joueurx + 1, joueury + 1, ref mapobj, ref ma, respu);
                        }
                        
                        if (joueury - 1 > 0) {
                            i = Borland.Delphi.Units.System.Random((kamikazes != null ? kamikazes.Length : 0));
                            kamikazes[i].traitement_k(etge, taillemx, taillemy, joueurx + 1, joueury - 1, ref mapobj, ref ma, respu);
                        }
                        
                    }
                    
                    if (joueurx - 1 > 0) {
                        i = Borland.Delphi.Units.System.Random((kamikazes != null ? kamikazes.Length : 0));
                        kamikazes[i].traitement_k(etge, taillemx, taillemy, joueurx - 1, joueury, ref mapobj, ref ma, respu);
                        if (joueury + 1 < taillemy) {
                            i = Borland.Delphi.Units.System.Random((kamikazes != null ? kamikazes.Length : 0));
                            kamikazes[i].traitement_k(etge, taillemx, taillemy, joueurx - 1, joueury + 1, ref mapobj, ref ma, respu);
                        }
                        
                        if (joueury - 1 > 0) {
                            i = Borland.Delphi.Units.System.Random((kamikazes != null ? kamikazes.Length : 0));
                            kamikazes[i].traitement_k(etge, taillemx, taillemy, joueurx - 1, joueury - 1, ref mapobj, ref ma, respu);
                        }
                        
                    }
                    
                    KamikazesReady = true;
                }
                
            }
            
        }
        
        // Each kamikaze now runs with the player's own cell and false. KamikazesReady stays false
        // until all of them have run.
        SpiesReady = true;
        KamikazesReady = false;
        if ((kamikazes != null ? kamikazes.Length : 0) > 0) {
            int temp_2 = (kamikazes != null ? kamikazes.Length : 0) - 1;
            for (i = 0; i <= temp_2; i++) {
                kamikazes[i].traitement_k(etge, taillemx, taillemy, joueurx, joueury, ref mapobj, ref ma, false);
                kamikazes[i].particle.Render_player(u_engine.Units.u_engine.myform.Device3D);
            }
            
        }
        
        KamikazesReady = true;
        WarriorsReady = false;
        if ((warriors != null ? warriors.Length : 0) > 0) {
            int temp_3 = (warriors != null ? warriors.Length : 0) - 1;
            for (int g = 0; g <= temp_3; g++) {
                // All three peur bands (0 to 3, 4 to 7, and anything else including negatives)
                // make the same call, so every warrior runs traitement_w whatever its peur.
                if ((warriors[g].peur >= 0) && (warriors[g].peur < 4)) {
                    warriors[g].traitement_w(etge, taillemx, taillemy, joueurx, joueury, ref mapobj, ref ma);
                }
                else if ((warriors[g].peur >= 4) && (warriors[g].peur < 8)) {
                    warriors[g].traitement_w(etge, taillemx, taillemy, joueurx, joueury, ref mapobj, ref ma);
                }
                else {
                    warriors[g].traitement_w(etge, taillemx, taillemy, joueurx, joueury, ref mapobj, ref ma);
                }
                
                // Single-player warriors render their particle with Render_player; appel_champres
                // uses Render_ennemi for them.
                warriors[g].particle.Render_player(u_engine.Units.u_engine.myform.Device3D);
            }
            
        }
        
        WarriorsReady = true;
    }
    
    /// <summary>
    /// Multiplayer form of appel_champ. A spy's traitementres returns a t_repere whose Seen tells
    /// whether it saw a player and whose rang indexes that player in joueurs. Kamikazes are then
    /// sent around joueurs[rang] with the same six-cell bounds as in appel_champ, tested against tx
    /// and ty.
    /// </summary>
    public void appel_champres(int etge, int tx, int ty, r_player[] joueurs, ref objet_map[][][] mapobj, ref t_object[][] ma) {
        int i = 0;
        int g = 0;
        int n = 0;
        t_repere requipe = new t_repere();
        SpiesReady = false;
        int temp = (cyphers != null ? cyphers.Length : 0) - 1;
        for (g = i; g <= temp; g = g + 1) {
            // requipe keeps the result of the last spy checked and is later passed to every
            // kamikaze in the general pass. With no spies it stays the default t_repere created
            // above.
            requipe = cyphers[g].traitementres(etge, tx, ty, joueurs, ref mapobj, ref ma);
            if (requipe.Seen) {
                if ((kamikazes != null ? kamikazes.Length : 0) > 0) {
                    KamikazesReady = false;
                    // joueurs[requipe.rang] must be a valid index whenever Seen is true, since the
                    // array is read without a bounds check.
                    if (joueurs[requipe.rang].PosX + 1 < tx) {
                        n = Borland.Delphi.Units.System.Random((kamikazes != null ? kamikazes.Length : 0));
                        kamikazes[n].traitement_kres(etge, tx, ty, joueurs[requipe.rang].PosX + 1, joueurs[requipe.rang].PosY, joueurs, ref mapobj, ref ma, requipe);
                        if (joueurs[requipe.rang].PosY + 1 < ty) {
                            n = Borland.Delphi.Units.System.Random((kamikazes != null ? kamikazes.Length : 0));
                            kamikazes[n].traitement_kres(etge, tx, ty, joueurs[requipe.rang].PosX + 1, joueurs[requipe.rang].PosY + 1, joueurs, ref mapobj, ref ma, requipe);
                        }
                        
                        if (joueurs[requipe.rang].PosY - 1 > 0) {
                            n = Borland.Delphi.Units.System.Random((kamikazes != null ? kamikazes.Length : 0));
                            kamikazes[n].traitement_kres(etge, tx, ty, joueurs[requipe.rang].PosX + 1, joueurs[requipe.rang].PosY - 1, joueurs, ref mapobj, ref ma, requipe);
                        }
                        
                    }
                    
                    if (joueurs[requipe.rang].PosX - 1 > 0) {
                        n = Borland.Delphi.Units.System.Random((kamikazes != null ? kamikazes.Length : 0));
                        kamikazes[n].traitement_kres(etge, tx, ty, joueurs[requipe.rang].PosX - 1, joueurs[requipe.rang].PosY, joueurs, ref mapobj, ref ma, requipe);
                        if (joueurs[requipe.rang].PosY + 1 < ty) {
                            n = Borland.Delphi.Units.System.Random((kamikazes != null ? kamikazes.Length : 0));
                            kamikazes[n].traitement_kres(etge, tx, ty, joueurs[requipe.rang].PosX - 1, joueurs[requipe.rang].PosY + 1, joueurs, ref mapobj, ref ma, requipe);
                        }
                        
                        if (joueurs[requipe.rang].PosY - 1 > 0) {
                            n = Borland.Delphi.Units.System.Random((kamikazes != null ? kamikazes.Length : 0));
                            kamikazes[n].traitement_kres(etge, tx, ty, joueurs[requipe.rang].PosX - 1, joueurs[requipe.rang].PosY - 1, joueurs, ref mapobj, ref ma, requipe);
                        }
                        
                    }
                    
                    KamikazesReady = true;
                }
                
            }
            
        }
        
        SpiesReady = true;
        KamikazesReady = false;
        if ((kamikazes != null ? kamikazes.Length : 0) > 0) {
            int temp_2 = (kamikazes != null ? kamikazes.Length : 0) - 1;
            for (n = 0; n <= temp_2; n = n + 1) {
                // The general kamikaze pass passes -1, -1 as the target cell instead of a player
                // position and leaves target choice to traitement_kres with the joueurs array and
                // requipe.
                kamikazes[n].traitement_kres(etge, tx, ty, -1, -1, joueurs, ref mapobj, ref ma, requipe);
                kamikazes[n].particle.Render_player(u_engine.Units.u_engine.myform.Device3D);
            }
            
        }
        
        KamikazesReady = true;
        WarriorsReady = false;
        if ((warriors != null ? warriors.Length : 0) > 0) {
            int temp_3 = (warriors != null ? warriors.Length : 0) - 1;
            for (i = 0; i <= temp_3; i = i + 1) {
                // As in appel_champ, the three peur bands call the same traitement_wres.
                if ((warriors[i].peur >= 0) && (warriors[i].peur < 4)) {
                    warriors[i].traitement_wres(etge, tx, ty, joueurs, ref mapobj, ref ma);
                }
                else if ((warriors[i].peur >= 4) && (warriors[i].peur < 8)) {
                    warriors[i].traitement_wres(etge, tx, ty, joueurs, ref mapobj, ref ma);
                }
                else {
                    warriors[i].traitement_wres(etge, tx, ty, joueurs, ref mapobj, ref ma);
                }
                
                warriors[i].particle.Render_ennemi(u_engine.Units.u_engine.myform.Device3D);
            }
            
        }
        
        WarriorsReady = true;
    }
    
    /// <summary>
    /// Returns one enemy's map link and grid position: pos.x is posi (map entry), pos.y is
    /// SlotColumn (slot) and emplacement is the current cell. tab 0, 1 and 2 select spies,
    /// kamikazes and warriors. Any other tab returns a default t_nutella, and i must be a valid
    /// index for the chosen group.
    /// </summary>
    public t_nutella acces(int i, int tab) {
        t_nutella nutella = new t_nutella();
        if (tab == 0) {
            nutella.pos.x = cyphers[i].posi;
            nutella.pos.y = cyphers[i].SlotColumn;
            nutella.emplacement.x = cyphers[i].emplacement.x;
            nutella.emplacement.y = cyphers[i].emplacement.y;
        }
        else {
            if (tab == 1) {
                nutella.pos.x = kamikazes[i].posi;
                nutella.pos.y = kamikazes[i].SlotColumn;
                nutella.emplacement.x = kamikazes[i].emplacement.x;
                nutella.emplacement.y = kamikazes[i].emplacement.y;
            }
            else if (tab == 2) {
                nutella.pos.x = warriors[i].posi;
                nutella.pos.y = warriors[i].SlotColumn;
                nutella.emplacement.x = warriors[i].emplacement.x;
                nutella.emplacement.y = warriors[i].emplacement.y;
            }
            
        }
        
        return nutella;
    }
    
    /// <summary>
    /// Returns the last valid index, not the count: 3 for a 4-enemy group and -1 for an empty or
    /// null one. An unknown tab returns 0, the same as a one-enemy group, so callers must pass 0 to
    /// 2.
    /// </summary>
    public int longueur(int tab) {
        int longueur = 0;
        if (tab == 0) {
            longueur = ((cyphers != null ? cyphers.Length : 0) - 1);
        }
        else if (tab == 1) {
            longueur = ((kamikazes != null ? kamikazes.Length : 0) - 1);
        }
        else if (tab == 2) {
            longueur = ((warriors != null ? warriors.Length : 0) - 1);
        }
        
        return longueur;
    }
    
    /// <summary>
    /// Numbering here starts at 1 (1 spies, 2 kamikazes), unlike acces and longueur. Any other n,
    /// including 0, returns warriors. The caller gets the live field array, not a copy.
    /// </summary>
    public C_ennemi[] recu_tab(int n) {
        C_ennemi[] tab;
        if (n == 1) {
            tab = cyphers;
        }
        else if (n == 2) {
            tab = kamikazes;
        }
        else {
            tab = warriors;
        }
        
        return tab;
    }
    
    /// <summary>
    /// Replaces group n (1 spies, 2 kamikazes, 3 warriors) with tab only when that group's Ready
    /// flag is true, and returns the flag so the caller knows whether the swap happened. Any other
    /// n changes nothing and returns false.
    /// </summary>
    public bool copy_tab(C_ennemi[] tab, int n) {
        bool copy_tab = false;
        if (n == 1) {
            copy_tab = SpiesReady;
            if (copy_tab) {
                cyphers = tab;
            }
            
        }
        else {
            if (n == 2) {
                copy_tab = KamikazesReady;
                if (KamikazesReady) {
                    kamikazes = tab;
                }
                
            }
            else {
                if (n == 3) {
                    copy_tab = WarriorsReady;
                    if (copy_tab) {
                        warriors = tab;
                    }
                    
                }
                
            }
            
        }
        
        return copy_tab;
    }
    
    /// <summary>
    /// Applies deg damage to the enemy standing at (x, y), looking up its kind through the map
    /// object at mouton[z][x][y]. The returned t_pipi holds the group array and a name: "Espion",
    /// "Kamikaze" or "warriors". When the enemy dies, that array is a shortened copy and the fields
    /// still hold the old array, so the caller must store result.tab back, for instance through
    /// copy_tab.
    /// </summary>
    public t_pipi suicide_ennemi(int a, int b, int c, int x, int y, int z, int deg, ref objet_map[][][] mouton, ref t_object[][] map) {
        t_pipi result = new t_pipi();
        int i = 0;
        result.tab = new C_ennemi[0];
        // Any type other than "Espion" or "Kamikaze", including "none", is treated as the warriors
        // group.
        if (string.Equals(mouton[z][x][y]._type, "Espion")) {
            result.tab = cyphers;
            result.Name = "Espion";
        }
        else if (string.Equals(mouton[z][x][y]._type, "Kamikaze")) {
            result.tab = kamikazes;
            result.Name = "Kamikaze";
        }
        else {
            result.tab = warriors;
            result.Name = "warriors";
        }
        
        // Linear search for the first enemy whose emplacement equals (x, y). It stops at the match
        // or at the end. An empty or null array ends it at once, because the index test fails
        // before any element is read.
        for (i = 0; i <= (result.tab != null ? result.tab.Length : 0) - 1 && (result.tab[i].emplacement.x != x || result.tab[i].emplacement.y != y) ; i++) {
        }
        
        // i past the last index means no enemy is at (x, y), and then nothing changes.
        if (i <= (result.tab != null ? result.tab.Length : 0) - 1) {
            result.tab[i].Life.actuel = result.tab[i].Life.actuel - deg;
            // Life of 0 or less counts as dead. Example: 100 life hit twice for 50 reaches 0 and
            // is removed on the second hit.
            if (result.tab[i].Life.actuel < 1) {
                // Keeps the player's selection valid across the removal below. If the dead enemy
                // was selected, the selection is marked as gone. If the selected enemy was the
                // last one in the array, it is about to move into slot i, so posj follows it
                // there.
                if (string.Equals(u_engine.Units.u_engine.myplayer.selection_pos.EnemyKind, mouton[z][x][y]._type)) {
                    if (u_engine.Units.u_engine.myplayer.selection_pos.posj == i) {
                        u_engine.Units.u_engine.myplayer.selection_pos.exist = false;
                    }
                    else if (u_engine.Units.u_engine.myplayer.selection_pos.posj == (result.tab != null ? result.tab.Length : 0) - 1) {
                        u_engine.Units.u_engine.myplayer.selection_pos.posj = i;
                    }
                }
                
                mouton[z][x][y]._type = "none";
                mouton[z][x][y].Name = "none";
                // Removes the map slot by copying the last tab_etage entry over the dead enemy's
                // SlotColumn. This uses the dead enemy's posi because result.tab[i] has not been
                // overwritten yet.
                map[z][result.tab[i].posi].tab_etage[result.tab[i].SlotColumn] = map[z][result.tab[i].posi].tab_etage[((map[z][result.tab[i].posi].tab_etage != null ? map[z][result.tab[i].posi].tab_etage.Length : 0) - 1)];
                // Swap-remove in the group: the last enemy moves into index i and its SlotColumn
                // becomes i, matching the map slot it was just moved into. Example: in a 4-enemy
                // group, killing index 1 moves enemy 3 to index 1 and both arrays shrink to 3.
                result.tab[i] = result.tab[(result.tab != null ? result.tab.Length : 0) - 1];
                result.tab[i].SlotColumn = i;
                // posi is read after the swap, so this points at the moved enemy's entry. It
                // matches the entry edited above only when both enemies share the same posi, which
                // tableaux produces for a group.
                map[z][result.tab[i].posi].tab_etage = SetLength(map[z][result.tab[i].posi].tab_etage, ((map[z][result.tab[i].posi].tab_etage != null ? map[z][result.tab[i].posi].tab_etage.Length : 0) - 1));
                result.tab = SetLength(result.tab, ((result.tab != null ? result.tab.Length : 0) - 1));
                // Sends the freed cell as decimal strings x, y, z through the player's
                // client-or-server link so that other participants can drop the enemy.
                u_engine.Units.u_engine.myplayer.clientorserveur.send_ennemi_del_pos(Borland.Vcl.Units.SysUtils.IntToStr(x), Borland.Vcl.Units.SysUtils.IntToStr(y), Borland.Vcl.Units.SysUtils.IntToStr(z));
            }
            
        }
        
        return result;
    }
    
    /// <summary>
    /// Reacts when the player targets the enemy in selection_pos: a spy flees, while a kamikaze or
    /// any other kind attacks the player's cell and immediately runs one update with the engine's
    /// current floor, mesh size and maps. posj must be a valid index in the group named by
    /// EnemyKind.
    /// </summary>
    public void aggro(Selection selection_pos, int player_x, int player_y) {
        if (string.Equals(selection_pos.EnemyKind, "Espion")) {
            cyphers[selection_pos.posj].Flee();
        }
        else if (string.Equals(selection_pos.EnemyKind, "Kamikaze")) {
            kamikazes[selection_pos.posj].attak(player_x, player_y);
            kamikazes[selection_pos.posj].traitement_k(u_engine.Units.u_engine.myplayer.etage, u_engine.Units.u_engine.mymesh.taillex, u_engine.Units.u_engine.mymesh.tailley, player_x, player_y, ref u_engine.Units.u_engine.mymesh.map1, ref u_engine.Units.u_engine.mymesh.map2, true);
        }
        else {
            warriors[selection_pos.posj].attak(player_x, player_y);
            warriors[selection_pos.posj].traitement_w(u_engine.Units.u_engine.myplayer.etage, u_engine.Units.u_engine.mymesh.taillex, u_engine.Units.u_engine.mymesh.tailley, player_x, player_y, ref u_engine.Units.u_engine.mymesh.map1, ref u_engine.Units.u_engine.mymesh.map2);
        }
        
    }
    
    /// <summary>
    /// Frees each enemy's timers, terminates then frees its thread, and frees the particle for
    /// kamikazes and warriors. The arrays and Ready flags are left as they are, so the groups must
    /// not be updated again after this call.
    /// </summary>
    public void dispose() {
        int temp = (cyphers != null ? cyphers.Length : 0) - 1;
        for (int a = 0; a <= temp; a++) {
            cyphers[a].timer.Free();
            cyphers[a].bouge.Free();
            cyphers[a].thread.Terminate();
            cyphers[a].thread.Free();
        }
        
        int temp_2 = (kamikazes != null ? kamikazes.Length : 0) - 1;
        for (int a = 0; a <= temp_2; a++) {
            kamikazes[a].timer.Free();
            kamikazes[a].attaque.Free();
            kamikazes[a].bouge.Free();
            kamikazes[a].thread.Terminate();
            kamikazes[a].thread.Free();
            kamikazes[a].particle.Free();
        }
        
        int temp_3 = (warriors != null ? warriors.Length : 0) - 1;
        for (int a = 0; a <= temp_3; a++) {
            warriors[a].timer.Free();
            warriors[a].attaque.Free();
            warriors[a].bouge.Free();
            warriors[a].thread.Terminate();
            warriors[a].thread.Free();
            warriors[a].particle.Free();
        }
        
    }
    
    /// <summary>
    /// Delphi object support methods, all passed on to TObjectHelper with this instance or with the
    /// class reference as Self.
    /// </summary>
    public void Free() {
        global::Borland.Delphi.TObjectHelper.Free(this);
    }
    
    [return: Borland.Delphi.TAliasTypeAttribute(typeof(TClass))]
    public TClass ClassType() {
        return global::Borland.Delphi.TObjectHelper.ClassType(this);
    }
    
    [Borland.Delphi.TMethodAttribute(4)]
    public static string ClassName(C_ennemisClass Self) {
        return global::Borland.Delphi.TObjectHelper.ClassName(Self);
    }
    
    [Borland.Delphi.TMethodAttribute(4)]
    public static bool ClassNameIs(C_ennemisClass Self, [System.Runtime.InteropServices.In()]
        string Name) {
        return global::Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
    }
    
    [Borland.Delphi.TMethodAttribute(4)]
    [return: Borland.Delphi.TAliasTypeAttribute(typeof(TClass))]
    public static TClass ClassParent(C_ennemisClass Self) {
        return global::Borland.Delphi.TObjectHelper.ClassParent(Self);
    }
    
    [Borland.Delphi.TMethodAttribute(4)]
    public static System.Type ClassInfo(C_ennemisClass Self) {
        return global::Borland.Delphi.TObjectHelper.ClassInfo(Self);
    }
    
    [Borland.Delphi.TMethodAttribute(4)]
    public static bool InheritsFrom(C_ennemisClass Self, TClass AClass) {
        return global::Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
    }
    
    [Borland.Delphi.TMethodAttribute(4)]
    public static System.Reflection.MemberInfo MethodAddress(C_ennemisClass Self, [System.Runtime.InteropServices.In()]
        string AName) {
        return global::Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
    }
    
    [Borland.Delphi.TMethodAttribute(4)]
    public static string MethodName(C_ennemisClass Self, System.Reflection.MemberInfo ACode) {
        return global::Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
    }
    
    public object FieldAddress([System.Runtime.InteropServices.In()]
        string AName) {
        return global::Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
    }
    
    public void Dispatch(ref object Message) {
        global::Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
    }
}

[Borland.Delphi.TUnitNameAttribute("u_ia")]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
public struct t_nutella {
    /// <summary>
    /// x is the enemy's map entry index (posi) and y its tab_etage slot (SlotColumn), as filled by
    /// acces.
    /// </summary>
    public T_Move pos;
    
    /// <summary>
    /// Current grid cell of the enemy.
    /// </summary>
    public T_Move emplacement;
}

[Borland.Delphi.TUnitNameAttribute("u_ia")]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
public struct Selection {
    public int x;
    
    public int y;
    
    public int posi;
    
    /// <summary>
    /// Index of the selected enemy inside the group named by EnemyKind; suicide_ennemi moves it
    /// when the last enemy is swapped into a dead one's slot.
    /// </summary>
    public int posj;
    
    public int id;
    
    /// <summary>
    /// Set to false by suicide_ennemi when the selected enemy dies.
    /// </summary>
    public bool exist;
    
    /// <summary>
    /// Same type string as the map object ("Espion", "Kamikaze", …), compared against mouton types
    /// in suicide_ennemi and aggro.
    /// </summary>
    public string EnemyKind;
}
}
