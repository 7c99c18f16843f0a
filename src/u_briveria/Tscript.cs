/*
 * Plain value records: Tscript pairs a Name with an array of Tdiag entries, and each Tdiag carries
 * a long number and four strings.
 */
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Microsoft.DirectX;
using Microsoft.DirectX.AudioVideoPlayback;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectInput;
using Microsoft.DirectX.DirectSound;
using u_briveria.Units;
using u_font;

namespace u_briveria
{
    [TUnitName("u_briveria")]
    [StructLayout(LayoutKind.Auto)]
    public struct Tscript
    {
        /// <summary>
        /// May be null; the chat's add_text sets a tabdial field to null when it receives "arreter"
        /// while waiting.
        /// </summary>
        public Tdiag[] tabdial;

        public string Name;
    }

    [StructLayout(LayoutKind.Auto)]
    [TUnitName("u_briveria")]
    public struct Tdiag
    {
        public long numquest;

        public string dial;

        public string balise_ouvre;

        public string balise_ferme;

        public string balise_exit;
    }
}
