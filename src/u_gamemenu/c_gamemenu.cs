/*
 * Draws and handles the mouse for an in-game overlay menu with two pages: a main page (continue,
 * options, main menu, quit) and an options page (resolution, sound, fog, OK, cancel, apply).
 * affi_menu is called each frame to draw the background and the current page; sur_bouton handles
 * hover, onclick handles clicks, and onresize re-lays the buttons out. Page changes are animated:
 * a click sets goto_menu and slides the current buttons out with faire_sortir, and affi_menu only
 * swaps opt_bool once the outgoing page's marker sprite reports est_dehors, then slides the new
 * page in. The options page changes window size through the engine's form and exposes the chosen
 * fog distance in dist_fog.
 */
namespace u_gamemenu {
  using System;
  using System.Drawing;
  using System.Reflection;
  using System.Resources;
  using System.Runtime.InteropServices;
  using System.Security.Cryptography;
  using System.Windows.Forms;
  using System.Runtime.CompilerServices;
  using Borland.Delphi;
  using Borland.Vcl;
  using Borland.Vcl.Units;
  using Microsoft.DirectX;
  using Microsoft.DirectX.Direct3D;
  using Microsoft.DirectX.DirectInput;
  using Microsoft.DirectX.AudioVideoPlayback;
  using Microsoft.DirectX.DirectSound;
  using Microsoft.VisualC;

[TUnitName("u_gamemenu")]
public partial class c_gamemenu {
	/// <summary>
	/// Nested class used as the class-reference type passed as Self to the static class-information
	/// methods at the end of the class.
	/// </summary>
	public class c_gamemenuClass : Borland.Delphi.TClass { }
  /// <summary>
  /// Labels for the resolution choices, indexed by num_resol; gest_option's two switches map
  /// indices 0 to 4 to fixed window sizes and index 5 to a maximized window, so the order here must
  /// match those switches.
  /// </summary>
  internal static readonly string[] resol = new string[] {"800 / 600", "1024 / 768", "1280 / 800", "1280 / 960", "1680 / 1050", "Maximisé"};
  /// <summary>
  /// Fog labels, indexed by num_fog; gest_option also parses the chosen entry with StrToInt into
  /// dist_fog, so every entry must be a whole-number string.
  /// </summary>
  internal static readonly string[] fog_val = new string[] {"10", "15", "20", "30", "40"};
    /// <summary>
    /// Gates both drawing in affi_menu and click handling in onclick; set through set_visible and
    /// cleared by the continue and main-menu buttons.
    /// </summary>
    internal bool visible;
    /// <summary>
    /// False while the main page is current, true while the options page is; only affi_menu changes
    /// it, once a pending transition's outgoing sprites are out.
    /// </summary>
    internal bool opt_bool;
    internal bool opt_est_dehors;
    
    //props
    internal u_animsprite.c_animsprite continuer;
    internal u_animsprite.c_animsprite quitter;
    internal u_animsprite.c_animsprite menu;
    internal u_animsprite.c_animsprite option;
    internal u_animsprite.c_animsprite resolution;
    internal u_animsprite.c_animsprite resolutiontext;
    internal u_animsprite.c_animsprite SoundButton;
    internal u_animsprite.c_animsprite sonoui;
    internal u_animsprite.c_animsprite resolutiondroit;
    internal u_animsprite.c_animsprite resolutiongauche;
    internal u_animsprite.c_animsprite sonnon;
    internal u_animsprite.c_animsprite FogButton;
    internal u_animsprite.c_animsprite fogtext;
    internal u_animsprite.c_animsprite fogdroit;
    internal u_animsprite.c_animsprite foggauche;
    internal u_animsprite.c_animsprite OkButton;
    internal u_animsprite.c_animsprite annuler;
    internal u_animsprite.c_animsprite apply;
    internal Microsoft.DirectX.Direct3D.Texture fond;
    internal Microsoft.DirectX.Direct3D.Sprite _sprite;
    internal u_font.u_text text_resol;
    internal u_font.u_text text_fog;
    //fin props
    internal int num_resol;
    /// <summary>
    /// Index into fog_val, kept within 0 to 4 by gest_option.
    /// </summary>
    internal int num_fog;
    /// <summary>
    /// Page requested by the last click; while it differs from opt_bool a page transition is
    /// pending, and affi_menu completes it.
    /// </summary>
    internal bool goto_menu;
    /// <summary>
    /// Fog distance parsed from fog_val[num_fog]; written only when a fog arrow is clicked.
    /// </summary>
    public int dist_fog;
    /// <summary>
    /// Loads every button sprite with a normal and an alternate image, passing a height-based value
    /// then a width-based one. Rows sit at fifths of the window height; for width 800 and height
    /// 600, continue is at 105 and 263, options at 225, main menu at 345 and quit at 465.
    /// </summary>
    public c_gamemenu(Microsoft.DirectX.Direct3D.Device dev, int height, int width) {
      {
        continuer=new u_animsprite.c_animsprite(dev, @"briveria menu\menu_princ\continuer.png", @"briveria menu\menu_princ\continuer_s.png", height / 5 - 15, width / 2 - 137);
        continuer.set_pas(300);
        quitter=new u_animsprite.c_animsprite(dev, @"briveria menu\menu_princ\quitter.png", @"briveria menu\menu_princ\quitter1.png", 4 * height / 5 - 15, width / 2 - 137);
        quitter.set_pas(300);
        option=new u_animsprite.c_animsprite(dev, @"briveria menu\menu_princ\options.png", @"briveria menu\menu_princ\options1.png", 2 * height / 5 - 15, width / 2 - 137);
        option.set_pas(300);
        menu=new u_animsprite.c_animsprite(dev, @"briveria menu\menu_princ\menu princ.png", @"briveria menu\menu_princ\menu princ_s.png", 3 * height / 5 - 15, width / 2 - 137);
        menu.set_pas(300);
        resolution=new u_animsprite.c_animsprite(dev, @"briveria menu\menu_princ\resolution.png", @"briveria menu\menu_princ\resolution1.png", height / 5 - 35, width / 2 - 137);
        resolutiontext=new u_animsprite.c_animsprite(dev, @"briveria menu\menu_princ\barratexte.png", @"briveria menu\menu_princ\barratexte1.png", height / 5, width / 2 - 107);
        resolutiondroit=new u_animsprite.c_animsprite(dev, @"briveria menu\menu_princ\next.png", @"briveria menu\menu_princ\next1.png", height / 5, width / 2 + 110);
        resolutiongauche=new u_animsprite.c_animsprite(dev, @"briveria menu\menu_princ\prec.png", @"briveria menu\menu_princ\prec1.png", height / 5, width / 2 - 140);
        SoundButton=new u_animsprite.c_animsprite(dev, @"briveria menu\menu_princ\son.png", @"briveria menu\menu_princ\son1.png", 2 * height / 5 - 35, width / 2 - 137);
        sonoui=new u_animsprite.c_animsprite(dev, @"briveria menu\menu_princ\oui.png", @"briveria menu\menu_princ\oui1.png", 2 * height / 5, width / 2 - 140);
        sonnon=new u_animsprite.c_animsprite(dev, @"briveria menu\menu_princ\non.png", @"briveria menu\menu_princ\non1.png", 2 * height / 5, width / 2 + 5);
        FogButton=new u_animsprite.c_animsprite(dev, @"briveria menu\menu_princ\brouillard.png", @"briveria menu\menu_princ\brouillard1.png", 3 * height / 5 - 35, width / 2 - 137);
        fogtext=new u_animsprite.c_animsprite(dev, @"briveria menu\menu_princ\barratexte.png", @"briveria menu\menu_princ\barratexte1.png", 3 * height / 5, width / 2 - 107);
        fogdroit=new u_animsprite.c_animsprite(dev, @"briveria menu\menu_princ\next.png", @"briveria menu\menu_princ\next1.png", 3 * height / 5, width / 2 + 110);
        foggauche=new u_animsprite.c_animsprite(dev, @"briveria menu\menu_princ\prec.png", @"briveria menu\menu_princ\prec1.png", 3 * height / 5, width / 2 - 140);
        OkButton=new u_animsprite.c_animsprite(dev, @"briveria menu\menu_princ\ok.png", @"briveria menu\menu_princ\ok1.png", 4 * height / 5 - 50, width / 2 - 68);
        annuler=new u_animsprite.c_animsprite(dev, @"briveria menu\menu_princ\annuler.png", @"briveria menu\menu_princ\annuler1.png", 4 * height / 5 - 15, width / 2 - 68);
        apply=new u_animsprite.c_animsprite(dev, @"briveria menu\menu_princ\appliquer.png", @"briveria menu\menu_princ\appliquer1.png", 4 * height / 5 + 20, width / 2 - 68);
        // num_resol and num_fog still hold their default 0 here, so the labels start as "800 /
        // 600" and "10"; both stay hidden until affi_option shows them.
        text_resol=new u_font.u_text(dev, 14, System.Drawing.Color.Blue, resol[num_resol], "Comic Sans MS", System.Drawing.FontStyle.Regular);
        text_resol.set_visible(false);
        text_fog=new u_font.u_text(dev, 14, System.Drawing.Color.Blue, fog_val[num_fog], "Comic Sans MS", System.Drawing.FontStyle.Regular);
        text_fog.set_visible(false);
        // Sprite batch used only for the full-screen background texture in affi_menu.
        _sprite=new Microsoft.DirectX.Direct3D.Sprite(dev);
        fond=Microsoft.DirectX.Direct3D.TextureLoader.FromFile(dev, @"briveria menu\menu_princ\fond.png");
        // The menu starts hidden on the main page with no transition pending, since goto_menu
        // equals opt_bool.
        visible=false;
        opt_bool=false;
        opt_est_dehors=true;
        goto_menu=false;
      }
    }
    /// <summary>
    /// Per-frame draw: does nothing while hidden, otherwise draws the background, advances any
    /// pending page transition, and renders the buttons of the current page. The mouse and size
    /// parameters are not read here.
    /// </summary>
    public void affi_menu(int mousex, int mousey, int width, int height) {
      if (visible) {
        // The background is drawn first, at the origin with alpha blending, so the buttons
        // rendered afterwards appear over it.
        _sprite.Begin(Microsoft.DirectX.Direct3D.SpriteFlags.AlphaBlend);
        _sprite.Draw(fond, new Microsoft.DirectX.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.DirectX.Vector3(0.0f, 0.0f, 0.0f), System.Drawing.Color.White.ToArgb());
        _sprite.End();
        if (!opt_bool) {
          // The option sprite stands for the whole main page: only when it reports out does the
          // code either finish a switch or bring the main buttons back in.
          if (option.est_dehors()) {
            // A click on options set goto_menu to true; once the main buttons are out, opt_bool
            // follows it and the next frame takes the options branch. Otherwise the page is out
            // with no switch pending, so the buttons are slid in.
            if (goto_menu != opt_bool) {
              opt_bool=goto_menu;
            }
            else {
              option.faire_venir();
              menu.faire_venir();
              continuer.faire_venir();
              quitter.faire_venir();
            }
          }
          option.render();
          menu.render();
          continuer.render();
          quitter.render();
        }
        else {
          // Mirrors the main-page branch with the resolution sprite as marker: after OK or cancel
          // set goto_menu to false and the option sprites are out, opt_bool drops back to the main
          // page; with no switch pending, faire_ven_op slides the option sprites in.
          if (resolution.est_dehors()) {
            if (goto_menu != opt_bool) {
              opt_bool=goto_menu;
            }
            else {
              faire_ven_op();
            }
          }
          affi_option();
        }
      }
    }
    /// <summary>
    /// Hover handling: for each button of the current page, a mouse inside its rectangle pauses the
    /// sprite if it is in, and a mouse outside restarts its animation with Play. Each rectangle is
    /// the button's position shifted 10 pixels up and left; for 800 by 600 the continue rectangle
    /// spans x 253 to 528 and y 95 to 125.
    /// </summary>
    public void sur_bouton(int mousex, int mousey, int width, int height) {
      if (!opt_bool) {
        if ((mousex >= width / 2 - 137 - 10) && (mousex <= width / 2 - 137 + 275 - 10) && (mousey >= height / 5 - 15 - 10) && (mousey <= height / 5 - 15 + 30 - 10)) {
          if (continuer.est_dedans()) {
            continuer.pause();
          }
        }
        else {
          continuer.Play();
        }
        if ((mousex >= width / 2 - 137 - 10) && (mousex <= width / 2 - 137 + 275 - 10) && (mousey >= 2 * height / 5 - 15 - 10) && (mousey <= 2 * height / 5 - 15 + 30 - 10)) {
          if (option.est_dedans())
            option.pause();
        }
        else {
          option.Play();
        }
        if ((mousex >= width / 2 - 137 - 10) && (mousex <= width / 2 - 137 + 275 - 10) && (mousey >= 3 * height / 5 - 15 - 10) && (mousey <= 3 * height / 5 - 15 + 30 - 10)) {
          if (menu.est_dedans())
            menu.pause();
        }
        else {
          menu.Play();
        }
        if ((mousex >= width / 2 - 137 - 10) && (mousex <= width / 2 - 137 + 275 - 10) && (mousey >= 4 * height / 5 - 15 - 10) && (mousey <= 4 * height / 5 - 15 + 30 - 10)) {
          if (quitter.est_dedans())
            quitter.pause();
        }
        else {
          quitter.Play();
        }
      }
      else {
        // Options-page rectangles use the same pattern: the three labels are 275 wide, arrows 30
        // by 30, text bars 215 wide, and the sound and action buttons 137 wide by 15 tall.
        if ((mousex >= width / 2 - 137 - 10) && (mousex <= width / 2 - 137 + 275 - 10) && (mousey >= height / 5 - 35 - 10) && (mousey <= height / 5 - 35 + 30 - 10)) {
          if (resolution.est_dedans())
            resolution.pause();
        }
        else {
          resolution.Play();
        }
        if ((mousex >= width / 2 - 137 - 10) && (mousex <= width / 2 - 137 + 275 - 10) && (mousey >= 2 * height / 5 - 35 - 10) && (mousey <= 2 * height / 5 - 35 + 30 - 10)) {
          if (SoundButton.est_dedans())
            SoundButton.pause();
        }
        else {
          SoundButton.Play();
        }
        if ((mousex >= width / 2 - 137 - 10) && (mousex <= width / 2 - 137 + 275 - 10) && (mousey >= 3 * height / 5 - 35 - 10) && (mousey <= 3 * height / 5 - 35 + 30 - 10)) {
          if (FogButton.est_dedans())
            FogButton.pause();
        }
        else {
          FogButton.Play();
        }
        if ((mousex >= width / 2 + 110 - 10) && (mousex <= width / 2 + 110 + 30 - 10) && (mousey >= 3 * height / 5 - 10) && (mousey <= 3 * height / 5 + 30 - 10)) {
          if (fogdroit.est_dedans())
            fogdroit.pause();
        }
        else {
          fogdroit.Play();
        }
        if ((mousex >= width / 2 - 140 - 10) && (mousex <= width / 2 - 140 + 30 - 10) && (mousey >= 3 * height / 5 - 10) && (mousey <= 3 * height / 5 + 30 - 10)) {
          if (foggauche.est_dedans())
            foggauche.pause();
        }
        else {
          foggauche.Play();
        }
        if ((mousex >= width / 2 + 110 - 10) && (mousex <= width / 2 + 110 + 30 - 10) && (mousey >= height / 5 - 10) && (mousey <= height / 5 + 30 - 10)) {
          if (resolutiondroit.est_dedans())
            resolutiondroit.pause();
        }
        else {
          resolutiondroit.Play();
        }
        if ((mousex >= width / 2 - 140 - 10) && (mousex <= width / 2 - 140 + 30 - 10) && (mousey >= height / 5 - 10) && (mousey <= height / 5 + 30 - 10)) {
          if (resolutiongauche.est_dedans())
            resolutiongauche.pause();
        }
        else {
          resolutiongauche.Play();
        }
        if ((mousex >= width / 2 - 107 - 10) && (mousex <= width / 2 - 107 + 215 - 10) && (mousey >= height / 5 - 10) && (mousey <= height / 5 + 30 - 10)) {
          if (resolutiontext.est_dedans())
            resolutiontext.pause();
        }
        else {
          resolutiontext.Play();
        }
        if ((mousex >= width / 2 - 107 - 10) && (mousex <= width / 2 - 107 + 215 - 10) && (mousey >= 3 * height / 5 - 10) && (mousey <= 3 * height / 5 + 30 - 10)) {
          if (fogtext.est_dedans())
            fogtext.pause();
        }
        else {
          fogtext.Play();
        }
        // The yes and no sound buttons only react to hover here; gest_option has no click case for
        // them.
        if ((mousex >= width / 2 - 140 - 10) && (mousex <= width / 2 - 140 + 137 - 10) && (mousey >= 2 * height / 5 - 10) && (mousey <= 2 * height / 5 + 15 - 10)) {
          if (sonoui.est_dedans())
            sonoui.pause();
        }
        else {
          sonoui.Play();
        }
        if ((mousex >= width / 2 + 5 - 10) && (mousex <= width / 2 + 5 + 137 - 10) && (mousey >= 2 * height / 5 - 10) && (mousey <= 2 * height / 5 + 15 - 10)) {
          if (sonnon.est_dedans())
            sonnon.pause();
        }
        else {
          sonnon.Play();
        }
        if ((mousex >= width / 2 - 68 - 10) && (mousex <= width / 2 - 68 + 137 - 10) && (mousey >= 4 * height / 5 + 20 - 10) && (mousey <= 4 * height / 5 + 20 + 15 - 10)) {
          if (apply.est_dedans())
            apply.pause();
        }
        else {
          apply.Play();
        }
        if ((mousex >= width / 2 - 68 - 10) && (mousex <= width / 2 - 68 + 137 - 10) && (mousey >= 4 * height / 5 - 50 - 10) && (mousey <= 4 * height / 5 - 50 + 15 - 10)) {
          if (OkButton.est_dedans())
            OkButton.pause();
        }
        else {
          OkButton.Play();
        }
        if ((mousex >= width / 2 - 68 - 10) && (mousex <= width / 2 - 68 + 137 - 10) && (mousey >= 4 * height / 5 - 15 - 10) && (mousey <= 4 * height / 5 - 15 + 15 - 10)) {
          if (annuler.est_dedans())
            annuler.pause();
        }
        else {
          annuler.Play();
        }
      }
    }
    /// <summary>
    /// Recomputes every position with the same formulas as the constructor, so a layout change must
    /// be made in the constructor, here, and in the hit tests of sur_bouton, onclick and
    /// gest_option together.
    /// </summary>
    public void onresize(int width, int height) {
      // Labels sit 100 pixels left of centre and 5 pixels above their text bar row; for 800 by 600
      // the fog label goes to 300 and 355.
      text_fog.set_coord((int)Borland.Delphi.Units.System.Trunc(width / 2 - 100), (int)Borland.Delphi.Units.System.Trunc(3 * height / 5 - 5));
      text_resol.set_coord((int)Borland.Delphi.Units.System.Trunc(width / 2 - 100), (int)Borland.Delphi.Units.System.Trunc(height / 5 - 5));
      continuer.change_resolution(width, height, width / 2 - 137, height / 5 - 15);
      option.change_resolution(width, height, width / 2 - 137, 2 * height / 5 - 15);
      menu.change_resolution(width, height, width / 2 - 137, 3 * height / 5 - 15);
      quitter.change_resolution(width, height, width / 2 - 137, 4 * height / 5 - 15);
      resolution.change_resolution(width, height, width / 2 - 137, height / 5 - 35);
      resolutiontext.change_resolution(width, height, width / 2 - 107, height / 5);
      SoundButton.change_resolution(width, height, width / 2 - 137, 2 * height / 5 - 35);
      sonoui.change_resolution(width, height, width / 2 - 140, 2 * height / 5);
      sonnon.change_resolution(width, height, width / 2 + 5, 2 * height / 5);
      FogButton.change_resolution(width, height, width / 2 - 137, 3 * height / 5 - 35);
      fogtext.change_resolution(width, height, width / 2 - 107, 3 * height / 5);
      fogdroit.change_resolution(width, height, width / 2 + 110, 3 * height / 5);
      foggauche.change_resolution(width, height, width / 2 - 140, 3 * height / 5);
      resolutiondroit.change_resolution(width, height, width / 2 + 110, height / 5);
      resolutiongauche.change_resolution(width, height, width / 2 - 140, height / 5);
      OkButton.change_resolution(width, height, width / 2 - 68, 4 * height / 5 - 50);
      annuler.change_resolution(width, height, width / 2 - 68, 4 * height / 5 - 15);
      apply.change_resolution(width, height, width / 2 - 68, 4 * height / 5 + 20);
      // Only the sprites of the page that is not shown are forced out; the current page's sprites
      // keep their state.
      if (opt_bool) {
        continuer.set_out();
        menu.set_out();
        option.set_out();
        quitter.set_out();
      }
      if (!opt_bool) {
        resolution.set_out();
        resolutiontext.set_out();
        SoundButton.set_out();
        sonoui.set_out();
        sonnon.set_out();
        FogButton.set_out();
        fogtext.set_out();
        fogdroit.set_out();
        foggauche.set_out();
        resolutiondroit.set_out();
        resolutiongauche.set_out();
        OkButton.set_out();
        annuler.set_out();
        apply.set_out();
      }
    }
    /// <summary>
    /// Shows or hides the whole menu; page and transition state are kept.
    /// </summary>
    public void set_visible(bool show) {
      visible=show;
    }
    /// <summary>
    /// Returns the visibility flag.
    /// </summary>
    public bool _visible() {
      bool _visible;
      _visible=visible;
      return _visible;
    }
    /// <summary>
    /// Click dispatch: on the main page each button rectangle is tested in turn with the same
    /// bounds as sur_bouton; on the options page the click goes to gest_option. Nothing happens
    /// while the menu is hidden.
    /// </summary>
    public void onclick(int mousex, int mousey, int width, int height) {
      if (visible && !opt_bool) {
        // Continue simply hides the menu.
        if ((mousex >= width / 2 - 137 - 10) && (mousex <= width / 2 - 137 + 275 - 10) && (mousey >= height / 5 - 15 - 10) && (mousey <= height / 5 - 15 + 30 - 10)) {
          visible=false;
        }
        // Options only requests the page change and slides the main buttons out; opt_bool is
        // switched later by affi_menu once they are out.
        if ((mousex >= width / 2 - 137 - 10) && (mousex <= width / 2 - 137 + 275 - 10) && (mousey >= 2 * height / 5 - 15 - 10) && (mousey <= 2 * height / 5 - 15 + 30 - 10)) {
          goto_menu=!opt_bool;
          menu.faire_sortir();
          option.faire_sortir();
          continuer.faire_sortir();
          quitter.faire_sortir();
        }
        if ((mousex >= width / 2 - 137 - 10) && (mousex <= width / 2 - 137 + 275 - 10) && (mousey >= 3 * height / 5 - 15 - 10) && (mousey <= 3 * height / 5 - 15 + 30 - 10)) {
          // Main menu asks the engine's menu object to show itself and hides this one.
          u_engine.Units.u_engine.mymenu.montre_menu();
          visible=false;
        }
        if ((mousex >= width / 2 - 137 - 10) && (mousex <= width / 2 - 137 + 275 - 10) && (mousey >= 4 * height / 5 - 15 - 10) && (mousey <= 4 * height / 5 - 15 + 30 - 10)) {
          // Quit ends the application's message loop.
          System.Windows.Forms.Application.Exit();
        }
      }
      else
        if (visible && opt_bool) {
          gest_option(mousex, mousey, width, height);
        }
    }
    /// <summary>
    /// Options-page clicks, tested as an else-if chain so only the first matching rectangle acts.
    /// Bounds are strict and narrower than the hover rectangles; for 800 by 600 the right
    /// resolution arrow accepts x 501 to 529 and y 111 to 139.
    /// </summary>
    public void gest_option(int mouse_x, int mouse_y, int width, int height) {
      if (((mouse_x > width / 2 + 110 - 10) && (mouse_x < width / 2 + 140 - 10)) && ((mouse_y > height / 5 - 10) && (mouse_y < height / 5 + 30 - 10))) {
        // Arrow steps clamp rather than wrap: at index 5, another right click leaves it at 5 and
        // re-shows "Maximisé".
        num_resol++;
        if (num_resol > 5) {
          num_resol=5;
        }
        text_resol.change_text(resol[num_resol]);
      }
      else
        if (((mouse_x > width / 2 - 140 - 10) && (mouse_x < width / 2 - 110 - 10)) && ((mouse_y > height / 5 - 10) && (mouse_y < height / 5 + 30 - 10))) {
          num_resol--;
          if (num_resol < 0) {
            num_resol=0;
          }
          text_resol.change_text(resol[num_resol]);
        }
        else
          if (((mouse_x > width / 2 + 110 - 10) && (mouse_x < width / 2 + 140 - 10)) && ((mouse_y > 3 * height / 5 - 10) && (mouse_y < 3 * height / 5 + 30 - 10))) {
            num_fog++;
            if (num_fog > 4) {
              num_fog=4;
            }
            text_fog.change_text(fog_val[num_fog]);
            // The fog distance takes effect as soon as an arrow is clicked, not on OK; for num_fog
            // 2 the label "20" yields 20.
            dist_fog=Borland.Vcl.Units.SysUtils.StrToInt(fog_val[num_fog]);
          }
          else
            if (((mouse_x > width / 2 - 140 - 10) && (mouse_x < width / 2 - 110 - 10)) && ((mouse_y > 3 * height / 5 - 10) && (mouse_y < 3 * height / 5 + 30 - 10))) {
              num_fog--;
              if (num_fog < 0) {
                num_fog=0;
              }
              text_fog.change_text(fog_val[num_fog]);
              dist_fog=Borland.Vcl.Units.SysUtils.StrToInt(fog_val[num_fog]);
            }
            else
              if (((mouse_x > width / 2 - 68 - 10) && (mouse_x < width / 2 + 68 - 10)) && ((mouse_y > 4 * height / 5 - 50 - 10) && (mouse_y < 4 * height / 5 - 35 - 10))) {
                // OK slides the option sprites out, requests the main page (opt_bool is true here,
                // so goto_menu becomes false) and applies the selected resolution.
                faire_sort_op();
                goto_menu=!opt_bool;
                // Each fixed size is applied through change_size followed by set_max(false), so a
                // previously maximized window is restored to the chosen size.
                switch (num_resol) {
                  case 0:
                    {
                      u_engine.Units.u_engine.myform.change_size(800, 600);
                      u_engine.Units.u_engine.myform.set_max(false);
                      break;
                    }
                  case 1:
                    {
                      u_engine.Units.u_engine.myform.change_size(1024, 768);
                      u_engine.Units.u_engine.myform.set_max(false);
                      break;
                    }
                  case 2:
                    {
                      u_engine.Units.u_engine.myform.change_size(1280, 800);
                      u_engine.Units.u_engine.myform.set_max(false);
                      break;
                    }
                  case 3:
                    {
                      u_engine.Units.u_engine.myform.change_size(1280, 960);
                      u_engine.Units.u_engine.myform.set_max(false);
                      break;
                    }
                  case 4:
                    {
                      u_engine.Units.u_engine.myform.change_size(1680, 1050);
                      u_engine.Units.u_engine.myform.set_max(false);
                      break;
                    }
                  case 5:
                    {
                      // The last choice maximizes the form without setting a size first.
                      u_engine.Units.u_engine.myform.set_max(true);
                      break;
                    }
                }
              }
              else
                if (((mouse_x > width / 2 - 68 - 10) && (mouse_x < width / 2 + 68 - 10)) && ((mouse_y > 4 * height / 5 - 15 - 10) && (mouse_y < 4 * height / 5 + 0 - 10))) {
                  // Cancel leaves the page without touching the window size; num_resol, num_fog
                  // and dist_fog keep the values set by the arrows.
                  faire_sort_op();
                  goto_menu=!opt_bool;
                }
                else
                  if (((mouse_x > width / 2 - 68 - 10) && (mouse_x < width / 2 + 68 - 10)) && ((mouse_y > 4 * height / 5 + 20 - 10) && (mouse_y < 4 * height / 5 + 35 - 10))) {
                    // Apply uses the same mapping as OK but stays on the options page.
                    switch (num_resol) {
                      case 0:
                        {
                          u_engine.Units.u_engine.myform.change_size(800, 600);
                          u_engine.Units.u_engine.myform.set_max(false);
                          break;
                        }
                      case 1:
                        {
                          u_engine.Units.u_engine.myform.change_size(1024, 768);
                          u_engine.Units.u_engine.myform.set_max(false);
                          break;
                        }
                      case 2:
                        {
                          u_engine.Units.u_engine.myform.change_size(1280, 800);
                          u_engine.Units.u_engine.myform.set_max(false);
                          break;
                        }
                      case 3:
                        {
                          u_engine.Units.u_engine.myform.change_size(1280, 960);
                          u_engine.Units.u_engine.myform.set_max(false);
                          break;
                        }
                      case 4:
                        {
                          u_engine.Units.u_engine.myform.change_size(1680, 1050);
                          u_engine.Units.u_engine.myform.set_max(false);
                          break;
                        }
                      case 5:
                        {
                          u_engine.Units.u_engine.myform.set_max(true);
                          break;
                        }
                    }
                  }
    }
    /// <summary>
    /// Renders every options-page sprite and shows the two value labels only while the resolution
    /// sprite reports in, so the labels are hidden during slide transitions.
    /// </summary>
    public void affi_option() {
      resolution.render();
      resolutiontext.render();
      resolutiondroit.render();
      resolutiongauche.render();
      SoundButton.render();
      sonnon.render();
      sonoui.render();
      FogButton.render();
      fogtext.render();
      fogdroit.render();
      foggauche.render();
      foggauche.render();
      OkButton.render();
      annuler.render();
      apply.render();
      if (resolution.est_dedans()) {
        text_resol.set_visible(true);
        text_fog.set_visible(true);
        text_resol.text_render();
        text_fog.text_render();
      }
      else {
        text_resol.set_visible(false);
        text_fog.set_visible(false);
      }
    }
    /// <summary>
    /// Starts the slide-in of every options-page sprite; opt_est_dehors is cleared here and not set
    /// again by faire_sort_op.
    /// </summary>
    public void faire_ven_op() {
      resolution.faire_venir();
      resolutiontext.faire_venir();
      resolutiondroit.faire_venir();
      resolutiongauche.faire_venir();
      SoundButton.faire_venir();
      sonnon.faire_venir();
      sonoui.faire_venir();
      FogButton.faire_venir();
      fogtext.faire_venir();
      fogdroit.faire_venir();
      foggauche.faire_venir();
      foggauche.faire_venir();
      OkButton.faire_venir();
      annuler.faire_venir();
      apply.faire_venir();
      opt_est_dehors=false;
    }
    /// <summary>
    /// Starts the slide-out of every options-page sprite; affi_menu watches the resolution sprite
    /// to know when this has finished.
    /// </summary>
    public void faire_sort_op() {
      resolution.faire_sortir();
      resolutiontext.faire_sortir();
      resolutiondroit.faire_sortir();
      resolutiongauche.faire_sortir();
      SoundButton.faire_sortir();
      sonnon.faire_sortir();
      sonoui.faire_sortir();
      FogButton.faire_sortir();
      fogtext.faire_sortir();
      fogdroit.faire_sortir();
      foggauche.faire_sortir();
      foggauche.faire_sortir();
      OkButton.faire_sortir();
      annuler.faire_sortir();
      apply.faire_sortir();
    }
    /// <summary>
    /// Releases the object through the Delphi object helper.
    /// </summary>
    public void Free() {
      Borland.Delphi.TObjectHelper.Free(this);
    }
    /// <summary>
    /// Returns the runtime class reference through the helper.
    /// </summary>
    public Borland.Delphi.TClass ClassType() {
      return Borland.Delphi.TObjectHelper.ClassType(this);
    }
    /// <summary>
    /// Class methods are static and receive the class reference as Self; each of these forwards to
    /// the matching TObjectHelper member.
    /// </summary>
    [Borland.Delphi.TMethodAttribute(4u)]
    public static string ClassName(c_gamemenu.c_gamemenuClass Self) {
      return Borland.Delphi.TObjectHelper.ClassName(Self);
    }
    [Borland.Delphi.TMethodAttribute(4u)]
    public static bool ClassNameIs(c_gamemenu.c_gamemenuClass Self, [System.Runtime.InteropServices.In] string Name) {
      return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
    }
    [Borland.Delphi.TMethodAttribute(4u)]
    public static Borland.Delphi.TClass ClassParent(c_gamemenu.c_gamemenuClass Self) {
      return Borland.Delphi.TObjectHelper.ClassParent(Self);
    }
    [Borland.Delphi.TMethodAttribute(4u)]
    public static System.Type ClassInfo(c_gamemenu.c_gamemenuClass Self) {
      return Borland.Delphi.TObjectHelper.ClassInfo(Self);
    }
    [Borland.Delphi.TMethodAttribute(4u)]
    public static bool InheritsFrom(c_gamemenu.c_gamemenuClass Self, Borland.Delphi.TClass AClass) {
      return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
    }
    [Borland.Delphi.TMethodAttribute(4u)]
    public static System.Reflection.MemberInfo MethodAddress(c_gamemenu.c_gamemenuClass Self, [System.Runtime.InteropServices.In] string AName) {
      return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
    }
    [Borland.Delphi.TMethodAttribute(4u)]
    public static string MethodName(c_gamemenu.c_gamemenuClass Self, System.Reflection.MemberInfo ACode) {
      return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
    }
    /// <summary>
    /// Looks up a field by name through the helper.
    /// </summary>
    public object FieldAddress([System.Runtime.InteropServices.In] string AName) {
      return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
    }
    /// <summary>
    /// Routes a message object to a handler through the helper; the message is passed by reference.
    /// </summary>
    public void Dispatch(ref object Message) {
      Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
    }
}
}
