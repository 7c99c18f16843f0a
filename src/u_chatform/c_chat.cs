/*
 * Draws and drives an in-game chat window with Direct3D sprites and u_text labels. The constructor
 * loads the textures and lays out eight message lines, a title, an input label and a send label
 * relative to coordx/coordy. Each frame, chat_render draws either a small cross at the screen
 * corner (minimized) or the full panel. Mouse input goes through is_clicked and show_cursor, keys
 * through on_key, and incoming messages through add_text, which scrolls and wraps them into the
 * eight lines. These methods share reduite, is_alive, focus, text_to_shout and show_envoi, so a
 * click that sets focus to "shout" is what lets later keys edit the input.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using u_font;

namespace u_chatform
{
    /// <summary>
    /// Metaclass type passed as Self to the static class-query methods below.
    /// </summary>
    public class c_chatClass : TClass { }
    [TUnitName("u_chatform")]
    public partial class c_chat
    {
        /// <summary>
        /// Set when the window is opened from the corner cross, cleared by the close cross or by a
        /// click outside the window; read through isactive().
        /// </summary>
        public bool is_active;

        /// <summary>
        /// True while minimized: only the corner cross is drawn, the text lines are skipped and the
        /// send button does not react.
        /// </summary>
        public bool reduite;

        /// <summary>
        /// This and the following reflection-style members each forward to TObjectHelper with this
        /// instance or the given metaclass.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof(TClass))]
        public TClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        [TMethod(4u)]
        public static string ClassName(c_chatClass Self)
        {
            return TObjectHelper.ClassName(Self);
        }

        [TMethod(4u)]
        public static bool ClassNameIs(c_chatClass Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }

        [TMethod(4u)]
        [return: TAliasType(typeof(TClass))]
        public static TClass ClassParent(c_chatClass Self)
        {
            return TObjectHelper.ClassParent(Self);
        }

        [TMethod(4u)]
        public static Type ClassInfo(c_chatClass Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }

        [TMethod(4u)]
        public static bool InheritsFrom(c_chatClass Self, TClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }

        [TMethod(4u)]
        public static System.Reflection.MemberInfo MethodAddress(c_chatClass Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }

        [TMethod(4u)]
        public static string MethodName(c_chatClass Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        internal Sprite u_sprite;

        internal Texture t_fond;

        internal Texture t_croixh;

        internal Texture t_croixb;

        internal Texture t_envoyer;

        internal Texture t_shoutoff;

        internal Texture t_shouton;

        internal Texture trait;

        internal u_text title;

        internal u_text shout_text;

        internal u_text envoi;

        internal string text_to_shout;

        /// <summary>
        /// Starts empty, becomes "shout" when the input box is clicked, and becomes "none" after
        /// sending or after a click outside the window; on_key edits text only while it is "shout".
        /// </summary>
        internal string focus;

        /// <summary>
        /// Frame countdown for the red send label: set to 10 on sending, then decremented by
        /// affi_envoi on each expanded render until it reaches 0.
        /// </summary>
        internal int show_envoi;

        /// <summary>
        /// Master visibility flag set by SetVisible; chat_render draws nothing while it is false,
        /// whether minimized or not.
        /// </summary>
        internal bool is_alive;

        /// <summary>
        /// Eight rows, 9 pixels apart: row 0 at coordy + 28 is the oldest, and row 7 at coordy + 91
        /// receives each new line.
        /// </summary>
        internal u_text[] chat_line;

        internal bool IsHovered;

        /// <summary>
        /// Drawn at CursorX/CursorY only while IsHovered is true and the window is expanded;
        /// show_cursor updates all three.
        /// </summary>
        internal Texture t_cursor;

        internal int CursorX;

        internal int CursorY;

        /// <summary>
        /// While true in game type 'o', add_text also inspects the last line of each message, and
        /// textrec receives that line when it is neither keyword.
        /// </summary>
        public bool wait;

        public string textrec;

        public int coordx;

        public int coordy;

        /// <summary>
        /// The window starts hidden (is_alive false), minimized and active; textures are loaded
        /// from paths relative to the working directory.
        /// </summary>
        public c_chat(Device dev_, int x, int y)
        {
            chat_line = new u_text[8];
            coordx = x;
            coordy = y;
            focus = "";
            text_to_shout = "";
            show_envoi = 0;
            u_sprite = new Sprite(dev_);
            t_fond = TextureLoader.FromFile(dev_, "briveria menu\\chat_win\\fond2.png");
            trait = TextureLoader.FromFile(dev_, "briveria menu\\chat_win\\trait.png");
            t_croixh = TextureLoader.FromFile(dev_, "briveria menu\\chat_win\\cross.png");
            t_croixb = TextureLoader.FromFile(dev_, "briveria menu\\chat_win\\cross_bas.png");
            t_envoyer = TextureLoader.FromFile(dev_, "briveria menu\\chat_win\\but_envoy_haut.png");
            t_shoutoff = TextureLoader.FromFile(dev_, "briveria menu\\chat_win\\shoutbox_off.png");
            t_shouton = TextureLoader.FromFile(dev_, "briveria menu\\chat_win\\shoutbox_on.png");
            int num = 0;
            do
            {
                // Row n is placed at coordy + 28 + 9 * n, so row 3 sits at coordy + 55; these
                // placeholder texts stay until eight lines have been added.
                chat_line[num] = new u_text(dev_, 8, Color.Black, "hello : " + SysUtils.IntToStr(num), "Comic Sans MS", System.Drawing.FontStyle.Regular);
                chat_line[num].set_coord(coordx + 5, coordy + 28 + 9 * num);
                chat_line[num].set_visible(true);
            }
            while (++num != 8);
            title = new u_text(dev_, 12, Color.Black, "Le Chat des warriors", "Comic Sans MS", System.Drawing.FontStyle.Bold);
            title.set_coord(coordx + 5, coordy + 3);
            envoi = new u_text(dev_, 8, Color.Black, "", "Comic Sans MS", System.Drawing.FontStyle.Regular);
            shout_text = new u_text(dev_, 8, Color.Black, "", "Comic Sans MS", System.Drawing.FontStyle.Regular);
            shout_text.set_coord(coordx + 7, coordy + 106);
            is_alive = false;
            is_active = true;
            reduite = true;
            IsHovered = false;
            textrec = "";
            wait = false;
        }

        /// <summary>
        /// Draws nothing until SetVisible(true). Sprites go out in one alpha-blended batch, and the
        /// labels are drawn only after End, so the text appears over the panel.
        /// </summary>
        public void chat_render()
        {
            if (is_alive)
            {
                u_sprite.Begin(SpriteFlags.AlphaBlend);
                int num;
                if (reduite)
                {
                    // Minimized form: the cross sits at screen position (0, 0), matching the 1..14
                    // hit area tested first in is_clicked.
                    u_sprite.Draw(t_croixb, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), Color.White.ToArgb());
                }
                else
                {
                    u_sprite.Draw(t_fond, new Vector3(0f, 0f, 0f), new Vector3(coordx, coordy, 0f), Color.White.ToArgb());
                    u_sprite.Draw(trait, new Vector3(0f, 0f, 0f), new Vector3(coordx, coordy + 24, 0f), Color.White.ToArgb());
                    u_sprite.Draw(t_croixh, new Vector3(0f, 0f, 0f), new Vector3(coordx + 235, coordy + 5, 0f), Color.White.ToArgb());
                    u_sprite.Draw(t_envoyer, new Vector3(0f, 0f, 0f), new Vector3(coordx + 185, coordy + 105, 0f), Color.White.ToArgb());
                    if (focus == "shout")
                    {
                        u_sprite.Draw(t_shouton, new Vector3(0f, 0f, 0f), new Vector3(coordx + 5, coordy + 105, 0f), Color.White.ToArgb());
                    }
                    else
                    {
                        u_sprite.Draw(t_shoutoff, new Vector3(0f, 0f, 0f), new Vector3(coordx + 5, coordy + 105, 0f), Color.White.ToArgb());
                    }
                    if (IsHovered)
                    {
                        u_sprite.Draw(t_cursor, new Vector3(0f, 0f, 0f), new Vector3(CursorX, CursorY, 0f), Color.White.ToArgb());
                    }
                }
                u_sprite.End();
                if (!reduite)
                {
                    num = 0;
                    do
                    {
                        chat_line[num].text_render();
                    }
                    while (++num != 8);
                    title.text_render();
                    shout_text.text_render();
                }
                // Called on every render; it does nothing while minimized.
                affi_envoi();
            }
        }

        /// <summary>
        /// Relative move. The labels keep their own coordinates, so they must be repositioned here,
        /// while the send label is repositioned on each render by affi_envoi.
        /// </summary>
        public void move_chat(int varx, int vary)
        {
            coordx += varx;
            coordy += vary;
            int num = 0;
            do
            {
                chat_line[num].set_coord(coordx + 5, coordy + 28 + 9 * num);
            }
            while (++num != 8);
            title.set_coord(coordx + 5, coordy + 3);
            shout_text.set_coord(coordx + 7, coordy + 106);
        }

        /// <summary>
        /// Hit-tests a click and returns whether the chat consumed it. The corner cross is tested
        /// before the window area, so it reopens the chat wherever the window is. Inside the 255 x
        /// 125 window, the close cross wins over the buttons. Bounds are strict, so with the window
        /// at (100, 50) the close cross reacts only for x 336..349 and y 56..69.
        /// </summary>
        public bool is_clicked(int mouse_x, int mouse_y)
        {
            if (mouse_x > 0 && mouse_x < 15 && mouse_y > 0 && mouse_y < 15)
            {
                reduite = false;
                is_active = true;
                return true;
            }
            if (mouse_x > coordx && mouse_x < coordx + 255 && mouse_y > coordy && mouse_y < coordy + 125)
            {
                if (mouse_x > coordx + 235 && mouse_x < coordx + 250 && mouse_y > coordy + 5 && mouse_y < coordy + 20)
                {
                    reduite = true;
                    is_active = false;
                    return true;
                }

                // Clicks inside the window count as consumed only while it is expanded; the button
                // actions below do not change this value.
                bool result = !reduite;

                if (!reduite && mouse_x > coordx + 185 && mouse_x < coordx + 248 && mouse_y > coordy + 106 && mouse_y < coordy + 120)
                {
                    u_engine.Units.u_engine.myplayer.send_message(text_to_shout);
                    focus = "none";
                    text_to_shout = "";
                    shout_text.change_text("");
                    // Turns the send label red for the next ten expanded renders.
                    show_envoi = 10;
                }
                else if (mouse_x > coordx + 5 && mouse_x < coordx + 132 && mouse_y > coordy + 105 && mouse_y < coordy + 120)
                {
                    focus = "shout";
                }

                return result;
            }

            // A click outside the window deactivates the chat and drops input focus, so later keys
            // are ignored.
            is_active = false;
            focus = "none";
            return false;
        }

        public bool isalive()
        {
            return is_alive;
        }

        public void SetVisible(bool bol)
        {
            is_alive = bol;
        }

        /// <summary>
        /// Splits msg_ on newlines and, for each line, scrolls rows 1..7 up by one and writes the
        /// line into row 7. Positions are 1-based throughout. A null or empty message adds nothing.
        /// A line longer than 33 characters is cut after the last space within its first 33
        /// characters, or hard at 33 if there is none, and the remainder is scanned again as a
        /// fresh line.
        /// </summary>
        public void add_text(string msg_)
        {
            int i;
            int line_start = 1;
            int position = 1;
            string line;
            line = "";
            string text = "";
            while (position <= (msg_?.Length ?? 0))
            {
                line = "";
                text = "";
                // A line ends at a newline, which is excluded, or at the last character, which is
                // included; for "a\nb" the newline at position 2 yields "a" and position 3 yields
                // "b".
                if (msg_[position - 1] == '\n' || position == msg_.Length)
                {
                    if (msg_[position - 1] == '\n')
                    {
                        line = msg_.Substring(line_start - 1, position - line_start);
                    }
                    else
                    {
                        line = msg_.Substring(line_start - 1, position - line_start + 1);
                        // Pushing position one past the end keeps the line_start arithmetic below
                        // identical to the newline case and ends the loop after this line.
                        position++;
                    }

                    line_start = position + 1;
                    // Scroll: each row takes the text of the row below it, and row 0's text is
                    // dropped.
                    i = 1;
                    do
                    {
                        text = chat_line[i].get_text();
                        chat_line[i - 1].change_text(text);
                    }
                    while (++i != 8);
                    if (line.Length > 33)
                    {
                        // Looks for the last space in the first 33 characters; the kept part
                        // includes that space.
                        for (i = 33; i > 0; i--)
                        {
                            if (line[i - 1] == ' ')
                            {
                                // Rewinds line_start to the character after the space. For a line
                                // starting at s with length L, line_start was s + L + 1, so this
                                // yields s + i; position is set one lower because the loop
                                // increments it before the next check.
                                line_start = line_start - 1 - line.Length + i;
                                position = line_start - 1;
                                break;
                            }
                        }

                        // No space was found and the loop left i at 0, so the line is split hard
                        // after 33 characters and the next pass starts at character s + 33.
                        if (i == 0)
                        {
                            i = 33;
                            line_start = line_start - 1 - line.Length + i;
                            position = line_start - 1;
                        }

                        line = line.Substring(0, i);
                    }

                    chat_line[7].change_text(line);
                }

                position++;
            }
            // Only the final segment written to row 7 is checked, by exact comparison. "continuer"
            // clears wait; "arreter" sets the dialogue's tabdial to null and leaves wait set. Any
            // other text goes to textrec, including the empty string left by a null or empty
            // message.
            if (u_engine.Units.u_engine.myplayer.game_type == 'o' && this.wait == true)
            {
                if (line == "continuer")
                {
                    this.wait = false;
                    return;
                }
                else if (line == "arreter")
                {
                    u_briveria.Units.u_briveria.dialoge.tabdial = null;
                    return;
                }
                else
                {
                    this.textrec = line;
                    return;
                }
            }
        }

        /// <summary>
        /// Maps a virtual-key code to a character, or to '\0' when there is none. Key 190 always
        /// gives '.'. When GetKeyState(20), the Caps Lock key, returns 0, codes 65..91 are shifted
        /// by 32, so 65 becomes 'a'. Otherwise codes 32..126 are returned unchanged, which gives
        /// uppercase letters. Shift is not consulted.
        /// </summary>
        public char int_to_char(int key_)
        {
            char result = '\0';
            if (key_ == 190)
            {
                result = '.';
            }
            else if (Windows.GetKeyState(20) == 0)
            {
                if (key_ >= 32 && key_ < 127)
                {
                    if (key_ >= 65 && key_ < 92)
                    {
                        key_ += 32;
                    }
                    result = (char)key_;
                }
            }
            else if (key_ >= 32 && key_ < 127)
            {
                result = (char)key_;
            }
            else
            {
                result = '\0';
            }

            return result;
        }

        /// <summary>
        /// Edits the input text only while focus is "shout". Code 8 deletes the last character
        /// (nothing happens on empty text), and 13 sends the text and resets focus and input. Any
        /// key that int_to_char maps to a character is appended. The label is refreshed afterwards
        /// in every case, which also blanks it after a send.
        /// </summary>
        public void on_key(int b)
        {
            if (focus == "shout")
            {
                if (b == 8)
                {
                    if (text_to_shout.Length > 0)
                    {
                        text_to_shout = text_to_shout.Substring(0, text_to_shout.Length - 1);
                    }
                }
                else if (b == 13)
                {
                    u_engine.Units.u_engine.myplayer.send_message(text_to_shout);
                    focus = "none";
                    text_to_shout = "";
                    show_envoi = 10;
                }
                else if (int_to_char(b) != '\0')
                {
                    text_to_shout += int_to_char(b);
                }
                shout_text.change_text(text_to_shout);
            }
        }

        public bool isactive()
        {
            return is_active;
        }

        /// <summary>
        /// Always records the mouse position; IsHovered is true only strictly inside the 255 x 125
        /// window rectangle.
        /// </summary>
        public void show_cursor(int x, int y)
        {
            CursorX = x;
            CursorY = y;
            if (x > coordx && x < coordx + 255 && y > coordy && y < coordy + 125)
            {
                IsHovered = true;
            }
            else
            {
                IsHovered = false;
            }
        }

        /// <summary>
        /// Absolute counterpart of move_chat, with the same label repositioning.
        /// </summary>
        public void setpos(int m_x, int m_y)
        {
            coordx = m_x;
            coordy = m_y;
            int num = 0;
            do
            {
                chat_line[num].set_coord(coordx + 5, coordy + 28 + 9 * num);
            }
            while (++num != 8);
            title.set_coord(coordx + 5, coordy + 3);
            shout_text.set_coord(coordx + 7, coordy + 106);
        }

        /// <summary>
        /// Repositions the send label on every call so it follows the window. The label is drawn
        /// red while show_envoi is nonzero and set back to black afterwards, so the red lasts only
        /// for the countdown.
        /// </summary>
        public void affi_envoi()
        {
            if (!reduite)
            {
                envoi.set_coord(coordx + 192, coordy + 103);
                if (show_envoi != 0)
                {
                    envoi.change_color(Color.Red);
                    show_envoi--;
                }
                envoi.change_text("Envoyer");
                envoi.text_render();
                envoi.change_color(Color.Black);
            }
        }
    }
}
