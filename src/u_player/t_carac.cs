/*
 * Plain value structs: t_carac holds four integers per characteristic, and t_carac_player groups
 * ten of them under named fields.
 */
namespace u_player {
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using Borland.Delphi;
  
  [StructLayout(LayoutKind.Auto)]
  [Borland.Delphi.TUnitName("u_player")]
  public struct t_carac {
    public int init;
    
    public int stuff;
    
    public int actuel;
    
    public int emplacement_libre;
    
    static t_carac() {
      RuntimeHelpers.RunClassConstructor(typeof(Units.u_player).TypeHandle);
    }
  }
  
  [StructLayout(LayoutKind.Auto)]
  [Borland.Delphi.TUnitName("u_player")]
  public struct t_carac_player {
    /// <summary>
    /// As structs, copying a t_carac_player copies all forty integers, so edits to a copy never
    /// reach the original.
    /// </summary>
    public t_carac niveau;
    
    public t_carac Life;
    
    public t_carac Experience;
    
    public t_carac force;
    
    public t_carac discretion;
    
    public t_carac degats;
    
    public t_carac portee;
    
    public t_carac armure;
    
    public t_carac vitesse;
    
    public t_carac taille;
    
    static t_carac_player() {
      RuntimeHelpers.RunClassConstructor(typeof(Units.u_player).TypeHandle);
    }
  }
}
