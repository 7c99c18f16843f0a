/*
 * Runs a background thread that reads a line-based protocol from a TIdTCPClient and applies each
 * message to the global player. Each message is a command line such as "#msg" followed by a fixed
 * number of argument lines, read with blocking ReadLn calls. It is then handed to the player's
 * chat, network player list or enemy list. The loop stops when the thread is terminated or when a
 * read or number conversion throws; the exception text is then shown in the chat and Execute
 * returns.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using IdComponent;
using IdException;
using IdExceptionCore;
using IdGlobal;
using IdGlobalCore;
using IdIOHandler;
using IdIOHandlerSocket;
using IdStackBSDBase;
using IdStackWindows;
using IdTCPConnection;
using IdTCPClient;
using Microsoft.VisualC;
using System;
using u_engine.Units;

namespace u_thread_ecoute
{
    [TUnitName("u_thread_ecoute")]
    public class ecoute : TThread
    {
        /// <summary>
        /// Supplied by the creator; this thread only reads from its IOHandler.
        /// </summary>
        internal TIdTCPClient client;

        internal string[] client_list;

        public override void Execute()
        {
            try
            {
                // Terminated is checked only between messages, so a blocked ReadLn delays shutdown
                // until a line arrives or the read fails.
                while (!Terminated)
                {
                    string command = client.IOHandler.ReadLn();
                    // Empty lines are skipped. An unrecognized command is ignored, so any argument
                    // lines sent after it are read as commands in turn.
                    if (!string.IsNullOrEmpty(command) || Terminated)
                    {
                        if (command == "#msg")
                        {
                            string message = client.IOHandler.ReadLn();
                            u_engine.Units.u_engine.myplayer.mychat.add_text(message);
                        }
                        else if (command == "#newposjoueur")
                        {
                            // Argument order must match the sender: old x, y, z, then new x, y, z.
                            // A non-numeric line makes StrToInt throw, which ends the loop.
                            int last_x = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int last_y = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int last_z = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int new_x = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int new_y = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int new_z = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            u_engine.Units.u_engine.myplayer.myreseau.change_pos(last_x, last_y, last_z, new_x, new_y, new_z);
                        }
                        else if (command == "#newclient")
                        {
                            string name = client.IOHandler.ReadLn();
                            int x = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int y = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int z = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            u_engine.Units.u_engine.myplayer.myreseau.add_player(x, y, z, name);
                        }
                        else if (command == "#delclient")
                        {
                            string name = client.IOHandler.ReadLn();
                            u_engine.Units.u_engine.myplayer.myreseau.del_player_name(name);
                        }
                        else if (command == "#ennmove")
                        {
                            int last_x = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int last_y = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int last_z = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int new_x = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int new_y = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int new_z = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            u_engine.Units.u_engine.myplayer.myreseauennemis.change_ennemi_pos(last_x, last_y, last_z, new_x, new_y, new_z);
                        }
                        else if (command == "#enndelpos")
                        {
                            int x = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int y = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int z = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            u_engine.Units.u_engine.myplayer.myreseauennemis.del_ennemi_pos(x, y, z);
                        }
                        else if (command == "#hitjoueur")
                        {
                            int from_x = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int from_y = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int from_z = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int x = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int y = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int z = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int deg = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            // Damage applies only when the target matches the player's x, y and
                            // floor. For target (4, 7, 1) and deg 12 with the player standing
                            // there, Life.actuel drops by 12. The particle effect is added in
                            // every case.
                            if (x == u_engine.Units.u_engine.myplayer.get_x() && y == u_engine.Units.u_engine.myplayer.get_y() && z == u_engine.Units.u_engine.myplayer.etage)
                            {
                                u_engine.Units.u_engine.myplayer.carac.Life.actuel -= deg;
                            }
                            u_engine.Units.u_engine.myplayer.particle.add_part_player(100, from_x, from_y, x, y);
                        }
                        else if (command == "#addobj")
                        {
                            // All eight argument lines are read so that the next ReadLn lands on a
                            // command line.
                            int x = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int y = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int z = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            string s = client.IOHandler.ReadLn();
                            string s2 = client.IOHandler.ReadLn();
                            string s3 = client.IOHandler.ReadLn();
                            string s4 = client.IOHandler.ReadLn();
                            string s5 = client.IOHandler.ReadLn();
                        }
                        else if (command == "#delobj")
                        {
                            // The three argument lines are read so the stream stays aligned with
                            // the next command.
                            int x = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int y = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int z = SysUtils.StrToInt(client.IOHandler.ReadLn());
                        }
                        else if (command == "#newennemi")
                        {
                            int x = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int y = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int z = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            string kind = client.IOHandler.ReadLn();
                            u_engine.Units.u_engine.myplayer.myreseauennemis.add_ennemi(x, y, z, kind);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Runs on this thread; the message goes through add_text's line splitting and
                // wrapping like any chat message.
                u_engine.Units.u_engine.myplayer.mychat.add_text(ex.Message);
            }
        }

        /// <summary>
        /// base(false) creates the thread unsuspended, so Execute starts reading from client_
        /// without a separate resume call.
        /// </summary>
        public ecoute(TIdTCPClient client_)
            : base(false)
        {
            client = client_;
        }
    }
}
