/*
 * Runs an NPC conversation from a tagged script. traite_script parses the script text into the
 * flat array dialoge.tabdial, and traite_tab walks that array from one entry onward, building the
 * text to show and applying quest effects: gold, experience, level-ups and mission goals. Each
 * entry's numquest spells its path in decimal digits, with parent numquest / 10 and ordinal
 * numquest % 10, so moving through the tree is arithmetic on those numbers. affichage opens or
 * resumes a conversation and reprise continues it with the digit the player types. Position and
 * quest progress between calls live in this class's static fields.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using System;

namespace u_briveria.Units
{
    public sealed class u_briveria
    {
        /// <summary>
        /// Sent to traite_tab as its b flag. True means the next &lt;rep&gt; entry reached prints
        /// the list of replies; reprise clears it so that the entry the player chose is acted on
        /// instead of listed.
        /// </summary>
        public static bool konner;
        /// <summary>
        /// Numquest of the node whose replies are on offer. reprise passes it with the typed digit,
        /// so traite_tab looks up mars * 10 + digit; mars 21 and input 2 select entry 212.
        /// </summary>
        public static long mars;
        /// <summary>
        /// Parsed script of the current conversation; affichage parses into it only while its
        /// tabdial is null, so entries marked spent (dial set to " ") stay spent across calls.
        /// </summary>
        public static Tscript dialoge;
        /// <summary>
        /// Tested at &lt;obj&gt; entries: when true the entry charges gold or pays experience, when
        /// false the mission text or the not-yet message is given.
        /// </summary>
        public static bool obj;
        /// <summary>
        /// Set by choosing an Accepter reply. While true, affichage steps mars into the accepted
        /// branch, and an &lt;obj&gt; entry reached without obj prints the not-yet message.
        /// </summary>
        public static bool quetelance;
        /// <summary>
        /// Set to true when a mission goal is read from an &lt;obj&gt; entry; cleared by each
        /// reset.
        /// </summary>
        public static bool inhit;
        /// <summary>
        /// Text after the first ':' of the mission entry; traite_tab appends to it and each reset
        /// empties it.
        /// </summary>
        public static string objectif_mission;
        /// <summary>
        /// First character of the mission entry's text.
        /// </summary>
        public static char type_mission;
        /// <summary>
        /// Reply digit affichage hands to traite_tab. It is 1 right after an accepted quest so the
        /// lookup lands on a first child; traite_tab zeroes it on entry and raises it after reading
        /// a mission.
        /// </summary>
        public static int counter;
        /// <summary>
        /// While true, affichage keeps quest state between conversations; when false it wipes it
        /// and starts from the root. Set by accepting a quest, cleared once its experience reward
        /// is paid.
        /// </summary>
        public static bool q_or_not;
        /// <summary>
        /// Cell, on level myplayer.etage, whose script is replaced after the experience reward.
        /// </summary>
        public static int NpcX;
        public static int NpcY;
        
        /// <summary>
        /// Runs once before the first static member is used; Initialize is empty, so every field
        /// starts at its default.
        /// </summary>
        static u_briveria()
        {
            Initialize();
        }
        
        /// <summary>
        /// Entry point when a conversation opens. It parses s on first use, then resumes an
        /// accepted quest or resets all quest state, and returns the text from traite_tab. myplay
        /// comes back true when a reply list was shown, which is the condition reprise checks
        /// before accepting a digit.
        /// </summary>
        public static string affichage(string s, ref bool myplay)
        {
            // Parsing happens once; later calls reuse the same tree, so gold and rewards already
            // given stay marked as spent.
            if (dialoge.tabdial == null)
            {
                traite_script(ref dialoge, s);
            }
            // Resuming an accepted quest: mars goes one level down and counter becomes 1, so the
            // lookup is (mars * 10 + 1) * 10 + 1. With mars 0 after accepting reply 1, mars
            // becomes 1 and the walk starts at entry 11, the first child of that reply.
            if (quetelance)
            {
                mars = (mars * 10L) + 1L;
                counter = 1;
            }
            // No quest in progress: every quest field is cleared so the call below looks up
            // numquest 0, the root entry. traite_script leaves q_or_not false, so a freshly parsed
            // script always takes this branch.
            if (!q_or_not)
            {
                obj = false;
                quetelance = false;
                inhit = false;
                objectif_mission = "";
                type_mission = (char)32; // ' '
                konner = true;
                mars = 0L;
                counter = 0;
                q_or_not = false;
            }
            return traite_tab(ref dialoge, ref konner, mars, counter, ref myplay);
        }
        
        /// <summary>
        /// Parses Name&lt;quest&gt;text&lt;rep&gt;text&lt;/rep&gt;...&lt;/quest&gt; into dialog.
        /// Characters before the first '&lt;' go to dialog.Name; each opening tag then creates one
        /// tabdial entry, text between tags goes to the current entry's dial, tags starting &lt;e
        /// go to balise_exit and closing tags to balise_ferme. Entries are appended in script
        /// order, so a node's children follow it, and numquest comes from a running counter d that
        /// gains a digit going down, rises by one across siblings and loses a digit going up.
        /// </summary>
        public static void traite_script(ref Tscript dialog, string script)
        {
            obj = false;
            quetelance = false;
            inhit = false;
            objectif_mission = "";
            type_mission = (char)32; // ' '
            konner = true;
            mars = 0L;
            counter = 0;
            q_or_not = false;
            // a is a 1-based position, so script[a - 1] is the current character.
            int a = 1;
            while (a <= (script?.Length ?? 0) && script[a - 1] != 60) // '<'
            {
                dialog.Name += Borland.Delphi.Units.System.CharToStr(script[a - 1]);
                a++;
            }
            int b;
            // Everything below needs a '<' after the name.
            if (a <= (script?.Length ?? 0))
            {
                int c = default(int);
                long d = 0L;
                b = 0;
                // Entry 0 is the root with numquest 0. For
                // Bob<quest>Hi<rep>Yes</rep><rep>No</rep></quest> the parse gives entry 0 <quest>
                // "Hi" numbered 0, entry 1 <rep> "Yes" numbered 1 and entry 2 <rep> "No" numbered
                // 2.
                Array.Resize(ref dialog.tabdial, 1);
                dialog.tabdial[b].numquest = d;
                while (script[a - 1] != 62) // '>'
                {
                    dialog.tabdial[b].balise_ouvre += Borland.Delphi.Units.System.CharToStr(script[a - 1]);
                    a++;
                }
                dialog.tabdial[b].balise_ouvre += Borland.Delphi.Units.System.CharToStr(script[a - 1]);
                a++;
                // c is the index of the last entry made and b the entry new text attaches to; d is
                // 1 so the first reply under the root is numbered 1.
                c = 0;
                d++;
                // The condition stops the loop before the script's last characters, so the root's
                // closing tag is never read here and is assigned after the loop.
                while (a < ((script?.Length ?? 0) - 8))
                {
                    // First reply directly under a root that is not itself a reply: it takes d
                    // unchanged, which is 1 here.
                    if ((b == 0) && (script[a - 1] == 60) && (script[a + 1 - 1] == 'r') && dialog.tabdial[b].balise_ouvre[1] != 'r') // '<'
                    {
                        c++;
                        b = c;
                        Array.Resize(ref dialog.tabdial, c + 1);
                        dialog.tabdial[b].numquest = d;
                        while (script[a - 1] != 62) // '>'
                        {
                            dialog.tabdial[b].balise_ouvre += Borland.Delphi.Units.System.CharToStr(script[a - 1]);
                            a++;
                        }
                        dialog.tabdial[b].balise_ouvre += Borland.Delphi.Units.System.CharToStr(script[a - 1]);
                        a++;
                    }
                    else if ((script[a - 1] == 60) && (script[a + 1 - 1] == 'r') && ((dialog.tabdial[b].balise_ouvre[1] == 'r') || Borland.Delphi.Units.System.CompareStr(dialog.tabdial[b].balise_ferme, "</quest>") == 0))
                    {
                        // A reply right after a reply, or after a closed nested quest, is a
                        // sibling: d rises by one, so 211 is followed by 212.
                        c++;
                        b = c;
                        d++;
                        Array.Resize(ref dialog.tabdial, c + 1);
                        dialog.tabdial[b].numquest = d;
                        while (script[a - 1] != 62) // '>'
                        {
                            dialog.tabdial[b].balise_ouvre += Borland.Delphi.Units.System.CharToStr(script[a - 1]);
                            a++;
                        }
                        dialog.tabdial[b].balise_ouvre += Borland.Delphi.Units.System.CharToStr(script[a - 1]);
                        a++;
                    }
                    else if ((script[a - 1] == 60) && script[a + 1 - 1] != 47 && script[a + 1 - 1] != 'e') // '<', '/'
                    {
                        // Any other opening tag, such as <quest>, <givobj>, <obj> or the first
                        // reply under a nested quest, goes one level deeper: d becomes d * 10 + 1,
                        // so 2 gives 21 and 21 gives 211.
                        c++;
                        b = c;
                        d = (d * 10L) + 1L;
                        Array.Resize(ref dialog.tabdial, c + 1);
                        dialog.tabdial[b].numquest = d;
                        while (script[a - 1] != 62) // '>'
                        {
                            dialog.tabdial[b].balise_ouvre += Borland.Delphi.Units.System.CharToStr(script[a - 1]);
                            a++;
                        }
                        dialog.tabdial[b].balise_ouvre += Borland.Delphi.Units.System.CharToStr(script[a - 1]);
                        a++;
                    }
                    else if (script[a - 1] != 60 && script[a - 1] != 62) // '<', '>'
                    {
                        // Plain text: everything up to the next '<' is added to the current
                        // entry's dial.
                        while (script[a - 1] != 60) // '<'
                        {
                            dialog.tabdial[b].dial += Borland.Delphi.Units.System.CharToStr(script[a - 1]);
                            a++;
                        }
                    }
                    else if ((script[a - 1] == 60) && script[a + 1 - 1] == 'e') // '<'
                    {
                        // A tag starting <e is stored whole in balise_exit; traite_tab stops at an
                        // entry whose exit tag is <exit>.
                        while (script[a - 1] != 62) // '>'
                        {
                            dialog.tabdial[b].balise_exit += Borland.Delphi.Units.System.CharToStr(script[a - 1]);
                            a++;
                        }
                        dialog.tabdial[b].balise_exit += Borland.Delphi.Units.System.CharToStr(script[a - 1]);
                        a++;
                    }
                    else if ((script[a - 1] == 60) && script[a + 1 - 1] == 47 && script[a + 2 - 1] == 'r') // '<', '/'
                    {
                        // </rep> is six characters, so position a + 7 is the letter after the next
                        // '<'. If another reply or an <e tag follows, the level stays the same:
                        // only the closing tag is recorded and d is left for the sibling branch to
                        // raise.
                        if (script[a + 7 - 1] == 'r' || script[a + 7 - 1] == 'e')
                        {
                            while (script[a - 1] != 62) // '>'
                            {
                                dialog.tabdial[b].balise_ferme += Borland.Delphi.Units.System.CharToStr(script[a - 1]);
                                a++;
                            }
                            dialog.tabdial[b].balise_ferme += Borland.Delphi.Units.System.CharToStr(script[a - 1]);
                            a++;
                        }
                        else
                        {
                            if ((script[a - 1] == 60) && script[a + 1 - 1] == 47 && d >= 1L) // '<', '/'
                            {
                                // The last reply of a group closes its level: d drops a digit (212
                                // becomes 21) and b walks back through earlier entries to the one
                                // numbered d, so what follows attaches to the parent.
                                d = Borland.Delphi.Units.System.Trunc(d / 10d);
                                while (script[a - 1] != 62) // '>'
                                {
                                    dialog.tabdial[b].balise_ferme += Borland.Delphi.Units.System.CharToStr(script[a - 1]);
                                    a++;
                                }
                                dialog.tabdial[b].balise_ferme += Borland.Delphi.Units.System.CharToStr(script[a - 1]);
                                a++;
                                while (dialog.tabdial[b].numquest != d)
                                {
                                    b--;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Other closing tags, such as </quest>, climb one level the same way.
                        if ((script[a - 1] == 60) && script[a + 1 - 1] == 47 && d >= 1L) // '<', '/'
                        {
                            d = Borland.Delphi.Units.System.Trunc(d / 10d);
                            while (script[a - 1] != 62) // '>'
                            {
                                dialog.tabdial[b].balise_ferme += Borland.Delphi.Units.System.CharToStr(script[a - 1]);
                                a++;
                            }
                            dialog.tabdial[b].balise_ferme += Borland.Delphi.Units.System.CharToStr(script[a - 1]);
                            a++;
                            while (dialog.tabdial[b].numquest != d)
                            {
                                b--;
                            }
                        }
                    }
                }
            }
            // The main loop stops before the root's closing tag, so it is set here.
            b = 0;
            dialog.tabdial[b].balise_ferme = "</quest>";
        }
        
        /// <summary>
        /// Walks the parsed tree from the entry numbered num * 10 + userrep and returns the text
        /// for the player. e tracks the numquest of the node being visited; each opening tag kind
        /// is handled in turn until a reply list is printed, an &lt;exit&gt; is hit or a quest step
        /// ends the walk. b is konner: true lists replies, false acts on the chosen one.
        /// </summary>
        public static string traite_tab(ref Tscript dialog, ref bool b, long num, int userrep, ref bool myplay)
        {
            string f = default(string);
            counter = 0;
            int a, c, d;
            long e;
            int g;
            long h;
            string i = "";
            int k, l;
            d = dialog.tabdial?.Length ?? 0;
            a = 0;
            // Writes the tree back to the shared field so spent entries persist for reprise.
            dialoge = dialog;
            // Linear search for the start entry; myplay is cleared whenever the search moves past
            // an entry, and only the reply-list branch sets it back to true.
            while (a < d && dialog.tabdial[a].numquest != ((num * 10L) + userrep))
            {
                a++;
                myplay = false;
            }
            e = num * 10L + userrep;
            // If no entry has that number, nothing is walked and f is returned without text.
            if (a < d)
            {
                do
                {
                    if (Borland.Delphi.Units.System.CompareStr(dialog.tabdial[a].balise_ouvre, "<quest>") == 0)
                    {
                        // Root entry: its text opens the reply, and e = 0 with a moved to entry 1
                        // makes the next <rep> list the root's children, numbered 1 to 9.
                        if (a == 0)
                        {
                            f = dialog.Name + " dit:" + dialog.tabdial[a].dial;
                            a++;
                            e = 0L;
                        }
                        else
                        {
                            // Nested <quest>: its line is added and, unless it carries <exit>, the
                            // walk moves to its first child, numbered e * 10 + 1.
                            c = a;
                            b = true;
                            f = f + dialog.Name + " dit:" + dialog.tabdial[a].dial;
                            if (Borland.Delphi.Units.System.CompareStr(dialog.tabdial[c].balise_exit, "<exit>") == 0)
                            {
                                break;
                            }
                            while (c < d && dialog.tabdial[c].numquest != (e * 10L + 1L))
                            {
                                c++;
                            }
                            a = c;
                            e = (e * 10L) + 1L;
                        }
                    }
                    else
                    {
                        if (Borland.Delphi.Units.System.CompareStr(dialog.tabdial[a].balise_ouvre, "<rep>") == 0)
                        {
                            // Listing mode: every entry from here on whose numquest / 10 equals e
                            // / 10 is a sibling and is printed with its last digit as the choice
                            // number; with e = 211, entries 211 and 212 print as "1) vous dites:"
                            // and "2) vous dites:".
                            if (b)
                            {
                                c = a;
                                if (c < d)
                                {
                                    do
                                    {
                                        if ((dialog.tabdial[c].numquest / 10L) == (e / 10L))
                                        {
                                            f = f + "\n" + SysUtils.IntToStr(dialog.tabdial[c].numquest % 10L) + ") vous dites: " + dialog.tabdial[c].dial;
                                        }
                                        c++;
                                    } while (c < d);
                                }
                                // e becomes the parent (211 becomes 21) and is stored in mars, so
                                // the digit given to reprise picks among the listed replies.
                                e /= 10L;
                                // Zeroes counter whenever it is positive.
                                for (g = 0, k = counter; k > 0; k--)
                                {
                                    counter = 0;
                                }
                                dialoge = dialog;
                                myplay = true;
                                mars = e;
                                break;
                            }
                            else
                            {
                                // Acting on the reply the player chose; b is set again so the next
                                // reply group reached is listed.
                                b = true;
                                c = a;
                                if (Borland.Delphi.Units.System.CompareStr(dialog.tabdial[c].balise_exit, "<exit>") == 0)
                                {
                                    break;
                                }
                                // A reply whose text is exactly Accepter starts the quest: mars
                                // becomes this reply's parent and q_or_not keeps the state for
                                // affichage's resume step.
                                if (Borland.Delphi.Units.System.CompareStr(dialog.tabdial[c].dial, "Accepter") == 0)
                                {
                                    f += "Accepter";
                                    quetelance = true;
                                    mars = e / 10L;
                                    q_or_not = true;
                                    break;
                                }
                                else
                                {
                                    // Entries are in script order, so the one after a reply is its
                                    // first child when it has one; e * 10 + 1 is that child's
                                    // number.
                                    a = c + 1;
                                    e = e * 10L + 1L; //on passe
                                }
                            }
                        }
                        else
                        {
                            if (Borland.Delphi.Units.System.CompareStr(dialog.tabdial[a].balise_ouvre, "<givobj>") == 0)
                            {
                                c = a;
                                // A dial of " " marks an entry already paid out, and the NPC
                                // refuses to go on.
                                if (Borland.Delphi.Units.System.CompareStr(dialog.tabdial[c].dial, " ") == 0)
                                {
                                    f = dialog.Name + " dit : resquilleur je te parle plus na";
                                    break;
                                }
                                else
                                {
                                    f = f + dialog.Name + " vous donne: ";
                                    // Text "ag" plus a number gives gold: characters from the
                                    // third on are shown and parsed, so "ag50" adds 50 to the
                                    // first slot of tab_contenu; the entry is then marked spent
                                    // and the walk goes to the next entry.
                                    if ((dialog.tabdial[c].dial[0] == 'a') && dialog.tabdial[c].dial[1] == 'g')
                                    {
                                        h = 3L;
                                        while (h <= (dialog.tabdial[c].dial?.Length ?? 0))
                                        {
                                            f += Borland.Delphi.Units.System.CharToStr(dialog.tabdial[c].dial[(int)h - 1]);
                                            i += Borland.Delphi.Units.System.CharToStr(dialog.tabdial[c].dial[(int)h - 1]);
                                            h++;
                                        }
                                        f = f + " pièces d'or" + "\n";
                                        u_engine.Units.u_engine.myplayer.tab_contenu[0].quantite += SysUtils.StrToInt(i);
                                        dialog.tabdial[c].dial = " ";
                                        e = (e * 10L) + 1L;
                                        a++;
                                    }
                                    else
                                    {
                                        if (Borland.Delphi.Units.System.CompareStr(dialog.tabdial[c].balise_exit, "<exit>") == 0)
                                        {
                                            break;
                                        }
                                        while (c < d && dialog.tabdial[c].numquest != (e * 10L + 1L))
                                        {
                                            c++;
                                        }
                                        a = c;
                                        e *= 10L;
                                    }
                                }
                            }
                            else
                            {
                                if (Borland.Delphi.Units.System.CompareStr(dialog.tabdial[a].balise_ouvre, "<obj>") == 0)
                                {
                                    c = a;
                                    if (Borland.Delphi.Units.System.CompareStr(dialog.tabdial[c].dial, " ") == 0)
                                    {
                                        f = "objet déjà donné";
                                        break;
                                    }
                                    else
                                    {
                                        // obj set: the entry either charges gold or pays
                                        // experience.
                                        if (obj)
                                        {
                                            // An "ag" entry prints the amount after its first two
                                            // characters as lost and is marked spent.
                                            if ((dialog.tabdial[c].dial[0] == 'a') && dialog.tabdial[c].dial[1] == 'g')
                                            {
                                                f += "vous perdez ";
                                                h = 3L;
                                                while (h <= (dialog.tabdial[c].dial?.Length ?? 0))
                                                {
                                                    f += Borland.Delphi.Units.System.CharToStr(dialog.tabdial[c].dial[(int)h - 1]);
                                                    h++;
                                                }
                                                f += " pièces d'or";
                                                dialog.tabdial[c].dial = " ";
                                                if (Borland.Delphi.Units.System.CompareStr(dialog.tabdial[c].balise_exit, "<exit>") == 0)
                                                {
                                                    break;
                                                }
                                                else
                                                {
                                                    while (c < d && dialog.tabdial[c].numquest != (e * 10L + 1L))
                                                    {
                                                        c++;
                                                    }
                                                    a = c;
                                                    e *= 10L;
                                                }
                                            }
                                            else
                                            {
                                                // Otherwise the text is an experience amount added
                                                // to Experience.actuel.
                                                f = " quete terminer vous recever: " + dialog.tabdial[c].dial + " xp" + "\n";
                                                u_engine.Units.u_engine.myplayer.carac.Experience.actuel += SysUtils.StrToInt(dialog.tabdial[c].dial);
                                                // Repeats while experience reaches the threshold
                                                // stuff: actuel 90 plus 150 gives 240; with stuff
                                                // 100 that is one level, leaving actuel 140 and
                                                // stuff 150, and 140 < 150 ends the loop.
                                                while (u_engine.Units.u_engine.myplayer.carac.Experience.stuff <= u_engine.Units.u_engine.myplayer.carac.Experience.actuel)
                                                {
                                                    u_engine.Units.u_engine.myplayer.carac.Experience.actuel -= u_engine.Units.u_engine.myplayer.carac.Experience.stuff;
                                                    u_engine.Units.u_engine.myplayer.carac.niveau.actuel += 1;
                                                    u_engine.Units.u_engine.myplayer.carac.Experience.stuff = (int)Borland.Delphi.Units.System.Trunc(1.5 * u_engine.Units.u_engine.myplayer.carac.Experience.stuff);
                                                    u_engine.Units.u_engine.myplayer.particle.add_part_lvlup(100, u_engine.Units.u_engine.myplayer.get_x(), u_engine.Units.u_engine.myplayer.get_y(), u_engine.Units.u_engine.myplayer.get_x(), u_engine.Units.u_engine.myplayer.get_y());
                                                    // Must run before Life.stuff changes, as it uses the
                                                    // old maximum: stuff 100 and actuel 80 become actuel
                                                    // 130 - 100 + 80 = 110, then stuff 130.
                                                    u_engine.Units.u_engine.myplayer.carac.Life.actuel = (int)(Borland.Delphi.Units.System.Trunc(u_engine.Units.u_engine.myplayer.carac.Life.stuff * 1.3) - u_engine.Units.u_engine.myplayer.carac.Life.stuff + u_engine.Units.u_engine.myplayer.carac.Life.actuel);
                                                    u_engine.Units.u_engine.myplayer.carac.Life.stuff = (int)Borland.Delphi.Units.System.Trunc(u_engine.Units.u_engine.myplayer.carac.Life.stuff * 1.3);
                                                }
                                                q_or_not = false;
                                                // The NPC's cell on the player's current level gets
                                                // a one-line replacement script.
                                                u_engine.Units.u_engine.mymesh.map1[u_engine.Units.u_engine.myplayer.etage][NpcX][NpcY].script = "<quest>vous avez deja fait cette quete</quest>";
                                                dialog.tabdial[c].dial = " ";
                                                if (Borland.Delphi.Units.System.CompareStr(dialog.tabdial[c].balise_exit, "<exit>") == 0)
                                                {
                                                    break;
                                                }
                                                while (c < d && dialog.tabdial[c].numquest != (e * 10L + 1L))
                                                {
                                                    c++;
                                                }
                                                a = c;
                                                obj = false;
                                                e = e * 10L + 1L;
                                            }
                                        }
                                        else
                                        {
                                            // Quest accepted but obj not set.
                                            if (quetelance)
                                            {
                                                f = f + "vous n'avez pas encore l'objet" + "\n";
                                                konner = true;
                                                // Undoes the mars * 10 + 1 step affichage made on
                                                // resuming, so the next talk looks up this same
                                                // entry again.
                                                mars /= 10L;
                                                u_engine.Units.u_engine.myplayer.mychat.add_text("continuer ou arreter?");
                                                u_engine.Units.u_engine.myplayer.mychat.wait = true;
                                                break;
                                            }
                                            else
                                            {
                                                // New mission: the text is shown, c stops on the
                                                // first ':' (1-based) and the rest becomes
                                                // objectif_mission. For "k:abc", ':' is at position
                                                // 2, characters 3 to 5 give "abc" and type_mission
                                                // is 'k'.
                                                c = 1;
                                                for (f += dialog.tabdial[a].dial; c < (dialog.tabdial[a].dial?.Length ?? 0) && dialog.tabdial[a].dial[c - 1] != ':'; c++)
                                                {
                                                }
                                                c++;
                                                l = dialog.tabdial[a].dial?.Length ?? 0;
                                                for (g = c; g <= l; g++)
                                                {
                                                    objectif_mission += Borland.Delphi.Units.System.CharToStr(dialog.tabdial[a].dial[g - 1]);
                                                }
                                                type_mission = dialog.tabdial[a].dial[0];
                                                inhit = true;
                                                c = a;
                                                while (c < d && dialog.tabdial[c].numquest != (e * 10L + 1L))
                                                {
                                                    c++;
                                                }
                                                a = c;
                                                // The walk continues into the mission's first child
                                                // with b true, so its replies get listed.
                                                counter++;
                                                e = e * 10L + 1L;
                                                b = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                } while (a < d);
            }
            if (a > d)
            {
                if (b)
                {
                    f = "apprend a taper";
                    myplay = true;
                }
            }
            return f;
        }
        
        /// <summary>
        /// Continues a conversation with the player's typed reply. konner is cleared first so
        /// traite_tab acts on the chosen entry; any text other than a single digit 1 to 9, or any
        /// text while wait is false, returns an empty string with only konner changed.
        /// </summary>
        public static string reprise(ref bool wait, string text)
        {
            konner = false;
            if (wait && (text?.Length ?? 0) == 1 && text[0] >= 49 && text[0] < 58) // '1'..'9'
            {
                // wait is passed on as myplay, so it is cleared as the search passes entries and
                // set again when a new reply list is printed.
                return traite_tab(ref dialoge, ref konner, mars, SysUtils.StrToInt(text), ref wait);
            }
            return "";
        }
        
        public static void Initialize()
        {
        }
        
        private sealed class UnitTypes
        {
            private Tdiag Tdiag;
            
            private Tdiag[] Ttab_diag;
            
            private Tscript Tscript;
        }
    }
}
