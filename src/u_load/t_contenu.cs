/*
 * Declares plain value records used for map data. An objet_map holds an object's position,
 * rotation, stats and text, and carries one t_contenu item by value. t_object pairs an objet_map
 * with an array of t_coordo entries, and fred_aster hands a jagged grid of t_object to the
 * pathfinder.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Controls;
using Borland.Vcl.Dialogs;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.Forms;

namespace u_load
{
  [Borland.Delphi.TUnitName("u_load")]
  public struct t_contenu
  {
    public string Name;
    public string _type;
    public int carac1;
    public int carac2;
    public int quantite;
    public Boolean equip;
    public string mesh;
    public string icone;
    public char cpos;
  }

  [Borland.Delphi.TUnitName("u_load")]
  public struct t_object
  {
    public objet_map objet;
    public t_coordo[] tab_etage;
  }

  [Borland.Delphi.TUnitName("u_load")]
  public struct objet_map
  {
    public int rotation;
    public int x;
    public int y;
    public string mesh;
    public string _type;
    public string Name;
    public int ObjectNumber;
    public int taille;
    public int capacite;
    public int puissance;
    public int vitesse;
    public int portee;
    public int degat;
    public int quantite;
    public int etage;
    public string text;
    public string script;
    public int niveau;
    /// <summary>
    /// Because t_contenu is embedded by value, copying an objet_map also copies this item.
    /// </summary>
    public t_contenu contenu;
  }

  [Borland.Delphi.TUnitName("u_load")]
  public struct t_coordo
  {
    public int x;
    public int y;
    /// <summary>
    /// Each entry carries a num alongside its x and y coordinates.
    /// </summary>
    public int num;
  }

}
