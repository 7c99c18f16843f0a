/*
 * Reads a line-per-field map file into a floors × x × y grid of objet_map cells, groups each
 * floor's cells by Name into t_object lists, and writes and reads save games. load_map parses the
 * map. tri_map then calls tri_etage_stat once per floor, and that pass sets the Name of every cell
 * it processes to empty in the caller's grid, so those names are gone afterwards. save_map
 * re-reads the map file named by the engine's player, moves the departure cell to the player's
 * position, and writes f_name plus ".map" in the layout load_map reads. It then writes the
 * player's stats and inventory to f_name plus ".cladpute", which load_save reads back field for
 * field. Both save methods work on the shared Engine.myplayer and Engine.mymesh objects.
 */
using Borland.Delphi;
using Borland.Vcl.Units;
using System;
using System.Runtime.CompilerServices;
using DelphiSystem = Borland.Delphi.Units.System;
using Engine = u_engine.Units.u_engine;

namespace u_load.Units
{
    public sealed class u_load
    {
        private class UnitTypes
        {
            private t_contenu t_contenu;
            private t_contenu[] t_tab_cont;
            private objet_map objet_map;
            private objet_map[][][] T_Map;
            private t_coordo t_coordo;
            private t_object t_object;
            private t_object[] T_eta_obj;
            /// <summary>
            /// Same shape as the result of tri_map: one array of groups per floor.
            /// </summary>
            private t_object[][] t_map_obj;
        }

        /// <summary>
        /// Forces the class constructors of the Delphi runtime, SysUtils, the mesh, engine and
        /// player units to run before Initialize, so their static state is set up before this
        /// unit's own; RunClassConstructor does nothing for a type whose constructor has already
        /// run.
        /// </summary>
        static u_load()
        {
            RuntimeHelpers.RunClassConstructor(typeof(DelphiSystem).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(u_mesh.Units.u_mesh).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Engine).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(u_player.Units.u_player).TypeHandle);
            Initialize();
        }

        /// <summary>
        /// Grows or shrinks the array through Array.Resize, which keeps the elements that fit,
        /// fills new slots with default values and creates the array when it is null; a negative
        /// length is clamped to 0, so a count of -3 gives an empty array instead of an exception.
        /// </summary>
        private static void SetLength<T>(ref T[] array, int length)
        {
            Array.Resize(ref array, Math.Max(length, 0));
        }

        /// <summary>
        /// Shapes the jagged grid as map[floor][x][y]; each level goes through SetLength, so cells
        /// already present keep their contents, and 2 floors by 3 by 4 gives 24 cells. Callers pass
        /// nbretage + 1 floors since floor numbers run from 0 to nbretage inclusive.
        /// </summary>
        private static void SetMapLength(ref objet_map[][][] map, int floors, int sizeX, int sizeY)
        {
            SetLength(ref map, floors);
            for (int floor = 0; floor < map.Length; floor++)
            {
                SetLength(ref map[floor], sizeX);
                for (int x = 0; x < map[floor].Length; x++)
                {
                    SetLength(ref map[floor][x], sizeY);
                }
            }
        }

        /// <summary>
        /// Equality test used for every tag and type comparison in this unit: true only when
        /// CompareStr returns 0, so the tags in the map file must match the strings written here
        /// exactly.
        /// </summary>
        private static bool Same(string left, string right)
        {
            return DelphiSystem.CompareStr(left, right) == 0;
        }

        /// <summary>
        /// Reads the rest of the current line, then ReadLn moves to the start of the next line, so
        /// each call consumes exactly one line of the file; IOTest checks the I/O result before the
        /// value is returned.
        /// </summary>
        private static string ReadLine(Text f)
        {
            string line = f.ReadWideString();
            f.ReadLn();
            DelphiSystem.IOTest();
            return line;
        }

        /// <summary>
        /// The WriteLine overloads write one value with minimum width 0, so no padding is added,
        /// then end the line, matching the one-field-per-line layout that ReadLine consumes; the
        /// int and char overloads let cell fields be written without a string conversion.
        /// </summary>
        private static void WriteLine(Text f, string value)
        {
            f.WriteWideString(value, 0).WriteLn();
            DelphiSystem.IOTest();
        }

        private static void WriteLine(Text f, int value)
        {
            f.WriteInteger(value, 0).WriteLn();
            DelphiSystem.IOTest();
        }

        private static void WriteLine(Text f, char value)
        {
            f.WriteWideChar(value, 0).WriteLn();
            DelphiSystem.IOTest();
        }

        /// <summary>
        /// Fills map from the file at path and returns true, or returns false after printing the
        /// indices i and j reached when any exception occurred, for instance a line StrToInt cannot
        /// parse; the ref header values and the cells filled before the failure keep what was
        /// written. The header is four lines: taillex, tailley, nbretage and nbrobj. dep_etage,
        /// dep_x and dep_y are assigned only when a "Depart" cell is found and otherwise keep the
        /// caller's values. game_type 'c' strips enemy cells as described below.
        /// </summary>
        public static bool load_map(ref objet_map[][][] map, ref int taillex, ref int tailley, ref int nbretage, ref int nbrobj, ref int dep_etage, ref int dep_x, ref int dep_y, string path, char game_type)
        {
            // i and j are declared outside the try so the handler can print the cell position
            // reached.
            int i = 0, j = 0;
            Text f = default(Text);
            string line;
            bool result;
            try
            {
                // Opening the file sits inside the try, so an exception from AssignFile, Reset or
                // IOTest ends in the handler and a false result like any parsing error.
                DelphiSystem.AssignFile(ref f, path);
                DelphiSystem.Reset(f);
                DelphiSystem.IOTest();
                taillex = SysUtils.StrToInt(ReadLine(f));
                tailley = SysUtils.StrToInt(ReadLine(f));
                nbretage = SysUtils.StrToInt(ReadLine(f));
                nbrobj = SysUtils.StrToInt(ReadLine(f));
                // nbretage is the highest floor index, not a count: a header value of 2 allocates
                // floors 0, 1 and 2, and the loop below runs etage from 0 through nbretage.
                SetMapLength(ref map, nbretage + 1, taillex, tailley);
                for (int etage = 0; etage <= nbretage; etage++)
                {
                    // Cells are read floor by floor, then i over taillex, then j over tailley, so
                    // a 2 × 3 floor is read as [0][0], [0][1], [0][2], [1][0] and so on, and the
                    // file must hold exactly taillex × tailley cell records per floor.
                    for (i = 0; i <= taillex - 1; i++)
                    {
                        for (j = 0; j <= tailley - 1; j++)
                        {
                            line = ReadLine(f);
                            // The departure cell records its floor, dep_x from the inner index j
                            // and dep_y from the outer index i.
                            if (Same(line, "Depart"))
                            {
                                dep_etage = etage;
                                dep_x = j;
                                dep_y = i;
                            }
                            // A cell record starts with its type line. "none" ends the record at
                            // one line; any other type is followed by five common lines (Name,
                            // ObjectNumber, mesh, x, y) and then the extra lines its type needs,
                            // so every branch below must read exactly as many lines as save_map
                            // writes for that type or all later cells shift.
                            map[etage][i][j]._type = line;
                            if (!Same(line, "none"))
                            {
                                map[etage][i][j].Name = ReadLine(f);
                                map[etage][i][j].ObjectNumber = SysUtils.StrToInt(ReadLine(f));
                                map[etage][i][j].mesh = ReadLine(f);
                                map[etage][i][j].x = SysUtils.StrToInt(ReadLine(f));
                                map[etage][i][j].y = SysUtils.StrToInt(ReadLine(f));
                                // The type checks are separate ifs, but each tests a different
                                // string and the enemy branch can only change the type to "none",
                                // so at most one branch adds fields to a given cell.
                                if (Same(map[etage][i][j]._type, "Argent"))
                                {
                                    map[etage][i][j].quantite = SysUtils.StrToInt(ReadLine(f));
                                }
                                if (Same(map[etage][i][j]._type, "Armes"))
                                {
                                    map[etage][i][j].portee = SysUtils.StrToInt(ReadLine(f));
                                    map[etage][i][j].degat = SysUtils.StrToInt(ReadLine(f));
                                }
                                if (Same(map[etage][i][j]._type, "Ascenceur"))
                                {
                                    map[etage][i][j].etage = SysUtils.StrToInt(ReadLine(f));
                                }
                                if (Same(map[etage][i][j]._type, "Boss"))
                                {
                                    // For "Boss" and "Coffre" the extra name line goes into the
                                    // nested contenu record, not the cell's own Name.
                                    map[etage][i][j].contenu.Name = ReadLine(f);
                                    map[etage][i][j].niveau = SysUtils.StrToInt(ReadLine(f));
                                    map[etage][i][j].script = ReadLine(f);
                                }
                                if (Same(map[etage][i][j]._type, "Carte graphique"))
                                {
                                    map[etage][i][j].puissance = SysUtils.StrToInt(ReadLine(f));
                                }
                                if (Same(map[etage][i][j]._type, "Coffre"))
                                {
                                    map[etage][i][j].contenu.Name = ReadLine(f);
                                }
                                if (Same(map[etage][i][j]._type, "Disque dur"))
                                {
                                    map[etage][i][j].capacite = SysUtils.StrToInt(ReadLine(f));
                                }
                                // Enemy records carry six more lines: content type, content name,
                                // carac1, an optional carac2, content mesh and niveau.
                                if (Same(map[etage][i][j]._type, "Ennemi statique") || Same(map[etage][i][j]._type, "Ennemi dynamique") || Same(map[etage][i][j]._type, "Kamikaze") || Same(map[etage][i][j]._type, "Espion"))
                                {
                                    map[etage][i][j].contenu._type = ReadLine(f);
                                    map[etage][i][j].contenu.Name = ReadLine(f);
                                    map[etage][i][j].contenu.carac1 = SysUtils.StrToInt(ReadLine(f));
                                    line = ReadLine(f);
                                    // An empty carac2 line is accepted and leaves contenu.carac2
                                    // unchanged; any other text must parse as an integer.
                                    if (!Same(line, ""))
                                    {
                                        map[etage][i][j].contenu.carac2 = SysUtils.StrToInt(line);
                                    }
                                    map[etage][i][j].contenu.mesh = ReadLine(f);
                                    map[etage][i][j].niveau = SysUtils.StrToInt(ReadLine(f));
                                    // With game_type 'c' all the enemy's lines are still read, so
                                    // the file position stays in step, but the cell becomes an
                                    // empty "none" cell with blank Name and mesh; its contenu and
                                    // niveau values stay in the cell.
                                    if (game_type == 'c')
                                    {
                                        map[etage][i][j].Name = "";
                                        map[etage][i][j].mesh = "";
                                        map[etage][i][j]._type = "none";
                                    }
                                    // Setting line to "none" makes the check below give a stripped
                                    // enemy the Name "none", the same as a cell read as "none";
                                    // without it the Name would become the carac2 text. When the
                                    // enemy is kept its type is not "none", so this value is not
                                    // used.
                                    line = "none";
                                }
                                if (Same(map[etage][i][j]._type, "Gentil petit briveria"))
                                {
                                    map[etage][i][j].script = ReadLine(f);
                                }
                                if (Same(map[etage][i][j]._type, "Livre"))
                                {
                                    map[etage][i][j].text = ReadLine(f);
                                }
                                if (Same(map[etage][i][j]._type, "Piege"))
                                {
                                    map[etage][i][j].degat = SysUtils.StrToInt(ReadLine(f));
                                }
                                if (Same(map[etage][i][j]._type, "Processeur"))
                                {
                                    map[etage][i][j].vitesse = SysUtils.StrToInt(ReadLine(f));
                                }
                                if (Same(map[etage][i][j]._type, "Ram"))
                                {
                                    map[etage][i][j].taille = SysUtils.StrToInt(ReadLine(f));
                                }
                            }
                            // Empty cells, whether read as "none" or stripped, end with Name
                            // "none", the Name tri_etage_stat treats as the empty group.
                            if (Same(map[etage][i][j]._type, "none"))
                            {
                                map[etage][i][j].Name = line;
                            }
                        }
                    }
                }
                result = true;
            }
            catch (System.Exception ex)
            {
                // The exception is held in ExceptObject while the handler runs and cleared at the
                // end; the floor index is not printed, and i and j stay 0 when the failure is in
                // the header.
                DelphiSystem.ExceptObject = ex;
                result = false;
                TextOutput.Output.WriteWideString("i : ", 0).WriteInteger(i, 0).WriteLn();
                DelphiSystem.IOTest();
                TextOutput.Output.WriteWideString("j : ", 0).WriteInteger(j, 0).WriteLn();
                DelphiSystem.IOTest();
                DelphiSystem.ExceptObject = null;
            }
            finally
            {
                // CloseFile runs whether parsing succeeded or failed.
                DelphiSystem.CloseFile(f);
            }
            return result;
        }

        /// <summary>
        /// Returns one entry per floor from 0 through nbetage, each built by tri_etage_stat,
        /// growing the array by one slot per floor; a negative nbetage returns null. Because
        /// tri_etage_stat empties the Name of each cell it processes, map's names are cleared for
        /// those cells on every floor after this call.
        /// </summary>
        public static t_object[][] tri_map(objet_map[][][] map, int taillex, int tailley, int nbetage, int dep_etage, int nbrobj)
        {
            t_object[][] result = null;
            for (int etage = 0; etage <= nbetage; etage++)
            {
                SetLength(ref result, etage + 1);
                result[etage] = tri_etage_stat(map, etage, taillex, tailley, nbrobj);
            }
            return result;
        }

        /// <summary>
        /// Splits one floor into groups of cells sharing a Name, scanning the whole floor once per
        /// group until processed reaches taillex × tailley. Each group's objet holds the last cell
        /// matched, and tab_etage lists positions with their ObjectNumber. Cells of the listed
        /// entity types are also entered in a second group chosen from their neighbours: the one at
        /// floorGroup, which becomes the "caca" group once that Name is scanned, or the one at
        /// emptyGroup, which becomes the "none" group.
        /// </summary>
        public static t_object[] tri_etage_stat(objet_map[][][] map, int etage, int taillex, int tailley, int nbrobj)
        {
            int x, y;
            int groupCount = 0;
            int groupSize;
            int processed = 0;
            int emptyGroup = 0, floorGroup = 0;
            t_object[] result = null;
            string current;
            // Scanning starts with the Name of cell [0][0], so the floor needs at least one cell;
            // later groups take their Name from next.
            string next = map[etage][0][0].Name;
            // emptyCount and floorCount index the tab_etage of the "none" and floor groups and are
            // shared between their own cells and entity cells placed next to them; emptyGroup and
            // floorGroup hold those groups' indexes in result.
            int emptyCount = 0, neighbourKind = 0, floorCount = 0;
            bool floorFound = false;
            bool emptyFound = false;
            bool floorUsed = false;
            bool emptyUsed = false;
            t_coordo neighbour = default(t_coordo);
            // Each pending flag is cleared the first time its group gets a slot, either when an
            // entity first needs it or when its own Name is scanned, so the entity path resizes
            // result for that group at most once.
            bool floorPending = true;
            bool emptyPending = true;
            // Each pass takes one Name and clears the cells carrying it. Example: a floor of 2 × 1
            // cells named A and B: pass one matches A at [0][0], sees B at [1][0] and sets next to
            // B, pass two takes B, and processed reaches 2.
            while (processed < taillex * tailley)
            {
                groupSize = 0;
                current = next;
                groupCount++;
                // A new slot is added for the current Name except when it is "none" or "caca" and
                // entity cells have already placed that group in result at emptyGroup or
                // floorGroup; groupCount still counts the pass either way.
                if (!Same(current, "none") || !emptyUsed)
                {
                    if (!Same(current, "caca") || !floorUsed)
                    {
                        SetLength(ref result, groupCount);
                    }
                }
                // This scan runs y in the outer loop and x in the inner one, the reverse of
                // load_map's order, so positions in a group are listed along x first.
                for (y = 0; y < tailley; y++)
                {
                    for (x = 0; x < taillex; x++)
                    {
                        if (Same(current, map[etage][x][y].Name))
                        {
                            groupSize++;
                            // The current group's position list grows by one for every matching
                            // cell, so tab_etage[groupSize - 1] is this cell's slot.
                            SetLength(ref result[groupCount - 1].tab_etage, groupSize);
                            string type = map[etage][x][y]._type;
                            // Entity types get two entries: one in the group chosen from their
                            // neighbours below, and one in their own Name group at the end of this
                            // branch.
                            if (Same(type, "Ennemi statique") || Same(type, "Ennemi dynamique") || Same(type, "Kamikaze") || Same(type, "Espion") || Same(type, "Gentil petit briveria") || Same(type, "Boss") || Same(type, "Argent") || Same(type, "Arrivee") || Same(type, "Depart"))
                            {
                                // Neighbours are tried in a fixed order: a "Sol" cell to the left,
                                // right, at y + 1, then y - 1; only if none is "Sol" comes a
                                // "none" cell to the right, left, at y + 1, then y - 1. The bounds
                                // checks keep edge cells inside the floor. If nothing matches,
                                // neighbourKind and neighbour keep their values from the previous
                                // entity cell, starting at 0 and the default coordinates.
                                if (x > 0 && Same(map[etage][x - 1][y]._type, "Sol"))
                                {
                                    neighbourKind = 1;
                                    neighbour.x = x - 1;
                                    neighbour.y = y;
                                }
                                else if (x < taillex - 1 && Same(map[etage][x + 1][y]._type, "Sol"))
                                {
                                    neighbourKind = 1;
                                    neighbour.x = x + 1;
                                    neighbour.y = y;
                                }
                                else if (y < tailley - 1 && Same(map[etage][x][y + 1]._type, "Sol"))
                                {
                                    neighbourKind = 1;
                                    neighbour.x = x;
                                    neighbour.y = y + 1;
                                }
                                else if (y > 0 && Same(map[etage][x][y - 1]._type, "Sol"))
                                {
                                    neighbourKind = 1;
                                    neighbour.x = x;
                                    neighbour.y = y - 1;
                                }
                                else if (x < taillex - 1 && Same(map[etage][x + 1][y]._type, "none"))
                                {
                                    neighbourKind = 0;
                                    neighbour.x = x + 1;
                                    neighbour.y = y;
                                }
                                else if (x > 0 && Same(map[etage][x - 1][y]._type, "none"))
                                {
                                    neighbourKind = 0;
                                    neighbour.x = x - 1;
                                    neighbour.y = y;
                                }
                                else if (y < tailley - 1 && Same(map[etage][x][y + 1]._type, "none"))
                                {
                                    neighbourKind = 0;
                                    neighbour.x = x;
                                    neighbour.y = y + 1;
                                }
                                else if (y > 0 && Same(map[etage][x][y - 1]._type, "none"))
                                {
                                    neighbourKind = 0;
                                    neighbour.x = x;
                                    neighbour.y = y - 1;
                                }
                                // Kind 0 adds the entity's position to the group at emptyGroup,
                                // kind 1 to the group at floorGroup. The first time, result is
                                // resized to that index plus one and the group's objet is set to
                                // the neighbour cell, so it has a representative cell before its
                                // own Name is scanned; with emptyGroup 3, result gets 4 slots and
                                // result[3].tab_etage[0] is written.
                                switch (neighbourKind)
                                {
                                case 0:
                                    if (emptyPending)
                                    {
                                        SetLength(ref result, emptyGroup + 1);
                                        result[emptyGroup].objet = map[etage][neighbour.x][neighbour.y];
                                        emptyPending = false;
                                    }
                                    emptyUsed = true;
                                    SetLength(ref result[emptyGroup].tab_etage, emptyCount + 1);
                                    result[emptyGroup].tab_etage[emptyCount].x = x;
                                    result[emptyGroup].tab_etage[emptyCount].y = y;
                                    emptyCount++;
                                    break;
                                case 1:
                                    if (floorPending)
                                    {
                                        SetLength(ref result, floorGroup + 1);
                                        result[floorGroup].objet = map[etage][neighbour.x][neighbour.y];
                                        floorPending = false;
                                    }
                                    floorUsed = true;
                                    SetLength(ref result[floorGroup].tab_etage, floorCount + 1);
                                    result[floorGroup].tab_etage[floorCount].x = x;
                                    result[floorGroup].tab_etage[floorCount].y = y;
                                    floorCount++;
                                    break;
                                }
                                // After the neighbour entry the entity is recorded in its own
                                // group like any other cell, with its ObjectNumber as num.
                                result[groupCount - 1].objet = map[etage][x][y];
                                result[groupCount - 1].tab_etage[groupSize - 1].x = x;
                                result[groupCount - 1].tab_etage[groupSize - 1].y = y;
                                result[groupCount - 1].tab_etage[groupSize - 1].num = map[etage][x][y].ObjectNumber;
                            }
                            else
                            {
                                // Scanning the "none" Name fixes emptyGroup at the current slot
                                // and counts the cell in emptyCount. Until then, and while no
                                // entity has used it, emptyGroup is kept one past the current
                                // group, so an entity met later is placed in a slot after it.
                                // "caca" follows the same rule with floorGroup and floorCount.
                                if (Same(current, "none"))
                                {
                                    emptyPending = false;
                                    emptyCount++;
                                    emptyGroup = groupCount - 1;
                                    emptyFound = true;
                                }
                                else if (!emptyFound && !emptyUsed)
                                {
                                    emptyGroup = groupCount;
                                }
                                if (Same(current, "caca"))
                                {
                                    floorPending = false;
                                    floorCount++;
                                    floorGroup = groupCount - 1;
                                    floorFound = true;
                                }
                                else if (!floorFound && !floorUsed)
                                {
                                    floorGroup = groupCount;
                                }
                                // Once entities have used the "none" or "caca" group, its own
                                // cells go at the shared counter after the entity entries, not at
                                // groupSize; otherwise the cell goes to the current group at
                                // groupSize - 1.
                                if (Same(current, "none") && emptyUsed)
                                {
                                    result[emptyGroup].objet = map[etage][x][y];
                                    result[emptyGroup].tab_etage[emptyCount - 1].x = x;
                                    result[emptyGroup].tab_etage[emptyCount - 1].y = y;
                                    result[emptyGroup].tab_etage[emptyCount - 1].num = map[etage][x][y].ObjectNumber;
                                }
                                else if (Same(current, "caca") && floorUsed)
                                {
                                    result[floorGroup].objet = map[etage][x][y];
                                    result[floorGroup].tab_etage[floorCount - 1].x = x;
                                    result[floorGroup].tab_etage[floorCount - 1].y = y;
                                    result[floorGroup].tab_etage[floorCount - 1].num = map[etage][x][y].ObjectNumber;
                                }
                                else
                                {
                                    result[groupCount - 1].objet = map[etage][x][y];
                                    result[groupCount - 1].tab_etage[groupSize - 1].x = x;
                                    result[groupCount - 1].tab_etage[groupSize - 1].y = y;
                                    result[groupCount - 1].tab_etage[groupSize - 1].num = map[etage][x][y].ObjectNumber;
                                }
                            }
                            // Clearing Name marks the cell as done: it cannot match a later Name
                            // and is skipped when choosing next, and the caller's grid keeps the
                            // empty Name.
                            processed++;
                            map[etage][x][y].Name = "";
                        }
                        else if (!Same(map[etage][x][y].Name, ""))
                        {
                            // next ends up as the Name of the last unprocessed cell in scan order
                            // whose Name differs from current, and it becomes the next pass's
                            // group.
                            next = map[etage][x][y].Name;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Saves the map to f_name + ".map" and the player to f_name + ".cladpute". Sizes come from
        /// Engine.mymesh and cell contents from re-reading the file at player.map_name, so the
        /// saved map starts from that file and not from the in-memory grid. There is no try block,
        /// so an I/O or parse error propagates to the caller.
        /// </summary>
        public static void save_map(string f_name)
        {
            int etage, i, j;
            objet_map[][][] t_map = null;
            Text f = default(Text);
            string line;
            u_player.c_player player = Engine.myplayer;
            DelphiSystem.AssignFile(ref f, player.map_name);
            DelphiSystem.Reset(f);
            DelphiSystem.IOTest();
            // The four header lines are skipped; the sizes below come from Engine.mymesh, so they
            // must match the file being re-read or the cell records fall out of step.
            ReadLine(f);
            ReadLine(f);
            ReadLine(f);
            ReadLine(f);
            SetMapLength(ref t_map, Engine.mymesh.nbretage + 1, Engine.mymesh.taillex, Engine.mymesh.tailley);
            // This parse follows load_map's cell format line for line but never strips enemy
            // cells, so every enemy stays in the saved map.
            for (etage = 0; etage <= Engine.mymesh.nbretage; etage++)
            {
                for (i = 0; i <= Engine.mymesh.taillex - 1; i++)
                {
                    for (j = 0; j <= Engine.mymesh.tailley - 1; j++)
                    {
                        line = ReadLine(f);
                        t_map[etage][i][j]._type = line;
                        if (!Same(line, "none"))
                        {
                            t_map[etage][i][j].Name = ReadLine(f);
                            t_map[etage][i][j].ObjectNumber = SysUtils.StrToInt(ReadLine(f));
                            t_map[etage][i][j].mesh = ReadLine(f);
                            t_map[etage][i][j].x = SysUtils.StrToInt(ReadLine(f));
                            t_map[etage][i][j].y = SysUtils.StrToInt(ReadLine(f));
                            if (Same(t_map[etage][i][j]._type, "Argent"))
                            {
                                t_map[etage][i][j].quantite = SysUtils.StrToInt(ReadLine(f));
                            }
                            if (Same(t_map[etage][i][j]._type, "Armes"))
                            {
                                t_map[etage][i][j].portee = SysUtils.StrToInt(ReadLine(f));
                                t_map[etage][i][j].degat = SysUtils.StrToInt(ReadLine(f));
                            }
                            if (Same(t_map[etage][i][j]._type, "Ascenceur"))
                            {
                                t_map[etage][i][j].etage = SysUtils.StrToInt(ReadLine(f));
                            }
                            if (Same(t_map[etage][i][j]._type, "Boss"))
                            {
                                t_map[etage][i][j].contenu.Name = ReadLine(f);
                                t_map[etage][i][j].niveau = SysUtils.StrToInt(ReadLine(f));
                                t_map[etage][i][j].script = ReadLine(f);
                            }
                            if (Same(t_map[etage][i][j]._type, "Carte graphique"))
                            {
                                t_map[etage][i][j].puissance = SysUtils.StrToInt(ReadLine(f));
                            }
                            if (Same(t_map[etage][i][j]._type, "Coffre"))
                            {
                                t_map[etage][i][j].contenu.Name = ReadLine(f);
                            }
                            if (Same(t_map[etage][i][j]._type, "Disque dur"))
                            {
                                t_map[etage][i][j].capacite = SysUtils.StrToInt(ReadLine(f));
                            }
                            if (Same(t_map[etage][i][j]._type, "Ennemi statique") || Same(t_map[etage][i][j]._type, "Ennemi dynamique") || Same(t_map[etage][i][j]._type, "Kamikaze") || Same(t_map[etage][i][j]._type, "Espion"))
                            {
                                t_map[etage][i][j].contenu._type = ReadLine(f);
                                t_map[etage][i][j].contenu.Name = ReadLine(f);
                                t_map[etage][i][j].contenu.carac1 = SysUtils.StrToInt(ReadLine(f));
                                line = ReadLine(f);
                                if (!Same(line, ""))
                                {
                                    t_map[etage][i][j].contenu.carac2 = SysUtils.StrToInt(line);
                                }
                                t_map[etage][i][j].contenu.mesh = ReadLine(f);
                                t_map[etage][i][j].niveau = SysUtils.StrToInt(ReadLine(f));
                                // Here line = "none" has no effect: the cell's type stays an enemy
                                // type, so the Name check below does not apply.
                                line = "none";
                            }
                            if (Same(t_map[etage][i][j]._type, "Gentil petit briveria"))
                            {
                                t_map[etage][i][j].script = ReadLine(f);
                            }
                            if (Same(t_map[etage][i][j]._type, "Livre"))
                            {
                                t_map[etage][i][j].text = ReadLine(f);
                            }
                            if (Same(t_map[etage][i][j]._type, "Piege"))
                            {
                                t_map[etage][i][j].degat = SysUtils.StrToInt(ReadLine(f));
                            }
                            if (Same(t_map[etage][i][j]._type, "Processeur"))
                            {
                                t_map[etage][i][j].vitesse = SysUtils.StrToInt(ReadLine(f));
                            }
                            if (Same(t_map[etage][i][j]._type, "Ram"))
                            {
                                t_map[etage][i][j].taille = SysUtils.StrToInt(ReadLine(f));
                            }
                        }
                        // "none" cells get Name "none" as in load_map, though only their type line
                        // is written below.
                        if (Same(t_map[etage][i][j]._type, "none"))
                        {
                            t_map[etage][i][j].Name = line;
                        }
                    }
                }
            }
            DelphiSystem.CloseFile(f);
            DelphiSystem.IOTest();
            // The departure moves to the player: the cell from dep_eta becomes an empty "none"
            // cell, and the player's cell becomes "Depart" with the fixed mesh path, offsets 0 and
            // the old departure cell's ObjectNumber, still readable because only _type and Name of
            // that cell changed. Other fields left in the player's cell are not written, since
            // "Depart" has no type-specific lines.
            t_map[Engine.mymesh.dep_eta().etage][Engine.mymesh.dep_eta().X][Engine.mymesh.dep_eta().Y]._type = "none";
            t_map[Engine.mymesh.dep_eta().etage][Engine.mymesh.dep_eta().X][Engine.mymesh.dep_eta().Y].Name = "none";
            t_map[player.etage][player.get_x()][player.get_y()]._type = "Depart";
            t_map[player.etage][player.get_x()][player.get_y()].Name = "Depart";
            t_map[player.etage][player.get_x()][player.get_y()].mesh = "meshes\\arr.x";
            t_map[player.etage][player.get_x()][player.get_y()].x = 0;
            t_map[player.etage][player.get_x()][player.get_y()].y = 0;
            t_map[player.etage][player.get_x()][player.get_y()].ObjectNumber = t_map[Engine.mymesh.dep_eta().etage][Engine.mymesh.dep_eta().X][Engine.mymesh.dep_eta().Y].ObjectNumber;
            // Rewrite creates or empties f_name + ".map" before writing.
            DelphiSystem.AssignFile(ref f, string.Concat(f_name, ".map"));
            DelphiSystem.Rewrite(f);
            DelphiSystem.IOTest();
            WriteLine(f, SysUtils.IntToStr(Engine.mymesh.taillex));
            WriteLine(f, SysUtils.IntToStr(Engine.mymesh.tailley));
            WriteLine(f, SysUtils.IntToStr(Engine.mymesh.nbretage));
            // The header matches the one load_map reads, except that the object count written is
            // one more than Engine.mymesh.nbrobj.
            WriteLine(f, SysUtils.IntToStr(Engine.mymesh.nbrobj + 1));
            for (etage = 0; etage <= Engine.mymesh.nbretage; etage++)
            {
                for (i = 0; i <= Engine.mymesh.taillex - 1; i++)
                {
                    for (j = 0; j <= Engine.mymesh.tailley - 1; j++)
                    {
                        // Each cell is written as its type line and, for any type other than
                        // "none", the five common lines and the type-specific lines load_map
                        // reads, in the same order, so the file reloads cell for cell.
                        WriteLine(f, t_map[etage][i][j]._type);
                        if (!Same(t_map[etage][i][j]._type, "none"))
                        {
                            WriteLine(f, t_map[etage][i][j].Name);
                            WriteLine(f, t_map[etage][i][j].ObjectNumber);
                            WriteLine(f, t_map[etage][i][j].mesh);
                            WriteLine(f, t_map[etage][i][j].x);
                            WriteLine(f, t_map[etage][i][j].y);
                            if (Same(t_map[etage][i][j]._type, "Argent"))
                            {
                                WriteLine(f, t_map[etage][i][j].quantite);
                            }
                            if (Same(t_map[etage][i][j]._type, "Armes"))
                            {
                                WriteLine(f, t_map[etage][i][j].portee);
                                WriteLine(f, t_map[etage][i][j].degat);
                            }
                            if (Same(t_map[etage][i][j]._type, "Ascenceur"))
                            {
                                WriteLine(f, t_map[etage][i][j].etage);
                            }
                            if (Same(t_map[etage][i][j]._type, "Boss"))
                            {
                                WriteLine(f, t_map[etage][i][j].contenu.Name);
                                WriteLine(f, t_map[etage][i][j].niveau);
                                WriteLine(f, t_map[etage][i][j].script);
                            }
                            if (Same(t_map[etage][i][j]._type, "Carte graphique"))
                            {
                                WriteLine(f, t_map[etage][i][j].puissance);
                            }
                            if (Same(t_map[etage][i][j]._type, "Coffre"))
                            {
                                WriteLine(f, t_map[etage][i][j].contenu.Name);
                            }
                            if (Same(t_map[etage][i][j]._type, "Disque dur"))
                            {
                                WriteLine(f, t_map[etage][i][j].capacite);
                            }
                            if (Same(t_map[etage][i][j]._type, "Ennemi statique") || Same(t_map[etage][i][j]._type, "Ennemi dynamique") || Same(t_map[etage][i][j]._type, "Kamikaze") || Same(t_map[etage][i][j]._type, "Espion"))
                            {
                                WriteLine(f, t_map[etage][i][j].contenu._type);
                                WriteLine(f, t_map[etage][i][j].contenu.Name);
                                WriteLine(f, t_map[etage][i][j].contenu.carac1);
                                // carac2 is always written, so each enemy record has all six
                                // lines; load_map would also accept an empty line here.
                                WriteLine(f, t_map[etage][i][j].contenu.carac2);
                                WriteLine(f, t_map[etage][i][j].contenu.mesh);
                                WriteLine(f, t_map[etage][i][j].niveau);
                            }
                            if (Same(t_map[etage][i][j]._type, "Gentil petit briveria"))
                            {
                                WriteLine(f, t_map[etage][i][j].script);
                            }
                            if (Same(t_map[etage][i][j]._type, "Livre"))
                            {
                                WriteLine(f, t_map[etage][i][j].text);
                            }
                            if (Same(t_map[etage][i][j]._type, "Piege"))
                            {
                                WriteLine(f, t_map[etage][i][j].degat);
                            }
                            if (Same(t_map[etage][i][j]._type, "Processeur"))
                            {
                                WriteLine(f, t_map[etage][i][j].vitesse);
                            }
                            if (Same(t_map[etage][i][j]._type, "Ram"))
                            {
                                WriteLine(f, t_map[etage][i][j].taille);
                            }
                        }
                    }
                }
            }
            DelphiSystem.CloseFile(f);
            DelphiSystem.IOTest();
            // The player file holds 40 integer lines, four per characteristic (init, stuff,
            // actuel, emplacement_libre) for ten characteristics in a fixed order, then the
            // inventory count and nine lines per item; load_save reads them in exactly this order.
            DelphiSystem.AssignFile(ref f, string.Concat(f_name, ".cladpute"));
            DelphiSystem.Rewrite(f);
            DelphiSystem.IOTest();
            WriteLine(f, SysUtils.IntToStr(player.carac.niveau.init));
            WriteLine(f, SysUtils.IntToStr(player.carac.niveau.stuff));
            WriteLine(f, SysUtils.IntToStr(player.carac.niveau.actuel));
            WriteLine(f, SysUtils.IntToStr(player.carac.niveau.emplacement_libre));
            WriteLine(f, SysUtils.IntToStr(player.carac.Life.init));
            WriteLine(f, SysUtils.IntToStr(player.carac.Life.stuff));
            WriteLine(f, SysUtils.IntToStr(player.carac.Life.actuel));
            WriteLine(f, SysUtils.IntToStr(player.carac.Life.emplacement_libre));
            WriteLine(f, SysUtils.IntToStr(player.carac.Experience.init));
            WriteLine(f, SysUtils.IntToStr(player.carac.Experience.stuff));
            WriteLine(f, SysUtils.IntToStr(player.carac.Experience.actuel));
            WriteLine(f, SysUtils.IntToStr(player.carac.Experience.emplacement_libre));
            WriteLine(f, SysUtils.IntToStr(player.carac.force.init));
            WriteLine(f, SysUtils.IntToStr(player.carac.force.stuff));
            WriteLine(f, SysUtils.IntToStr(player.carac.force.actuel));
            WriteLine(f, SysUtils.IntToStr(player.carac.force.emplacement_libre));
            WriteLine(f, SysUtils.IntToStr(player.carac.discretion.init));
            WriteLine(f, SysUtils.IntToStr(player.carac.discretion.stuff));
            WriteLine(f, SysUtils.IntToStr(player.carac.discretion.actuel));
            WriteLine(f, SysUtils.IntToStr(player.carac.discretion.emplacement_libre));
            WriteLine(f, SysUtils.IntToStr(player.carac.degats.init));
            WriteLine(f, SysUtils.IntToStr(player.carac.degats.stuff));
            WriteLine(f, SysUtils.IntToStr(player.carac.degats.actuel));
            WriteLine(f, SysUtils.IntToStr(player.carac.degats.emplacement_libre));
            WriteLine(f, SysUtils.IntToStr(player.carac.portee.init));
            WriteLine(f, SysUtils.IntToStr(player.carac.portee.stuff));
            WriteLine(f, SysUtils.IntToStr(player.carac.portee.actuel));
            WriteLine(f, SysUtils.IntToStr(player.carac.portee.emplacement_libre));
            WriteLine(f, SysUtils.IntToStr(player.carac.armure.init));
            WriteLine(f, SysUtils.IntToStr(player.carac.armure.stuff));
            WriteLine(f, SysUtils.IntToStr(player.carac.armure.actuel));
            WriteLine(f, SysUtils.IntToStr(player.carac.armure.emplacement_libre));
            WriteLine(f, SysUtils.IntToStr(player.carac.vitesse.init));
            WriteLine(f, SysUtils.IntToStr(player.carac.vitesse.stuff));
            WriteLine(f, SysUtils.IntToStr(player.carac.vitesse.actuel));
            WriteLine(f, SysUtils.IntToStr(player.carac.vitesse.emplacement_libre));
            WriteLine(f, SysUtils.IntToStr(player.carac.taille.init));
            WriteLine(f, SysUtils.IntToStr(player.carac.taille.stuff));
            WriteLine(f, SysUtils.IntToStr(player.carac.taille.actuel));
            WriteLine(f, SysUtils.IntToStr(player.carac.taille.emplacement_libre));
            t_contenu[] tab_contenu = player.tab_contenu;
            // A null inventory is saved as count 0 with no item lines.
            int count = (tab_contenu != null) ? tab_contenu.Length : 0;
            WriteLine(f, SysUtils.IntToStr(count));
            for (i = 0; i <= count - 1; i++)
            {
                WriteLine(f, player.tab_contenu[i].Name);
                WriteLine(f, player.tab_contenu[i]._type);
                WriteLine(f, SysUtils.IntToStr(player.tab_contenu[i].carac1));
                WriteLine(f, SysUtils.IntToStr(player.tab_contenu[i].carac2));
                WriteLine(f, SysUtils.IntToStr(player.tab_contenu[i].quantite));
                // BoolToStr with false writes the numeric form of the flag rather than the
                // True/False words, and StrToBool in load_save parses it back.
                WriteLine(f, SysUtils.BoolToStr(player.tab_contenu[i].equip, false));
                WriteLine(f, player.tab_contenu[i].mesh);
                WriteLine(f, player.tab_contenu[i].icone);
                // cpos is written as a single character through the char overload of WriteLine.
                WriteLine(f, player.tab_contenu[i].cpos);
            }
            DelphiSystem.CloseFile(f);
            DelphiSystem.IOTest();
        }

        /// <summary>
        /// Restores Engine.myplayer's characteristics and inventory from f_name + ".cladpute" in
        /// the order save_map writes them; a read or parse error propagates and leaves the fields
        /// read so far already assigned.
        /// </summary>
        public static void load_save(string f_name)
        {
            Text f = default(Text);
            string line;
            u_player.c_player player = Engine.myplayer;
            DelphiSystem.AssignFile(ref f, string.Concat(f_name, ".cladpute"));
            DelphiSystem.Reset(f);
            DelphiSystem.IOTest();
            player.carac.niveau.init = SysUtils.StrToInt(ReadLine(f));
            player.carac.niveau.stuff = SysUtils.StrToInt(ReadLine(f));
            player.carac.niveau.actuel = SysUtils.StrToInt(ReadLine(f));
            player.carac.niveau.emplacement_libre = SysUtils.StrToInt(ReadLine(f));
            player.carac.Life.init = SysUtils.StrToInt(ReadLine(f));
            player.carac.Life.stuff = SysUtils.StrToInt(ReadLine(f));
            player.carac.Life.actuel = SysUtils.StrToInt(ReadLine(f));
            player.carac.Life.emplacement_libre = SysUtils.StrToInt(ReadLine(f));
            player.carac.Experience.init = SysUtils.StrToInt(ReadLine(f));
            player.carac.Experience.stuff = SysUtils.StrToInt(ReadLine(f));
            player.carac.Experience.actuel = SysUtils.StrToInt(ReadLine(f));
            player.carac.Experience.emplacement_libre = SysUtils.StrToInt(ReadLine(f));
            player.carac.force.init = SysUtils.StrToInt(ReadLine(f));
            player.carac.force.stuff = SysUtils.StrToInt(ReadLine(f));
            player.carac.force.actuel = SysUtils.StrToInt(ReadLine(f));
            player.carac.force.emplacement_libre = SysUtils.StrToInt(ReadLine(f));
            player.carac.discretion.init = SysUtils.StrToInt(ReadLine(f));
            player.carac.discretion.stuff = SysUtils.StrToInt(ReadLine(f));
            player.carac.discretion.actuel = SysUtils.StrToInt(ReadLine(f));
            player.carac.discretion.emplacement_libre = SysUtils.StrToInt(ReadLine(f));
            player.carac.degats.init = SysUtils.StrToInt(ReadLine(f));
            player.carac.degats.stuff = SysUtils.StrToInt(ReadLine(f));
            player.carac.degats.actuel = SysUtils.StrToInt(ReadLine(f));
            player.carac.degats.emplacement_libre = SysUtils.StrToInt(ReadLine(f));
            player.carac.portee.init = SysUtils.StrToInt(ReadLine(f));
            player.carac.portee.stuff = SysUtils.StrToInt(ReadLine(f));
            player.carac.portee.actuel = SysUtils.StrToInt(ReadLine(f));
            player.carac.portee.emplacement_libre = SysUtils.StrToInt(ReadLine(f));
            player.carac.armure.init = SysUtils.StrToInt(ReadLine(f));
            player.carac.armure.stuff = SysUtils.StrToInt(ReadLine(f));
            player.carac.armure.actuel = SysUtils.StrToInt(ReadLine(f));
            player.carac.armure.emplacement_libre = SysUtils.StrToInt(ReadLine(f));
            player.carac.vitesse.init = SysUtils.StrToInt(ReadLine(f));
            player.carac.vitesse.stuff = SysUtils.StrToInt(ReadLine(f));
            player.carac.vitesse.actuel = SysUtils.StrToInt(ReadLine(f));
            player.carac.vitesse.emplacement_libre = SysUtils.StrToInt(ReadLine(f));
            player.carac.taille.init = SysUtils.StrToInt(ReadLine(f));
            player.carac.taille.stuff = SysUtils.StrToInt(ReadLine(f));
            player.carac.taille.actuel = SysUtils.StrToInt(ReadLine(f));
            player.carac.taille.emplacement_libre = SysUtils.StrToInt(ReadLine(f));
            int count = SysUtils.StrToInt(ReadLine(f));
            // The inventory is resized to the saved count, keeping existing items in the first
            // slots until they are overwritten; a negative count gives an empty inventory.
            SetLength(ref player.tab_contenu, count);
            for (int index = 0; index <= count - 1; index++)
            {
                player.tab_contenu[index].Name = ReadLine(f);
                player.tab_contenu[index]._type = ReadLine(f);
                player.tab_contenu[index].carac1 = SysUtils.StrToInt(ReadLine(f));
                player.tab_contenu[index].carac2 = SysUtils.StrToInt(ReadLine(f));
                player.tab_contenu[index].quantite = SysUtils.StrToInt(ReadLine(f));
                player.tab_contenu[index].equip = SysUtils.StrToBool(ReadLine(f), false);
                player.tab_contenu[index].mesh = ReadLine(f);
                player.tab_contenu[index].icone = ReadLine(f);
                line = ReadLine(f);
                // An empty cpos line leaves the item's cpos as it was, the default char for a slot
                // added by the resize; otherwise the first character of the line is taken.
                if (!Same(line, ""))
                {
                    player.tab_contenu[index].cpos = line[0];
                }
            }
            DelphiSystem.CloseFile(f);
            DelphiSystem.IOTest();
        }

        /// <summary>
        /// Runs once from the static constructor after the other units' class constructors; its
        /// body is empty.
        /// </summary>
        public static void Initialize()
        {
        }
    }
}
