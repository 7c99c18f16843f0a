/*
 * Pairs an array of C_ennemi with a Name string in a Delphi-unit struct.
 */
using System.Runtime.InteropServices;

using Borland.Delphi;



namespace u_ia
{
  [StructLayout(LayoutKind.Auto)]
  [TUnitName("u_ia")]
  public struct t_pipi
  {
    public C_ennemi[] tab;
    public string Name;
  }
}
