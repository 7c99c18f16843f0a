/*
 * Keeps a list of other players, each with a position and a name, in joueur_tab. add_player
 * appends unless the name matches the local player's pseudo_. change_pos and del_player_pos act on
 * the first entry whose x, y and z all match, and del_player_name acts on the first ordinal name
 * match. Every resize goes through InternalSetLength, which replaces the array, so references
 * handed out by get_all_info or renvoi_tab_coord do not see later adds and removes.
 */
namespace u_jresau {
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using Borland.Delphi;
  
  [Borland.Delphi.TUnitName("u_jresau")]
  [StructLayout(LayoutKind.Auto)]
  public struct r_player {
    public int PosX;
    
    public int PosY;
    
    public int PosZ;
    
    public string name;
    
    static r_player() {
      RuntimeHelpers.RunClassConstructor(typeof(Units.u_jresau).TypeHandle);
    }
  }
  
  public class c_res_joueurClass : TClass { }
  [Borland.Delphi.TUnitName("u_jresau")]
  public partial class c_res_joueur {
    internal r_player[] joueur_tab;
    
    /// <summary>
    /// Returns a new array holding every stored player followed by one extra entry at the local
    /// player's x and y; that entry's PosZ stays 0 and its name stays null. InternalSetLength
    /// copies into a fresh array, so joueur_tab itself is not lengthened. Example: with two stored
    /// players the result has three entries, the last at myplayer's position.
    /// </summary>
    public void renvoi_tab_coord(ref r_player[] t_tab) {
      t_tab = this.joueur_tab;
      c_res_joueur.InternalSetLength(ref t_tab, (((t_tab != null)? t_tab.Length : 0) + 1));
      t_tab[(t_tab.Length - 1)].PosX = u_engine.Units.u_engine.myplayer.get_x();
      t_tab[(t_tab.Length - 1)].PosY = u_engine.Units.u_engine.myplayer.get_y();
    }
    
    public void get_all_info(ref r_player[] inf) {
      // Hands out the live array, so element edits by the caller change the stored players until
      // the next resize replaces joueur_tab.
      inf = this.joueur_tab;
    }
    
    public void change_pos(int last_x, int last_y, int last_z, int new_x, int new_y, int new_z) {
      // Skips the update when the new x and y equal the local player's own position, whatever z
      // is.
      if (((new_x != u_engine.Units.u_engine.myplayer.get_x()) 
                  || (new_y != u_engine.Units.u_engine.myplayer.get_y()))) {
        {
          int i = 0;
          while (((i < ((this.joueur_tab != null)? this.joueur_tab.Length : 0)) 
                      && (((this.joueur_tab[i].PosX != last_x) 
                      || (this.joueur_tab[i].PosY != last_y)) 
                      || (this.joueur_tab[i].PosZ != last_z)))) {
            i++;
          }
          // i equals the length only when no entry matched all three last coordinates, and then
          // nothing changes; only the first match is moved.
          if ((i != ((this.joueur_tab != null)? this.joueur_tab.Length : 0))) {
            joueur_tab[i].PosX = new_x;
            joueur_tab[i].PosY = new_y;
            joueur_tab[i].PosZ = new_z;
          }
        }
      }
    }
    
    public void add_player(int n_x, int n_y, int n_z, string name) {
      // A name equal to the local player's pseudo_ under an ordinal comparison is not added; any
      // other name is appended even if it is already listed.
      if ((string.CompareOrdinal(name, u_engine.Units.u_engine.myplayer.pseudo_) != 0)) {
        {
          int oldLength = ((this.joueur_tab != null)? this.joueur_tab.Length : 0);
          c_res_joueur.InternalSetLength(ref this.joueur_tab, (oldLength + 1));
          joueur_tab[oldLength].PosX = n_x;
          joueur_tab[oldLength].PosY = n_y;
          joueur_tab[oldLength].PosZ = n_z;
          joueur_tab[oldLength].name = name;
        }
      }
    }
    
    public void del_player_pos(int pos_x, int pos_y, int pos_z) {
      {
        int i = 0;
        while (((i < ((this.joueur_tab != null)? this.joueur_tab.Length : 0)) 
                    && (((this.joueur_tab[i].PosX != pos_x) 
                    || (this.joueur_tab[i].PosY != pos_y)) 
                    || (this.joueur_tab[i].PosZ != pos_z)))) {
          i++;
        }
        if ((((this.joueur_tab != null)? this.joueur_tab.Length : 0) != i)) {
          // Shifts the tail left over index i before shrinking by one. Example: length 4 with a
          // match at i = 1 copies entries 2 and 3 into slots 1 and 2, then drops the last slot.
          System.Array.Copy(this.joueur_tab, (i + 1), this.joueur_tab, i, ((this.joueur_tab.Length - 1) 
                          - i));
          c_res_joueur.InternalSetLength(ref this.joueur_tab, (this.joueur_tab.Length - 1));
        }
      }
    }
    
    public void del_player_name(string name_) {
      {
        int i = 0;
        while (((i < ((this.joueur_tab != null)? this.joueur_tab.Length : 0)) 
                    && (string.CompareOrdinal(this.joueur_tab[i].name, name_) != 0))) {
          i++;
        }
        if ((((this.joueur_tab != null)? this.joueur_tab.Length : 0) != i)) {
          // Same removal as del_player_pos, keyed on the first ordinal name match instead of
          // coordinates.
          System.Array.Copy(this.joueur_tab, (i + 1), this.joueur_tab, i, ((this.joueur_tab.Length - 1) 
                          - i));
          c_res_joueur.InternalSetLength(ref this.joueur_tab, (this.joueur_tab.Length - 1));
        }
      }
    }
    
    public c_res_joueur() {
      this.joueur_tab = new r_player[0];
    }
    
    /// <summary>
    /// From here to Dispatch, each member only forwards to TObjectHelper with this instance or the
    /// class reference.
    /// </summary>
    public void Free() {
      TObjectHelper.Free(this);
    }
    
    [return: Borland.Delphi.TAliasType(typeof(TClass))]
    public TClass ClassType() {
      return TObjectHelper.ClassType(this);
    }
    
    [TMethod(0x00000004)]
    public static string ClassName(c_res_joueurClass Self) {
      return TObjectHelper.ClassName(Self);
    }
    
    [TMethod(0x00000004)]
    public static bool ClassNameIs(c_res_joueurClass Self, [In()] string Name) {
      return TObjectHelper.ClassNameIs(Self, Name);
    }
    
    [TMethod(0x00000004)]
    [return: Borland.Delphi.TAliasType(typeof(TClass))]
    public static TClass ClassParent(c_res_joueurClass Self) {
      return TObjectHelper.ClassParent(Self);
    }
    
    [TMethod(0x00000004)]
    public static System.Type ClassInfo(c_res_joueurClass Self) {
      return TObjectHelper.ClassInfo(Self);
    }
    
    [TMethod(0x00000004)]
    public static bool InheritsFrom(c_res_joueurClass Self, TClass AClass) {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }
    
    [TMethod(0x00000004)]
    public static System.Reflection.MemberInfo MethodAddress(c_res_joueurClass Self, [In()] string AName) {
      return TObjectHelper.MethodAddress(Self, AName);
    }
    
    [TMethod(0x00000004)]
    public static string MethodName(c_res_joueurClass Self, System.Reflection.MemberInfo ACode) {
      return TObjectHelper.MethodName(Self, ACode);
    }
    
    public object FieldAddress([In()] string AName) {
      return TObjectHelper.FieldAddress(this, AName);
    }
    
    public void Dispatch(ref object Message) {
      TObjectHelper.Dispatch(this, ref Message);
    }
    
    /// <summary>
    /// Allocates a new array of NewLength (empty when NewLength is 0 or less), copies the first
    /// min(old, new) entries and rebinds the caller's reference. Each append therefore copies the
    /// whole array.
    /// </summary>
    private static void InternalSetLength(ref r_player[] OldArray, int NewLength) {
      r_player[] NewArray = new r_player[0];
      if ((NewLength > 0)) {
        NewArray = new r_player[NewLength];
      }
      if (((OldArray != null) 
                  && (NewArray != null))) {
        int CopySize = OldArray.Length;
        if ((CopySize > NewLength)) {
          CopySize = NewLength;
        }
        if ((CopySize > 0)) {
          System.Array.Copy(OldArray, 0, NewArray, 0, CopySize);
        }
      }
      OldArray = NewArray;
    }
    
    static c_res_joueur() {
      RuntimeHelpers.RunClassConstructor(typeof(Units.u_jresau).TypeHandle);
    }
  }
}
