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
        internal TIdTCPClient client;

        internal string[] client_list;

        public override void Execute()
        {
            try
            {
                while (!Terminated)
                {
                    string a = client.IOHandler.ReadLn();
                    if (!string.IsNullOrEmpty(a) || Terminated)
                    {
                        if (a == "#msg")
                        {
                            string s = client.IOHandler.ReadLn();
                            u_engine.Units.u_engine.myplayer.mychat.add_text(s);
                        }
                        else if (a == "#newposjoueur")
                        {
                            int s = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num2 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num3 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num4 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num5 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            u_engine.Units.u_engine.myplayer.myreseau.change_pos(s, num, num2, num3, num4, num5);
                        }
                        else if (a == "#newclient")
                        {
                            string s = client.IOHandler.ReadLn();
                            int num = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num2 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num3 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            u_engine.Units.u_engine.myplayer.myreseau.add_player(num, num2, num3, s);
                        }
                        else if (a == "#delclient")
                        {
                            string s = client.IOHandler.ReadLn();
                            u_engine.Units.u_engine.myplayer.myreseau.del_player_name(s);
                        }
                        else if (a == "#ennmove")
                        {
                            int num = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num2 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num3 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int s = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num4 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num5 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            u_engine.Units.u_engine.myplayer.myreseauennemis.change_ennemi_pos(num, num2, num3, s, num4, num5);
                        }
                        else if (a == "#enndelpos")
                        {
                            int num = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num2 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num3 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            u_engine.Units.u_engine.myplayer.myreseauennemis.del_ennemi_pos(num, num2, num3);
                        }
                        else if (a == "#hitjoueur")
                        {
                            int s = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num2 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num3 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num4 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num5 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num6 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            if (num3 == u_engine.Units.u_engine.myplayer.get_x() && num4 == u_engine.Units.u_engine.myplayer.get_y() && num5 == u_engine.Units.u_engine.myplayer.etage)
                            {
                                u_engine.Units.u_engine.myplayer.carac.Life.actuel -= num6;
                            }
                            u_engine.Units.u_engine.myplayer.particle.add_part_player(100, s, num, num3, num4);
                        }
                        else if (a == "#addobj")
                        {
                            int num5 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num6 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num4 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            string s = client.IOHandler.ReadLn();
                            string s2 = client.IOHandler.ReadLn();
                            string s3 = client.IOHandler.ReadLn();
                            string s4 = client.IOHandler.ReadLn();
                            string s5 = client.IOHandler.ReadLn();
                        }
                        else if (a == "#delobj")
                        {
                            int num4 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num6 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num5 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                        }
                        else if (a == "#newennemi")
                        {
                            int num3 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num4 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            int num5 = SysUtils.StrToInt(client.IOHandler.ReadLn());
                            string s = client.IOHandler.ReadLn();
                            u_engine.Units.u_engine.myplayer.myreseauennemis.add_ennemi(num3, num4, num5, s);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                u_engine.Units.u_engine.myplayer.mychat.add_text(ex.Message);
            }
        }

        public ecoute(TIdTCPClient client_)
            : base(false)
        {
            client = client_;
        }
    }
}
