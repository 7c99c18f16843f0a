/*
 * Declares three value records with no behaviour: an x/y position with a Detected flag, a Health
 * pair of integers, and a Seen flag with a rank.
 */
using System.Windows.Forms;
using Borland.Delphi;

namespace u_ia
{
    [TUnitNameAttribute("u_ia")]
    public struct t_detect
    {
        public int x;
        public int y;
        public bool Detected;
    }

    [TUnitNameAttribute("u_ia")]
    public struct Health
    {
        public int total;
        public int actuel;
    }

    [TUnitNameAttribute("u_ia")]
    public struct t_repere
    {
        public bool Seen;
        public int rang;
    }
}
