/*
 * Places a Direct3D camera at distance zoom and angle teta from the player, keeps it inside the
 * map and reports whether it had to be moved. initcam reads the player position and map1 from
 * static u_engine state, then sets the device's view and projection. The view looks from (posx,
 * zoom - 1.5, posy) at the player at height 1, so map y becomes world z. initcam then builds a
 * c_Input and acquires the keyboard on myform. The other members pass Delphi-style object calls to
 * TObjectHelper.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Borland.Delphi;
using Borland.Delphi.Units;
using u_input;
using System.Windows.Forms;
using u_engine.Units;







namespace u_camera
{
   /// <summary>
   /// Class-reference type taken by the static helper methods below.
   /// </summary>
   public class c_cameraClass : TClass { }
   [TUnitNameAttribute("u_camera")]
   public partial class c_camera 
   {
      /// <summary>
      /// Returns 1 if the camera was clamped or landed on a "Mur" cell, otherwise 0. For example,
      /// zoom 5, teta 0 and the player at (10, 20) give posx 10 and posy 25; with tailley 25, posy
      /// &gt;= 24 becomes 23 and hit is 1.
      /// </summary>
      public int initcam(Device device, int width, int height, double phi, double teta, double zoom, double x, double z)
      {
         float posx;
         float posy;
         int hit = 0;
        
         // Set the transform info
         posx = (float) (zoom * Borland.Delphi.Units.System.Sin(teta) + u_engine.Units.u_engine.myplayer.get_x());
         posy = (float) (zoom * Borland.Delphi.Units.System.Cos(teta) + u_engine.Units.u_engine.myplayer.get_y());
         // The four clamps keep posx and posy between 0 and size - 1, so the rounded indices into
         // map1 below stay inside the grid.
         if (posx <= 0)
         {
            posx = 1;
            hit = 1;
         }
         if (posx >= u_engine.Units.u_engine.mymesh.taillex - 1)
         {
            posx = (float) (u_engine.Units.u_engine.mymesh.taillex - 2);
            hit = 1;
         }
         if (posy <= 0)
         {
            posy = 1;
            hit = 1;
         }
         if (posy >= u_engine.Units.u_engine.mymesh.tailley - 1)
         {
            posy = (float) (u_engine.Units.u_engine.mymesh.tailley - 2);
            hit = 1;
         }
         // Looks up the rounded camera cell in the map1 layer chosen by myplayer.etage; on "Mur"
         // the camera moves back one unit on both axes, and the new cell is not checked again.
         if (u_engine.Units.u_engine.mymesh.map1[u_engine.Units.u_engine.myplayer.etage][(int) Borland.Delphi.Units.System.Round(posx)][(int) Borland.Delphi.Units.System.Round(posy)]._type == "Mur")
         {
            hit = 1;
            posx -= 1;
            posy -= 1;
         }

         // set view matrix
         device.Transform.View = Matrix.LookAtLH(new Microsoft.DirectX.Vector3(posx , (float) (zoom - 1.5), posy ), new Microsoft.DirectX.Vector3( (float) u_engine.Units.u_engine.myplayer.get_x() , 1,(float) u_engine.Units.u_engine.myplayer.get_y() ), new Microsoft.DirectX.Vector3(0, 1, 0));
         
         // then projection matrix
         device.Transform.Projection = Matrix.PerspectiveFovLH(1, (float) ((double)width / height), 0.1f, 15000.0f);

        
         // Setup our input class
         // Initialize DirectInput objects
         this.myinput = new c_Input();
         // The parameterless instance above creates no devices; this constructor creates the
         // keyboard and mouse Device objects that InitializeKeyboard needs.
         this.myinput = new u_input.c_Input(0);
         // myform must be non-null here, and each initcam call replaces myinput with a newly
         // acquired keyboard.
         myinput.InitializeKeyboard(myform);
         
        

         // Only position adjustment decides hit; the matrices are set either way.
         return hit;
      }
      /// <summary>
      /// Free and the helpers below only pass their call to TObjectHelper.
      /// </summary>
      public void Free()
      {
         TObjectHelper.Free(this);
      }
      public TClass ClassType()
      {
         return TObjectHelper.ClassType(this);
      }
      public static string ClassName(c_cameraClass Self)
      {
         return TObjectHelper.ClassName(Self);
      }
      public static bool ClassNameIs(c_cameraClass Self, [In]string Name)
      {
         return TObjectHelper.ClassNameIs(Self, Name);
      }
      public static TClass ClassParent(c_cameraClass Self)
      {
         return TObjectHelper.ClassParent(Self);
      }
      public static Type ClassInfo(c_cameraClass Self)
      {
         return TObjectHelper.ClassInfo(Self);
      }
      public static bool InheritsFrom(c_cameraClass Self, TClass AClass)
      {
         return TObjectHelper.InheritsFrom(Self, AClass);
      }
      public static System.Reflection.MemberInfo MethodAddress(c_cameraClass Self, [In]string AName)
      {
         return TObjectHelper.MethodAddress(Self, AName);
      }
      public static string MethodName(c_cameraClass Self, System.Reflection.MemberInfo ACode)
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
      /// Runs the u_camera.Units.u_camera type initializer before c_camera is first used.
      /// </summary>
      static c_camera()
      {
         System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(u_camera.Units.u_camera).TypeHandle);
      }
      #region Instance fields
      /// <summary>
      /// Set by initcam; null until initcam has run.
      /// </summary>
      internal c_Input myinput;
      /// <summary>
      /// Read from u_engine.myform when the instance is constructed, so a later change to
      /// u_engine.myform does not reach an existing camera.
      /// </summary>
      internal Form myform = u_engine.Units.u_engine.myform;
      internal u_form.c_form FormHost;
      #endregion
   }
}
