/*
 * Wraps DirectInput keyboard and mouse devices for polling. The mode constructor creates both
 * Device objects. InitializeKeyboard or InitializeMouse then binds one to a window as
 * non-exclusive background input and acquires it. After that, Keybupdate or Mouseupdate copies the
 * current state into KeyState or MouseState for callers to read. The parameterless constructor
 * leaves both devices null.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Microsoft.DirectX.DirectInput;
using System.Windows.Forms;
using Borland.Delphi.Units;



namespace u_input
{
   public class c_InputClass : TClass { }
   [TUnitName("u_input")]
   public partial class c_Input
   {
      /// <summary>
      /// Keyboard and Mouse are null unless the mode constructor ran.
      /// </summary>
      public Device  Keyboard;
      public Device  Mouse;
      public KeyboardState KeyState;
      public MouseState MouseState;
      public enum KeyMode : byte
      {
         None = 0,
         kdKeyboard = 1
      }
      
      /// <summary>
      /// Creates both devices; neither is bound to a window or acquired until an Initialize method
      /// runs.
      /// </summary>
      [TIdentifier("KeyandmouseCreate")]
      public c_Input([In][DefaultParameterValue(KeyMode.None)]KeyMode mode)
      {
         // Create the objects
         this.Keyboard = new Device(SystemGuid.Keyboard);
         this.Mouse = new Device(SystemGuid.Mouse);
      }
      public c_Input()
      {
      }
      public void Dispose()
      {
         // Needs both devices, so only instances from the mode constructor can be disposed.
         this.Keyboard.Dispose();
         this.Mouse.Dispose();
      }
      public void InitializeKeyboard(Control formctrl)
      {
         // Set the data format to the keyboard pre-defined format
         this.Keyboard.SetCooperativeLevel(formctrl, CooperativeLevelFlags.NonExclusive | CooperativeLevelFlags.Background);
         // NonExclusive with Background lets other programs share the keyboard and lets state be
         // read while the window lacks focus. The cooperative level and data format are set before
         // Acquire.
         this.Keyboard.SetDataFormat(DeviceDataFormat.Keyboard);
         
         // Acquire the device
         this.Keyboard.Acquire();
      }
      public void InitializeMouse(Control formctrl)
      {
         // Set the data format to the mouse pre-defined format
         this.Mouse.SetCooperativeLevel(formctrl, CooperativeLevelFlags.NonExclusive | CooperativeLevelFlags.Background);
         // Same order as the keyboard: cooperative level, then data format, then Acquire.
         this.Mouse.SetDataFormat(DeviceDataFormat.Mouse);
         
         // Acquire the device
         this.Mouse.Acquire();
      }
      public void Keybupdate()
      {
         // Overwrites KeyState with a fresh snapshot; call it after InitializeKeyboard and before
         // each read of KeyState.
         KeyState = Keyboard.GetCurrentKeyboardState();
      }
      public void Mouseupdate()
      {
         // Overwrites MouseState; call it only after InitializeMouse has acquired the mouse.
         MouseState = Mouse.CurrentMouseState;
      }
      /// <summary>
      /// Free and the helpers below only pass their call to TObjectHelper.
      /// </summary>
      public void  Free()
      {
         TObjectHelper.Free(this);
      }
      public TClass ClassType()
      {
         return TObjectHelper.ClassType(this);
      }
      public static string ClassName(c_InputClass Self)
      {
         return TObjectHelper.ClassName(Self);
      }
      public static bool ClassNameIs(c_InputClass Self, [In]string Name)
      {
         return TObjectHelper.ClassNameIs(Self, Name);
      }
      public static TClass ClassParent(c_InputClass Self)
      {
         return TObjectHelper.ClassParent(Self);
      }
      public static Type ClassInfo(c_InputClass Self)
      {
         return TObjectHelper.ClassInfo(Self);
      }
      public static bool InheritsFrom(c_InputClass Self, TClass AClass)
      {
         return TObjectHelper.InheritsFrom(Self, AClass);
      }
      public static System.Reflection.MemberInfo MethodAddress(c_InputClass Self, [In]string AName)
      {
         return TObjectHelper.MethodAddress(Self, AName);
      }
      public static string MethodName(c_InputClass Self, System.Reflection.MemberInfo ACode)
      {
         return TObjectHelper.MethodName(Self, ACode);
      }
      public object FieldAddress([In]string AName)
      {
         return TObjectHelper.FieldAddress(this, AName);
      }
      public void Dispatch(ref object Message)
      {
         TObjectHelper.Dispatch(this, ref Message);
      }
      /// <summary>
      /// Runs the u_input.Units.u_input type initializer before c_Input is first used.
      /// </summary>
      static c_Input()
      {
         System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(u_input.Units.u_input).TypeHandle);
      }
   } 
}
