/*
 * Tracks enemies in ennemi_tab, each with a position, a type string and an integer id. It mirrors
 * the enemies on the local player's current floor (myplayer.etage) into the map_client grid,
 * indexed [x][y], where empty cells hold "none". set_taille must size the grid before any add,
 * move or delete touches a cell on the current floor. Enemies are found by the first exact x, y, z
 * match or by id. add_ennemi numbers each new enemy from the last entry's id, and every resize
 * goes through InternalSetLength, which replaces the array.
 */
namespace u_resennemi {
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using Borland.Delphi;
  
  [Borland.Delphi.TUnitName("u_resennemi")]
  [StructLayout(LayoutKind.Auto)]
  public struct r_ennemi {
    public int x;
    
    public int y;
    
    public int z;
    
    public int id;
    
    public string typ;
    
    static r_ennemi() {
      RuntimeHelpers.RunClassConstructor(typeof(Units.u_resennemi).TypeHandle);
    }
  }
  
  public class c_res_ennemiClass : TClass { }
  [Borland.Delphi.TUnitName("u_resennemi")]
  public partial class c_res_ennemi {
    internal r_ennemi[] ennemi_tab;
    
    /// <summary>
    /// Stays null until set_taille runs; each cell holds an enemy type or "none".
    /// </summary>
    public string[][] map_client;
    
    public void get_ennemi_info(ref r_ennemi[] inf) {
      // Hands out the live array; later adds or removes replace ennemi_tab and leave the caller's
      // reference stale.
      inf = this.ennemi_tab;
    }
    
    public void get_ennemi_by_typ(string _typ, ref r_ennemi[] inf) {
      // Starts inf empty, so a type with no matches yields an empty array rather than the caller's
      // old one. Each match grows inf by one and copies the struct in, so edits to inf do not
      // reach ennemi_tab. Example: types a, b, a with _typ a yield two entries.
      inf = new r_ennemi[0];
      int j = 0;
      int i = 0;
      while ((i <= ((this.ennemi_tab != null)? (this.ennemi_tab.Length - 1) : -1))) {
        if ((string.CompareOrdinal(this.ennemi_tab[i].typ, _typ) == 0)) {
          j++;
          c_res_ennemi.InternalSetLength(ref inf, j);
          inf[(j - 1)] = this.ennemi_tab[i];
        }
        i++;
      }
    }
    
    public void change_ennemi_pos(int last_x, int last_y, int last_z, int new_x, int new_y, int new_z) {
      int i = 0;
      while (((i < ((this.ennemi_tab != null)? this.ennemi_tab.Length : 0)) 
                  && (((this.ennemi_tab[i].x != last_x) 
                  || (this.ennemi_tab[i].y != last_y)) 
                  || (this.ennemi_tab[i].z != last_z)))) {
        i++;
      }
      if ((i != ((this.ennemi_tab != null)? this.ennemi_tab.Length : 0))) {
        // The old cell is cleared before the new one is written, so a move that stays on the same
        // cell keeps its type. Both writes go to the grid of myplayer.myreseauennemis, each only
        // when its z equals the current floor.
        if ((u_engine.Units.u_engine.myplayer.etage == last_z)) {
          u_engine.Units.u_engine.myplayer.myreseauennemis.map_client[last_x][last_y] = "none";
        }
        if ((u_engine.Units.u_engine.myplayer.etage == new_z)) {
          u_engine.Units.u_engine.myplayer.myreseauennemis.map_client[new_x][new_y] = ennemi_tab[i].typ;
        }
        ennemi_tab[i].x = new_x;
        ennemi_tab[i].y = new_y;
        ennemi_tab[i].z = new_z;
      }
    }
    
    public void add_ennemi(int n_x, int n_y, int n_z, string typ) {
      int oldLength = ((this.ennemi_tab != null)? this.ennemi_tab.Length : 0);
      c_res_ennemi.InternalSetLength(ref this.ennemi_tab, (oldLength + 1));
      ennemi_tab[oldLength].x = n_x;
      ennemi_tab[oldLength].y = n_y;
      ennemi_tab[oldLength].z = n_z;
      // The id is one more than the last entry's id, or 0 for the first enemy. Example: ids 0, 1,
      // 5 give 6. If the last entry is removed, its id can be handed out again: with ids 0, 1, 2,
      // deleting 2 and then adding gives 2.
      ennemi_tab[oldLength].id = ((oldLength > 0)? (ennemi_tab[(oldLength - 1)].id + 1) : 0);
      ennemi_tab[oldLength].typ = typ;
      if ((u_engine.Units.u_engine.myplayer.etage == n_z)) {
        map_client[n_x][n_y] = typ;
      }
    }
    
    public void del_ennemi_pos(int pos_x, int pos_y, int pos_z) {
      {
        int i = 0;
        while (((i < ((this.ennemi_tab != null)? this.ennemi_tab.Length : 0)) 
                    && (((this.ennemi_tab[i].x != pos_x) 
                    || (this.ennemi_tab[i].y != pos_y)) 
                    || (this.ennemi_tab[i].z != pos_z)))) {
          i++;
        }
        if ((((this.ennemi_tab != null)? this.ennemi_tab.Length : 0) != i)) {
          // The grid cell is cleared only on the current floor; the tail is then shifted left over
          // index i and the array shrinks by one.
          if ((u_engine.Units.u_engine.myplayer.etage == pos_z)) {
            map_client[pos_x][pos_y] = "none";
          }
          System.Array.Copy(this.ennemi_tab, (i + 1), this.ennemi_tab, i, ((this.ennemi_tab.Length - 1) 
                          - i));
          c_res_ennemi.InternalSetLength(ref this.ennemi_tab, (this.ennemi_tab.Length - 1));
        }
      }
    }
    
    public r_ennemi id_to_coord(int id_) {
      // Stays default (ints 0, typ null) when no entry has id_; otherwise it becomes a copy of the
      // first match.
      r_ennemi coord = default(r_ennemi);
      {
        int i = 0;
        while (((i <= (((this.ennemi_tab != null)? this.ennemi_tab.Length : 0) - 1)) 
                    && (id_ != this.ennemi_tab[i].id))) {
          i++;
        }
        if ((i < ((this.ennemi_tab != null)? this.ennemi_tab.Length : 0))) {
          coord = ennemi_tab[i];
        }
      }
      return coord;
    }
    
    public int coord_to_id(int x_, int y_, int z_) {
      // -1 means no enemy stands at x_, y_, z_.
      int id_ = -1;
      {
        int i = 0;
        while (((i <= (((this.ennemi_tab != null)? this.ennemi_tab.Length : 0) - 1)) 
                    && (((this.ennemi_tab[i].x != x_) 
                    || (this.ennemi_tab[i].y != y_)) 
                    || (this.ennemi_tab[i].z != z_)))) {
          i++;
        }
        if ((i < ((this.ennemi_tab != null)? this.ennemi_tab.Length : 0))) {
          id_ = ennemi_tab[i].id;
        }
      }
      return id_;
    }
    
    public c_res_ennemi() {
      this.ennemi_tab = new r_ennemi[0];
    }
    
    public void set_taille(int x_, int y_) {
      // Resizes the outer array to x_ rows and each row to y_ cells, then overwrites every cell
      // with "none", so earlier contents are lost. Example: set_taille(3, 2) leaves three rows of
      // two "none" cells; an x_ of 0 or less leaves an empty grid, and both loops skip.
      c_res_ennemi.InternalSetLength(ref this.map_client, x_);
      {
        int j_;
        int _end_ = (x_ - 1);
        j_ = 0;
        if ((j_ <= _end_)) {
          do {
            c_res_ennemi.InternalSetLength(ref this.map_client[j_], y_);
            j_++;
          }
          while ((j_ <= _end_));
        }
      }
      {
        int i_;
        int _end_1 = ((this.map_client != null)? (this.map_client.Length - 1) : -1);
        i_ = 0;
        if ((i_ <= _end_1)) {
          do {
            {
              int j_;
              int _end_2 = ((map_client[i_] != null)? (map_client[i_].Length - 1) : -1);
              j_ = 0;
              if ((j_ <= _end_2)) {
                do {
                  this.map_client[i_][j_] = "none";
                  j_++;
                }
                while ((j_ <= _end_2));
              }
            }
            i_++;
          }
          while ((i_ <= _end_1));
        }
      }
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
    public static string ClassName(c_res_ennemiClass Self) {
      return TObjectHelper.ClassName(Self);
    }
    
    [TMethod(0x00000004)]
    public static bool ClassNameIs(c_res_ennemiClass Self, [In()] string Name) {
      return TObjectHelper.ClassNameIs(Self, Name);
    }
    
    [TMethod(0x00000004)]
    [return: Borland.Delphi.TAliasType(typeof(TClass))]
    public static TClass ClassParent(c_res_ennemiClass Self) {
      return TObjectHelper.ClassParent(Self);
    }
    
    [TMethod(0x00000004)]
    public static System.Type ClassInfo(c_res_ennemiClass Self) {
      return TObjectHelper.ClassInfo(Self);
    }
    
    [TMethod(0x00000004)]
    public static bool InheritsFrom(c_res_ennemiClass Self, TClass AClass) {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }
    
    [TMethod(0x00000004)]
    public static System.Reflection.MemberInfo MethodAddress(c_res_ennemiClass Self, [In()] string AName) {
      return TObjectHelper.MethodAddress(Self, AName);
    }
    
    [TMethod(0x00000004)]
    public static string MethodName(c_res_ennemiClass Self, System.Reflection.MemberInfo ACode) {
      return TObjectHelper.MethodName(Self, ACode);
    }
    
    public object FieldAddress([In()] string AName) {
      return TObjectHelper.FieldAddress(this, AName);
    }
    
    public void Dispatch(ref object Message) {
      TObjectHelper.Dispatch(this, ref Message);
    }
    
    /// <summary>
    /// Each overload allocates a fresh array of NewLength, copies the first min(old, new) elements
    /// and rebinds the caller's reference. For string[][], only the row references are copied, so
    /// the rows are shared with the old outer array.
    /// </summary>
    private static void InternalSetLength(ref string[][] OldArray, int NewLength) {
      string[][] NewArray = new string[0][];
      if ((NewLength > 0)) {
        NewArray = new string[NewLength][];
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
    
    private static void InternalSetLength(ref string[] OldArray, int NewLength) {
      string[] NewArray = new string[0];
      if ((NewLength > 0)) {
        NewArray = new string[NewLength];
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
    
    private static void InternalSetLength(ref r_ennemi[] OldArray, int NewLength) {
      r_ennemi[] NewArray = new r_ennemi[0];
      if ((NewLength > 0)) {
        NewArray = new r_ennemi[NewLength];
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
    
    static c_res_ennemi() {
      // Forces the u_resennemi unit's class constructor to run before the class is first used.
      RuntimeHelpers.RunClassConstructor(typeof(Units.u_resennemi).TypeHandle);
    }
  }
}
