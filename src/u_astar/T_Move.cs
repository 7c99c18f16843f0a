/*
 * Holds an integer x/y pair; arrays of it feed the pathfinder.
 */
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using u_load;

namespace u_astar
{
  [Borland.Delphi.TUnitName("u_astar")]
  public struct T_Move
  {
    public int x;
    public int y;
  }

}
