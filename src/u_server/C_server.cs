/*
 * Runs one TCP session over Indy in one of two roles: host (connectserver, with the Server*
 * handlers) or joining peer (connectclient, with the client-side senders). Every message is one
 * command line such as "#msg", followed by a fixed number of value lines, so each sender's line
 * count must match what the receiving branch reads. A host handles one command per OnExecute call,
 * updates the engine and relays it to every connected context. A joiner receives the map, sizes
 * and greeting in a fixed order. The volatile locked flag makes the senders wait while that
 * opening exchange is in progress.
 */
namespace u_server {
	using Borland.Delphi;
	
	[TUnitNameAttribute("u_server")]
	public class C_server {
		/// <summary>
		/// Host-side listener. Its Contexts list is locked by every broadcast while it writes to
		/// each connection in turn.
		/// </summary>
		internal IdTCPServer.TIdTCPServer server;
		/// <summary>
		/// Joiner-side connection. It is used by connectclient and by the senders that write
		/// commands to the host (msg_client, new_posclient, send_hitennemi, send_del_obj_client).
		/// </summary>
		internal IdTCPClient.TIdTCPClient client;
		/// <summary>
		/// Path of the map file that ServerConnect streams, line by line, to each new joiner.
		/// </summary>
		internal string f_name;
		/// <summary>
		/// Set only by connectclient once the connection is up. serverstop sends it after the
		/// "&amp;-" prefix.
		/// </summary>
		internal string nick;
		/// <summary>
		/// Nicknames in the session. Index 0 holds the host's own nick from connectserver, so a
		/// joiner that uses the host's nick is rejected. It is replaced with a resized copy on
		/// every add and remove, inside lock(this).
		/// </summary>
		internal string[] client_list;
		internal u_thread_ecoute.ecoute thread_ecoute;
		/// <summary>
		/// True while the opening exchange of ServerConnect or connectclient runs. Each sender
		/// spins until it clears. It is volatile, so a loop on another thread sees the change.
		/// </summary>
		internal volatile bool locked;
		
		/// <summary>
		/// Handles one command from a peer. It reads the command line, then exactly as many value
		/// lines as the matching sender writes. A mismatch would shift every later message by the
		/// wrong number of lines.
		/// </summary>
		internal void ServerExecute(IdContext.TIdContext AContext) {
			bool copied;
			string command = AContext.Connection.IOHandler.ReadLn();
			
			// One text line, relayed to all contexts and echoed to the host chat by
			// Send_msg_allclients.
			if (command == "#msg") {
				string message = AContext.Connection.IOHandler.ReadLn();
				this.Send_msg_allclients(message);
			}
			else {
				// Six value lines, matching new_posclient. StrToInt raises on non-numeric text,
				// and the exception then leaves this handler before anything is relayed.
				if (command == "#newposcli") {
					string p1 = AContext.Connection.IOHandler.ReadLn();
					string p2 = AContext.Connection.IOHandler.ReadLn();
					string p3 = AContext.Connection.IOHandler.ReadLn();
					string p4 = AContext.Connection.IOHandler.ReadLn();
					string p5 = AContext.Connection.IOHandler.ReadLn();
					string p6 = AContext.Connection.IOHandler.ReadLn();
					// The change is applied to the host's own copy first, then relayed. The relay
					// loop skips no context, so the sender also gets its own "#newposjoueur" back.
					u_engine.Units.u_engine.myplayer.myreseau.change_pos(Borland.Vcl.Units.SysUtils.StrToInt(p1), Borland.Vcl.Units.SysUtils.StrToInt(p2), Borland.Vcl.Units.SysUtils.StrToInt(p3), Borland.Vcl.Units.SysUtils.StrToInt(p4), Borland.Vcl.Units.SysUtils.StrToInt(p5), Borland.Vcl.Units.SysUtils.StrToInt(p6));
					this.Send_newpos_allclients(p1, p2, p3, p4, p5, p6);
				}
				else {
					// Three value lines, matching send_del_obj_client. The relay goes out before
					// the local suppr_obj call, so peers get the delete even if parsing later
					// fails.
					if (command == "#delobj") {
						string p1 = AContext.Connection.IOHandler.ReadLn();
						string p2 = AContext.Connection.IOHandler.ReadLn();
						string p3 = AContext.Connection.IOHandler.ReadLn();
						this.send_del_obj(p1, p2, p3);
						u_engine.Units.u_engine.mymesh.suppr_obj(Borland.Vcl.Units.SysUtils.StrToInt(p1), Borland.Vcl.Units.SysUtils.StrToInt(p2), Borland.Vcl.Units.SysUtils.StrToInt(p3), ref u_engine.Units.u_engine.myplayer.tab_contenu);
					}
					else {
						// Seven value lines, matching send_hitennemi. suicide_ennemi receives both
						// maps by reference and returns the affected enemies with a type name.
						if (command == "#hitennemi") {
							string p1 = AContext.Connection.IOHandler.ReadLn();
							string p2 = AContext.Connection.IOHandler.ReadLn();
							string p3 = AContext.Connection.IOHandler.ReadLn();
							string p4 = AContext.Connection.IOHandler.ReadLn();
							string p5 = AContext.Connection.IOHandler.ReadLn();
							string p6 = AContext.Connection.IOHandler.ReadLn();
							string p7 = AContext.Connection.IOHandler.ReadLn();
							u_ia.t_pipi result = u_engine.Units.u_engine.myennemis.suicide_ennemi(Borland.Vcl.Units.SysUtils.StrToInt(p1), Borland.Vcl.Units.SysUtils.StrToInt(p2), Borland.Vcl.Units.SysUtils.StrToInt(p3), Borland.Vcl.Units.SysUtils.StrToInt(p4), Borland.Vcl.Units.SysUtils.StrToInt(p5), Borland.Vcl.Units.SysUtils.StrToInt(p6), Borland.Vcl.Units.SysUtils.StrToInt(p7), ref u_engine.Units.u_engine.mymesh.map1, ref u_engine.Units.u_engine.mymesh.map2);
							u_ia.C_ennemi[] enemies = result.tab;
							// A null or empty tab means nothing was hit. In that case nothing is
							// relayed and no table is copied.
							if ((enemies != null ? enemies.Length : 0) > 0) {
								this.send_joueur_hit(p1, p2, p3, p4, p5, p6, p7);
								// Only p1, p2, p4 and p5 are passed here, with a fixed first
								// argument of 100. p3, p6 and p7 are not used.
								u_engine.Units.u_engine.myplayer.particle.add_part_player(100, Borland.Vcl.Units.SysUtils.StrToInt(p1), Borland.Vcl.Units.SysUtils.StrToInt(p2), Borland.Vcl.Units.SysUtils.StrToInt(p4), Borland.Vcl.Units.SysUtils.StrToInt(p5));
								copied = false;
								
								// The name chooses the table index: "Espion" gives 1, "Kamikaze"
								// gives 2, and any other name gives 3. These are the same indexes
								// ServerConnect reads with recu_tab when it lists enemies under
								// those names.
								if (result.Name == "Espion") {
									// copy_tab is called again until it returns true. The loop has
									// no limit and does not pause.
									while (!copied) {
										copied = u_engine.Units.u_engine.myennemis.copy_tab(result.tab, 1);
									}
								}
								else {
									if (result.Name == "Kamikaze") {
										while (!copied) {
											copied = u_engine.Units.u_engine.myennemis.copy_tab(result.tab, 2);
										}
									}
									else {
										while (!copied) {
											copied = u_engine.Units.u_engine.myennemis.copy_tab(result.tab, 3);
										}
									}
								}
							}
						}
					}
				}
			}
		}

		
		/// <summary>
		/// Runs for each new connection before any OnExecute call. The peer must send its nickname
		/// first. Then, under the Contexts lock and with locked set, the host streams "OK", the map
		/// lines, "endomap", both sizes, a greeting, one "#newclient" block per known player, the
		/// host's own block and one "#newennemi" block per enemy. After unlocking, it announces the
		/// joiner, registers it and appends it to client_list.
		/// </summary>
		internal void ServerConnect(IdContext.TIdContext AContext) {
			u_jresau.r_player[] players = null;
			int index;
			string nickname = AContext.Connection.IOHandler.ReadLn();
			TClientData clientData;
			System.IO.StreamReader mapReader = null;
			// Holding the list lock keeps other threads' broadcasts from writing to any context
			// while this stream is sent.
			this.server.Contexts.LockList();
			try {
				// Senders on other threads spin on this flag before they try the list lock. Their
				// lines therefore cannot mix into the opening stream.
				this.locked = true;
				Borland.Vcl.Units.SysUtils.Sleep(100);
			
				// For example, with client_list ["host", "A"], a second "A" fails this test and is
				// sent away without "OK".
				if (this.is_new_client(nickname)) {
					u_engine.Units.u_engine.myplayer.mychat.add_text("client ajouté!");
				}
				else {
					// The rejected context gets a TClientData with no nickname, so
					// ServerDisconnect returns early. It does not remove the existing "A" from the
					// list or from the players.
					clientData = new TClientData();
					AContext.Data = clientData;
					AContext.Connection.Disconnect();
					this.locked = false;
					return;
				}
			
				// connectclient discards lines until this exact "OK", then treats every line up to
				// "endomap" as map content.
				AContext.Connection.IOHandler.WriteLn("OK");
				// The file is read with Encoding.Default, the same encoding connectclient writes
				// with, so the text round-trips on machines with the same default code page.
				mapReader = new System.IO.StreamReader(this.f_name, System.Text.Encoding.Default);
				string line = mapReader.ReadLine();
			
				while (line != null) {
					AContext.Connection.IOHandler.WriteLn(line);
					line = mapReader.ReadLine();
				}
			
				mapReader.Close();
				AContext.Connection.IOHandler.WriteLn("endomap");
				// Both sizes are sent as decimal lines, in the order X then Y. connectclient
				// parses them with StrToInt into set_taille in that same order.
				AContext.Connection.IOHandler.WriteLn(Borland.Vcl.Units.SysUtils.IntToStr(u_engine.Units.u_engine.mymesh.taillex));
				AContext.Connection.IOHandler.WriteLn(Borland.Vcl.Units.SysUtils.IntToStr(u_engine.Units.u_engine.mymesh.tailley));
				// This is the single line that connectclient reads after the sizes and shows in
				// its chat.
				AContext.Connection.IOHandler.WriteLn("Yo tranquille t'es sur le serveur!");
				// Each block is the command line followed by the name and then PosX, PosY and
				// PosZ. The host's own block below uses the same shape, with get_x, get_y and
				// etage.
				u_engine.Units.u_engine.myplayer.myreseau.get_all_info(ref players);
			
				if (players != null) {
					for (index = 0; index < players.Length; index++) {
						AContext.Connection.IOHandler.WriteLn("#newclient");
						AContext.Connection.IOHandler.WriteLn(players[index].name);
						AContext.Connection.IOHandler.WriteLn(Borland.Vcl.Units.SysUtils.IntToStr(players[index].PosX));
						AContext.Connection.IOHandler.WriteLn(Borland.Vcl.Units.SysUtils.IntToStr(players[index].PosY));
						AContext.Connection.IOHandler.WriteLn(Borland.Vcl.Units.SysUtils.IntToStr(players[index].PosZ));
					}
				}
			
				AContext.Connection.IOHandler.WriteLn("#newclient");
				AContext.Connection.IOHandler.WriteLn(u_engine.Units.u_engine.myplayer.pseudo_);
				AContext.Connection.IOHandler.WriteLn(Borland.Vcl.Units.SysUtils.IntToStr(u_engine.Units.u_engine.myplayer.get_x()));
				AContext.Connection.IOHandler.WriteLn(Borland.Vcl.Units.SysUtils.IntToStr(u_engine.Units.u_engine.myplayer.get_y()));
				AContext.Connection.IOHandler.WriteLn(Borland.Vcl.Units.SysUtils.IntToStr(u_engine.Units.u_engine.myplayer.etage));
				// Tables 1, 2 and 3 are sent in that order. Each block ends with the type name
				// that ServerExecute maps back to the same index.
				u_ia.C_ennemi[] enemies = u_engine.Units.u_engine.myennemis.recu_tab(1);
			
				if (enemies != null) {
					for (index = 0; index < enemies.Length; index++) {
						AContext.Connection.IOHandler.WriteLn("#newennemi");
						AContext.Connection.IOHandler.WriteLn(Borland.Vcl.Units.SysUtils.IntToStr(enemies[index].emplacement.x));
						AContext.Connection.IOHandler.WriteLn(Borland.Vcl.Units.SysUtils.IntToStr(enemies[index].emplacement.y));
						AContext.Connection.IOHandler.WriteLn(Borland.Vcl.Units.SysUtils.IntToStr(enemies[index].petg));
						AContext.Connection.IOHandler.WriteLn("Espion");
					}
				}
			
				enemies = u_engine.Units.u_engine.myennemis.recu_tab(2);
			
				if (enemies != null) {
					for (index = 0; index < enemies.Length; index++) {
						AContext.Connection.IOHandler.WriteLn("#newennemi");
						AContext.Connection.IOHandler.WriteLn(Borland.Vcl.Units.SysUtils.IntToStr(enemies[index].emplacement.x));
						AContext.Connection.IOHandler.WriteLn(Borland.Vcl.Units.SysUtils.IntToStr(enemies[index].emplacement.y));
						AContext.Connection.IOHandler.WriteLn(Borland.Vcl.Units.SysUtils.IntToStr(enemies[index].petg));
						AContext.Connection.IOHandler.WriteLn("Kamikaze");
					}
				}
			
				enemies = u_engine.Units.u_engine.myennemis.recu_tab(3);
			
				if (enemies != null) {
					for (index = 0; index < enemies.Length; index++) {
						AContext.Connection.IOHandler.WriteLn("#newennemi");
						AContext.Connection.IOHandler.WriteLn(Borland.Vcl.Units.SysUtils.IntToStr(enemies[index].emplacement.x));
						AContext.Connection.IOHandler.WriteLn(Borland.Vcl.Units.SysUtils.IntToStr(enemies[index].emplacement.y));
						AContext.Connection.IOHandler.WriteLn(Borland.Vcl.Units.SysUtils.IntToStr(enemies[index].petg));
						AContext.Connection.IOHandler.WriteLn("Ennemi dynamique");
					}
				}
			
				// This is cleared again in finally, so an exception partway through the stream
				// does not leave every sender spinning.
				this.locked = false;
			}
			finally {
				this.locked = false;
				if (mapReader != null) {
					mapReader.Close();
				}
				// The lock must be released before send_new_client, which locks the list again and
				// writes to every context.
				this.server.Contexts.UnlockList();
			}
			// dep_eta is called once for each coordinate. startX, startY and the etage read with
			// them give the start position both for the broadcast and for add_player.
			u_mesh.tdepart start = u_engine.Units.u_engine.mymesh.dep_eta();
			int startX = start.X;
			start = u_engine.Units.u_engine.mymesh.dep_eta();
			int startY = start.Y;
			start = u_engine.Units.u_engine.mymesh.dep_eta();
			// The new context is already in Contexts, so the joiner also receives its own
			// "#newclient" block.
			this.send_new_client(startX, startY, start.etage, nickname);
			u_jresau.c_res_joueur reseau = u_engine.Units.u_engine.myplayer.myreseau;
			start = u_engine.Units.u_engine.mymesh.dep_eta();
			startX = start.X;
			start = u_engine.Units.u_engine.mymesh.dep_eta();
			startY = start.Y;
			start = u_engine.Units.u_engine.mymesh.dep_eta();
			reseau.add_player(startX, startY, start.etage, nickname);
			// Storing the nickname here is what lets ServerDisconnect find and remove this peer
			// later.
			clientData = new TClientData();
			clientData.nickname = nickname;
			AContext.Data = clientData;
			// Appends by copying into an array one slot longer. For example, ["host"] with "B"
			// becomes ["host", "B"].
			lock (this) {
				string[] oldList = this.client_list;
				int count = (oldList != null ? oldList.Length : 0);
				string[] newList = new string[count + 1];
			
				if (count > 0) {
					System.Array.Copy(oldList, newList, count);
				}
			
				this.client_list = newList;
				this.client_list[count] = nickname;
			}
			// The joiner is also in Contexts, so it receives this notice as well.
			this.Send_msg_allclients(nickname + " : vient de se connecter");
		}

		
		/// <summary>
		/// Cleans up after a peer leaves. It removes the nickname from client_list, drops the
		/// player from the network list, tells every remaining context with "#delclient" and posts
		/// a chat notice. Contexts whose data has no nickname, such as rejected duplicates, are
		/// skipped.
		/// </summary>
		internal void ServerDisconnect(IdContext.TIdContext AContext) {
			TClientData clientData = AContext.Data as TClientData;
			if (clientData == null || clientData.nickname == null) {
				return;
			}
			lock (this) {
				int count = (this.client_list != null ? this.client_list.Length : 0);
				int index = 0;
			
				// Finds the first match only. If the name is missing, index ends at count and the
				// list is left unchanged.
				while (index < count && clientData.nickname != this.client_list[index]) {
					index++;
				}
			
				if (index < count) {
					// Shifts later entries left over the removed one, then copies the first
					// count-1 entries. For example, ["host", "A", "B"] minus "A" shifts to
					// ["host", "B", "B"] and then copies to ["host", "B"].
					for (int position = index; position < count - 1; position++) {
						this.client_list[position] = this.client_list[position + 1];
					}
				
					string[] newList = new string[count - 1];
				
					if (count - 1 > 0) {
						System.Array.Copy(this.client_list, newList, count - 1);
					}
				
					this.client_list = newList;
				}
			}
			
			u_engine.Units.u_engine.myplayer.myreseau.del_player_name(clientData.nickname);
			this.send_del_client(clientData.nickname);
			this.Send_msg_allclients(clientData.nickname + " : vient de se déconnecter");
			clientData.Free();
			AContext.Data = null;
		}

		
		/// <summary>
		/// Linear scan for an exact, case-sensitive match. It returns true when nick is absent, and
		/// also when client_list is null or empty, since count is then 0.
		/// </summary>
		internal bool is_new_client(string nick) {
			int count = (this.client_list != null ? this.client_list.Length : 0);
			int index = 0;
			
			while (index < count && this.client_list[index] != nick) {
				index++;
			}
			
			return index == count;
		}
		
		
		/// <summary>
		/// Sends a farewell and the "&amp;-" message with nick to all contexts, disconnects each
		/// one while holding the list, then deactivates the listener. It does nothing when no
		/// server was started.
		/// </summary>
		public void serverstop() {
			if (this.server != null) {
				this.Send_msg_allclients("Good bye le serveur vous quitte");
				this.Send_msg_allclients("&-" + this.nick);
				Borland.Vcl.TList contexts = this.server.Contexts.LockList();
				
				for (int index = 0; index < contexts.Count; index++) {
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.Disconnect();
				}
				
				this.server.Contexts.UnlockList();
				this.server.Active = false;
			}
		}

		
		/// <summary>
		/// Builds the listener on port_, wires the three handlers and activates it. The host's nick
		/// then goes into client_list[0]. If any step throws, only a chat line is posted, and
		/// client_list keeps whatever it held before.
		/// </summary>
		public void connectserver(int port_, string nick_, string map_name) {
			try {
				this.f_name = map_name;
				this.server = new IdTCPServer.TIdTCPServer(null);
				this.server.DefaultPort = port_;
				this.server.OnExecute = new IdCustomTCPServer.TIdServerThreadEvent(this.ServerExecute);
				this.server.OnDisconnect = new IdCustomTCPServer.TIdServerThreadEvent(this.ServerDisconnect);
				this.server.OnConnect = new IdCustomTCPServer.TIdServerThreadEvent(this.ServerConnect);
				this.server.Active = true;
				// This is set after Active becomes true. is_new_client treats a null list as
				// empty.
				this.client_list = new string[1];
				this.client_list[0] = nick_;
				u_engine.Units.u_engine.myplayer.mychat.add_text("**Serveur, créé sans souci**");
			}
			catch (System.Exception) {
				u_engine.Units.u_engine.myplayer.mychat.add_text("Echec de la connexion");
			}
		}

		
		/// <summary>
		/// Joins a host and reads the opening stream in the order ServerConnect writes it. The map
		/// lines go to a local temp file, which is overwritten each time, and the sizes go to
		/// set_taille. A failure in Connect or during the read is not caught here and reaches the
		/// caller.
		/// </summary>
		public void connectclient(int port_, string host_, string nick_) {
			this.client = new IdTCPClient.TIdTCPClient(null);
			this.client.Host = host_;
			this.client.Port = port_;
			this.client.Connect();
			this.client.IOHandler.WriteLn(nick_);
			System.IO.StreamWriter mapWriter = null;
			// Own senders such as msg_client wait on this until the map and sizes have been read.
			this.locked = true;
			try {
			
				// Every line before "OK" is discarded. If the host closes the connection instead,
				// ReadLn raises and the finally block clears the flag.
				while (this.client.IOHandler.ReadLn() != "OK") {
				}
			
				u_engine.Units.u_engine.myplayer.mychat.add_text("OK de conection reçu!");
			
				int sizeX;
				int sizeY;
				string line;
				mapWriter = new System.IO.StreamWriter("titoujtecul.tmp", false, System.Text.Encoding.Default);
				line = this.client.IOHandler.ReadLn();
			
				while (line != "endomap") {
					mapWriter.WriteLine(line);
					line = this.client.IOHandler.ReadLn();
				}
			
				mapWriter.Close();
				sizeX = Borland.Vcl.Units.SysUtils.StrToInt(this.client.IOHandler.ReadLn());
				sizeY = Borland.Vcl.Units.SysUtils.StrToInt(this.client.IOHandler.ReadLn());
				u_engine.Units.u_engine.myplayer.myreseauennemis.set_taille(sizeX, sizeY);
				this.locked = false;
			}
			finally {
				this.locked = false;
				if (mapWriter != null) {
					mapWriter.Close();
				}
			}
			// Reads the greeting line. The player and enemy blocks that follow are not read here.
			u_engine.Units.u_engine.myplayer.mychat.add_text(this.client.IOHandler.ReadLn());
			
			if (!this.client.Connected()) {
				u_engine.Units.u_engine.myplayer.mychat.add_text("Echec de la connexion");
			}
			else {
				// thread_ecoute and nick are set only when the connection is still up after the
				// opening stream.
				this.thread_ecoute = new u_thread_ecoute.ecoute(this.client);
				this.nick = nick_;
			}
		}
		
		
		public C_server() {
			this.locked = false;
		}
		
		public void Dispose() {
		}
		
		/// <summary>
		/// Sends a chat line to the host as "#msg" plus the text, which ServerExecute relays to all
		/// contexts. Write errors go to the chat, not to the caller.
		/// </summary>
		public void msg_client(string msg) {
			try {
				while (this.locked) {
					;
				}
				
				this.client.IOHandler.WriteLn("#msg");
				this.client.IOHandler.WriteLn(msg);
			}
			catch (System.Exception error) {
				u_engine.Units.u_engine.myplayer.mychat.add_text("Erreur envoi msg_client: " + error.Message);
			}
		}

		
		/// <summary>
		/// The six values are written in the order ServerExecute reads them for "#newposcli" and
		/// passes them to change_pos.
		/// </summary>
		public void new_posclient(string p1, string p2, string p3, string p4, string p5, string p6) {
			try {
				while (this.locked) {
					;
				}
				
				this.client.IOHandler.WriteLn("#newposcli");
				this.client.IOHandler.WriteLn(p1);
				this.client.IOHandler.WriteLn(p2);
				this.client.IOHandler.WriteLn(p3);
				this.client.IOHandler.WriteLn(p4);
				this.client.IOHandler.WriteLn(p5);
				this.client.IOHandler.WriteLn(p6);
			}
			catch (System.Exception error) {
				u_engine.Units.u_engine.myplayer.mychat.add_text("Erreur new_posclient : " + error.Message);
			}
		}

		
		/// <summary>
		/// The seven values feed suicide_ennemi in ServerExecute in this order. The error text
		/// reused here names msg_client.
		/// </summary>
		public void send_hitennemi(string p1, string p2, string p3, string p4, string p5, string p6, string p7) {
			try {
				while (this.locked) {
					;
				}
				
				this.client.IOHandler.WriteLn("#hitennemi");
				this.client.IOHandler.WriteLn(p1);
				this.client.IOHandler.WriteLn(p2);
				this.client.IOHandler.WriteLn(p3);
				this.client.IOHandler.WriteLn(p4);
				this.client.IOHandler.WriteLn(p5);
				this.client.IOHandler.WriteLn(p6);
				this.client.IOHandler.WriteLn(p7);
			}
			catch (System.Exception error) {
				u_engine.Units.u_engine.myplayer.mychat.add_text("Erreur envoi msg_client: " + error.Message);
			}
		}

		
		/// <summary>
		/// Three values, read by the "#delobj" branch of ServerExecute for suppr_obj.
		/// </summary>
		public void send_del_obj_client(string p1, string p2, string p3) {
			try {
				while (this.locked) {
					;
				}
				
				this.client.IOHandler.WriteLn("#delobj");
				this.client.IOHandler.WriteLn(p1);
				this.client.IOHandler.WriteLn(p2);
				this.client.IOHandler.WriteLn(p3);
			}
			catch (System.Exception error) {
				u_engine.Units.u_engine.myplayer.mychat.add_text("Erreur envoi del_obj_client" + error.Message);
			}
		}

		
		/// <summary>
		/// Broadcasts "#delclient" and the name. It posts "send_del_client" to the chat in finally,
		/// whether or not the writes succeeded.
		/// </summary>
		public void send_del_client(string _name) {
			try {
				while (this.locked) {
					;
				}
				
				// Each broadcast below follows the same steps: wait on locked, lock Contexts,
				// write the command and its values to every context in list order, log any write
				// error to the chat, and unlock in finally. One failed write ends the loop, so the
				// remaining contexts get nothing.
				Borland.Vcl.TList contexts = this.server.Contexts.LockList();
				
				for (int index = 0; index < contexts.Count; index++) {
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn("#delclient");
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(_name);
				}
			}
			catch (System.Exception error) {
				u_engine.Units.u_engine.myplayer.mychat.add_text("Erreur send_del_client : " + error.Message);
			}
			finally {
				u_engine.Units.u_engine.myplayer.mychat.add_text("send_del_client");
				this.server.Contexts.UnlockList();
			}
		}

		
		/// <summary>
		/// Relays "#newposjoueur" with the six values exactly as received in ServerExecute, without
		/// re-formatting them.
		/// </summary>
		public void Send_newpos_allclients(string p1, string p2, string p3, string p4, string p5, string p6) {
			try {
				while (this.locked) {
					;
				}
				
				Borland.Vcl.TList contexts = this.server.Contexts.LockList();
				
				for (int index = 0; index < contexts.Count; index++) {
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn("#newposjoueur");
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p1);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p2);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p3);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p4);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p5);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p6);
				}
			}
			catch (System.Exception error) {
				u_engine.Units.u_engine.myplayer.mychat.add_text("Erreur send_newpos_allclients: " + error.Message);
			}
			finally {
				this.server.Contexts.UnlockList();
			}
		}

		
		/// <summary>
		/// Formats the three coordinates with IntToStr. The block shape matches the "#newclient"
		/// blocks in ServerConnect's opening stream.
		/// </summary>
		public void send_new_client(int _x, int _y, int _z, string _name) {
			try {
				while (this.locked) {
					;
				}
				
				Borland.Vcl.TList contexts = this.server.Contexts.LockList();
				
				for (int index = 0; index < contexts.Count; index++) {
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn("#newclient");
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(_name);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(Borland.Vcl.Units.SysUtils.IntToStr(_x));
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(Borland.Vcl.Units.SysUtils.IntToStr(_y));
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(Borland.Vcl.Units.SysUtils.IntToStr(_z));
				}
			}
			catch (System.Exception error) {
				u_engine.Units.u_engine.myplayer.mychat.add_text("Erreur send_new_client: " + error.Message);
			}
			finally {
				u_engine.Units.u_engine.myplayer.mychat.add_text("send_new_client");
				this.server.Contexts.UnlockList();
			}
		}

		
		/// <summary>
		/// The message is also added to the host's own chat in finally, so the host sees it even
		/// when no peer received it.
		/// </summary>
		public void Send_msg_allclients(string msg) {
			try {
				while (this.locked) {
					;
				}
				
				Borland.Vcl.TList contexts = this.server.Contexts.LockList();
				
				for (int index = 0; index < contexts.Count; index++) {
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn("#msg");
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(msg);
				}
			}
			catch (System.Exception error) {
				u_engine.Units.u_engine.myplayer.mychat.add_text("Erreur send_msg_allclients: " + error.Message);
			}
			finally {
				this.server.Contexts.UnlockList();
				u_engine.Units.u_engine.myplayer.mychat.add_text(msg);
			}
		}

		
		/// <summary>
		/// Broadcasts "#ennmove" with six values. No method in this class calls it, so its line
		/// count must match whatever receives it.
		/// </summary>
		public void send_ennemi_move(string p1, string p2, string p3, string p4, string p5, string p6) {
			try {
				while (this.locked) {
					;
				}
				
				Borland.Vcl.TList contexts = this.server.Contexts.LockList();
				
				for (int index = 0; index < contexts.Count; index++) {
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn("#ennmove");
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p1);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p2);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p3);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p4);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p5);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p6);
				}
			}
			catch (System.Exception error) {
				u_engine.Units.u_engine.myplayer.mychat.add_text("Erreur envoi ennmove" + error.Message);
			}
			finally {
				this.server.Contexts.UnlockList();
			}
		}

		
		/// <summary>
		/// Broadcasts "#enndelpos" with three values.
		/// </summary>
		public void send_ennemi_del_pos(string p1, string p2, string p3) {
			try {
				while (this.locked) {
					;
				}
				
				Borland.Vcl.TList contexts = this.server.Contexts.LockList();
				
				for (int index = 0; index < contexts.Count; index++) {
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn("#enndelpos");
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p1);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p2);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p3);
				}
			}
			catch (System.Exception error) {
				u_engine.Units.u_engine.myplayer.mychat.add_text("Erreur envoi enndelpos" + error.Message);
			}
			finally {
				this.server.Contexts.UnlockList();
			}
		}

		
		/// <summary>
		/// Relays "#hitjoueur" with the seven values of a "#hitennemi" that hit at least one enemy.
		/// </summary>
		public void send_joueur_hit(string p1, string p2, string p3, string p4, string p5, string p6, string p7) {
			try {
				while (this.locked) {
					;
				}
				
				Borland.Vcl.TList contexts = this.server.Contexts.LockList();
				
				for (int index = 0; index < contexts.Count; index++) {
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn("#hitjoueur");
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p1);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p2);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p3);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p4);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p5);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p6);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p7);
				}
			}
			catch (System.Exception error) {
				u_engine.Units.u_engine.myplayer.mychat.add_text("Erreur envoi hitjoueur" + error.Message);
			}
			finally {
				this.server.Contexts.UnlockList();
			}
		}

		
		/// <summary>
		/// Broadcasts "#addobj" with eight values. Its error text reads addobj, the same as
		/// send_del_obj's.
		/// </summary>
		public void send_new_obj(string p1, string p2, string p3, string p4, string p5, string p6, string p7, string p8) {
			try {
				while (this.locked) {
					;
				}
				
				Borland.Vcl.TList contexts = this.server.Contexts.LockList();
				
				for (int index = 0; index < contexts.Count; index++) {
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn("#addobj");
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p1);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p2);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p3);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p4);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p5);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p6);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p7);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p8);
				}
			}
			catch (System.Exception error) {
				u_engine.Units.u_engine.myplayer.mychat.add_text("Erreur envoi addobj" + error.Message);
			}
			finally {
				this.server.Contexts.UnlockList();
			}
		}

		
		/// <summary>
		/// Relays "#delobj" with the same three values that the "#delobj" branch of ServerExecute
		/// received.
		/// </summary>
		public void send_del_obj(string p1, string p2, string p3) {
			try {
				while (this.locked) {
					;
				}
				
				Borland.Vcl.TList contexts = this.server.Contexts.LockList();
				
				for (int index = 0; index < contexts.Count; index++) {
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn("#delobj");
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p1);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p2);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p3);
				}
			}
			catch (System.Exception error) {
				u_engine.Units.u_engine.myplayer.mychat.add_text("Erreur envoi addobj" + error.Message);
			}
			finally {
				this.server.Contexts.UnlockList();
			}
		}

		
		/// <summary>
		/// Broadcasts "#newennemi" with four values: three values plus a fourth value line. This is
		/// the same block shape ServerConnect sends for each enemy, where the last line is the type
		/// name.
		/// </summary>
		public void send_new_ennemi(string p1, string p2, string p3, string p4) {
			try {
				while (this.locked) {
					;
				}
				
				Borland.Vcl.TList contexts = this.server.Contexts.LockList();
				
				for (int index = 0; index < contexts.Count; index++) {
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn("#newennemi");
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p1);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p2);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p3);
					(contexts.get_Items(index) as IdContext.TIdContext).Connection.IOHandler.WriteLn(p4);
				}
			}
			catch (System.Exception error) {
				u_engine.Units.u_engine.myplayer.mychat.add_text("Erreur envoi newennemi" + error.Message);
			}
			finally {
				this.server.Contexts.UnlockList();
			}
		}
		
		public void Free() {
			TObjectHelper.Free(this);
		}
	}
}

namespace u_server.Units
{
    public sealed class u_server
    {
    }
}
