/*
 * Measures a delay on the system tick count. Arm stores the start tick and a latency in
 * milliseconds. ConsumeExpired reports true once that latency has passed and restarts the period
 * from the current tick, so the same latency repeats until Arm is called again.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectInput;
using Microsoft.DirectX.AudioVideoPlayback;
using Microsoft.DirectX.DirectSound;
using Borland.Delphi;
using Borland.Vcl;

namespace u_timer
{
    public class C_timerClass : TClass { }
    [TUnitNameAttribute("u_timer")]
    public partial class C_timer
    {
        /// <summary>
        /// Tick at which the current period started.
        /// </summary>
        internal uint temps_dep;
        /// <summary>
        /// Period length in ms. Both fields start at 0, so a timer that was never armed reports
        /// expired on its first check.
        /// </summary>
        internal uint temps_lat;

        public void Arm(uint lat)
        {
            this.temps_dep = Borland.Vcl.Units.Windows.GetCurrentTime();
            this.temps_lat = lat;
        }

        public bool ConsumeExpired()
        {
            bool Result;
            Result = false;
            // Unsigned subtraction stays correct when the tick counter wraps: a start of
            // 4294967000 and a current tick of 200 give 496 ms elapsed.
            if (Borland.Vcl.Units.Windows.GetCurrentTime() - this.temps_dep >= this.temps_lat)
            {
                Result = true;
                // Restarting from the current tick instead of adding the latency lets late checks
                // drift. Example: latency 200, checked at 250 ms, next expiry at 450.
                this.temps_dep = Borland.Vcl.Units.Windows.GetCurrentTime();
            }
            return Result;
        }
        /// <summary>
        /// Forwarded to TObjectHelper for TObject-style behavior.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }
        public TClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }
        [TMethodAttribute(4u)]
        static public string ClassName(C_timerClass Self)
        {
            return TObjectHelper.ClassName(Self);
        }
        [TMethodAttribute(4u)]
        static public bool ClassNameIs(C_timerClass Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        [TMethodAttribute(4u)]
        static public TClass ClassParent(C_timerClass Self)
        {
            return TObjectHelper.ClassParent(Self);
        }
        [TMethodAttribute(4u)]
        static public Type ClassInfo(C_timerClass Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }
        [TMethodAttribute(4u)]
        static public bool InheritsFrom(C_timerClass Self, TClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        [TMethodAttribute(4u)]
        static public System.Reflection.MemberInfo MethodAddress(C_timerClass Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        [TMethodAttribute(4u)]
        static public string MethodName(C_timerClass Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }
        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }
        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }
    }
}
