/*
 * Models one player: grid position, stats, inventory, target and network link, in one of three
 * modes picked by a char: 'c' client, 's' server or 'o'. The constructor fills the inventory,
 * derives stats from the equipped items, and in non-client modes builds the shared engine mesh;
 * client mode builds it later in connection(). render_player runs once per frame: the first call
 * loads assets and places the player on the start cell, and each tenth call after that runs
 * player_avance, which moves one A* step, updates the shared occupancy map and reports the move.
 * selection stores a target that AttackEnemy damages, swap-removes when it dies, and reports. Most
 * shared state goes through the static fields of u_engine (mymesh, myform, mymenu, myplayer).
 */
namespace u_player {
    public class c_player {
        /// <summary>
        /// Grid row of the player; the render transform maps it to the Z axis.
        /// </summary>
        internal int player_y;
        
        /// <summary>
        /// Grid column of the player; set from the mesh start cell on the first render and then by
        /// each A* step.
        /// </summary>
        internal int player_x;
        
        internal bool isconnected;
        
        /// <summary>
        /// Set to 1000 in the constructor, apart from carac.Life, which the combat code uses.
        /// </summary>
        internal int Life;
        
        /// <summary>
        /// Floor of the mesh start cell, read in load_player in non-client modes.
        /// </summary>
        internal int etage_actif;
        
        /// <summary>
        /// False until the first render_player call; that call loads assets instead of drawing.
        /// </summary>
        internal bool is_loaded;
        
        /// <summary>
        /// Frame countdown: when it reaches zero, render_player resets it to 10 and moves the
        /// player one step.
        /// </summary>
        internal int next_step;
        
        /// <summary>
        /// Host to connect to in client mode; unused by the other modes.
        /// </summary>
        internal string host_;
        
        /// <summary>
        /// Sound effects loaded from fixed relative paths in the constructor.
        /// </summary>
        internal u_sound.c_sound tiny_pas;
        
        internal u_sound.c_sound tiny_hit;
        
        internal u_sound.c_sound tiny_hitted;
        
        public string map_name;
        
        /// <summary>
        /// Network endpoint, created in connection() as either a server or a client, so it is null
        /// before that call.
        /// </summary>
        public u_server.C_server clientorserveur;
        
        public u_timer.C_timer timer;
        
        /// <summary>
        /// Timer armed with 2000 in the constructor.
        /// </summary>
        public u_timer.C_timer attaque;
        
        /// <summary>
        /// Current floor index, used to index the map arrays and sent in every network message.
        /// </summary>
        public int etage;
        
        public u_chatform.c_chat mychat;
        
        /// <summary>
        /// 'c', 's' or 'o'; selects the branch in most methods, and any other value skips every
        /// mode-specific step.
        /// </summary>
        public char game_type;
        
        public Microsoft.DirectX.Direct3D.Mesh player_mesh;
        
        public Microsoft.DirectX.Direct3D.Texture player_texture;
        
        /// <summary>
        /// Current target: its coordinates, its kind string, whether it exists, and either its
        /// indices in the map and enemy arrays (non-client) or a network id (client).
        /// </summary>
        public u_ia.Selection selection_pos;
        
        /// <summary>
        /// Player stats: each stat keeps an init base, a stuff value that includes equipment,
        /// sometimes an actuel value, and sometimes an emplacement_libre slot counter.
        /// </summary>
        public t_carac_player carac;
        
        /// <summary>
        /// Skin textures; render_player picks one from the menu player name.
        /// </summary>
        public Microsoft.DirectX.Direct3D.Texture texture_garnovan;
        
        public Microsoft.DirectX.Direct3D.Texture texture_clad;
        
        public Microsoft.DirectX.Direct3D.Texture texture_cyberix;
        
        public Microsoft.DirectX.Direct3D.Texture texture_mouton;

        /// <summary>
        /// Score on the server, raised on each kill according to the enemy kind.
        /// </summary>
        public int pointsres;

        /// <summary>
        /// Count of enemies still alive, lowered on each server-side kill; when it reaches zero the
        /// server broadcasts a win message.
        /// </summary>
        public int ngbennemis;

        public u_jresau.c_res_joueur myreseau;

        /// <summary>
        /// Maps enemy coordinates to network ids and back; created only in client mode.
        /// </summary>
        public u_resennemi.c_res_ennemi myreseauennemis;

        /// <summary>
        /// Set true in the constructor; while it stays true, player_avance never sets arrive.
        /// </summary>
        public bool HasDeparted;

        /// <summary>
        /// Set by player_avance when the path has one node left and HasDeparted is not true; never
        /// reset here.
        /// </summary>
        public bool arrive;

        /// <summary>
        /// Inventory of eight entries, filled by init_obj_carac; the equip flag of each entry
        /// drives the stat rules.
        /// </summary>
        public u_load.t_contenu[] tab_contenu;

        public string pseudo_;

        public u_astar.C_Astar myastar;

        public u_partic.TParticle particle;

        /// <summary>
        /// Holds monte and descend flags, both cleared in the constructor.
        /// </summary>
        public t_montedescend prout_etage;

        /// <summary>
        /// host_or_map is the host in client mode and the map name in the other modes; either way
        /// it is also stored in map_name.
        /// </summary>
        public c_player(char s_or_c_or_o, string pseudo, string host_or_map) {
            // Server and 'o' modes build the global mesh here; client mode only keeps the host and
            // creates the enemy id table, and gets its mesh and A* in connection().
            switch (s_or_c_or_o) {
                case 'c':
                    this.game_type = 'c';
                    this.pseudo_ = pseudo;
                    this.host_ = host_or_map;
                    this.myreseauennemis = new u_resennemi.c_res_ennemi();
                    break;
                case 's':
                    this.game_type = 's';
                    u_engine.Units.u_engine.mymesh = new u_mesh.c_mesh(host_or_map, this.game_type);
                    this.pseudo_ = pseudo;
                    this.myastar = new u_astar.C_Astar();
                    break;
                case 'o':
                    this.game_type = 'o';
                    u_engine.Units.u_engine.mymesh = new u_mesh.c_mesh(host_or_map, this.game_type);
                    this.myastar = new u_astar.C_Astar();
                    break;
            }

            // The chat is created on myform.Device3D, so the engine form and device must exist
            // before any player is built.
            this.tiny_pas = new u_sound.c_sound("Sound\\pastiny.wav");
            this.tiny_hit = new u_sound.c_sound("Sound\\attaqueasus.wav");
            this.tiny_hitted = new u_sound.c_sound("Sound\\attaqueennemi.wav");
            this.mychat = new u_chatform.c_chat(u_engine.Units.u_engine.myform.Device3D, 0, 0);
            this.map_name = host_or_map;
            this.is_loaded = false;
            // init_obj_carac must run before gestion_catac, which reads the inventory it fills;
            // Life.actuel is copied after both so it starts at Life.stuff (100).
            this.init_obj_carac();
            this.gestion_catac();
            // Starts life at the maximum and armour at 200, which suicide spends before it takes
            // full damage.
            this.carac.Life.actuel = this.carac.Life.stuff;
            this.carac.niveau.actuel = 1;
            this.carac.armure.actuel = 200;
            this.HasDeparted = true;
            // The first step happens after ten loaded frames.
            this.next_step = 10;
            this.myreseau = new u_jresau.c_res_joueur();
            this.etage = 0;
            this.timer = new u_timer.C_timer();
            this.Life = 1000;
            this.attaque = new u_timer.C_timer();
            // Arm(2000) starts the timer used for attack pacing.
            this.attaque.Arm(2000);
            this.prout_etage.monte = false;
            this.prout_etage.descend = false;
            // Client mode has no mesh yet at this point, so only server and 'o' load floor 0 of
            // the mesh.
            if (this.game_type != 'c') {
                u_engine.Units.u_engine.mymesh.loader_mesh(u_engine.Units.u_engine.myform.Device3D, this.etage);
            }
            this.pointsres = 0;
        }
        
        /// <summary>
        /// Called by render_player on the first frame; it loads the player mesh and all four skin
        /// textures onto the given device, and in non-client modes also reloads the mesh at the
        /// floor of its start cell.
        /// </summary>
        public virtual void load_player(Microsoft.DirectX.Direct3D.Device dev_) {
            if (this.game_type != 'c') {
                this.etage_actif = u_engine.Units.u_engine.mymesh.dep_eta().etage;
            }

            // Asset paths are relative to the working directory.
            this.player_mesh = Microsoft.DirectX.Direct3D.Mesh.FromFile("meshes\\joueur.x", Microsoft.DirectX.Direct3D.MeshFlags.SystemMemory, dev_);
            this.texture_garnovan = Microsoft.DirectX.Direct3D.TextureLoader.FromFile(dev_, "meshes\\garnovan.png");
            this.texture_clad = Microsoft.DirectX.Direct3D.TextureLoader.FromFile(dev_, "meshes\\nomad.png");
            this.texture_cyberix = Microsoft.DirectX.Direct3D.TextureLoader.FromFile(dev_, "meshes\\cyberix.png");
            this.texture_mouton = Microsoft.DirectX.Direct3D.TextureLoader.FromFile(dev_, "meshes\\mouton.png");
            if (this.game_type != 'c') {
                u_engine.Units.u_engine.mymesh.loader_mesh(dev_, u_engine.Units.u_engine.mymesh.dep_eta().etage);
            }

            // The chat is shown only after the assets are loaded.
            this.mychat.SetVisible(true);
        }

        /// <summary>
        /// Returns both coordinates through ref parameters.
        /// </summary>
        public virtual void get_coord(ref int x_, ref int y_) {
            x_ = this.player_x;
            y_ = this.player_y;
        }
        
        /// <summary>
        /// Per-frame entry. The first call only loads assets and moves the player to the mesh start
        /// cell; later calls set the world transform and the skin texture, and advance along the
        /// path every tenth call.
        /// </summary>
        public virtual void render_player(Microsoft.DirectX.Direct3D.Device form_dev) {
            if (this.is_loaded) {
                // Rotates the model a quarter turn about Z, then a negative quarter turn about X,
                // then moves it to the cell centre: grid (3,7) becomes (3.5, 0, 7.5).
                form_dev.Transform.World = Microsoft.DirectX.Matrix.Multiply(Microsoft.DirectX.Matrix.Multiply(Microsoft.DirectX.Matrix.RotationZ(((float)(1.5707964))), Microsoft.DirectX.Matrix.RotationX(((float)(-1.5707964)))), Microsoft.DirectX.Matrix.Translation(((float)(this.player_x + 0.5)), 0, ((float)(this.player_y + 0.5))));
                // Three exact menu names pick their own skin; any other name, including an empty
                // one, gets the default texture.
                if (u_engine.Units.u_engine.mymenu.player_name == "titou") {
                    form_dev.SetTexture(0, this.texture_garnovan);
                }
                else if (u_engine.Units.u_engine.mymenu.player_name == "clad") {
                    form_dev.SetTexture(0, this.texture_clad);
                }
                else if (u_engine.Units.u_engine.mymenu.player_name == "xoy") {
                    form_dev.SetTexture(0, this.texture_cyberix);
                }
                else {
                    form_dev.SetTexture(0, this.texture_mouton);
                }

                // With next_step at 10, the tenth loaded frame hits zero, resets to 10 and takes
                // one step.
                this.next_step = (this.next_step - 1);
                if (this.next_step <= 0) {
                    this.next_step = 10;
                    this.player_avance();
                }
            }
            else {
                // is_loaded is set before loading, so this branch runs only once even if the
                // render loop calls again.
                this.is_loaded = true;
                this.load_player(form_dev);
                this.player_x = u_engine.Units.u_engine.mymesh.dep_eta().X;
                this.player_y = u_engine.Units.u_engine.mymesh.dep_eta().Y;
            }
        }

        /// <summary>
        /// Starts a new A* search from the current cell to the target on the current floor, using
        /// the mesh size and map2 as the grid; myastar must exist, which client mode makes in
        /// connection().
        /// </summary>
        public virtual void calcul_astar(int to_x, int to_y) {
            this.myastar.init_sg(this.player_x, this.player_y, to_x, to_y, this.etage, u_engine.Units.u_engine.mymesh.taillex, u_engine.Units.u_engine.mymesh.tailley, u_engine.Units.u_engine.mymesh.map2);
        }

        public virtual int get_x() {
            return this.player_x;
        }

        public virtual int get_y() {
            return this.player_y;
        }
        
        /// <summary>
        /// Moves one cell along the A* path, updates who occupies the cells on the shared map, and
        /// reports the move over the network according to the mode.
        /// </summary>
        public virtual void player_avance() {
            System.Int32 old_player_x;
            System.Int32 old_player_y;
            u_astar.T_Move t_;
            old_player_x = this.player_x;
            old_player_y = this.player_y;
            // retourne gives the next cell from the current position, which may be the same cell.
            t_ = this.myastar.retourne(this.player_x, this.player_y);
            this.player_x = t_.x;
            this.player_y = t_.y;
            // With one node left and HasDeparted not true the player counts as arrived and the map
            // is left as it is; in every other case the old cell is cleared and the new one
            // marked.
            if (((this.myastar.chemin != null)
                        && (this.myastar.chemin.Length == 1))
                        && (this.HasDeparted != true)) {
                this.arrive = true;
            }
            else {
                // The occupancy update indexes map1 by the floor of u_engine.myplayer, not by this
                // instance's floor.
                u_engine.Units.u_engine.mymesh.map1[u_engine.Units.u_engine.myplayer.etage][old_player_x][old_player_y]._type = "none";
                u_engine.Units.u_engine.mymesh.map1[u_engine.Units.u_engine.myplayer.etage][old_player_x][old_player_y].Name = "none";
                u_engine.Units.u_engine.mymesh.map1[u_engine.Units.u_engine.myplayer.etage][this.player_x][this.player_y]._type = "joueur";
                u_engine.Units.u_engine.mymesh.map1[u_engine.Units.u_engine.myplayer.etage][this.player_x][this.player_y].Name = "joueur";
            }

            // The server broadcasts on every step, even when the cell did not change; a client
            // sends only when it really moved; 'o' sends nothing.
            if ((this.game_type == 's')
                        || ((this.game_type == 'c')
                            && ((old_player_x != this.player_x)
                                || (old_player_y != this.player_y)))) {
                // Both messages carry old x, old y, floor, new x, new y, floor as strings, with
                // the same floor twice.
                if (this.game_type == 's') {
                    this.clientorserveur.Send_newpos_allclients(Borland.Vcl.Units.SysUtils.IntToStr(old_player_x), Borland.Vcl.Units.SysUtils.IntToStr(old_player_y), Borland.Vcl.Units.SysUtils.IntToStr(this.etage), Borland.Vcl.Units.SysUtils.IntToStr(this.player_x), Borland.Vcl.Units.SysUtils.IntToStr(this.player_y), Borland.Vcl.Units.SysUtils.IntToStr(this.etage));
                }
                else {
                    this.clientorserveur.new_posclient(Borland.Vcl.Units.SysUtils.IntToStr(old_player_x), Borland.Vcl.Units.SysUtils.IntToStr(old_player_y), Borland.Vcl.Units.SysUtils.IntToStr(this.etage), Borland.Vcl.Units.SysUtils.IntToStr(this.player_x), Borland.Vcl.Units.SysUtils.IntToStr(this.player_y), Borland.Vcl.Units.SysUtils.IntToStr(this.etage));
                }
            }
        }
        
        /// <summary>
        /// Sets up networking for the mode; nothing is sent or received in 'o' mode, which only
        /// gets particles.
        /// </summary>
        public virtual void connection() {
            // Particles are created first because AttackEnemy uses particle in every non-client
            // mode.
            this.InitParticles(u_engine.Units.u_engine.myform.Device3D);
            if (this.game_type == 's') {
                // The server listens on fixed port 4545 and is given the pseudo and map name.
                this.clientorserveur = new u_server.C_server();
                this.clientorserveur.connectserver(4545, this.pseudo_, this.map_name);
                this.myreseau = new u_jresau.c_res_joueur();
            }
            else if (this.game_type == 'c') {
                this.myreseau = new u_jresau.c_res_joueur();
                this.clientorserveur = new u_server.C_server();
                this.clientorserveur.connectclient(4545, this.host_, this.pseudo_);
                // A client builds its mesh from a fixed local file only after connecting, then
                // loads the start floor and creates its A* and in-game menu, which the constructor
                // skipped in client mode.
                u_engine.Units.u_engine.mymesh = new u_mesh.c_mesh("titoujtecul.tmp", this.game_type);
                u_engine.Units.u_engine.mymesh.loader_mesh(u_engine.Units.u_engine.myform.Device3D, u_engine.Units.u_engine.mymesh.dep_eta().etage);
                this.myastar = new u_astar.C_Astar();
                // The in-game menu receives the stats and inventory of u_engine.myplayer, so this
                // must run after that global is set.
                u_engine.Units.u_engine.mymenu_in_game = new u_menu_in_game.c_menu_in_game(u_engine.Units.u_engine.myform.Device3D, u_engine.Units.u_engine.myplayer.carac, u_engine.Units.u_engine.myplayer.tab_contenu, u_engine.Units.u_engine.mymenu.player_name);
            }
        }

        /// <summary>
        /// 'o' shows the text only in the local chat; server and client send "pseudo : text" over
        /// the network.
        /// </summary>
        public virtual void send_message(string msg_) {
            switch (this.game_type) {
                case 'o':
                    this.mychat.add_text(msg_);
                    break;
                case 's':
                    this.clientorserveur.Send_msg_allclients((this.pseudo_ + (" : " + msg_)));
                    break;
                case 'c':
                    this.clientorserveur.msg_client((this.pseudo_ + (" : " + msg_)));
                    break;
            }
        }

        /// <summary>
        /// Records the clicked target. Outside client mode it also finds the target's indices in
        /// the per-floor object table; in client mode it stores the network id of the enemy
        /// instead.
        /// </summary>
        public virtual void selection(int x, int y, string t, ref u_load.t_object[][] map) {
            System.Int32 j;
            System.Int32 cnt;
            if (u_engine.Units.u_engine.myplayer.game_type != 'c') {
                this.selection_pos.x = x;
                this.selection_pos.y = y;
                this.selection_pos.exist = true;
                this.selection_pos.EnemyKind = t;
                // Scans every group j and every entry cnt on the current floor for the clicked
                // cell; if several match, the last one wins, and if none match, posi and posj keep
                // the values from an earlier selection.
                for (j = 0; (j <= ((map[u_engine.Units.u_engine.myplayer.etage] == null ? 0 : map[u_engine.Units.u_engine.myplayer.etage].Length) - 1)); j = (j + 1)) {
                    for (cnt = 0; (cnt <= ((map[u_engine.Units.u_engine.myplayer.etage][j].tab_etage == null ? 0 : map[u_engine.Units.u_engine.myplayer.etage][j].tab_etage.Length) - 1)); cnt = (cnt + 1)) {
                        if ((map[u_engine.Units.u_engine.myplayer.etage][j].tab_etage[cnt].x == x)
                                    && ((map[u_engine.Units.u_engine.myplayer.etage][j].tab_etage[cnt].y == y))) {
                            this.selection_pos.posi = j;
                            this.selection_pos.posj = cnt;
                        }
                    }
                }
            }
            else {
                // In client mode the selection is identified only by the id that the enemy table
                // gives for the cell and floor.
                this.selection_pos.x = x;
                this.selection_pos.y = y;
                this.selection_pos.id = u_engine.Units.u_engine.myplayer.myreseauennemis.coord_to_id(x, y, u_engine.Units.u_engine.myplayer.etage);
                this.selection_pos.exist = true;
                this.selection_pos.EnemyKind = t;
            }
        }
        
        /// <summary>
        /// Hits the selected enemy. Outside client mode it applies damage locally, and on a kill
        /// awards experience, removes the enemy from every array and, on the server, updates and
        /// broadcasts the score. A client only asks the server to apply the hit.
        /// </summary>
        public virtual void AttackEnemy(ref u_load.objet_map[][][] mouton, ref u_load.t_object[][] map, ref u_ia.C_ennemi[] mechant) {
            System.Int32 totp;
            u_resennemi.r_ennemi pos;
            System.String s;
            if (u_engine.Units.u_engine.myplayer.game_type != 'c') {
                if (u_engine.Units.u_engine.myplayer.game_type == 's') {
                    // The server first tells clients about the hit, from the player cell to the
                    // enemy cell, with a trailing "0".
                    u_engine.Units.u_engine.myplayer.clientorserveur.send_joueur_hit(Borland.Vcl.Units.SysUtils.IntToStr(this.player_x), Borland.Vcl.Units.SysUtils.IntToStr(this.player_y), Borland.Vcl.Units.SysUtils.IntToStr(this.etage), Borland.Vcl.Units.SysUtils.IntToStr(mechant[u_engine.Units.u_engine.myplayer.selection_pos.posj].emplacement.x), Borland.Vcl.Units.SysUtils.IntToStr(mechant[u_engine.Units.u_engine.myplayer.selection_pos.posj].emplacement.y), Borland.Vcl.Units.SysUtils.IntToStr(this.etage), "0");
                }

                // mechant is indexed by posj, the inner index found by selection, and map by posi
                // and posj.
                u_engine.Units.u_engine.myplayer.particle.add_part_player(100, u_engine.Units.u_engine.myplayer.get_x(), u_engine.Units.u_engine.myplayer.get_y(), mechant[u_engine.Units.u_engine.myplayer.selection_pos.posj].emplacement.x, mechant[u_engine.Units.u_engine.myplayer.selection_pos.posj].emplacement.y);
                // Damage by kind: 50 for "Espion", 20 for "Kamikaze", 25 for any other kind.
                if (this.selection_pos.EnemyKind == "Espion") {
                    mechant[this.selection_pos.posj].Life.actuel = (mechant[this.selection_pos.posj].Life.actuel - 50);
                }
                else if (this.selection_pos.EnemyKind == "Kamikaze") {
                    mechant[this.selection_pos.posj].Life.actuel = (mechant[this.selection_pos.posj].Life.actuel - 20);
                }
                else {
                    mechant[this.selection_pos.posj].Life.actuel = (mechant[this.selection_pos.posj].Life.actuel - 25);
                }

                // Death is life below 1; experience by kind is 10, 40 or 30.
                if (mechant[this.selection_pos.posj].Life.actuel < 1) {
                    if (this.selection_pos.EnemyKind == "Espion") {
                        this.carac.Experience.actuel = (this.carac.Experience.actuel + 10);
                    }
                    else if (this.selection_pos.EnemyKind == "Kamikaze") {
                        this.carac.Experience.actuel = (this.carac.Experience.actuel + 40);
                    }
                    else {
                        this.carac.Experience.actuel = (this.carac.Experience.actuel + 30);
                    }

                    // Levels are gained only in 'o' mode, and several at once while the experience
                    // covers the threshold.
                    if (this.game_type == 'o') {
                        while ((this.carac.Experience.stuff <= this.carac.Experience.actuel)) {
                            this.particle.add_part_lvlup(100, this.get_x(), this.get_y(), this.get_x(), this.get_y());
                            this.carac.Experience.actuel = (this.carac.Experience.actuel - this.carac.Experience.stuff);
                            this.carac.niveau.actuel = (this.carac.niveau.actuel + 1);
                            // Each level subtracts the threshold, then raises it by 1.5 and the
                            // maximum life by 1.3, healing by the gain: 130 of 100 experience
                            // gives level +1, 30 left, threshold 150, max life 130, life +30.
                            this.carac.Experience.stuff = (int)System.Math.Round((1.5 * this.carac.Experience.stuff));
                            totp = (int)System.Math.Round((this.carac.Life.stuff * 1.3));
                            this.carac.Life.actuel = (this.carac.Life.actuel + (totp - this.carac.Life.stuff));
                            this.carac.Life.stuff = totp;
                        }
                    }

                    // The kind stored in the map cell is read before the cell is cleared, because
                    // the server scoring below needs it.
                    s = mouton[u_engine.Units.u_engine.myplayer.etage][mechant[u_engine.Units.u_engine.myplayer.selection_pos.posj].emplacement.x][mechant[u_engine.Units.u_engine.myplayer.selection_pos.posj].emplacement.y]._type;
                    mouton[u_engine.Units.u_engine.myplayer.etage][mechant[u_engine.Units.u_engine.myplayer.selection_pos.posj].emplacement.x][mechant[u_engine.Units.u_engine.myplayer.selection_pos.posj].emplacement.y]._type = "none";
                    mouton[u_engine.Units.u_engine.myplayer.etage][mechant[u_engine.Units.u_engine.myplayer.selection_pos.posj].emplacement.x][mechant[u_engine.Units.u_engine.myplayer.selection_pos.posj].emplacement.y].Name = "none";
                    // Swap-remove: the last entry of the group overwrites the dead one, and the
                    // array is shrunk by one further down.
                    map[u_engine.Units.u_engine.myplayer.etage][this.selection_pos.posi].tab_etage[this.selection_pos.posj] = map[u_engine.Units.u_engine.myplayer.etage][this.selection_pos.posi].tab_etage[(map[u_engine.Units.u_engine.myplayer.etage][this.selection_pos.posi].tab_etage.Length - 1)];
                    // The dead enemy's coordinates are kept in selection_pos before its slot is
                    // overwritten, because the deletion message below sends them.
                    this.selection_pos.x = mechant[this.selection_pos.posj].emplacement.x;
                    this.selection_pos.y = mechant[this.selection_pos.posj].emplacement.y;
                    // The same swap-remove on the enemy array; the moved enemy's SlotColumn is set
                    // to its new index so its slot stays correct.
                    mechant[this.selection_pos.posj] = mechant[(mechant.Length - 1)];
                    mechant[this.selection_pos.posj].SlotColumn = this.selection_pos.posj;
                    // Both arrays lose their last element, which is now a duplicate; then the
                    // selection is marked as gone.
                    System.Array.Resize(ref map[u_engine.Units.u_engine.myplayer.etage][this.selection_pos.posi].tab_etage, (map[u_engine.Units.u_engine.myplayer.etage][this.selection_pos.posi].tab_etage.Length - 1));
                    System.Array.Resize(ref mechant, (mechant.Length - 1));
                    this.selection_pos.exist = false;
                    // On the server, points by kind are 1 for "Espion", 3 for "Kamikaze", 2 for
                    // "Ennemi dynamique" and none for other kinds.
                    if (u_engine.Units.u_engine.myplayer.game_type == 's') {
                        if (s == "Espion") {
                            this.pointsres = (this.pointsres + 1);
                        }
                        else if (s == "Kamikaze") {
                            this.pointsres = (this.pointsres + 3);
                        }
                        else if (s == "Ennemi dynamique") {
                            this.pointsres = (this.pointsres + 2);
                        }

                        // Remaining enemies drop by one, then clients get the deletion and the new
                        // score.
                        this.ngbennemis = (this.ngbennemis - 1);
                        u_engine.Units.u_engine.myplayer.clientorserveur.send_ennemi_del_pos(Borland.Vcl.Units.SysUtils.IntToStr(this.selection_pos.x), Borland.Vcl.Units.SysUtils.IntToStr(this.selection_pos.y), Borland.Vcl.Units.SysUtils.IntToStr(this.etage));
                        u_engine.Units.u_engine.myplayer.clientorserveur.Send_msg_allclients((u_engine.Units.u_engine.myplayer.pseudo_ + (" a " + (Borland.Vcl.Units.SysUtils.IntToStr(this.pointsres) + " points."))));
                        // The win message is sent only when the count lands exactly on zero.
                        if ((u_engine.Units.u_engine.myplayer.ngbennemis == 0)) {
                            u_engine.Units.u_engine.myplayer.clientorserveur.Send_msg_allclients((u_engine.Units.u_engine.myplayer.pseudo_ + (" a " + ("gagné avec " + (Borland.Vcl.Units.SysUtils.IntToStr(this.pointsres) + " points.")))));
                        }
                    }
                }
                else {
                    // A survivor turns on the player through the engine's enemy manager.
                    u_engine.Units.u_engine.myennemis.aggro(u_engine.Units.u_engine.myplayer.selection_pos, u_engine.Units.u_engine.myplayer.player_x, u_engine.Units.u_engine.myplayer.player_y);
                }
            }
            else {
                // A client turns the selected id back into coordinates and sends the hit to the
                // server, which applies the damage.
                pos = this.myreseauennemis.id_to_coord(this.selection_pos.id);
                u_engine.Units.u_engine.myplayer.clientorserveur.send_hitennemi(Borland.Vcl.Units.SysUtils.IntToStr(this.player_x), Borland.Vcl.Units.SysUtils.IntToStr(this.player_y), Borland.Vcl.Units.SysUtils.IntToStr(this.etage), Borland.Vcl.Units.SysUtils.IntToStr(pos.x), Borland.Vcl.Units.SysUtils.IntToStr(pos.y), Borland.Vcl.Units.SysUtils.IntToStr(this.etage), Borland.Vcl.Units.SysUtils.IntToStr(0));
            }
        }
        
        /// <summary>
        /// Applies force damage to the player and, on the server, reports the hit from cell (x,y)
        /// to cell (px,py) on the current floor.
        /// </summary>
        public virtual void suicide(int force, int x, int y, int px, int py) {
            // While armour is above zero, armour and life each take half the force: with armour
            // 200 and force 40, armour becomes 180 and life drops by 20. Math.Round rounds halves
            // to even, so force 5 costs 2 of each.
            if (this.carac.armure.actuel > 0) {
                this.carac.armure.actuel = (this.carac.armure.actuel - (int)System.Math.Round((0.5 * force)));
                this.carac.Life.actuel = (this.carac.Life.actuel - (int)System.Math.Round((0.5 * force)));
            }
            else {
                // Once armour is zero or below, life takes the full force.
                this.carac.Life.actuel = (this.carac.Life.actuel - force);
            }

            if (this.game_type == 's') {
                this.clientorserveur.send_joueur_hit(Borland.Vcl.Units.SysUtils.IntToStr(x), Borland.Vcl.Units.SysUtils.IntToStr(y), Borland.Vcl.Units.SysUtils.IntToStr(this.etage), Borland.Vcl.Units.SysUtils.IntToStr(px), Borland.Vcl.Units.SysUtils.IntToStr(py), Borland.Vcl.Units.SysUtils.IntToStr(this.etage), Borland.Vcl.Units.SysUtils.IntToStr(0));
            }
        }
        
        /// <summary>
        /// Builds the starting inventory and the base stats; gestion_catac must run after it to add
        /// the bonuses of the equipped items.
        /// </summary>
        public virtual void init_obj_carac() {
            // Array.Resize creates the eight-entry array when tab_contenu is still null.
            System.Array.Resize(ref this.tab_contenu, 8);
            this.tab_contenu[0].Name = "or";
            this.tab_contenu[0]._type = "Argent";
            this.tab_contenu[0].quantite = 42;
            this.tab_contenu[0].equip = false;
            this.tab_contenu[1].Name = "ram128";
            this.tab_contenu[1]._type = "Ram";
            this.tab_contenu[1].icone = "briveria menu\\icone\\ram 128.png";
            this.tab_contenu[1].carac1 = 4;
            this.tab_contenu[1].quantite = 1;
            this.tab_contenu[1].equip = true;
            this.tab_contenu[1].cpos = 'd';
            this.tab_contenu[2].Name = "Amd turion";
            this.tab_contenu[2]._type = "Processeur";
            this.tab_contenu[2].icone = "briveria menu\\icone\\amd1.png";
            this.tab_contenu[2].carac1 = 5;
            this.tab_contenu[2].quantite = 1;
            this.tab_contenu[2].equip = true;
            this.tab_contenu[2].cpos = 'd';
            this.tab_contenu[3].Name = "Maxtor 10";
            this.tab_contenu[3]._type = "Disque dur";
            this.tab_contenu[3].icone = "briveria menu\\icone\\dd100.png";
            this.tab_contenu[3].carac1 = 6;
            this.tab_contenu[3].quantite = 1;
            this.tab_contenu[3].equip = true;
            this.tab_contenu[3].cpos = 'd';
            this.tab_contenu[4].Name = "FX 4200";
            this.tab_contenu[4]._type = "Carte graphique";
            this.tab_contenu[4].icone = "briveria menu\\icone\\g1.png";
            this.tab_contenu[4].carac1 = 5;
            this.tab_contenu[4].quantite = 1;
            this.tab_contenu[4].equip = true;
            this.tab_contenu[4].cpos = 'd';
            this.tab_contenu[5].Name = "Gourdin";
            this.tab_contenu[5]._type = "Armes";
            this.tab_contenu[5].icone = "briveria menu\\icone\\arme1.png";
            this.tab_contenu[5].carac1 = 2;
            this.tab_contenu[5].carac2 = 10;
            this.tab_contenu[5].quantite = 1;
            this.tab_contenu[5].equip = true;
            this.tab_contenu[5].cpos = 'd';
            this.tab_contenu[6].Name = "Ram256";
            this.tab_contenu[6]._type = "Ram";
            this.tab_contenu[6].icone = "briveria menu\\icone\\ram 256.png";
            this.tab_contenu[6].carac1 = 6;
            this.tab_contenu[6].quantite = 1;
            this.tab_contenu[6].equip = false;
            this.tab_contenu[7].Name = "X1300";
            this.tab_contenu[7]._type = "Carte graphique";
            this.tab_contenu[7].icone = "briveria menu\\icone\\g2.png";
            this.tab_contenu[7].carac1 = 6;
            this.tab_contenu[7].quantite = 1;
            this.tab_contenu[7].equip = false;
            // Each stat's init is its base and stuff is the value that includes equipment; both
            // start equal.
            this.carac.niveau.init = 1;
            this.carac.Life.init = 100;
            this.carac.Life.stuff = 100;
            this.carac.Experience.init = 100;
            this.carac.Experience.actuel = 0;
            this.carac.Experience.stuff = 100;
            this.carac.force.init = 10;
            this.carac.force.stuff = 10;
            this.carac.discretion.init = 5;
            this.carac.discretion.stuff = 5;
            this.carac.degats.init = 5;
            this.carac.degats.stuff = 5;
            this.carac.portee.init = 1;
            this.carac.portee.stuff = 1;
            this.carac.taille.init = 4;
            this.carac.taille.stuff = 4;
            this.carac.armure.init = 10;
            this.carac.armure.stuff = 10;
            this.carac.vitesse.init = 10;
            this.carac.vitesse.stuff = 10;
            // Speed, strength and range each have two equipment slots, counted down as items are
            // applied.
            this.carac.vitesse.emplacement_libre = 2;
            this.carac.force.emplacement_libre = 2;
            this.carac.portee.emplacement_libre = 2;
        }
        
        /// <summary>
        /// Applies the bonus of every equipped inventory item to the stats, in inventory order,
        /// spending slots as it goes.
        /// </summary>
        public virtual void gestion_catac() {
            int cpt;
            for (cpt = 0; (cpt <= ((this.tab_contenu == null ? 0 : this.tab_contenu.Length) - 1)); cpt = (cpt + 1)) {
                // Unequipped entries (indices 0, 6 and 7 at start) are skipped.
                if (this.tab_contenu[cpt].equip == true) {
                    if ((this.tab_contenu[cpt]._type == "Ram")
                                && (this.carac.vitesse.emplacement_libre == 2)) {
                        // The first "Ram" item resets speed to base plus twice portee.stuff times
                        // its value; a second one adds only its raw value. At start: 10 + 2*1*4 =
                        // 18.
                        this.carac.vitesse.stuff = (this.carac.vitesse.init + ((this.carac.portee.stuff << 1) * this.tab_contenu[cpt].carac1));
                        this.carac.vitesse.emplacement_libre = (this.carac.vitesse.emplacement_libre - 1);
                    }
                    else if ((this.tab_contenu[cpt]._type == "Ram")
                                && (this.carac.vitesse.emplacement_libre == 1)) {
                        // Once both slots are used, further items of this kind match no branch and
                        // change nothing.
                        this.carac.vitesse.stuff = (this.carac.vitesse.stuff + this.tab_contenu[cpt].carac1);
                        this.carac.vitesse.emplacement_libre = (this.carac.vitesse.emplacement_libre - 1);
                    }
                    else if ((this.tab_contenu[cpt]._type == "Processeur")
                                && (this.carac.force.emplacement_libre == 2)) {
                        this.carac.force.stuff = (this.carac.force.init + ((this.carac.portee.stuff << 1) * this.tab_contenu[cpt].carac1));
                        this.carac.force.emplacement_libre = (this.carac.force.emplacement_libre - 1);
                    }
                    else if ((this.tab_contenu[cpt]._type == "Processeur")
                                && (this.carac.force.emplacement_libre == 1)) {
                        this.carac.force.stuff = (this.carac.force.stuff + this.tab_contenu[cpt].carac1);
                        this.carac.force.emplacement_libre = (this.carac.force.emplacement_libre - 1);
                    }
                    else if (this.tab_contenu[cpt]._type == "Carte graphique") {
                        // The graphics card sets discretion to 10 plus its value (15 at start),
                        // whatever was there before.
                        this.carac.discretion.stuff = (10 + this.tab_contenu[cpt].carac1);
                    }
                    else if (this.tab_contenu[cpt]._type == "Disque dur") {
                        // The disk sets size to base plus its value: 4 + 6 = 10 at start.
                        this.carac.taille.stuff = (this.carac.taille.init + this.tab_contenu[cpt].carac1);
                    }
                    else if ((this.tab_contenu[cpt]._type == "Armes")
                                && (this.carac.portee.emplacement_libre == 2)) {
                        // The first weapon sets range to 1 + 2*1*2 = 5, and damage is then
                        // computed from that new range: 5 + 2*5*10 = 105.
                        this.carac.portee.stuff = (this.carac.portee.init + ((this.carac.portee.stuff << 1) * this.tab_contenu[cpt].carac1));
                        // This line reads portee.stuff after the line above has changed it, so
                        // swapping the two lines changes the damage.
                        this.carac.degats.stuff = (this.carac.degats.init + ((this.carac.portee.stuff << 1) * this.tab_contenu[cpt].carac2));
                        this.carac.portee.emplacement_libre = (this.carac.portee.emplacement_libre - 1);
                    }
                    else if ((this.tab_contenu[cpt]._type == "Armes")
                                && (this.carac.portee.emplacement_libre == 1)) {
                        // A second weapon bases range and damage on niveau.stuff instead of adding
                        // to them.
                        this.carac.portee.stuff = (this.carac.niveau.stuff + this.tab_contenu[cpt].carac1);
                        this.carac.degats.stuff = (this.carac.niveau.stuff + this.tab_contenu[cpt].carac2);
                        this.carac.portee.emplacement_libre = (this.carac.portee.emplacement_libre - 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Equips one inventory entry and applies its bonus. It does not check whether the entry is
        /// already equipped, and when no slot is free it only sets the flag.
        /// </summary>
        public virtual void update_equip_obj(int posi) {
            this.tab_contenu[posi].equip = true;
            if ((this.tab_contenu[posi]._type == "Ram")
                        && (this.carac.vitesse.emplacement_libre == 2)) {
                // Unlike gestion_catac, the first "Ram" and "Processeur" items here scale by twice
                // niveau.stuff.
                this.carac.vitesse.stuff = (this.carac.vitesse.init + ((this.carac.niveau.stuff << 1) * this.tab_contenu[posi].carac1));
                this.carac.vitesse.emplacement_libre = (this.carac.vitesse.emplacement_libre - 1);
            }
            else if ((this.tab_contenu[posi]._type == "Ram")
                        && (this.carac.vitesse.emplacement_libre == 1)) {
                this.carac.vitesse.stuff = (this.carac.vitesse.stuff + this.tab_contenu[posi].carac1);
                this.carac.vitesse.emplacement_libre = (this.carac.vitesse.emplacement_libre - 1);
            }
            else if ((this.tab_contenu[posi]._type == "Processeur")
                        && (this.carac.force.emplacement_libre == 2)) {
                this.carac.force.stuff = (this.carac.force.init + ((this.carac.niveau.stuff << 1) * this.tab_contenu[posi].carac1));
                this.carac.force.emplacement_libre = (this.carac.force.emplacement_libre - 1);
            }
            else if ((this.tab_contenu[posi]._type == "Processeur")
                        && (this.carac.force.emplacement_libre == 1)) {
                this.carac.force.stuff = (this.carac.force.stuff + this.tab_contenu[posi].carac1);
                this.carac.force.emplacement_libre = (this.carac.force.emplacement_libre - 1);
            }
            else if (this.tab_contenu[posi]._type == "Carte graphique") {
                // Card and disk overwrite their stat, so equipping a second one replaces the first
                // one's bonus.
                this.carac.discretion.stuff = (10 + this.tab_contenu[posi].carac1);
            }
            else if (this.tab_contenu[posi]._type == "Disque dur") {
                this.carac.taille.stuff = (this.carac.taille.init + this.tab_contenu[posi].carac1);
            }
            else if ((this.tab_contenu[posi]._type == "Armes")
                        && (this.carac.portee.emplacement_libre == 2)) {
                this.carac.portee.stuff = (this.carac.portee.init + ((this.carac.portee.stuff << 1) * this.tab_contenu[posi].carac1));
                this.carac.degats.stuff = (this.carac.degats.init + ((this.carac.portee.stuff << 1) * this.tab_contenu[posi].carac2));
                this.carac.portee.emplacement_libre = (this.carac.portee.emplacement_libre - 1);
            }
            else if ((this.tab_contenu[posi]._type == "Armes")
                        && (this.carac.portee.emplacement_libre == 1)) {
                this.carac.portee.stuff = (this.carac.portee.stuff + this.tab_contenu[posi].carac1);
                this.carac.degats.stuff = (this.carac.degats.stuff + this.tab_contenu[posi].carac2);
                this.carac.portee.emplacement_libre = (this.carac.portee.emplacement_libre - 1);
            }
        }
        
        /// <summary>
        /// Undoes one item's bonus using the slot counters: with one slot used the stat returns to
        /// its base, with both used the item's value is subtracted.
        /// </summary>
        public virtual void update_desequip_obj(int posi) {
            if ((this.tab_contenu[posi]._type == "Ram")
                        && (this.carac.vitesse.emplacement_libre == 1)) {
                // Going back to base assumes this item was the only one of its kind equipped.
                this.carac.vitesse.stuff = this.carac.vitesse.init;
                this.carac.vitesse.emplacement_libre = (this.carac.vitesse.emplacement_libre + 1);
            }
            else if ((this.tab_contenu[posi]._type == "Ram")
                        && (this.carac.vitesse.emplacement_libre == 0)) {
                this.carac.vitesse.stuff = (this.carac.vitesse.stuff - this.tab_contenu[posi].carac1);
                this.carac.vitesse.emplacement_libre = (this.carac.vitesse.emplacement_libre + 1);
            }
            else if ((this.tab_contenu[posi]._type == "Processeur")
                        && (this.carac.force.emplacement_libre == 1)) {
                this.carac.force.stuff = this.carac.force.init;
                this.carac.force.emplacement_libre = (this.carac.force.emplacement_libre + 1);
            }
            else if ((this.tab_contenu[posi]._type == "Processeur")
                        && (this.carac.force.emplacement_libre == 0)) {
                this.carac.force.stuff = (this.carac.force.stuff - this.tab_contenu[posi].carac1);
                this.carac.force.emplacement_libre = (this.carac.force.emplacement_libre + 1);
            }
            else if (this.tab_contenu[posi]._type == "Carte graphique") {
                // Card and disk return to their base whatever else is equipped.
                this.carac.discretion.stuff = this.carac.discretion.init;
            }
            else if (this.tab_contenu[posi]._type == "Disque dur") {
                this.carac.taille.stuff = this.carac.taille.init;
            }
            else if ((this.tab_contenu[posi]._type == "Armes")
                        && (this.carac.portee.emplacement_libre == 1)) {
                this.carac.portee.stuff = this.carac.portee.init;
                this.carac.degats.stuff = this.carac.degats.init;
                this.carac.portee.emplacement_libre = (this.carac.portee.emplacement_libre + 1);
            }
            else if ((this.tab_contenu[posi]._type == "Armes")
                        && (this.carac.portee.emplacement_libre == 0)) {
                this.carac.portee.stuff = (this.carac.portee.stuff - this.tab_contenu[posi].carac1);
                this.carac.degats.stuff = (this.carac.degats.stuff - this.tab_contenu[posi].carac2);
                this.carac.portee.emplacement_libre = (this.carac.portee.emplacement_libre + 1);
            }

            // The equip flag and position char are cleared even when no branch matched.
            this.tab_contenu[posi].equip = false;
            this.tab_contenu[posi].cpos = ' ';
        }
        
        /// <summary>
        /// Creates the particle system on the given device; called from connection().
        /// </summary>
        public virtual void InitParticles(Microsoft.DirectX.Direct3D.Device dev) {
            this.particle = new u_partic.TParticle(dev);
        }
        
        /// <summary>
        /// Releases this object through the Delphi object helper.
        /// </summary>
        public void Free() {
            Borland.Delphi.TObjectHelper.Free(this);
        }
    }
}
