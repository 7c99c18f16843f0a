/*
 * Runs one C_Astar search on a background thread. The caller loads inputs with SetParameters or
 * init_k, starts the thread, and polls is_finished. Execute calls init_sg_k once init_k has set
 * kamikaze, and otherwise calls init_sg.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using u_load;
using u_astar;

namespace u_threadastar
{
  [TUnitName("u_threadastar")]
  public class fred_aster: TThread
  {
    internal Boolean finished;
    internal int depx;
    internal int depy;
    internal int arrx;
    internal int arry;
    internal int etage;
    internal int tx;
    internal int ty;
    internal t_object[][] map;
    internal T_Move[] ka;
    internal Boolean kamikaze;
    public C_Astar fred;
    public override void Execute()
    {
      finished = false;
      if (kamikaze == true)
      {
        // finished takes init_sg_k's result, so a false return reads the same as still running.
        finished = fred.init_sg_k(depx, depy, arrx, arry, etage, tx, ty, map, ka);
      }
      else
      {
        fred.init_sg(depx, depy, arrx, arry, etage, tx, ty, map);
        // init_sg returns nothing, so completion is flagged unconditionally here.
        finished = true;
      }
    }

    /// <summary>
    /// base(true) creates the thread suspended, so parameters can be set before it runs.
    /// </summary>
    public fred_aster():base(true)
    {
      finished = false;
      kamikaze = false;
      fred = new C_Astar();
    }

    public void SetParameters(int _depx, int _depy, int _arrx, int _arry, int _etage, int _tx, int _ty, t_object[][] _map)
    {
      depx = _depx;
      depy = _depy;
      arrx = _arrx;
      arry = _arry;
      etage = _etage;
      tx = _tx;
      ty = _ty;
      map = _map;
    }

    public void init_k(int _depx, int _depy, int _arrx, int _arry, int _etage, int _tx, int _ty, t_object[][] _map, T_Move[] _ka)
    {
      depx = _depx;
      depy = _depy;
      arrx = _arrx;
      arry = _arry;
      etage = _etage;
      tx = _tx;
      ty = _ty;
      map = _map;
      ka = _ka;
      // SetParameters never clears this flag.
      kamikaze = true;
    }

    public Boolean is_finished()
    {
      return finished;
    }

    public void finish()
    {
      // Resets the flag only; parameters and kamikaze remain.
      finished = false;
    }
  }
}
