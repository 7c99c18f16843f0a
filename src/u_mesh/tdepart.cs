/*
 * Plain value struct that groups three integers, etage, X and Y, with automatic field layout.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Borland.Delphi;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;


namespace u_mesh
{
	[Borland.Delphi.TUnitName("u_mesh")]
	[StructLayout(LayoutKind.Auto)]
	public struct tdepart
	{
		public Int32 etage;
		
		public Int32 X;
		
		public Int32 Y;
	}
}
