/*
 * Carries one string per instance and exposes the usual object-class services: freeing, class name
 * and ancestry queries, method and field lookup by name, and message dispatch. Each one forwards
 * to Borland.Delphi.TObjectHelper, passing either this instance or a class reference as the
 * subject. The static constructor first runs the u_server unit's class initializer.
 */
namespace u_server
{
	[Borland.Delphi.TUnitName("u_server")]
	public partial class TClientData
	{
		/// <summary>
		/// Class-reference type, passed as Self to the static class-level methods below.
		/// </summary>
		public class TClientDataClass : Borland.Delphi.TClass { }
		/// <summary>
		/// Null until a caller assigns it, because the constructor sets nothing.
		/// </summary>
		public string nickname;
		public void Free()
		{
			Borland.Delphi.TObjectHelper.Free(this);
		}
		[return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.TClass))]
		public Borland.Delphi.TClass ClassType()
		{
			return Borland.Delphi.TObjectHelper.ClassType(this);
		}
		/// <summary>
		/// Class-level methods take the class reference as an explicit Self argument, so they can
		/// be called without any TClientData instance.
		/// </summary>
		[Borland.Delphi.TMethod(4u)]
		public static string ClassName(TClientData.TClientDataClass Self)
		{
			return Borland.Delphi.TObjectHelper.ClassName(Self);
		}
		[Borland.Delphi.TMethod(4u)]
		public static bool ClassNameIs(TClientData.TClientDataClass Self, [System.Runtime.InteropServices.In] string Name)
		{
			return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
		}
		[Borland.Delphi.TMethod(4u)]
		[return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.TClass))]
		public static Borland.Delphi.TClass ClassParent(TClientData.TClientDataClass Self)
		{
			return Borland.Delphi.TObjectHelper.ClassParent(Self);
		}
		[Borland.Delphi.TMethod(4u)]
		public static System.Type ClassInfo(TClientData.TClientDataClass Self)
		{
			return Borland.Delphi.TObjectHelper.ClassInfo(Self);
		}
		[Borland.Delphi.TMethod(4u)]
		public static bool InheritsFrom(TClientData.TClientDataClass Self, Borland.Delphi.TClass AClass)
		{
			return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
		}
		[Borland.Delphi.TMethod(4u)]
		public static System.Reflection.MemberInfo MethodAddress(TClientData.TClientDataClass Self, [System.Runtime.InteropServices.In] string AName)
		{
			return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
		}
		[Borland.Delphi.TMethod(4u)]
		public static string MethodName(TClientData.TClientDataClass Self, System.Reflection.MemberInfo ACode)
		{
			return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
		}
		public object FieldAddress([System.Runtime.InteropServices.In] string AName)
		{
			return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
		}
		public void Dispatch(ref object Message)
		{
			Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
		}
		public TClientData()
		{
		}
		/// <summary>
		/// Runs the u_server unit initializer before this class is first used.
		/// </summary>
		static TClientData()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(u_server.Units.u_server).TypeHandle);
		}
	}
}
