/*
 * Runs the game's animated start menu, which has eight numbered screens: main, client/server
 * choice, client form, server form, solo form, quit confirmation, options and character choice.
 * Each screen is built from sliding button sprites, with six editable text fields and two feedback
 * sounds. The host calls show_texture every frame with the mouse position; it runs the enter and
 * exit animation chains, the hover effects and the drawing for the screen held in num_menu.
 * on_click reacts to a click either by setting goto_menu and starting the current screen's exit
 * chain, or by building the game objects in u_engine and closing the menu. on_key types into
 * whichever field focus names, and onresize moves every widget to a new window size. A screen
 * change finishes only when show_texture sees the outgoing chain reach its last widget and copies
 * goto_menu into num_menu, so clicks only take effect while frames keep being drawn.
 */
using Borland.Delphi;
using Borland.Vcl.Units;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System;

namespace u_menu
{
    /// <summary>
    /// Class-reference type passed as Self to the static Delphi-style helper methods at the end of
    /// c_menu.
    /// </summary>
    public class c_menuClass : TClass { }
    [TUnitName("u_menu")]
    public partial class c_menu
    {
        /// <summary>
        /// Labels shown in the resolution field, indexed by num_resol from 0 to 5. When OK or Apply
        /// is clicked, on_click turns indices 0 to 4 into change_size calls with the matching pixel
        /// sizes. Index 5 becomes set_max(true) instead.
        /// </summary>
        internal static readonly string[] resol = new string[] { "800 / 600", "1024 / 768", "1280 / 800", "1280 / 960", "1680 / 1050", "Maximisé" };
        /// <summary>
        /// Fog choices indexed by num_fog from 0 to 4. The selected string is shown in text_fog and
        /// also parsed with StrToInt into dist_fog, so every entry has to stay a plain integer.
        /// </summary>
        internal static readonly string[] fog_val = new string[] { "10", "15", "20", "30", "40" };
        /// <summary>
        /// Head of the main screen's chain. Every choice on screen 1 starts the exit by sending
        /// this sprite out, and show_texture makes the other main buttons follow it one after
        /// another.
        /// </summary>
        public u_animsprite.c_animsprite SoloButton;
        internal u_animsprite.c_animsprite MultiButton;
        internal u_animsprite.c_animsprite OptionButton;
        /// <summary>
        /// Tail of the main screen's chain. When it starts leaving, num_menu switches, and the
        /// other screens' guards keep drawing it until it reports est_dehors.
        /// </summary>
        internal u_animsprite.c_animsprite QuitButton;
        internal u_animsprite.c_animsprite SiteButton;
        internal u_animsprite.c_animsprite ClientButton;
        /// <summary>
        /// Tail of screen 2's chain. The guards on screens 1, 3, 4, 5, 6, 7 and 8 wait for it to be
        /// out before drawing their own widgets.
        /// </summary>
        internal u_animsprite.c_animsprite ServerButton;
        internal u_animsprite.c_animsprite ClientNameButton;
        internal u_animsprite.c_animsprite ClientNameBar;
        internal u_animsprite.c_animsprite ClientIpButton;
        internal u_animsprite.c_animsprite ClientIpBar;
        /// <summary>
        /// Tail of screen 3's chain, and also the client form's launch button; the guards on every
        /// other screen wait for it.
        /// </summary>
        internal u_animsprite.c_animsprite ClientPlayButton;
        internal u_animsprite.c_animsprite ServerNameButton;
        internal u_animsprite.c_animsprite ServerNameBar;
        internal u_animsprite.c_animsprite ServerMapButton;
        internal u_animsprite.c_animsprite ServerMapBar;
        /// <summary>
        /// Tail of screen 4's chain and the server form's launch button; the guards on every other
        /// screen wait for it.
        /// </summary>
        internal u_animsprite.c_animsprite ServerPlayButton;
        internal u_animsprite.c_animsprite SoloMapButton;
        internal u_animsprite.c_animsprite SoloMapBar;
        internal u_animsprite.c_animsprite SoloLoadButton;
        internal u_animsprite.c_animsprite SoloLoadBar;
        internal u_animsprite.c_animsprite SoloMapCheck;
        internal u_animsprite.c_animsprite SoloMapUncheck;
        /// <summary>
        /// Tail of screen 5's chain. It leads to the character screen rather than into a game.
        /// </summary>
        internal u_animsprite.c_animsprite SoloPlayButton;
        internal u_animsprite.c_animsprite ConfirmQuitButton;
        internal u_animsprite.c_animsprite YesButton;
        /// <summary>
        /// Tail of the quit screen's chain. Screens 1 to 5, 7 and 8 wait for it to be out.
        /// </summary>
        internal u_animsprite.c_animsprite NoButton;
        internal u_animsprite.c_animsprite ResolutionButton;
        internal u_animsprite.c_animsprite ResolutionBar;
        internal u_animsprite.c_animsprite ResolutionNextButton;
        internal u_animsprite.c_animsprite ResolutionPrevButton;
        internal u_animsprite.c_animsprite SoundButton;
        internal u_animsprite.c_animsprite SoundOnButton;
        internal u_animsprite.c_animsprite SoundOffButton;
        internal u_animsprite.c_animsprite FogButton;
        internal u_animsprite.c_animsprite FogBar;
        internal u_animsprite.c_animsprite FogNextButton;
        internal u_animsprite.c_animsprite FogPrevButton;
        internal u_animsprite.c_animsprite OkButton;
        internal u_animsprite.c_animsprite CancelButton;
        /// <summary>
        /// Tail of the options chain. Screens 1 to 6 wait for it to be out; screen 8 draws it while
        /// it leaves but does not wait.
        /// </summary>
        internal u_animsprite.c_animsprite ApplyButton;
        internal u_animsprite.c_animsprite TitouPlayerButton;
        internal u_animsprite.c_animsprite CladPlayerButton;
        internal u_animsprite.c_animsprite XoyPlayerButton;
        internal u_animsprite.c_animsprite MoutonPlayerButton;
        internal u_animsprite.c_animsprite PlayerNextButton;
        internal u_animsprite.c_animsprite PlayerPrevButton;
        /// <summary>
        /// Tail of the character screen's chain. Only the options screen's guard checks it.
        /// </summary>
        internal u_animsprite.c_animsprite PlayerPlayButton;
        /// <summary>
        /// Back button used by every screen except 1 and 6. Its hover and click area is the 180 by
        /// 30 box from (width-200, heigth-80) to (width-20, heigth-50), which is x 608..788 and y
        /// 554..584 at the starting size.
        /// </summary>
        internal u_animsprite.c_animsprite _retour;
        /// <summary>
        /// Screen currently driven by show_texture and on_click: 1 main, 2 client/server choice, 3
        /// client form, 4 server form, 5 solo form, 6 quit confirmation, 7 options, 8 character
        /// choice. A launch sets it to 0; after that, only the back-button code at the end of
        /// show_texture still runs.
        /// </summary>
        internal int num_menu;
        /// <summary>
        /// Destination screen chosen by on_click. show_texture copies it into num_menu only when
        /// the current screen's exit chain reaches its tail widget, so several clicks before then
        /// simply overwrite the target.
        /// </summary>
        internal int goto_menu;
        /// <summary>
        /// Screen whose entry has already been started. When num_menu differs from it, show_texture
        /// calls faire_venir on the new screen's head sprite once and then records the new number,
        /// so the head is triggered on the first frame only.
        /// </summary>
        internal int is_in_menu;
        /// <summary>
        /// Selected character on screen 8, kept between 1 and 4 by the arrow clicks. It picks which
        /// of the four character sprites is animated, hovered and drawn, and which name is stored
        /// in player_name at launch.
        /// </summary>
        internal int num_player;
        /// <summary>
        /// Hover-sound latch for the back button, kept apart from was_played. Hovering the back
        /// button and hovering a screen button therefore each make their own sound.
        /// </summary>
        internal bool was_played_retour;
        /// <summary>
        /// Sound played once when the pointer enters any hot area. The options screen mutes and
        /// unmutes it together with clik.
        /// </summary>
        internal u_sound.c_sound survol;
        /// <summary>
        /// Sound played on most successful clicks: focus changes, option arrows, checkbox swaps and
        /// launches.
        /// </summary>
        internal u_sound.c_sound clik;
        /// <summary>
        /// True when a solo game starts from the map path typed in solo_map, false when it starts
        /// from the save name in solo_charge. It also decides which row the SoloMapCheck sprite
        /// sits on, both in on_click and in onresize.
        /// </summary>
        internal bool select_map;
        internal Microsoft.DirectX.Direct3D.Sprite case_cocher;
        /// <summary>
        /// Editable fields written by on_key through focus. Each starts empty and hidden;
        /// show_texture places and reveals one when the chain moves past its bar, and hides it
        /// again when that bar starts leaving.
        /// </summary>
        internal u_font.u_text client_ipserveur;
        internal u_font.u_text client_pseudo;
        internal u_font.u_text serveur_pseudo;
        internal u_font.u_text serveur_map;
        internal u_font.u_text solo_map;
        internal u_font.u_text solo_charge;
        /// <summary>
        /// Read-only option labels showing resol[num_resol] and fog_val[num_fog]. Only the arrow
        /// clicks change their text; they are drawn only by the options branch of show_texture.
        /// </summary>
        internal u_font.u_text text_resol;
        internal u_font.u_text text_fog;
        /// <summary>
        /// Index into resol. Changing it does nothing to the window until OK or Apply is clicked,
        /// and Cancel does not reset it.
        /// </summary>
        internal int num_resol;
        /// <summary>
        /// Index into fog_val. Unlike num_resol, each change is written into dist_fog at once.
        /// </summary>
        internal int num_fog;
        /// <summary>
        /// Name of the field receiving keystrokes: "client_pseudo", "client_ip", "serveur_pseudo",
        /// "serveur_map", "solo_map", "solo_charger" or "none". on_key compares against these exact
        /// strings, so on_click and on_key have to use the same spelling for each field.
        /// </summary>
        internal string focus;
        /// <summary>
        /// Current layout size, starting at 808 by 634 and replaced by onresize. Every position and
        /// hit box is recomputed from these with integer division on each call; for example, 634/5
        /// gives 126 and 2*634/5 gives 253.
        /// </summary>
        internal int width;
        internal int heigth;
        /// <summary>
        /// Direct3D device kept for building the player, enemy and in-game menu objects when
        /// on_click launches a game.
        /// </summary>
        internal Microsoft.DirectX.Direct3D.Device device;
        /// <summary>
        /// Hover-sound latch for screen buttons. It is set when survol plays and cleared only when
        /// the pointer is over none of the current screen's areas, so sliding straight from one
        /// button onto a neighbouring one plays no second sound.
        /// </summary>
        internal bool was_played;
        /// <summary>
        /// True while the menu owns the screen. A launch clears it and montre_menu sets it again;
        /// show_menu and is_active both report it.
        /// </summary>
        internal bool is_actif;
        /// <summary>
        /// Character name handed to the in-game menu. Screen 8 sets it from num_player when play is
        /// clicked; a server launch uses whatever value it already holds, "titou" at first.
        /// </summary>
        public string player_name;
        /// <summary>
        /// Fog distance chosen in options. It starts at 10 to match fog_val[0] and text_fog's first
        /// label.
        /// </summary>
        public int dist_fog;
        /// <summary>
        /// Hides the six editable fields before a game starts, so render_text draws none of them
        /// afterwards. text_resol and text_fog are not touched, since only the options branch of
        /// show_texture renders them.
        /// </summary>
        internal void hide_text()
        {
            solo_charge.set_visible(false);
            solo_map.set_visible(false);
            serveur_map.set_visible(false);
            serveur_pseudo.set_visible(false);
            client_pseudo.set_visible(false);
            client_ipserveur.set_visible(false);
        }
        /// <summary>
        /// Turns a key code from on_key into the character to append, or into '\0' when the key
        /// should add nothing. The codes follow Windows virtual-key numbering: 190 and 110 are the
        /// main and keypad period keys, 96 to 105 the keypad digits, 48 to 57 the top-row digits,
        /// 65 to 90 the letters and 20 Caps Lock. A keypad digit loses 48, so keypad code 96
        /// becomes 48, the character '0'.
        /// </summary>
        internal char int_to_char(int key_)
        {
            // The default '\0' is what on_key treats as "ignore this key". The filtering branch
            // for arrows, Shift, Delete and other codes without a character leaves it unchanged.
            char result = new char();
            
            if ( ( key_ == 190 ) || ( key_ == 110 ) )
            {
                // point
                result = '.';
            }
            else if ( ( key_ >= 96 ) && ( key_ <= 105 ) )
            {
                // chiffre du pave numerique
                result = (char)(key_ - 48);
            }
            else if ( ( key_ != 32 ) && ( key_ < 48 ) || ( key_ > 57 ) && ( key_ < 65 ) || ( key_ > 90 ) )
            {
                // touche sans caractere (fleches, suppr, shift...) : rien
            }
            else if ( (Windows.GetKeyState(20) == 0) ) // caps_lock pas actif
            {
                // Only space (32), top-row digits (48 to 57) and letters (65 to 90) reach here,
                // because the earlier filter branch catches every other code, and all of them pass
                // this range test. A zero GetKeyState result means Caps Lock is neither on nor
                // held. When Caps Lock is on, the next branch returns the code unchanged, which
                // gives capitals.
                if ( ( key_ >= 32 ) && ( key_ < 127 ) ) {
                    // lettre / chiffre
                    if ( (key_ >= 65) && (key_ < 92) )
                    {
                        // Letter key codes equal the upper-case ASCII values, so adding 32 gives
                        // lower case: 65 ('A') becomes 97 ('a'). Digits and space are below 65 and
                        // pass through unchanged.
                        key_ = key_ + 32;
                    }
                    result = (char)key_;
                }
            }
            else if ( ( key_ >= 32 ) && ( key_ < 127 ) ) // caps_lock actif
            {
                // lettre / chiffre
                result = (char)key_;
            }
            else
            {
                result = '*';
            }
            
            return result;
        }
        /// <summary>
        /// Loads every sprite, sound and font for all eight screens up front, at positions computed
        /// for the starting 808 by 634 layout. It starts on screen 1 with is_in_menu at 0, so the
        /// first show_texture call triggers the main screen's entry. Each c_animsprite takes two
        /// image paths, then the height-derived coordinate, then the width-derived one. This is the
        /// opposite order to change_resolution, which onresize calls with the horizontal position
        /// first.
        /// </summary>
        public c_menu(Microsoft.DirectX.Direct3D.Device FDevice)
        {
            device = FDevice;
            survol = new u_sound.c_sound("Sound\\keyb1.wav");
            clik = new u_sound.c_sound("Sound\\keyb2.wav");
            // Starting layout, later replaced by onresize. Example: width/2-137 = 267 and
            // heigth/5-15 = 111 put SoloButton at x 267, y 111, and its hover box in show_texture
            // spans x 267..541 and y 111..141.
            heigth = 634;
            width = 808;
            // The four main buttons share one column and sit 15 above the lines at 1/5, 2/5, 3/5
            // and 4/5 of the height. Their hit boxes in show_texture and on_click are centred on
            // those lines: rows 126, 253, 380 and 507 at this size.
            SoloButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\modesolo.png", "briveria menu\\menu_princ\\modesolo1.png", heigth / 5 - 15, width / 2 - 137);
            MultiButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\modemulti.png", "briveria menu\\menu_princ\\modemulti1.png", 2 * heigth / 5 - 15, width / 2 - 137);
            OptionButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\options.png", "briveria menu\\menu_princ\\options1.png", 3 * heigth / 5 - 15, width / 2 - 137);
            QuitButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\quitter.png", "briveria menu\\menu_princ\\quitter1.png", 4 * heigth / 5 - 15, width / 2 - 137);
            // Site link at a fixed 15,15 corner. onresize never moves it, and its click box in
            // on_click is x 15..152, y 15..45 after the pointer shift.
            SiteButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\site.png", "briveria menu\\menu_princ\\site1.png", 15F, 15F);
            ClientButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\client.png", "briveria menu\\menu_princ\\client1.png", heigth / 3 - 15, width / 2 - 137);
            ServerButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\serveur.png", "briveria menu\\menu_princ\\serveur1.png", 2 * heigth / 3 - 15, width / 2 - 137);
            // The form screens 3, 4 and 5 share one layout. Each has a label 35 above the quarter
            // line, a text bar on that line shifted 30 to the right, a second label and bar pair
            // at the half line, and the action button at three quarters. At 808 by 634 this gives
            // label y 123, bar y 158, second bar y 317, action y 460 and bar x 297.
            ClientNameButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\pseudo.png", "briveria menu\\menu_princ\\pseudo1.png", heigth / 4 - 35, width / 2 - 137);
            ClientNameBar = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\barratexte.png", "briveria menu\\menu_princ\\barratexte1.png", heigth / 4, width / 2 - 107);
            ClientIpButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\ip.png", "briveria menu\\menu_princ\\ip1.png", 2 * heigth / 4 - 35, width / 2 - 137);
            ClientIpBar = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\barratexte.png", "briveria menu\\menu_princ\\barratexte1.png", 2 * heigth / 4, width / 2 - 107);
            ClientPlayButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\jouer.png", "briveria menu\\menu_princ\\jouer1.png", 3 * heigth / 4 - 15, width / 2 - 137);
            ServerNameButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\pseudo.png", "briveria menu\\menu_princ\\pseudo1.png", heigth / 4 - 35, width / 2 - 137);
            ServerNameBar = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\barratexte.png", "briveria menu\\menu_princ\\barratexte1.png", heigth / 4, width / 2 - 107);
            ServerMapButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\choix map.png", "briveria menu\\menu_princ\\choix map1.png", 2 * heigth / 4 - 35, width / 2 - 137);
            ServerMapBar = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\barratexte.png", "briveria menu\\menu_princ\\barratexte1.png", 2 * heigth / 4, width / 2 - 107);
            ServerPlayButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\jouer.png", "briveria menu\\menu_princ\\jouer1.png", 3 * heigth / 4 - 15, width / 2 - 137);
            SoloMapButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\choix map.png", "briveria menu\\menu_princ\\choix map1.png", heigth / 4 - 35, width / 2 - 137);
            SoloMapBar = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\barratexte.png", "briveria menu\\menu_princ\\barratexte1.png", heigth / 4, width / 2 - 107);
            SoloLoadButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\charger.png", "briveria menu\\menu_princ\\charger1.png", 2 * heigth / 4 - 35, width / 2 - 137);
            SoloLoadBar = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\barratexte.png", "briveria menu\\menu_princ\\barratexte1.png", 2 * heigth / 4, width / 2 - 107);
            // Uses the form's action slot but leads to the character screen; on_click sets
            // goto_menu to 8 for it instead of launching.
            SoloPlayButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\choixjoueur.png", "briveria menu\\menu_princ\\choixjoueur1.png", 3 * heigth / 4 - 15, width / 2 - 137);
            // Both checkbox sprites use one image for both states. on_click swaps their rows so
            // that SoloMapCheck sits on the row select_map chooses; it starts on the map row,
            // matching select_map's initial true.
            SoloMapCheck = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\coche.png", "briveria menu\\menu_princ\\coche.png", heigth / 4 - 16, width / 2 + 290);
            SoloMapUncheck = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\decoche.png", "briveria menu\\menu_princ\\decoche.png", 2 * heigth / 4 - 16, width / 2 + 290);
            ConfirmQuitButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\quitter.png", "briveria menu\\menu_princ\\quitter1.png", heigth / 3 - 15, width / 2 - 137);
            // Yes and No share the row at two thirds of the height, split at the centre: Yes spans
            // width/2-140..-5 and No spans width/2+5..+140, the same spans as their click boxes.
            YesButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\oui.png", "briveria menu\\menu_princ\\oui1.png", 2 * heigth / 3 - 15, width / 2 - 140);
            NoButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\non.png", "briveria menu\\menu_princ\\non1.png", 2 * heigth / 3 - 15, width / 2 + 5);
            // Options rows sit at 1/5, 2/5 and 3/5 of the height, with labels 35 above each line.
            // The resolution and fog rows add 30-pixel arrows at width/2-140 and width/2+110 on
            // either side of the bar. The sound row uses the same Yes/No halves as the quit
            // screen.
            ResolutionButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\resolution.png", "briveria menu\\menu_princ\\resolution1.png", heigth / 5 - 35, width / 2 - 137);
            ResolutionBar = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\barratexte.png", "briveria menu\\menu_princ\\barratexte1.png", heigth / 5, width / 2 - 107);
            ResolutionNextButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\next.png", "briveria menu\\menu_princ\\next1.png", heigth / 5, width / 2 + 110);
            ResolutionPrevButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\prec.png", "briveria menu\\menu_princ\\prec1.png", heigth / 5, width / 2 - 140);
            SoundButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\son.png", "briveria menu\\menu_princ\\son1.png", 2 * heigth / 5 - 35, width / 2 - 137);
            SoundOnButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\oui.png", "briveria menu\\menu_princ\\oui1.png", 2 * heigth / 5, width / 2 - 140);
            SoundOffButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\non.png", "briveria menu\\menu_princ\\non1.png", 2 * heigth / 5, width / 2 + 5);
            FogButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\brouillard.png", "briveria menu\\menu_princ\\brouillard1.png", 3 * heigth / 5 - 35, width / 2 - 137);
            FogBar = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\barratexte.png", "briveria menu\\menu_princ\\barratexte1.png", 3 * heigth / 5, width / 2 - 107);
            FogNextButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\next.png", "briveria menu\\menu_princ\\next1.png", 3 * heigth / 5, width / 2 + 110);
            FogPrevButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\prec.png", "briveria menu\\menu_princ\\prec1.png", 3 * heigth / 5, width / 2 - 140);
            // OK, Cancel and Apply are stacked 35 apart around the 4/5 line, with tops at 4h/5-50,
            // -15 and +20; at 634 high these are y 457, 492 and 527.
            OkButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\ok.png", "briveria menu\\menu_princ\\ok1.png", 4 * heigth / 5 - 50, width / 2 - 68);
            CancelButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\annuler.png", "briveria menu\\menu_princ\\annuler1.png", 4 * heigth / 5 - 15, width / 2 - 68);
            ApplyButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\appliquer.png", "briveria menu\\menu_princ\\appliquer1.png", 4 * heigth / 5 + 20, width / 2 - 68);
            // All four character sprites share one spot. Only the one selected by num_player is
            // rendered, so switching characters just changes which sprite show_texture draws.
            TitouPlayerButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\titou.png", "briveria menu\\menu_princ\\titou.png", 150F, width / 2 - 97);
            CladPlayerButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\clad.png", "briveria menu\\menu_princ\\clad.png", 150F, width / 2 - 97);
            MoutonPlayerButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\mouton.png", "briveria menu\\menu_princ\\mouton.png", 150F, width / 2 - 97);
            XoyPlayerButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\xoy.png", "briveria menu\\menu_princ\\xoy.png", 150F, width / 2 - 97);
            // Character-screen arrows and the play button use fixed vertical positions, 277 and
            // 420, which onresize keeps; only their horizontal placement follows the window width.
            PlayerNextButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\next.png", "briveria menu\\menu_princ\\next1.png", 277F, width / 2 + 107);
            PlayerPrevButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\prec.png", "briveria menu\\menu_princ\\prec1.png", 277F, width / 2 - 137);
            PlayerPlayButton = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\jouer.png", "briveria menu\\menu_princ\\jouer1.png", 420F, width / 2 - 137);
            // Back button anchored 200 from the right and 80 from the bottom: x 608, y 554 at the
            // starting size.
            _retour = new u_animsprite.c_animsprite(FDevice, "briveria menu\\menu_princ\\retour.png", "briveria menu\\menu_princ\\retour1.png", heigth - 80, width - 200);
            // Initial state: the main screen is both current and target, map mode is selected, fog
            // is 10 and the first character is chosen. is_in_menu at 0 differs from every screen
            // number, so the first visit to any screen runs its entry step.
            num_player = 1;
            select_map = true;
            num_menu = 1;
            goto_menu = 1;
            is_in_menu = 0;
            dist_fog = 10;
            is_actif = true;
            player_name = "titou";
            // Input fields start empty and hidden. show_texture reveals each one only once its bar
            // is reported in, so no text shows before its slot arrives.
            client_ipserveur = new u_font.u_text(FDevice, 14, Color.Blue, "", "Comic Sans MS", FontStyle.Regular);
            client_ipserveur.set_visible(false);
            client_pseudo = new u_font.u_text(FDevice, 14, Color.Blue, "", "Comic Sans MS", FontStyle.Regular);
            client_pseudo.set_visible(false);
            serveur_pseudo = new u_font.u_text(FDevice, 14, Color.Blue, "", "Comic Sans MS", FontStyle.Regular);
            serveur_pseudo.set_visible(false);
            serveur_map = new u_font.u_text(FDevice, 14, Color.Blue, "", "Comic Sans MS", FontStyle.Regular);
            serveur_map.set_visible(false);
            solo_map = new u_font.u_text(FDevice, 14, Color.Blue, "", "Comic Sans MS", FontStyle.Regular);
            solo_map.set_visible(false);
            solo_charge = new u_font.u_text(FDevice, 14, Color.Blue, "", "Comic Sans MS", FontStyle.Regular);
            solo_charge.set_visible(false);
            // Option labels start on index 0 to agree with num_resol and num_fog, which are set to
            // 0 just below.
            text_resol = new u_font.u_text(FDevice, 14, Color.Blue, resol[0], "Comic Sans MS", FontStyle.Regular);
            text_resol.set_visible(false);
            text_fog = new u_font.u_text(FDevice, 14, Color.Blue, fog_val[0], "Comic Sans MS", FontStyle.Regular);
            text_fog.set_visible(false);
            num_resol = 0;
            num_fog = 0;
            case_cocher = new Microsoft.DirectX.Direct3D.Sprite(FDevice);
            // No field has keyboard focus until a bar is clicked, and both hover latches start
            // cleared.
            focus = "none";
            was_played = false;
            was_played_retour = false;
        }
        /// <summary>
        /// Per-frame update and draw for the current screen. Each case first defers to any other
        /// screen's tail widget that is not yet out. If the screen has just been entered, it starts
        /// the head sprite. It then advances the enter chain, where each widget starts coming in
        /// once the previous one reports est_dedans, and the exit chain, where each starts leaving
        /// once the previous one reports est_dehors. Hover and rendering come next, and when the
        /// exit chain reaches its tail, num_menu takes goto_menu.
        /// </summary>
        public void show_texture(int mouse_x, int mouse_y)
        {
            
            // on affiche les boutons
            mouse_x = mouse_x + 10;
            // The pointer is shifted by 10 on both axes before testing. on_click applies the same
            // shift, so hover boxes and click boxes always match.
            mouse_y = mouse_y + 10;
            switch ( num_menu )
            {
                // Main screen. It sends the back button out instead of bringing it in, since
                // screen 1 has no back action in on_click.
                case 1: 
                    if ( _retour.est_dedans() )
                    {
                        _retour.faire_sortir();
                    }
                    // Guard: the screen just left switched num_menu to this one in the same frame
                    // it told its tail to leave, so that tail may still be moving. Until it
                    // reports est_dehors, only the tail is rendered and the rest of the frame is
                    // skipped. The tails of screens 2 to 7 are ServerButton, ClientPlayButton,
                    // ServerPlayButton, SoloPlayButton, NoButton and ApplyButton.
                    if ( !ServerButton.est_dehors() )
                    {
                        ServerButton.render();
                        // This return also skips the back-button block at the end of the method,
                        // so _retour is neither updated nor drawn while the hand-over lasts.
                        return;
                    }
                    else if ( !ClientPlayButton.est_dehors() )
                    {
                        ClientPlayButton.render();
                        return;
                    }
                    else if ( !ServerPlayButton.est_dehors() )
                    {
                        ServerPlayButton.render();
                        return;
                    }
                    else if ( !SoloPlayButton.est_dehors() )
                    {
                        SoloPlayButton.render();
                        return;
                    }
                    else if ( !NoButton.est_dehors() )
                    {
                        NoButton.render();
                        return;
                    }
                    else if ( !ApplyButton.est_dehors() )
                    {
                        ApplyButton.render();
                        return;
                    }
                    else
                    {
                        // is_in_menu still holds the previous screen on the first frame after
                        // arrival, so SoloButton is told to come in only once per visit.
                        if ( is_in_menu != 1 )
                        {
                            SoloButton.faire_venir();
                        }
                        is_in_menu = 1;
                        // Site link hover box, x 15..152 and y 15..45, compared against the
                        // shifted pointer.
                        if ( ( mouse_x > 15 ) && ( mouse_x < 152 ) && ( mouse_y > 15 ) && ( mouse_y < 45 ) )
                        {
                            // Plays the hover sound only on entry into a hot area; was_played
                            // stays set while the pointer remains over any area of this screen.
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            // The hovered sprite is paused. The sprites are set playing again only
                            // in the final else, when the pointer is over none of the areas.
                            SiteButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > heigth / 5 - 15 ) && ( mouse_y < heigth / 5 + 15 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            SoloButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > (2*heigth) / 5 - 15 ) && ( mouse_y < (2*heigth) / 5 + 15 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            MultiButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > (3 * heigth) / 5 - 15 ) && ( mouse_y < (3 * heigth) / 5 + 15 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            OptionButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > (4 * heigth) / 5 - 15 ) && ( mouse_y < (4 * heigth) / 5 + 15 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            QuitButton.pause();
                        }
                        else
                        {
                            // Pointer over no hot area: every main sprite is resumed and the latch
                            // cleared, so the next button entered makes a sound.
                            QuitButton.Play();
                            MultiButton.Play();
                            OptionButton.Play();
                            SoloButton.Play();
                            SiteButton.Play();
                            was_played = false;
                        }
                        // Exit chain, run after on_click has sent SoloButton out. Each button
                        // starts leaving only after the one above it reports est_dehors, so the
                        // buttons leave top to bottom, each waiting for the previous one.
                        if ( SoloButton.est_dehors() && MultiButton.est_dedans() )
                        {
                            MultiButton.faire_sortir();
                        }
                        if ( MultiButton.est_dehors() && OptionButton.est_dedans() )
                        {
                            OptionButton.faire_sortir();
                        }
                        // Quit leaving is the last step. The site link is sent out and set_out
                        // puts it directly into its out state. num_menu switches to goto_menu in
                        // this same frame while QuitButton is still moving, and the next screen's
                        // guard keeps drawing it until it is out.
                        if ( OptionButton.est_dehors() && QuitButton.est_dedans() ) 
                        {
                            QuitButton.faire_sortir();
                            SiteButton.faire_sortir();
                            SiteButton.set_out();
                            num_menu = goto_menu;
                        }
                        // The enter chain mirrors the exit chain: each button starts coming in
                        // once the one above it reports est_dedans. The chain ends with the site
                        // link, which is also set_in.
                        if ( SoloButton.est_dedans() && MultiButton.est_dehors() )
                        {
                            MultiButton.faire_venir();
                        }
                        if ( MultiButton.est_dedans() && OptionButton.est_dehors() )
                        {
                            OptionButton.faire_venir();
                        }
                        if ( OptionButton.est_dedans() && QuitButton.est_dehors() )
                        {
                            QuitButton.faire_venir();
                        }
                        if ( QuitButton.est_dedans() && SiteButton.est_dehors() )
                        {
                            SiteButton.faire_venir();
                            SiteButton.set_in();
                        }
                        SoloButton.render();
                        MultiButton.render();
                        OptionButton.render();
                        QuitButton.render();
                        SiteButton.render();
                    }
                    break;
                // Client/server choice, reached through the main Multi button. It leads back to 1
                // or on to screen 3 or 4.
                case 2:
                    if ( !QuitButton.est_dehors() )
                    {
                        QuitButton.render();
                        return;
                    }
                    else if ( !ClientPlayButton.est_dehors() )
                    {
                        ClientPlayButton.render();
                        return;
                    }
                    else if ( !ServerPlayButton.est_dehors() )
                    {
                        ServerPlayButton.render();
                        return;
                    }
                    else if ( !SoloPlayButton.est_dehors() )
                    {
                        SoloPlayButton.render();
                        return;
                    }
                    else if ( !NoButton.est_dehors() )
                    {
                        NoButton.render();
                        return;
                    }
                    else if ( !ApplyButton.est_dehors() )
                    {
                        ApplyButton.render();
                        return;
                    }
                    else
                    {
                        // Screens 2 to 5, 7 and 8 bring the back button in if it is out; screens 1
                        // and 6 send it out instead.
                        if ( _retour.est_dehors() )
                        {
                            _retour.faire_venir();
                        }
                        if ( is_in_menu != 2 )
                        {
                            ClientButton.faire_venir();
                        }
                        is_in_menu = 2;
                        // Two-widget chain: ServerButton follows ClientButton in. When
                        // ClientButton is out, ServerButton leaves and the screen switch happens
                        // in the same frame.
                        if ( ClientButton.est_dedans() && ServerButton.est_dehors() )
                        {
                            ServerButton.faire_venir();
                        }
                        if ( ClientButton.est_dehors() && ServerButton.est_dedans() )
                        {
                            ServerButton.faire_sortir();
                            num_menu = goto_menu;
                        }
                        // Hit boxes here are centred on 1/3 and 2/3 of the height: y 196..226 and
                        // 407..437 at 634 high, x 267..541.
                        if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > heigth / 3 - 15 ) && ( mouse_y < heigth / 3 + 15 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            ClientButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > (2 * heigth) / 3 - 15 ) && ( mouse_y < (2 * heigth) / 3 + 15 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            ServerButton.pause();
                        }
                        else
                        {
                            ClientButton.Play();
                            ServerButton.Play();
                            was_played = false;
                        }
                        ClientButton.render();
                        ServerButton.render();
                    }
                    break;
                // Client form: a name bar, a server-address bar and the launch button, with
                // client_pseudo and client_ipserveur drawn over the bars.
                case 3:
                    if ( !QuitButton.est_dehors() )
                    {
                        QuitButton.render();
                        return;
                    }
                    else if ( !ServerButton.est_dehors() )
                    {
                        ServerButton.render();
                        return;
                    }
                    else if ( !ServerPlayButton.est_dehors() )
                    {
                        ServerPlayButton.render();
                        return;
                    }
                    else if ( !SoloPlayButton.est_dehors() )
                    {
                        SoloPlayButton.render();
                        return;
                    }
                    else if ( !NoButton.est_dehors() )
                    {
                        NoButton.render();
                        return;
                    }
                    else if ( !ApplyButton.est_dehors() )
                    {
                        ApplyButton.render();
                        return;
                    }
                    else
                    {
                        if ( _retour.est_dehors() )
                        {
                            _retour.faire_venir();
                        }
                        if ( is_in_menu != 3 )
                        {
                            ClientNameButton.faire_venir();
                        }
                        is_in_menu = 3;
                        if ( ClientNameButton.est_dedans() && ClientNameButton.est_dehors() )
                        {
                            ClientNameButton.faire_venir();
                        }
                        if ( ClientNameButton.est_dedans() && ClientNameBar.est_dehors() )
                        {
                            ClientNameBar.faire_venir();
                        }
                        // When the chain passes the name bar, the name text is placed at
                        // width/2-100, 5 above the bar line, and shown; the address text follows
                        // two steps later at the half line.
                        if ( ClientNameBar.est_dedans() && ClientIpButton.est_dehors() )
                        {
                            ClientIpButton.faire_venir();
                            client_pseudo.set_coord(width / 2 - 100, heigth / 4 - 5);
                            client_pseudo.set_visible(true);
                        }
                        if ( ClientIpButton.est_dedans() && ClientIpBar.est_dehors() )
                        {
                            ClientIpBar.faire_venir();
                        }
                        if ( ClientIpBar.est_dedans() && ClientPlayButton.est_dehors() )
                        {
                            ClientPlayButton.faire_venir();
                            client_ipserveur.set_coord(width / 2 - 100, (2 * heigth) / 4 - 5);
                            client_ipserveur.set_visible(true);
                        }
                        // The exit chain hides each text as soon as its bar starts leaving, and
                        // switches screens when ClientPlayButton, the tail, starts leaving.
                        if ( ClientNameButton.est_dehors() && ClientNameBar.est_dedans() )
                        {
                            ClientNameBar.faire_sortir();
                            client_pseudo.set_visible(false);
                        }
                        if ( ClientNameBar.est_dehors() && ClientIpButton.est_dedans() )
                        {
                            ClientIpButton.faire_sortir();
                        }
                        if ( ClientIpButton.est_dehors() && ClientIpBar.est_dedans() )
                        {
                            ClientIpBar.faire_sortir();
                            client_ipserveur.set_visible(false);
                        }
                        if ( ClientIpBar.est_dehors() && ClientPlayButton.est_dedans() )
                        {
                            ClientPlayButton.faire_sortir();
                            num_menu = goto_menu;
                        }
                        // Each label box spans from 35 above to 5 below its line, and each bar box
                        // covers the 30 pixels below the line: y 123..163 and 158..188 for the
                        // first pair at 634 high. The two boxes overlap by a few pixels, and the
                        // label wins because it is tested first.
                        if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > heigth / 4 - 35 ) && ( mouse_y < heigth / 4 + 5 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            ClientNameButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 107 ) && ( mouse_x < width / 2 + 107 ) && ( mouse_y > heigth / 4 ) && ( mouse_y < heigth / 4 + 30 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            ClientNameBar.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > (2 * heigth) / 4 - 35 ) && ( mouse_y < (2 * heigth) / 4 + 5 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            ClientIpButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 107 ) && ( mouse_x < width / 2 + 107 ) && ( mouse_y > (2 * heigth) / 4 ) && ( mouse_y < (2 * heigth) / 4 + 30 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            ClientIpBar.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > (3 * heigth) / 4 - 15 ) && ( mouse_y < (3 * heigth) / 4 + 15 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            ClientPlayButton.pause();
                        }
                        else
                        {
                            ClientPlayButton.Play();
                            ClientNameButton.Play();
                            ClientNameBar.Play();
                            ClientIpButton.Play();
                            ClientIpBar.Play();
                            was_played = false;
                        }
                        ClientNameButton.render();
                        ClientNameBar.render();
                        ClientIpButton.render();
                        ClientIpBar.render();
                        ClientPlayButton.render();
                        client_ipserveur.text_render();
                        client_pseudo.text_render();
                    }
                    break;
                // Server form: same layout and chain as the client form, with a name bar and a
                // map-path bar, and ServerPlayButton as the tail.
                case 4:
                    if ( !QuitButton.est_dehors() )
                    {
                        QuitButton.render();
                        return;
                    }
                    else if ( !ServerButton.est_dehors() )
                    {
                        ServerButton.render();
                        return;
                    }
                    else if ( !ClientPlayButton.est_dehors() )
                    {
                        ClientPlayButton.render();
                        return;
                    }
                    else if ( !SoloPlayButton.est_dehors() )
                    {
                        SoloPlayButton.render();
                        return;
                    }
                    else if ( !NoButton.est_dehors() )
                    {
                        NoButton.render();
                        return;
                    }
                    else if ( !ApplyButton.est_dehors() )
                    {
                        ApplyButton.render();
                        return;
                    }
                    else
                    {
                        if ( _retour.est_dehors() )
                        {
                            _retour.faire_venir();
                        }
                        if ( is_in_menu != 4 )
                        {
                            ServerNameButton.faire_venir();
                        }
                        is_in_menu = 4;
                        if ( ServerNameButton.est_dedans() && ServerNameBar.est_dehors() )
                        {
                            ServerNameBar.faire_venir();
                        }
                        if ( ServerNameBar.est_dedans() && ServerMapButton.est_dehors() )
                        {
                            ServerMapButton.faire_venir();
                            serveur_pseudo.set_coord(width / 2 - 100, heigth / 4 - 5);
                            serveur_pseudo.set_visible(true);
                        }
                        if ( ServerMapButton.est_dedans() && ServerMapBar.est_dehors() )
                        {
                            ServerMapBar.faire_venir();
                        }
                        // The map text appears when the chain passes the map bar. on_click later
                        // checks this same text as a file path before launching.
                        if ( ServerMapBar.est_dedans() && ServerPlayButton.est_dehors() )
                        {
                            ServerPlayButton.faire_venir();
                            serveur_map.set_coord(width / 2 - 100, (2 * heigth) / 4 - 5);
                            serveur_map.set_visible(true);
                        }
                        if ( ServerNameButton.est_dehors() && ServerNameBar.est_dedans() )
                        {
                            ServerNameBar.faire_sortir();
                            serveur_pseudo.set_visible(false);
                        }
                        if ( ServerNameBar.est_dehors() && ServerMapButton.est_dedans() )
                        {
                            ServerMapButton.faire_sortir();
                        }
                        if ( ServerMapButton.est_dehors() && ServerMapBar.est_dedans() )
                        {
                            ServerMapBar.faire_sortir();
                            serveur_map.set_visible(false);
                        }
                        if ( ServerMapBar.est_dehors() && ServerPlayButton.est_dedans() )
                        {
                            num_menu = goto_menu;
                            ServerPlayButton.faire_sortir();
                        }
                        if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > heigth / 4 - 35 ) && ( mouse_y < heigth / 4 + 5 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            ServerNameButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 107 ) && ( mouse_x < width / 2 + 107 ) && ( mouse_y > heigth / 4 ) && ( mouse_y < heigth / 4 + 30 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            ServerNameBar.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > (2 * heigth) / 4 - 35 ) && ( mouse_y < (2 * heigth) / 4 + 5 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            ServerMapButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 107 ) && ( mouse_x < width / 2 + 107 ) && ( mouse_y > (2 * heigth) / 4 ) && ( mouse_y < (2 * heigth) / 4 + 30 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            ServerMapBar.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > (3 * heigth) / 4 - 15 ) && ( mouse_y < (3 * heigth) / 4 + 15 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            ServerPlayButton.pause();
                        }
                        else
                        {
                            ServerNameButton.Play();
                            ServerNameBar.Play();
                            ServerMapButton.Play();
                            ServerMapBar.Play();
                            ServerPlayButton.Play();
                            was_played = false;
                        }
                        ServerNameButton.render();
                        ServerNameBar.render();
                        ServerMapButton.render();
                        ServerMapBar.render();
                        ServerPlayButton.render();
                        serveur_pseudo.text_render();
                        serveur_map.text_render();
                    }
                    break;
                // Solo form: a map-path bar, a save-name bar and two checkboxes choosing between
                // them, then a button leading to the character screen.
                case 5:
                    if ( !QuitButton.est_dehors() )
                    {
                        QuitButton.render();
                        return;
                    }
                    else if ( !ServerButton.est_dehors() )
                    {
                        ServerButton.render();
                        return;
                    }
                    else if ( !ClientPlayButton.est_dehors() )
                    {
                        ClientPlayButton.render();
                        return;
                    }
                    else if ( !ServerPlayButton.est_dehors() )
                    {
                        ServerPlayButton.render();
                        return;
                    }
                    else if ( !NoButton.est_dehors() )
                    {
                        NoButton.render();
                        return;
                    }
                    else if ( !ApplyButton.est_dehors() )
                    {
                        ApplyButton.render();
                        return;
                    }
                    else
                    {
                        if ( _retour.est_dehors() )
                        {
                            _retour.faire_venir();
                        }
                        if ( is_in_menu != 5 )
                        {
                            SoloMapButton.faire_venir();
                        }
                        is_in_menu = 5;
                        if ( SoloMapButton.est_dedans() && SoloMapBar.est_dehors() )
                        {
                            SoloMapBar.faire_venir();
                        }
                        // Both checkboxes are woven into the chain: SoloMapCheck comes in after
                        // the map bar, SoloLoadButton after SoloMapCheck, SoloMapUncheck after the
                        // save bar, and SoloPlayButton after SoloMapUncheck.
                        if ( SoloMapBar.est_dedans() && SoloMapCheck.est_dehors() )
                        {
                            SoloMapCheck.faire_venir();
                            solo_map.set_coord(width / 2 - 100, heigth / 4 - 5);
                            solo_map.set_visible(true);
                        }
                        if ( SoloLoadButton.est_dehors() && SoloMapCheck.est_dedans() )
                        {
                            SoloLoadButton.faire_venir();
                        }
                        if ( SoloLoadButton.est_dedans() && SoloLoadBar.est_dehors() )
                        {
                            SoloLoadBar.faire_venir();
                        }
                        if ( SoloLoadBar.est_dedans() && SoloMapUncheck.est_dehors() )
                        {
                            SoloMapUncheck.faire_venir();
                            solo_charge.set_coord(width / 2 - 100, (2 * heigth) / 4 - 5);
                            solo_charge.set_visible(true);
                        }
                        if ( SoloMapUncheck.est_dedans() && SoloPlayButton.est_dehors() )
                        {
                            SoloPlayButton.faire_venir();
                        }
                        // The exit chain follows the same order, with SoloPlayButton as the tail
                        // whose departure switches the screen.
                        if ( SoloMapButton.est_dehors() && SoloMapBar.est_dedans() )
                        {
                            SoloMapBar.faire_sortir();
                            solo_map.set_visible(false);
                        }
                        if ( SoloMapBar.est_dehors() && SoloMapCheck.est_dedans() )
                        {
                            SoloMapCheck.faire_sortir();
                        }
                        if ( SoloMapCheck.est_dehors() && SoloLoadButton.est_dedans() )
                        {
                            SoloLoadButton.faire_sortir();
                        }
                        if ( SoloLoadButton.est_dehors() && SoloLoadBar.est_dedans() )
                        {
                            SoloLoadBar.faire_sortir();
                            solo_charge.set_visible(false);
                        }
                        if ( SoloLoadBar.est_dehors() && SoloMapUncheck.est_dedans() )
                        {
                            SoloMapUncheck.faire_sortir();
                        }
                        if ( SoloMapUncheck.est_dehors() && SoloPlayButton.est_dedans() )
                        {
                            SoloPlayButton.faire_sortir();
                            num_menu = goto_menu;
                        }
                        // The checkboxes have no hover area; only the labels, bars and the bottom
                        // button react to the pointer.
                        if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > heigth / 4 - 35 ) && ( mouse_y < heigth / 4 + 5 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            SoloMapButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 107 ) && ( mouse_x < width / 2 + 107 ) && ( mouse_y > heigth / 4 ) && ( mouse_y < heigth / 4 + 30 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            SoloMapBar.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > (2 * heigth) / 4 - 35 ) && ( mouse_y < (2 * heigth) / 4 + 5 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            SoloLoadButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 107 ) && ( mouse_x < width / 2 + 107 ) && ( mouse_y > (2 * heigth) / 4 ) && ( mouse_y < (2 * heigth) / 4 + 30 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            SoloLoadBar.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > (3 * heigth) / 4 - 15 ) && ( mouse_y < (3 * heigth) / 4 + 15 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            SoloPlayButton.pause();
                        }
                        else
                        {
                            SoloMapButton.Play();
                            SoloMapBar.Play();
                            SoloLoadButton.Play();
                            SoloLoadBar.Play();
                            SoloPlayButton.Play();
                            was_played = false;
                        }
                        SoloMapButton.render();
                        SoloMapBar.render();
                        SoloLoadButton.render();
                        SoloLoadBar.render();
                        SoloPlayButton.render();
                        SoloMapCheck.render();
                        SoloMapUncheck.render();
                        solo_map.text_render();
                        solo_charge.text_render();
                        
                    }
                    break;
                // Quit confirmation. As on the main screen, the back button is sent out here. No
                // returns to 1, and Yes ends the application from on_click.
                case 6:
                    if ( !QuitButton.est_dehors() )
                    {
                        QuitButton.render();
                        return;
                    }
                    else if ( !ServerButton.est_dehors() )
                    {
                        ServerButton.render();
                        return;
                    }
                    else if ( !ClientPlayButton.est_dehors() )
                    {
                        ClientPlayButton.render();
                        return;
                    }
                    else if ( !ServerPlayButton.est_dehors() )
                    {
                        ServerPlayButton.render();
                        return;
                    }
                    else if ( !SoloPlayButton.est_dehors() )
                    {
                        SoloPlayButton.render();
                        return;
                    }
                    else if ( !ApplyButton.est_dehors() )
                    {
                        ApplyButton.render();
                        return;
                    }
                    else
                    {
                        if ( _retour.est_dedans() )
                        {
                            _retour.faire_sortir();
                        }
                        if ( is_in_menu != 6 )
                        {
                            ConfirmQuitButton.faire_venir();
                        }
                        is_in_menu = 6;
                        if ( ConfirmQuitButton.est_dedans() && YesButton.est_dehors() )
                        {
                            YesButton.faire_venir();
                        }
                        if ( YesButton.est_dedans() && NoButton.est_dehors() )
                        {
                            NoButton.faire_venir();
                        }
                        if ( ConfirmQuitButton.est_dehors() && YesButton.est_dedans() )
                        {
                            YesButton.faire_sortir();
                        }
                        // NoButton is the tail: once YesButton is out, num_menu takes goto_menu
                        // and NoButton starts leaving.
                        if ( YesButton.est_dehors() && NoButton.est_dedans() )
                        {
                            num_menu = goto_menu;
                            NoButton.faire_sortir();
                        }
                        if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > heigth / 3 - 15 ) && ( mouse_y < heigth / 3 + 15 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            ConfirmQuitButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 140 ) && ( mouse_x < width / 2 - 5 ) && ( mouse_y > (2 * heigth) / 3 - 15 ) && ( mouse_y < (2 * heigth) / 3 + 15 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            YesButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 + 5 ) && ( mouse_x < width / 2 + 140 ) && ( mouse_y > (2 * heigth) / 3 - 15 ) && ( mouse_y < (2 * heigth) / 3 + 15 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            NoButton.pause();
                        }
                        else 
                        {
                            NoButton.Play();
                            ConfirmQuitButton.Play();
                            YesButton.Play();
                            was_played = false;
                        }
                        ConfirmQuitButton.render();
                        YesButton.render();
                        NoButton.render();
                    }
                    break;
                // Options screen. Its guard checks PlayerPlayButton where the other screens check
                // ApplyButton, because ApplyButton is this screen's own tail.
                case 7:
                    if ( !QuitButton.est_dehors() )
                    {
                        QuitButton.render();
                        return;
                    }
                    else if ( !ServerButton.est_dehors() )
                    {
                        ServerButton.render();
                        return;
                    }
                    else if ( !ClientPlayButton.est_dehors() )
                    {
                        ClientPlayButton.render();
                        return;
                    }
                    else if ( !ServerPlayButton.est_dehors() )
                    {
                        ServerPlayButton.render();
                        return;
                    }
                    else if ( !SoloPlayButton.est_dehors() )
                    {
                        SoloPlayButton.render();
                        return;
                    }
                    else if ( !NoButton.est_dehors() )
                    {
                        NoButton.render();
                        return;
                    }
                    else if ( !PlayerPlayButton.est_dehors() )
                    {
                        PlayerPlayButton.render();
                        return;
                    }
                    else
                    {
                        if ( _retour.est_dehors() )
                        {
                            _retour.faire_venir();
                        }
                        if ( is_in_menu != 7 )
                        {
                            ResolutionButton.faire_venir();
                        }
                        is_in_menu = 7;
                        // The enter chain covers fourteen sprites row by row: resolution label,
                        // bar, next and previous arrows; sound label, on and off; fog label, bar,
                        // next and previous; then OK, Cancel and Apply. Each option text is placed
                        // and shown when the chain passes its bar.
                        if ( ResolutionButton.est_dedans() && ResolutionBar.est_dehors() )
                        {
                            ResolutionBar.faire_venir();
                        }
                        if ( ResolutionBar.est_dedans() && ResolutionNextButton.est_dehors() )
                        {
                            ResolutionNextButton.faire_venir();
                            text_resol.set_coord(width / 2 - 100, heigth / 5 - 5);
                            text_resol.set_visible(true);
                        }
                        if ( ResolutionNextButton.est_dedans() && ResolutionPrevButton.est_dehors() )
                        {
                            ResolutionPrevButton.faire_venir();
                        }
                        if ( ResolutionPrevButton.est_dedans() && SoundButton.est_dehors() )
                        {
                            SoundButton.faire_venir();
                        }
                        if ( SoundButton.est_dedans() && SoundOnButton.est_dehors() )
                        {
                            SoundOnButton.faire_venir();
                        }
                        if ( SoundOnButton.est_dedans() && SoundOffButton.est_dehors() )
                        {
                            SoundOffButton.faire_venir();
                        }
                        if ( SoundOffButton.est_dedans() && FogButton.est_dehors() )
                        {
                            FogButton.faire_venir();
                        }
                        if ( FogButton.est_dedans() && FogBar.est_dehors() )
                        {
                            FogBar.faire_venir();
                        }
                        if ( FogBar.est_dedans() && FogNextButton.est_dehors() )
                        {
                            FogNextButton.faire_venir();
                            text_fog.set_coord(width / 2 - 100, (3 * heigth) / 5 - 5);
                            text_fog.set_visible(true);
                        }
                        if ( FogNextButton.est_dedans() && FogPrevButton.est_dehors() )
                        {
                            FogPrevButton.faire_venir();
                        }
                        if ( FogPrevButton.est_dedans() && OkButton.est_dehors() )
                        {
                            OkButton.faire_venir();
                        }
                        if ( OkButton.est_dedans() && CancelButton.est_dehors() )
                        {
                            CancelButton.faire_venir();
                        }
                        if ( CancelButton.est_dedans() && ApplyButton.est_dehors() )
                        {
                            ApplyButton.faire_venir();
                        }
                        // The exit chain runs in the same order, and Apply starting to leave
                        // switches the screen.
                        if ( ResolutionButton.est_dehors() && ResolutionBar.est_dedans() )
                        {
                            ResolutionBar.faire_sortir();
                            text_resol.set_visible(false);
                        }
                        if ( ResolutionBar.est_dehors() && ResolutionNextButton.est_dedans() )
                        {
                            ResolutionNextButton.faire_sortir();
                        }
                        if ( ResolutionNextButton.est_dehors() && ResolutionPrevButton.est_dedans() )
                        {
                            ResolutionPrevButton.faire_sortir();
                        }
                        if ( ResolutionPrevButton.est_dehors() && SoundButton.est_dedans() )
                        {
                            SoundButton.faire_sortir();
                        }
                        if ( SoundButton.est_dehors() && SoundOnButton.est_dedans() )
                        {
                            SoundOnButton.faire_sortir();
                        }
                        if ( SoundOnButton.est_dehors() && SoundOffButton.est_dedans() )
                        {
                            SoundOffButton.faire_sortir();
                        }
                        if ( SoundOffButton.est_dehors() && FogButton.est_dedans() )
                        {
                            FogButton.faire_sortir();
                        }
                        if ( FogButton.est_dehors() && FogBar.est_dedans() )
                        {
                            FogBar.faire_sortir();
                            text_fog.set_visible(false);
                        }
                        if ( FogBar.est_dehors() && FogNextButton.est_dedans() )
                        {
                            FogNextButton.faire_sortir();
                        }
                        if ( FogNextButton.est_dehors() && FogPrevButton.est_dedans() )
                        {
                            FogPrevButton.faire_sortir();
                        }
                        if ( FogPrevButton.est_dehors() && OkButton.est_dedans() )
                        {
                            OkButton.faire_sortir();
                        }
                        if ( OkButton.est_dehors() && CancelButton.est_dedans() )
                        {
                            CancelButton.faire_sortir();
                        }
                        if ( CancelButton.est_dehors() && ApplyButton.est_dedans() )
                        {
                            ApplyButton.faire_sortir();
                            num_menu = goto_menu;
                        }
                        // Label boxes here span only from 35 to 5 above each row line, so unlike
                        // on the form screens they do not overlap the bars beneath them.
                        if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > heigth / 5 - 35 ) && ( mouse_y < heigth / 5 - 5 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            ResolutionButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 107 ) && ( mouse_x < width / 2 + 107 ) && ( mouse_y > heigth / 5 ) && ( mouse_y < heigth / 5 + 30 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            ResolutionBar.pause();
                        }
                        else if ( ( mouse_x > width / 2 + 110 ) && ( mouse_x < width / 2 + 140 ) && ( mouse_y > heigth / 5 ) && ( mouse_y < heigth / 5 + 30 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            ResolutionNextButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 140 ) && ( mouse_x < width / 2 - 110 ) && ( mouse_y > heigth / 5 ) && ( mouse_y < heigth / 5 + 30 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            ResolutionPrevButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > (2 * heigth) / 5 - 35 ) && ( mouse_y < (2 * heigth) / 5 - 5 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            SoundButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 140 ) && ( mouse_x < width / 2 - 5 ) && ( mouse_y > (2 * heigth) / 5 ) && ( mouse_y < (2 * heigth) / 5 + 30 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            SoundOnButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 + 5 ) && ( mouse_x < width / 2 + 140 ) && ( mouse_y > (2 * heigth) / 5 ) && ( mouse_y < (2 * heigth) / 5 + 30 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            SoundOffButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > (3 * heigth) / 5 - 35 ) && ( mouse_y < (3 * heigth) / 5 - 5 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            FogButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 107 ) && ( mouse_x < width / 2 + 107 ) && ( mouse_y > (3 * heigth) / 5 ) && ( mouse_y < (3 * heigth) / 5 + 30 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            FogBar.pause();
                        }
                        else if ( ( mouse_x > width / 2 + 110 ) && ( mouse_x < width / 2 + 140 ) && ( mouse_y > (3 * heigth) / 5 ) && ( mouse_y < (3 * heigth) / 5 + 30 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            FogNextButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 140 ) && ( mouse_x < width / 2 - 110 ) && ( mouse_y > (3 * heigth) / 5 ) && ( mouse_y < (3 * heigth) / 5 + 30 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            FogPrevButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 68 ) && ( mouse_x < width / 2 + 68 ) && ( mouse_y > (4 * heigth) / 5 - 50 ) && ( mouse_y < (4 * heigth) / 5 - 20 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            OkButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 68 ) && ( mouse_x < width / 2 + 68 ) && ( mouse_y > (4 * heigth) / 5 - 15 ) && ( mouse_y < (4 * heigth) / 5 + 15 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            CancelButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 68 ) && ( mouse_x < width / 2 + 68 ) && ( mouse_y > (4 * heigth) / 5 + 20 ) && ( mouse_y < (4 * heigth) / 5 + 50 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            ApplyButton.pause();
                        }
                        else
                        {
                            ResolutionButton.Play();
                            ResolutionBar.Play();
                            ResolutionNextButton.Play();
                            ResolutionPrevButton.Play();
                            SoundButton.Play();
                            SoundOnButton.Play();
                            SoundOffButton.Play();
                            FogButton.Play();
                            FogBar.Play();
                            FogNextButton.Play();
                            FogPrevButton.Play();
                            OkButton.Play();
                            CancelButton.Play();
                            ApplyButton.Play();
                            was_played = false;
                        }
                        ResolutionButton.render();
                        ResolutionBar.render();
                        ResolutionNextButton.render();
                        ResolutionPrevButton.render();
                        SoundButton.render();
                        SoundOffButton.render();
                        SoundOnButton.render();
                        FogButton.render();
                        FogBar.render();
                        FogNextButton.render();
                        FogPrevButton.render();
                        FogPrevButton.render();
                        OkButton.render();
                        CancelButton.render();
                        ApplyButton.render();
                        text_resol.text_render();
                        text_fog.text_render();
                    }
                    break;
                // Character choice, reached from the solo form's bottom button; its back button
                // returns to screen 5.
                case 8:
                    if ( !QuitButton.est_dehors() )
                    {
                        QuitButton.render();
                        return;
                    }
                    else if ( !ServerButton.est_dehors() )
                    {
                        ServerButton.render();
                        return;
                    }
                    else if ( !ClientPlayButton.est_dehors() )
                    {
                        ClientPlayButton.render();
                        return;
                    }
                    else if ( !ServerPlayButton.est_dehors() )
                    {
                        ServerPlayButton.render();
                        return;
                    }
                    else if ( !SoloPlayButton.est_dehors() )
                    {
                        SoloPlayButton.render();
                        return;
                    }
                    else if ( !NoButton.est_dehors() )
                    {
                        NoButton.render();
                        return;
                    }
                    else
                    {
                        // A leftover ApplyButton is drawn alongside this screen without returning,
                        // so it does not hold this screen's chain back the way the other guards
                        // do.
                        if ( !ApplyButton.est_dehors() )
                        {
                            ApplyButton.render();
                        }
                        if ( _retour.est_dehors() )
                        {
                            _retour.faire_venir();
                        }
                        // On arrival only the selected character's sprite is told to come in; it
                        // serves as the head of this screen's chain.
                        if ( is_in_menu != 8 )
                        {
                            switch ( num_player )
                            {
                                case 1: 
                                    TitouPlayerButton.faire_venir();
                                    break;
                                case 2:
                                    CladPlayerButton.faire_venir();
                                    break;
                                case 3:
                                    XoyPlayerButton.faire_venir();
                                    break;
                                case 4:
                                    MoutonPlayerButton.faire_venir();
                                    break;
                            }
                        }
                        is_in_menu = 8;
                        switch ( num_player )
                        {
                            case 1:
                                if ( TitouPlayerButton.est_dedans() && PlayerNextButton.est_dehors() )
                                {
                                    PlayerNextButton.faire_venir();
                                }
                                break;
                            case 2:
                                if ( CladPlayerButton.est_dedans() && PlayerNextButton.est_dehors() )
                                {
                                    PlayerNextButton.faire_venir();
                                }
                                break;
                            case 3:
                                if ( XoyPlayerButton.est_dedans() && PlayerNextButton.est_dehors() )
                                {
                                    PlayerNextButton.faire_venir();
                                }
                                break;
                            case 4:
                                if ( MoutonPlayerButton.est_dedans() && PlayerNextButton.est_dehors() )
                                {
                                    PlayerNextButton.faire_venir();
                                }
                                break;
                        }
                        // Once the next arrow is in and the previous arrow still out, every
                        // character sprite is put in its in state. This way, whichever one the
                        // arrows select later is already in place.
                        if ( PlayerNextButton.est_dedans() && PlayerPrevButton.est_dehors() )
                        {
                            PlayerPrevButton.faire_venir();
                            TitouPlayerButton.set_in();
                            CladPlayerButton.faire_venir();
                            CladPlayerButton.set_in();
                            XoyPlayerButton.faire_venir();
                            XoyPlayerButton.set_in();
                            MoutonPlayerButton.faire_venir();
                            MoutonPlayerButton.set_in();
                        }
                        if ( PlayerPrevButton.est_dedans() && PlayerPlayButton.est_dehors() )
                        {
                            PlayerPlayButton.faire_venir();
                        }
                        // The exit chain keys off the selected character. When its sprite is out,
                        // the next arrow leaves, then the previous arrow, then the play button,
                        // whose departure switches screens.
                        switch ( num_player )
                        {
                            case 1:
                                if ( TitouPlayerButton.est_dehors() && PlayerNextButton.est_dedans() )
                                {
                                    PlayerNextButton.faire_sortir();
                                }
                                break;
                            case 2:
                                if ( CladPlayerButton.est_dehors() && PlayerNextButton.est_dedans() )
                                {
                                    PlayerNextButton.faire_sortir();
                                }
                                break;
                            case 3:
                                if ( XoyPlayerButton.est_dehors() && PlayerNextButton.est_dedans() )
                                {
                                    PlayerNextButton.faire_sortir();
                                }
                                break;
                            case 4:
                                if ( MoutonPlayerButton.est_dehors() && PlayerNextButton.est_dedans() )
                                {
                                    PlayerNextButton.faire_sortir();
                                }
                                break;
                        }
                        if ( PlayerNextButton.est_dehors() && PlayerPrevButton.est_dedans() )
                        {
                            PlayerPrevButton.faire_sortir();
                        }
                        if ( PlayerPrevButton.est_dehors() && PlayerPlayButton.est_dedans() )
                        {
                            PlayerPlayButton.faire_sortir();
                            num_menu = goto_menu;
                        }
                        // Character area, x 307..501 and y 150..405 at 808 wide. It pauses only
                        // the selected sprite and plays no hover sound; the last else covers
                        // num_player 4.
                        if ( ( mouse_x > width / 2 - 97 ) && ( mouse_x < width / 2 + 97 ) && ( mouse_y > 150 ) && ( mouse_y < 405 ) )
                        {
                            if ( num_player == 1 )
                            {
                                TitouPlayerButton.pause();
                            }
                            else if ( num_player == 2 )
                            {
                                CladPlayerButton.pause();
                            }
                            else if ( num_player == 3 )
                            {
                                XoyPlayerButton.pause();
                            }
                            else
                            {
                                MoutonPlayerButton.pause();
                            }
                        }
                        else if ( ( mouse_x > width / 2 + 107 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > 277 ) && ( mouse_y < 307 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            PlayerNextButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 - 107 ) && ( mouse_y > 277 ) && ( mouse_y < 307 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            PlayerPrevButton.pause();
                        }
                        else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > 420 ) && ( mouse_y < 450 ) )
                        {
                            if ( !was_played )
                            {
                                survol.Play();
                                was_played = true;
                            }
                            PlayerPlayButton.pause();
                        }
                        else
                        {
                            PlayerNextButton.Play();
                            PlayerPrevButton.Play();
                            PlayerPlayButton.Play();
                            TitouPlayerButton.Play();
                            CladPlayerButton.Play();
                            XoyPlayerButton.Play();
                            MoutonPlayerButton.Play();
                            was_played = false;
                        }
                        // Only one character sprite is drawn; any num_player other than 1 to 3
                        // draws the fourth.
                        if ( num_player == 1 )
                        {
                            TitouPlayerButton.render();
                        }
                        else if ( num_player == 2 )
                        {
                            CladPlayerButton.render();
                        }
                        else if ( num_player == 3 )
                        {
                            XoyPlayerButton.render();
                        }
                        else
                        {
                            MoutonPlayerButton.render();
                        }
                        PlayerNextButton.render();
                        PlayerPrevButton.render();
                        PlayerPlayButton.render();
                    }
                    break;
                // Screen 0 means a game has been launched. Nothing is drawn here, but the
                // back-button block below still runs, because 0 passes its screen test.
                case 0:
                    break;
            }
            // Back-button hover box, x 608..788 and y 554..584 at the starting size. On screens 1
            // and 6 only the hover is skipped; _retour is still set playing and rendered after
            // those screens have sent it out.
            if ( (num_menu != 1) && (num_menu != 6) && ( mouse_x > width - 200 ) && ( mouse_x < width - 20 ) && ( mouse_y > heigth - 80 ) && ( mouse_y < heigth - 50 ) )
            {
                if ( !was_played_retour )
                {
                    survol.Play();
                    was_played_retour = true;
                }
                _retour.pause();
            }
            else
            {
                // Pointer away from the back button: its animation is resumed and its own sound
                // latch cleared.
                _retour.Play();
                was_played_retour = false;
            }
            _retour.render();
        }
        /// <summary>
        /// Draws all six input fields whatever num_menu is. Which ones appear depends on the
        /// visibility that show_texture and hide_text have set.
        /// </summary>
        public void render_text()
        {
            client_pseudo.text_render();
            client_ipserveur.text_render();
            serveur_map.text_render();
            serveur_pseudo.text_render();
            solo_charge.text_render();
            solo_map.text_render();
        }
        /// <summary>
        /// Handles a click at a raw pointer position. The back-button test runs first and picks the
        /// parent screen; then the per-screen switch tests the same point against the current
        /// screen's areas. Navigation only sends the head sprite out and sets goto_menu, and the
        /// switch itself happens later in show_texture. The launch buttons on screens 3, 4 and 8
        /// instead dismantle the menu at once and build the game objects in u_engine.
        /// </summary>
        public void on_click(int mouse_x, int mouse_y)
        {
            // Path checked and passed to the player on a solo launch; it is assigned only on
            // screen 8.
            string filename;
            // Result of mymesh.dep_eta(). Only its etage member is used, to fill the enemy tables
            // on server and solo launches.
            u_mesh.tdepart etage;
            // Same +10 shift as in show_texture, so every box below matches its hover box.
            mouse_x = mouse_x + 10;
            mouse_y = mouse_y + 10;
            // Back button, ignored on screens 1 and 6. It clears keyboard focus and maps each
            // screen to its parent: 2, 5 and 7 go to 1, 3 and 4 go to 2, and 8 goes back to 5.
            if ( (num_menu != 1) && (num_menu != 6) && (mouse_x > width - 200) && (mouse_x < width - 20) && (mouse_y > heigth - 80) && (mouse_y < heigth - 50) )
            {
                focus = "none";
                switch ( num_menu )
                {
                    case 0:
                        break;
                    case 1: 
                        break;
                    case 2:
                        ClientButton.faire_sortir();
                        goto_menu = 1;
                        break;
                    case 3: 
                        ClientNameButton.faire_sortir();
                        goto_menu = 2;
                        break;
                    case 4:
                        ServerNameButton.faire_sortir();
                        goto_menu = 2;
                        break;
                    case 5:
                        SoloMapButton.faire_sortir();
                        goto_menu = 1;
                        break;
                    case 7:
                        ResolutionButton.faire_sortir();
                        goto_menu = 1;
                        break;
                    case 8:
                        // Screen 8's chain head is whichever character sprite is selected, so only
                        // that one is sent out.
                        switch ( num_player )
                        {
                            case 1: 
                                TitouPlayerButton.faire_sortir();
                                break;
                            case 2:
                                CladPlayerButton.faire_sortir();
                                break;
                            case 3:
                                XoyPlayerButton.faire_sortir();
                                break;
                            case 4:
                                MoutonPlayerButton.faire_sortir();
                                break;
                        }
                        goto_menu = 5;
                        break;
                }
            }
            // Per-screen buttons. This switch also runs after a back-button click. At the starting
            // size the back box overlaps none of the boxes tested here, so one click cannot
            // trigger both.
            switch ( num_menu )
            {
                case 1:
                    if ( ( mouse_x > 15 ) && ( mouse_x < 152 ) && ( mouse_y > 15 ) && ( mouse_y < 45 ) )
                    {
                        // Runs site.bat through the Windows WinExec call with show command 0,
                        // which requests a hidden window; the screen does not change.
                        Windows.WinExec("site.bat", 0);
                    }
                    else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > heigth / 5 - 15 ) && ( mouse_y < heigth / 5 + 15 ) )
                    {
                        // Every main-screen choice sends SoloButton out, since it heads the exit
                        // chain, and sets goto_menu: Solo leads to 5, Multi to 2, Options to 7 and
                        // Quit to 6.
                        SoloButton.faire_sortir();
                        goto_menu = 5;
                    }
                    else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > (2 * heigth) / 5 - 15 ) && ( mouse_y < (2 * heigth) / 5 + 15 ) )
                    {
                        SoloButton.faire_sortir();
                        goto_menu = 2;
                    }
                    else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > (3 * heigth) / 5 - 15 ) && ( mouse_y < (3 * heigth) / 5 + 15 ) )
                    {
                        SoloButton.faire_sortir();
                        goto_menu = 7;
                    }
                    else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > (4 * heigth) / 5 - 15 ) && ( mouse_y < (4 * heigth) / 5 + 15 ) )
                    {
                        SoloButton.faire_sortir();
                        goto_menu = 6;
                    }
                    break;
                case 2:
                    if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > heigth / 3 - 15 ) && ( mouse_y < heigth / 3 + 15 ) )
                    {
                        // Client leads to 3 and Server to 4; both send ClientButton, the head of
                        // this screen's chain, out.
                        ClientButton.faire_sortir();
                        goto_menu = 3;
                    }
                    else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > (2 * heigth) / 3 - 15 ) && ( mouse_y < (2 * heigth) / 3 + 15 ) )
                    {
                        ClientButton.faire_sortir();
                        goto_menu = 4;
                    }
                    break;
                case 3:
                    if ( ( mouse_x > width / 2 - 107 ) && ( mouse_x < width / 2 + 107 ) && ( mouse_y > heigth / 4 ) && ( mouse_y < heigth / 4 + 30 ) )
                    {
                        // Clicking a bar gives it keyboard focus and plays the click sound;
                        // clicking anywhere else on the screen clears focus through the final
                        // else.
                        focus = "client_pseudo";
                        clik.Play();
                    }
                    else if ( ( mouse_x > width / 2 - 107 ) && ( mouse_x < width / 2 + 107 ) && ( mouse_y > (2 * heigth) / 4 ) && ( mouse_y < (2 * heigth) / 4 + 30 ) )
                    {
                        focus = "client_ip";
                        clik.Play();
                    }
                    else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > (3 * heigth) / 4 - 15 ) && ( mouse_y < (3 * heigth) / 4 + 15 ) )
                    {
                        // Client launch: every form sprite is both sent out and put directly into
                        // its out state, so no exit chain runs and num_menu goes straight to 0.
                        // The fields are hidden and the cursor is turned off before the player
                        // objects are built.
                        ClientNameButton.faire_sortir();
                        ClientNameButton.set_out();
                        ClientNameBar.faire_sortir();
                        ClientNameBar.set_out();
                        ClientIpButton.faire_sortir();
                        ClientIpButton.set_out();
                        ClientIpBar.faire_sortir();
                        ClientIpBar.set_out();
                        ClientPlayButton.faire_sortir();
                        ClientPlayButton.set_out();
                        clik.Play();
                        hide_text();
                        num_menu = 0;
                        u_engine.Units.u_engine.myform.show_cursor(false);
                        is_actif = false;
                        // The player is built with tag 'c', the typed name and the typed server
                        // address, then loaded on this device and connected. The server form uses
                        // tag 's' and the solo launch uses 'o'.
                        u_engine.Units.u_engine.myplayer = new u_player.c_player('c', client_pseudo.get_text(), client_ipserveur.get_text());
                        u_engine.Units.u_engine.myplayer.load_player(device);
                        u_engine.Units.u_engine.myplayer.connection();
                        // Unlike the server and solo launches, this path creates no enemies and no
                        // in-game menu. c_gamemenu receives the height before the width, while
                        // c_elvaza receives the width first.
                        u_engine.Units.u_engine.mygamemenu = new u_gamemenu.c_gamemenu(device, u_engine.Units.u_engine.myform.Height, u_engine.Units.u_engine.myform.Width);
                        u_engine.Units.u_engine.myelvaza = new u_elvaza.c_elvaza(device, u_engine.Units.u_engine.myform.Width, u_engine.Units.u_engine.myform.Height);
                    }
                    else
                    {
                        focus = "none";
                    }
                    break;
                case 4:
                    if ( ( mouse_x > width / 2 - 107 ) && ( mouse_x < width / 2 + 107 ) && ( mouse_y > heigth / 4 ) && ( mouse_y < heigth / 4 + 30 ) )
                    {
                        focus = "serveur_pseudo";
                        clik.Play();
                    }
                    else if ( ( mouse_x > width / 2 - 107 ) && ( mouse_x < width / 2 + 107 ) && ( mouse_y > (2 * heigth) / 4 ) && ( mouse_y < (2 * heigth) / 4 + 30 ) )
                    {
                        focus = "serveur_map";
                        clik.Play();
                    }
                    else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > (3 * heigth) / 4 - 15 ) && ( mouse_y < (3 * heigth) / 4 + 15 ) )
                    {
                        // The server launch goes ahead only when the map text names an existing
                        // file; otherwise the text is cleared so it can be typed again, and the
                        // screen stays on 4.
                        if ( SysUtils.FileExists(serveur_map.get_text()) )
                        {
                            ServerNameButton.faire_sortir();
                            ServerNameButton.set_out();
                            ServerNameBar.faire_sortir();
                            ServerNameBar.set_out();
                            ServerMapButton.faire_sortir();
                            ServerMapButton.set_out();
                            ServerMapBar.faire_sortir();
                            ServerMapBar.set_out();
                            ServerPlayButton.faire_sortir();
                            ServerPlayButton.set_out();
                            clik.Play();
                            hide_text();
                            num_menu = 0;
                            is_actif = false;
                            // Tag 's' with the typed name and the map path. After loading and
                            // connecting, the enemy tables are built from the dep_eta result and
                            // the mesh's map2 array, passed by ref. The in-game menu then receives
                            // the player's carac and tab_contenu plus player_name.
                            u_engine.Units.u_engine.myplayer = new u_player.c_player('s', serveur_pseudo.get_text(), serveur_map.get_text());
                            u_engine.Units.u_engine.myplayer.load_player(device);
                            u_engine.Units.u_engine.myplayer.connection();
                            u_engine.Units.u_engine.myform.show_cursor(false);
                            u_engine.Units.u_engine.myelvaza = new u_elvaza.c_elvaza(device, u_engine.Units.u_engine.myform.Width, u_engine.Units.u_engine.myform.Height);
                            u_engine.Units.u_engine.myennemis = new u_ia.C_ennemis();
                            etage = u_engine.Units.u_engine.mymesh.dep_eta();
                            u_engine.Units.u_engine.myennemis.tableaux(etage.etage, ref u_engine.Units.u_engine.mymesh.map2);
                            u_engine.Units.u_engine.mymenu_in_game = new u_menu_in_game.c_menu_in_game(device, u_engine.Units.u_engine.myplayer.carac, u_engine.Units.u_engine.myplayer.tab_contenu, player_name);
                            u_engine.Units.u_engine.mygamemenu = new u_gamemenu.c_gamemenu(device, u_engine.Units.u_engine.myform.Height, u_engine.Units.u_engine.myform.Width);
                        }
                        else
                        {
                            serveur_map.change_text("");
                        }
                    }
                    else
                    {
                        focus = "none";
                    }
                    break;
                case 5:
                    // Checkbox column x 694..716 at 808 wide, with rows 16 above and below the
                    // quarter and half lines. Clicking the row already selected does nothing.
                    // Clicking the other row swaps the two sprites' positions and flips
                    // select_map, so SoloMapCheck always ends up on the chosen row.
                    if ( ( mouse_x > width / 2 + 290 ) && ( mouse_x < width / 2 + 312 ) && ( mouse_y > heigth / 4 - 16 ) && ( mouse_y < heigth / 4 + 16 ) )
                    {
                        if ( !select_map )
                        {
                            SoloMapCheck.change_resolution(width, heigth, width / 2 + 290, heigth / 4 - 16);
                            SoloMapUncheck.change_resolution(width, heigth, width / 2 + 290, (2 * heigth) / 4 - 16);
                            SoloMapCheck.set_in();
                            SoloMapUncheck.set_in();
                            select_map = true;
                            clik.Play();
                        }
                    }
                    else if ( ( mouse_x > width / 2 + 290 ) && ( mouse_x < width / 2 + 312 ) && ( mouse_y > (2 * heigth) / 4 - 16 ) && ( mouse_y < (2 * heigth) / 4 + 16 ) )
                    {
                        if ( select_map )
                        {
                            SoloMapUncheck.change_resolution(width, heigth, width / 2 + 290, heigth / 4 - 16);
                            SoloMapCheck.change_resolution(width, heigth, width / 2 + 290, (2 * heigth) / 4 - 16);
                            SoloMapCheck.set_in();
                            SoloMapUncheck.set_in();
                            select_map = false;
                            clik.Play();
                        }
                    }
                    else if ( ( mouse_x > width / 2 - 107 ) && ( mouse_x < width / 2 + 107 ) && ( mouse_y > heigth / 4 ) && ( mouse_y < heigth / 4 + 30 ) )
                    {
                        // The bars take focus as on the other forms; the save bar's focus name is
                        // "solo_charger", which on_key maps to solo_charge.
                        focus = "solo_map";
                        clik.Play();
                    }
                    else if ( ( mouse_x > width / 2 - 107 ) && ( mouse_x < width / 2 + 107 ) && ( mouse_y > (2 * heigth) / 4 ) && ( mouse_y < (2 * heigth) / 4 + 30 ) )
                    {
                        focus = "solo_charger";
                        clik.Play();
                    }
                    else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > (3 * heigth) / 4 - 15 ) && ( mouse_y < (3 * heigth) / 4 + 15 ) )
                    {
                        // The solo button starts no game here. It moves on to the character screen
                        // by sending SoloMapButton, this screen's head, out.
                        goto_menu = 8;
                        SoloMapButton.faire_sortir();
                    }
                    else
                    {
                        focus = "none";
                    }
                    break;
                case 6:
                    if ( ( mouse_x > width / 2 - 140 ) && ( mouse_x < width / 2 - 5 ) && ( mouse_y > (2 * heigth) / 3 - 15 ) && ( mouse_y < (2 * heigth) / 3 + 15 ) )
                    {
                        // Yes closes the application through Application.Exit at once, with no
                        // exit animation.
                        Application.Exit();
                    }
                    else if ( ( mouse_x > width / 2 + 5 ) && ( mouse_x < width / 2 + 140 ) && ( mouse_y > (2 * heigth) / 3 - 15 ) && ( mouse_y < (2 * heigth) / 3 + 15 ) )
                    {
                        // No sends ConfirmQuitButton, the head of this screen's chain, out and
                        // returns to 1.
                        ConfirmQuitButton.faire_sortir();
                        goto_menu = 1;
                    }
                    else
                    {
                        focus = "none";
                    }
                    break;
                case 7:
                    if ( ( mouse_x > width / 2 + 110 ) && ( mouse_x < width / 2 + 140 ) && ( mouse_y > heigth / 5 ) && ( mouse_y < heigth / 5 + 30 ) )
                    {
                        // The arrows step num_resol and clamp it to 0..5, the index range of
                        // resol, so at either end a click leaves the index and label unchanged.
                        // The window is not resized until OK or Apply.
                        num_resol++;
                        if ( num_resol > 5 )
                        {
                            num_resol = 5;
                        }
                        text_resol.change_text(resol[num_resol]);
                        clik.Play();
                    }
                    else if ( ( mouse_x > width / 2 - 140 ) && ( mouse_x < width / 2 - 110 ) && ( mouse_y > heigth / 5 ) && ( mouse_y < heigth / 5 + 30 ) )
                    {
                        num_resol--;
                        if ( num_resol < 0 )
                        {
                            num_resol = 0;
                        }
                        text_resol.change_text(resol[num_resol]);
                        clik.Play();
                    }
                    else if ( ( mouse_x > width / 2 - 140 ) && ( mouse_x < width / 2 - 5 ) && ( mouse_y > (2 * heigth) / 5 ) && ( mouse_y < (2 * heigth) / 5 + 30 ) )
                    {
                        // Sound on and off switch both menu sounds through entendre. No click
                        // sound is played for these two buttons.
                        clik.entendre(true);
                        survol.entendre(true);
                    }
                    else if ( ( mouse_x > width / 2 + 5 ) && ( mouse_x < width / 2 + 140 ) && ( mouse_y > (2 * heigth) / 5 ) && ( mouse_y < (2 * heigth) / 5 + 30 ) )
                    {
                        clik.entendre(false);
                        survol.entendre(false);
                    }
                    else if ( ( mouse_x > width / 2 + 110 ) && ( mouse_x < width / 2 + 140 ) && ( mouse_y > (3 * heigth) / 5 ) && ( mouse_y < (3 * heigth) / 5 + 30 ) )
                    {
                        // The fog arrows clamp num_fog to 0..4 and write the parsed value into
                        // dist_fog at once: one click from the start gives num_fog 1 and dist_fog
                        // 15. OK, Cancel and Apply never touch dist_fog.
                        num_fog++;
                        if ( num_fog > 4 )
                        {
                            num_fog = 4;
                        }
                        text_fog.change_text(fog_val[num_fog]);
                        dist_fog = SysUtils.StrToInt(fog_val[num_fog]);
                        clik.Play();
                    }
                    else if ( ( mouse_x > width / 2 - 140 ) && ( mouse_x < width / 2 - 110 ) && ( mouse_y > (3 * heigth) / 5 ) && ( mouse_y < (3 * heigth) / 5 + 30 ) )
                    {
                        num_fog--;
                        if ( num_fog < 0 )
                        {
                            num_fog = 0;
                        }
                        text_fog.change_text(fog_val[num_fog]);
                        dist_fog = SysUtils.StrToInt(fog_val[num_fog]);
                        clik.Play();
                    }
                    else if ( ( mouse_x > width / 2 - 68 ) && ( mouse_x < width / 2 + 68 ) && ( mouse_y > (4 * heigth) / 5 - 50 ) && ( mouse_y < (4 * heigth) / 5 - 20 ) )
                    {
                        // OK applies resol[num_resol] through the form and returns to 1. Indices 0
                        // to 4 set that size and clear maximisation; 5 only maximises. Example:
                        // num_resol 1 calls change_size(1024, 768) and then set_max(false).
                        goto_menu = 1;
                        ResolutionButton.faire_sortir();
                        switch ( num_resol )
                        {
                            case 0:
                                u_engine.Units.u_engine.myform.change_size(800, 600);
                                u_engine.Units.u_engine.myform.set_max(false);
                                break;
                            case 1:
                                u_engine.Units.u_engine.myform.change_size(1024, 768);
                                u_engine.Units.u_engine.myform.set_max(false);
                                break;
                            case 2:
                                u_engine.Units.u_engine.myform.change_size(1280, 800);
                                u_engine.Units.u_engine.myform.set_max(false);
                                break;
                            case 3:
                                u_engine.Units.u_engine.myform.change_size(1280, 960);
                                u_engine.Units.u_engine.myform.set_max(false);
                                break;
                            case 4:
                                u_engine.Units.u_engine.myform.change_size(1680, 1050);
                                u_engine.Units.u_engine.myform.set_max(false);
                                break;
                            case 5:
                                u_engine.Units.u_engine.myform.set_max(true);
                                break;
                        }
                        clik.Play();
                    }
                    else if ( ( mouse_x > width / 2 - 68 ) && ( mouse_x < width / 2 + 68 ) && ( mouse_y > (4 * heigth) / 5 - 15 ) && ( mouse_y < (4 * heigth) / 5 + 15 ) )
                    {
                        // Cancel returns to 1 without calling the form. num_resol keeps the value
                        // picked with the arrows, so the label still shows that choice on the next
                        // visit.
                        goto_menu = 1;
                        ResolutionButton.faire_sortir();
                        clik.Play();
                    }
                    else if ( ( mouse_x > width / 2 - 68 ) && ( mouse_x < width / 2 + 68 ) && ( mouse_y > (4 * heigth) / 5 + 20 ) && ( mouse_y < (4 * heigth) / 5 + 50 ) )
                    {
                        // Apply runs the same resolution switch as OK but stays on the options
                        // screen.
                        switch ( num_resol )
                        {
                            case 0:
                                u_engine.Units.u_engine.myform.change_size(800, 600);
                                u_engine.Units.u_engine.myform.set_max(false);
                                break;
                            case 1:
                                u_engine.Units.u_engine.myform.change_size(1024, 768);
                                u_engine.Units.u_engine.myform.set_max(false);
                                break;
                            case 2:
                                u_engine.Units.u_engine.myform.change_size(1280, 800);
                                u_engine.Units.u_engine.myform.set_max(false);
                                break;
                            case 3:
                                u_engine.Units.u_engine.myform.change_size(1280, 960);
                                u_engine.Units.u_engine.myform.set_max(false);
                                break;
                            case 4:
                                u_engine.Units.u_engine.myform.change_size(1680, 1050);
                                u_engine.Units.u_engine.myform.set_max(false);
                                break;
                            case 5:
                                u_engine.Units.u_engine.myform.set_max(true);
                                break;
                        }
                        clik.Play();
                    }
                    break;
                case 8:
                    if ( ( mouse_x > width / 2 + 107 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > 277 ) && ( mouse_y < 307 ) )
                    {
                        // The arrows step num_player and clamp it to 1..4; show_texture then
                        // renders the newly selected character sprite.
                        num_player++;
                        if ( num_player > 4 )
                        {
                            num_player = 4;
                        }
                        clik.Play();
                    }
                    else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 - 107 ) && ( mouse_y > 277 ) && ( mouse_y < 307 ) )
                    {
                        num_player--;
                        if ( num_player < 1 )
                        {
                            num_player = 1;
                        }
                        clik.Play();
                    }
                    else if ( ( mouse_x > width / 2 - 137 ) && ( mouse_x < width / 2 + 137 ) && ( mouse_y > 420 ) && ( mouse_y < 450 ) )
                    {
                        // num_player is mapped to player_name before the file check, so the name
                        // is updated even when the launch does not go ahead.
                        switch ( num_player )
                        {
                            case 1:
                                player_name = "titou";
                                break;
                            case 2:
                                player_name = "clad";
                                break;
                            case 3:
                                player_name = "xoy";
                                break;
                            case 4:
                                player_name = "mouton";
                                break;
                        }
                        // Map mode uses the typed path as it stands; save mode appends ".map" to
                        // the typed save name, so a save named "slot1" is checked as "slot1.map".
                        if ( !select_map )
                        {
                            filename = solo_charge.get_text() + ".map";
                        }
                        else
                        {
                            filename = solo_map.get_text();
                        }
                        // Solo launch: every character-screen sprite goes straight out and the
                        // menu hides. A player is then built with tag 'o', an empty name and the
                        // chosen file, followed by particles, enemies, the elvaza object, the game
                        // menu and the in-game menu. The game menu is created on the form's
                        // Device3D and then resized to the form.
                        if ( SysUtils.FileExists(filename) )
                        {
                            clik.Play();
                            TitouPlayerButton.faire_sortir();
                            TitouPlayerButton.set_out();
                            CladPlayerButton.faire_sortir();
                            CladPlayerButton.set_out();
                            XoyPlayerButton.faire_sortir();
                            XoyPlayerButton.set_out();
                            MoutonPlayerButton.faire_sortir();
                            MoutonPlayerButton.set_out();
                            PlayerNextButton.faire_sortir();
                            PlayerNextButton.set_out();
                            PlayerPrevButton.faire_sortir();
                            PlayerPrevButton.set_out();
                            PlayerPlayButton.faire_sortir();
                            PlayerPlayButton.set_out();
                            hide_text();
                            num_menu = 0;
                            is_actif = false;
                            u_engine.Units.u_engine.myplayer = new u_player.c_player('o', "", filename);
                            u_engine.Units.u_engine.myplayer.particle = new u_partic.TParticle(device);
                            u_engine.Units.u_engine.myform.show_cursor(false);
                            u_engine.Units.u_engine.myennemis = new u_ia.C_ennemis();
                            u_engine.Units.u_engine.myelvaza = new u_elvaza.c_elvaza(device, u_engine.Units.u_engine.myform.Width, u_engine.Units.u_engine.myform.Height);
                            etage = u_engine.Units.u_engine.mymesh.dep_eta();
                            u_engine.Units.u_engine.myennemis.tableaux(etage.etage, ref u_engine.Units.u_engine.mymesh.map2);
                            u_engine.Units.u_engine.mygamemenu = new u_gamemenu.c_gamemenu(u_engine.Units.u_engine.myform.Device3D, u_engine.Units.u_engine.myform.Height, u_engine.Units.u_engine.myform.Width);
                            u_engine.Units.u_engine.mygamemenu.onresize(u_engine.Units.u_engine.myform.Width, u_engine.Units.u_engine.myform.Height);
                            u_engine.Units.u_engine.mymenu_in_game = new u_menu_in_game.c_menu_in_game(device, u_engine.Units.u_engine.myplayer.carac, u_engine.Units.u_engine.myplayer.tab_contenu, player_name);
                            // For a save, load_save is given the bare save name, without the
                            // ".map" suffix used in the existence check.
                            if ( !select_map )
                            {
                                u_load.Units.u_load.load_save(solo_charge.get_text());
                            }
                        }
                        else if ( !select_map )
                        {
                            // File not found: the field that was used is cleared and the screen
                            // stays on 8.
                            solo_charge.change_text("");
                        }
                        else
                        {
                            solo_map.change_text("");
                        }
                    }
                    break;
                case 0:
                    break;
            }
        }
        /// <summary>
        /// Reports is_actif, the same value is_active returns.
        /// </summary>
        public bool show_menu()
        {
            bool result = false;
            result = is_actif;
            return result;
        }
        /// <summary>
        /// Edits the focused field with a key code from the host. Code 8 removes the last
        /// character; any other code goes through int_to_char and is appended unless that returns
        /// '\0'. With focus "none", keys are ignored. Every focus name on_click sets matches one of
        /// the six checks below, so texte is assigned before it is used.
        /// </summary>
        public void on_key(int b)
        {
            // Field being edited; it stays null only when focus is "none", and then the whole body
            // is skipped.
            u_font.u_text texte;
            string s;
            char key_;
            texte = null;
            if ( focus != "none" )
            {
                if ( focus == "solo_map" )
                {
                    texte = solo_map;
                }
                if ( focus == "solo_charger" )
                {
                    texte = solo_charge;
                }
                if ( focus == "client_ip" )
                {
                    texte = client_ipserveur;
                }
                if ( focus == "client_pseudo" )
                {
                    texte = client_pseudo;
                }
                if ( focus == "serveur_map" )
                {
                    texte = serveur_map;
                }
                if ( focus == "serveur_pseudo" )
                {
                    texte = serveur_pseudo;
                }
                // The current text is read, edited as a new string and written back with
                // change_text.
                s = texte.get_text();
                if ( b == 8 )
                {
                    //Backspace
                    if ( (s == null ? 0 : s.Length) > 0 )
                    {
                        // Example: "abc" becomes "ab". An empty or null text is left as it is.
                        s = s.Substring(0, s.Length - 1);
                        texte.change_text(s);
                    }
                }
                else
                {
                    key_ = int_to_char(b);
                    if ( key_ != '\0' )
                    {
                        // Example: with Caps Lock off, key 67 appends 'c', so "ab" becomes "abc".
                        texte.change_text(s + key_);
                    }
                }
            }
        }
        /// <summary>
        /// Same value as show_menu; both read is_actif.
        /// </summary>
        public bool is_active()
        {
            bool result = false;
            result = is_actif;
            return result;
        }
        /// <summary>
        /// Reopens the menu on the main screen. The five main sprites are sent out and set straight
        /// to their out state, so the entry chain replays from the start. After a launch,
        /// is_in_menu still holds 3, 4 or 8, so show_texture sees a new arrival and brings
        /// SoloButton in.
        /// </summary>
        public void montre_menu()
        {
            num_menu = 1;
            MultiButton.faire_sortir();
            OptionButton.faire_sortir();
            QuitButton.faire_sortir();
            SiteButton.faire_sortir();
            SoloButton.faire_sortir();
            MultiButton.set_out();
            OptionButton.set_out();
            QuitButton.set_out();
            SiteButton.set_out();
            SoloButton.set_out();
            is_actif = true;
        }
        /// <summary>
        /// Adopts a new window size. Every text and sprite position is recomputed with the same
        /// formulas the constructor used. The sprites of every screen except the current one are
        /// then put straight into their out state, so their next visit replays its entry; the
        /// current screen's sprites keep their state at their new places.
        /// </summary>
        public void onresize(int _width, int _heigth)
        {
            width = _width;
            heigth = _heigth;
            solo_map.set_coord((width * 380) / 800, (heigth * 185) / 600);
            serveur_map.set_coord((width * 385) / 800, (heigth * 270) / 600);
            solo_charge.set_coord((width * 315) / 800, (heigth * 270) / 600);
            client_pseudo.set_coord((width * 316) / 800, (heigth * 185) / 600);
            // These centred text positions match the ones show_texture sets when each bar comes
            // in.
            text_fog.set_coord(width / 2 - 100, (3 * heigth) / 5 - 5);
            text_resol.set_coord(width / 2 - 100, heigth / 5 - 5);
            solo_charge.set_coord(width / 2 - 100, (2 * heigth) / 4 - 5);
            solo_map.set_coord(width / 2 - 100, heigth / 4 - 5);
            client_pseudo.set_coord(width / 2 - 100, heigth / 4 - 5);
            client_ipserveur.set_coord(width / 2 - 100, (2 * heigth) / 4 - 5);
            serveur_map.set_coord(width / 2 - 100, (2 * heigth) / 4 - 5);
            serveur_pseudo.set_coord(width / 2 - 100, heigth / 4 - 5);
            SoloButton.change_resolution(_width, _heigth, _width / 2 - 137, _heigth / 5 - 15);
            MultiButton.change_resolution(_width, _heigth, _width / 2 - 137, (2 * _heigth) / 5 - 15);
            OptionButton.change_resolution(_width, _heigth, _width / 2 - 137, (3 * _heigth) / 5 - 15);
            QuitButton.change_resolution(_width, _heigth, _width / 2 - 137, (4 * _heigth) / 5 - 15);
            ClientButton.change_resolution(_width, _heigth, _width / 2 - 137, _heigth / 3 - 15);
            ServerButton.change_resolution(_width, _heigth, _width / 2 - 137, (2 * _heigth) / 3 - 15);
            ClientNameButton.change_resolution(_width, _heigth, _width / 2 - 137, _heigth / 4 - 35);
            ClientNameBar.change_resolution(_width, _heigth, _width / 2 - 107, _heigth / 4);
            ClientIpButton.change_resolution(_width, _heigth, _width / 2 - 137, (2 * _heigth) / 4 - 35);
            ClientIpBar.change_resolution(_width, _heigth, _width / 2 - 107, (2 * _heigth) / 4);
            ClientPlayButton.change_resolution(_width, _heigth, _width / 2 - 137, (3 * _heigth) / 4 - 15);
            ServerNameButton.change_resolution(_width, _heigth, _width / 2 - 137, _heigth / 4 - 35);
            ServerNameBar.change_resolution(_width, _heigth, _width / 2 - 107, _heigth / 4);
            ServerMapButton.change_resolution(_width, _heigth, _width / 2 - 137, (2 * _heigth) / 4 - 35);
            ServerMapBar.change_resolution(_width, _heigth, _width / 2 - 107, (2 * _heigth) / 4);
            ServerPlayButton.change_resolution(_width, _heigth, _width / 2 - 137, (3 * _heigth) / 4 - 15);
            SoloMapButton.change_resolution(_width, _heigth, _width / 2 - 137, _heigth / 4 - 35);
            SoloMapBar.change_resolution(_width, _heigth, _width / 2 - 107, _heigth / 4);
            SoloLoadButton.change_resolution(_width, _heigth, _width / 2 - 137, (2 * _heigth) / 4 - 35);
            SoloLoadBar.change_resolution(_width, _heigth, _width / 2 - 107, (2 * _heigth) / 4);
            SoloPlayButton.change_resolution(_width, _heigth, _width / 2 - 137, (3 * _heigth) / 4 - 15);
            // Checkbox rows follow select_map, so SoloMapCheck stays on the chosen row after a
            // resize.
            if ( select_map )
            {
                SoloMapCheck.change_resolution(_width, _heigth, _width / 2 + 290, _heigth / 4 - 16);
                SoloMapUncheck.change_resolution(_width, _heigth, _width / 2 + 290, (2 * _heigth) / 4 - 16);
            }
            else
            {
                SoloMapUncheck.change_resolution(_width, _heigth, _width / 2 + 290, _heigth / 4 - 16);
                SoloMapCheck.change_resolution(_width, _heigth, _width / 2 + 290, (2 * _heigth) / 4 - 16);
            }
            ConfirmQuitButton.change_resolution(_width, _heigth, _width / 2 - 137, _heigth / 3 - 15);
            YesButton.change_resolution(_width, _heigth, _width / 2 - 140, (2 * _heigth) / 3 - 15);
            NoButton.change_resolution(_width, _heigth, _width / 2 + 5, (2 * _heigth) / 3 - 15);
            ResolutionButton.change_resolution(_width, _heigth, _width / 2 - 137, _heigth / 5 - 35);
            ResolutionBar.change_resolution(_width, _heigth, _width / 2 - 107, _heigth / 5);
            SoundButton.change_resolution(_width, _heigth, _width / 2 - 137, (2 * _heigth) / 5 - 35);
            SoundOnButton.change_resolution(_width, _heigth, _width / 2 - 140, (2 * _heigth) / 5);
            SoundOffButton.change_resolution(_width, _heigth, _width / 2 + 5, (2 * _heigth) / 5);
            FogButton.change_resolution(_width, _heigth, _width / 2 - 137, (3 * _heigth) / 5 - 35);
            FogBar.change_resolution(_width, _heigth, _width / 2 - 107, (3 * _heigth) / 5);
            FogNextButton.change_resolution(_width, _heigth, _width / 2 + 110, (3 * _heigth) / 5);
            FogPrevButton.change_resolution(_width, _heigth, _width / 2 - 140, (3 * _heigth) / 5);
            ResolutionNextButton.change_resolution(_width, _heigth, _width / 2 + 110, _heigth / 5);
            ResolutionPrevButton.change_resolution(_width, _heigth, _width / 2 - 140, _heigth / 5);
            OkButton.change_resolution(_width, _heigth, _width / 2 - 68, (4 * _heigth) / 5 - 50);
            CancelButton.change_resolution(_width, _heigth, _width / 2 - 68, (4 * _heigth) / 5 - 15);
            ApplyButton.change_resolution(_width, _heigth, _width / 2 - 68, (4 * _heigth) / 5 + 20);
            // Character sprites and their arrows keep fixed vertical positions (150, 277 and 420);
            // only x follows the new width.
            TitouPlayerButton.change_resolution(_width, _heigth, _width / 2 - 97, 150);
            CladPlayerButton.change_resolution(_width, _heigth, _width / 2 - 97, 150);
            MoutonPlayerButton.change_resolution(_width, _heigth, _width / 2 - 97, 150);
            XoyPlayerButton.change_resolution(_width, _heigth, _width / 2 - 97, 150);
            PlayerNextButton.change_resolution(_width, _heigth, _width / 2 + 107, 277);
            PlayerPrevButton.change_resolution(_width, _heigth, _width / 2 - 137, 277);
            PlayerPlayButton.change_resolution(_width, _heigth, _width / 2 - 137, 420);
            // The back button is re-anchored 200 from the right and 80 from the bottom of the new
            // size, matching its hit box in show_texture and on_click.
            _retour.change_resolution(_width, _heigth, width - 200, heigth - 80);
            // Screens not being shown are reset to out one group at a time. The site link is not
            // among the reset sprites.
            if ( num_menu != 1 )
            {
                MultiButton.set_out();
                OptionButton.set_out();
                QuitButton.set_out();
                SoloButton.set_out();
            }
            if ( num_menu != 2 )
            {
                ClientButton.set_out();
                ServerButton.set_out();
            }
            if ( num_menu != 3 )
            {
                ClientNameButton.set_out();
                ClientNameBar.set_out();
                ClientIpButton.set_out();
                ClientIpBar.set_out();
                ClientIpBar.set_out();
                ClientPlayButton.set_out();
            }
            if ( num_menu != 4 )
            {
                ServerNameButton.set_out();
                ServerNameBar.set_out();
                ServerMapButton.set_out();
                ServerMapBar.set_out();
                ServerPlayButton.set_out();
            }
            if ( num_menu != 5 )
            {
                SoloMapButton.set_out();
                SoloMapBar.set_out();
                SoloLoadButton.set_out();
                SoloLoadBar.set_out();
                SoloPlayButton.set_out();
                SoloMapCheck.set_out();
                SoloMapUncheck.set_out();
            }
            if ( num_menu != 6 )
            {
                ConfirmQuitButton.set_out();
                YesButton.set_out();
                NoButton.set_out();
            }
            if ( num_menu != 7 )
            {
                ResolutionButton.set_out();
                ResolutionBar.set_out();
                ResolutionNextButton.set_out();
                ResolutionPrevButton.set_out();
                SoundButton.set_out();
                SoundOnButton.set_out();
                SoundOffButton.set_out();
                FogButton.set_out();
                FogBar.set_out();
                FogNextButton.set_out();
                FogPrevButton.set_out();
                OkButton.set_out();
                CancelButton.set_out();
                ApplyButton.set_out();
            }
            if ( num_menu != 8 )
            {
                TitouPlayerButton.set_out();
                CladPlayerButton.set_out();
                XoyPlayerButton.set_out();
                MoutonPlayerButton.set_out();
                PlayerNextButton.set_out();
                PlayerPrevButton.set_out();
                PlayerPlayButton.set_out();
            }
        }
        /// <summary>
        /// Delphi TObject-style members, each forwarding to TObjectHelper with this instance.
        /// </summary>
        public void Free() {
            TObjectHelper.Free(this);
        }
        public TClass ClassType() {
            return TObjectHelper.ClassType(this);
        }
        /// <summary>
        /// Class-level members take the class reference as Self and forward to TObjectHelper, as
        /// Delphi class methods do.
        /// </summary>
        [TMethodAttribute(4u)]
        public static string ClassName(c_menuClass Self) {
            return TObjectHelper.ClassName(Self);
        }
        [TMethodAttribute(4u)]
        public static bool ClassNameIs(c_menuClass Self, [In] string Name) {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        [TMethodAttribute(4u)]
        public static TClass ClassParent(c_menuClass Self) {
            return TObjectHelper.ClassParent(Self);
        }
        [TMethodAttribute(4u)]
        public static System.Type ClassInfo(c_menuClass Self) {
            return TObjectHelper.ClassInfo(Self);
        }
        [TMethodAttribute(4u)]
        public static bool InheritsFrom(c_menuClass Self, TClass AClass) {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        [TMethodAttribute(4u)]
        public static MemberInfo MethodAddress(c_menuClass Self, [In] string AName) {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        [TMethodAttribute(4u)]
        public static string MethodName(c_menuClass Self, MemberInfo ACode) {
            return TObjectHelper.MethodName(Self, ACode);
        }
        /// <summary>
        /// Looks up a field by name through TObjectHelper.
        /// </summary>
        public object FieldAddress([In] string AName) {
            return TObjectHelper.FieldAddress(this, AName);
        }
        /// <summary>
        /// Message dispatch forwarded to TObjectHelper. Message is passed by ref, so the handler
        /// can replace it.
        /// </summary>
        public void Dispatch(ref object Message) {
            TObjectHelper.Dispatch(this, ref Message);
        }
    } // class c_menu
}
