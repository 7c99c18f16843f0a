/*
 * Three plain value types hold menu data as public fields with no behaviour, so assigning one
 * copies every field.
 */
using System;
using System.Runtime.InteropServices;

namespace u_menu_in_game
{
	/// <summary>
	/// Auto layout lets the runtime reorder fields, so these structs cannot be marshaled to native
	/// code.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	public struct t_text_pos_type
	{
		public Microsoft.DirectX.Direct3D.Texture texture;
		public System.Char cpos;
		public System.String _type;
		public System.Int32 pos_con;
	}
	
	[StructLayout(LayoutKind.Auto)]
	public struct t_menu_bool_int
	{
		public System.Boolean ouvert;
		public System.Boolean bool2;
		public System.Int32 Index;
	}
	
	[StructLayout(LayoutKind.Auto)]
	public struct t_coor
	{
		public System.Int32 x;
		public System.Int32 y;
	}

}
