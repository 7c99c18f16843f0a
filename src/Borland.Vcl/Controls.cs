/*
 * Declares the shared value types of a control library: numbered enums, event delegates,
 * interfaces and small internal structs. Each [Flags] enum has an ordinal partner that numbers the
 * same members from 0, and a member's flag value is 1 shifted left by its ordinal, so a set is the
 * bitwise OR of its members. Enums holding only MinValue and MaxValue carry nothing but a numeric
 * range. The internal structs group one to fifteen fields into a single value.
 */
namespace Borland.Vcl
{
	using Borland.Delphi;
	using System;
	using System.Runtime.InteropServices;
	
	/// <summary>
	/// Range-only enum whose two members mark the bounds 0 to 2147483647, which is int.MaxValue, so
	/// a value fits a signed 32-bit integer even though the storage is uint.
	/// </summary>
	public enum TBorderWidth : uint
	{
		MinValue = 0u,
		MaxValue = 2147483647u,
	}
	
	/// <summary>
	/// Same shape as TBorderWidth but starting at 1, so a width of 0 lies below the declared range.
	/// </summary>
	public enum TBevelWidth : uint
	{
		MinValue = 1u,
		MaxValue = 2147483647u,
	}
	
	public enum TDragMessage : byte
	{
		dmDragEnter = 0,
		dmDragLeave = 1,
		dmDragMove = 2,
		dmDragDrop = 3,
		dmDragCancel = 4,
		dmFindTarget = 5,
	}
	
	/// <summary>
	/// The first three values match TDragMessage (enter 0, leave 1, move 2), so a cast between the
	/// two types keeps its meaning only for 0 through 2.
	/// </summary>
	public enum TDragState : byte
	{
		dsDragEnter = 0,
		dsDragLeave = 1,
		dsDragMove = 2,
	}
	
	public enum TDrawingStyle : byte
	{
		dsFocus = 0,
		dsSelected = 1,
		dsNormal = 2,
		dsTransparent = 3,
	}
	
	public enum TConstraintSize : uint
	{
		MinValue = 0u,
		MaxValue = 2147483647u,
	}
	
	/// <summary>
	/// alNone is 0, so a TAlign field left at its default value reads as alNone.
	/// </summary>
	public enum TAlign : byte
	{
		alNone = 0,
		alTop = 1,
		alBottom = 2,
		alLeft = 3,
		alRight = 4,
		alClient = 5,
		alCustom = 6,
	}
	
	public enum TAnchorKind : byte
	{
		akLeft = 0,
		akTop = 1,
		akRight = 2,
		akBottom = 3,
	}
	
	/// <summary>
	/// Flag set over TAnchorKind. For example, akRight is ordinal 2, so its bit is 1 &lt;&lt; 2 =
	/// 4, and akLeft|akTop is 1|2 = 3. The empty set is 0, which has no named member.
	/// </summary>
	[Flags]
	[Serializable]
	public enum TAnchors : byte
	{
		akLeft = 1,
		akTop = 2,
		akRight = 4,
		akBottom = 8,
	}
	
	public enum TBalloonFlags : byte
	{
		bfNone = 0,
		bfInfo = 1,
		bfWarning = 2,
		bfError = 3,
	}
	
	public enum TBevelCut : byte
	{
		bvNone = 0,
		bvLowered = 1,
		bvRaised = 2,
		bvSpace = 3,
	}
	
	public enum TBevelEdge : byte
	{
		beLeft = 0,
		beTop = 1,
		beRight = 2,
		beBottom = 3,
	}
	
	/// <summary>
	/// All four edges together are 1|2|4|8 = 15, which fits easily in byte storage.
	/// </summary>
	[Flags]
	[Serializable]
	public enum TBevelEdges : byte
	{
		beLeft = 1,
		beTop = 2,
		beRight = 4,
		beBottom = 8,
	}
	
	public enum TBevelKind : byte
	{
		bkNone = 0,
		bkTile = 1,
		bkSoft = 2,
		bkFlat = 3,
	}
	
	public enum TDefaultMonitor : byte
	{
		dmDesktop = 0,
		dmPrimary = 1,
		dmMainForm = 2,
		dmActiveForm = 3,
	}
	
	public enum TDockOrientation : byte
	{
		doNoOrient = 0,
		doHorizontal = 1,
		doVertical = 2,
	}
	
	public delegate void TDragDropEvent(object Sender, object Source, int X, int Y);
	
	public enum TFontPitch : byte
	{
		fpDefault = 0,
		fpVariable = 1,
		fpFixed = 2,
	}
	
	public enum TFontStyle : byte
	{
		fsBold = 0,
		fsItalic = 1,
		fsUnderline = 2,
		fsStrikeOut = 3,
	}
	
	/// <summary>
	/// Bold plus italic is 1|2 = 3, and all four styles are 15.
	/// </summary>
	[Flags]
	[Serializable]
	public enum TFontStyles : byte
	{
		fsBold = 1,
		fsItalic = 2,
		fsUnderline = 4,
		fsStrikeOut = 8,
	}
	
	public enum TFillStyle : byte
	{
		fsSurface = 0,
		fsBorder = 1,
	}
	
	/// <summary>
	/// NewWidth, NewHeight and Resize are ref, so a handler can change the proposed size or the
	/// flag, and the invoking code reads the changed values after the call. With several handlers
	/// attached, each one sees what the previous one wrote.
	/// </summary>
	public delegate void TCanResizeEvent(object Sender, ref int NewWidth, ref int NewHeight, ref bool Resize);
	
	public enum TFormBorderStyle : byte
	{
		bsNone = 0,
		bsSingle = 1,
		bsSizeable = 2,
		bsDialog = 3,
		bsToolWindow = 4,
		bsSizeToolWin = 5,
	}
	
	public enum TBorderIcon : byte
	{
		biSystemMenu = 0,
		biMinimize = 1,
		biMaximize = 2,
		biHelp = 3,
	}
	
	[Flags]
	[Serializable]
	public enum TBorderIcons : byte
	{
		biSystemMenu = 1,
		biMinimize = 2,
		biMaximize = 4,
		biHelp = 8,
	}
	
	public enum TBorderStyle : byte
	{
		bsNone = 0,
		bsSingle = 1,
	}
	
	/// <summary>
	/// Action is ref, so the value the handler leaves in it is the close action the invoker reads
	/// back. caNone is 0, the enum's default value.
	/// </summary>
	public delegate void TCloseEvent(object Sender, ref TCloseAction Action);
	
	public enum TCloseAction : byte
	{
		caNone = 0,
		caHide = 1,
		caFree = 2,
		caMinimize = 3,
	}
	
	/// <summary>
	/// CanClose is ref, so whatever the handler leaves in it is what the invoking code reads after
	/// the call.
	/// </summary>
	public delegate void TCloseQueryEvent(object Sender, ref bool CanClose);
	
	public delegate void TExceptionEvent(object Sender, System.Exception E);
	
	public enum TDragMode : byte
	{
		dmManual = 0,
		dmAutomatic = 1,
	}
	
	public enum TDragKind : byte
	{
		dkDrag = 0,
		dkDock = 1,
	}
	
	/// <summary>
	/// Accept is ref and works the same way: the handler's final write is the answer the invoker
	/// reads.
	/// </summary>
	public delegate void TDragOverEvent(object Sender, object Source, int X, int Y, TDragState State, ref bool Accept);
	
	/// <summary>
	/// The fixed GUID gives the interface a stable COM identity, so it has to stay the same for
	/// anything that binds to the interface by that ID.
	/// </summary>
	[Guid("1FB62321-44A7-11D0-9E93-0020AF3D82DA")]
	public interface IChangeNotifier
	{
		void Changed();
	}
	
	public enum TBitmapHandleType : byte
	{
		bmDIB = 0,
		bmDDB = 1,
	}
	
	/// <summary>
	/// Here the singular name is the [Flags] type and the plural TCanvasStates is the ordinal
	/// numbering, the reverse of the other pairs in this file. For example, csPenValid is bit value
	/// 4 here and ordinal 2 there.
	/// </summary>
	[Flags]
	[Serializable]
	public enum TCanvasState : byte
	{
		csHandleValid = 1,
		csFontValid = 2,
		csPenValid = 4,
		csBrushValid = 8,
	}
	
	public enum TCanvasStates : byte
	{
		csHandleValid = 0,
		csFontValid = 1,
		csPenValid = 2,
		csBrushValid = 3,
	}
	
	public enum TCanvasOrientation : byte
	{
		coLeftToRight = 0,
		coRightToLeft = 1,
	}
	
	public delegate void TEndDragEvent(object Sender, object Target, int X, int Y);
	
	public enum TBrushStyle : byte
	{
		bsSolid = 0,
		bsClear = 1,
		bsHorizontal = 2,
		bsVertical = 3,
		bsFDiagonal = 4,
		bsBDiagonal = 5,
		bsCross = 6,
		bsDiagCross = 7,
	}
	
	public delegate void TActionEvent(TBasicAction Action, ref bool Handled);
	
	public enum TActionListState : byte
	{
		asNormal = 0,
		asSuspended = 1,
		asSuspendedEnabled = 2,
	}
	
	/// <summary>
	/// Bit positions 0 to 14 for TControlState. Each flag value there is 1 &lt;&lt; the number
	/// given here.
	/// </summary>
	public enum ControlStateBit : byte
	{
		csLButtonDown = 0,
		csClicked = 1,
		csPalette = 2,
		csReadingState = 3,
		csAlignmentNeeded = 4,
		csFocusing = 5,
		csCreating = 6,
		csPaintCopy = 7,
		csCustomPaint = 8,
		csDestroyingHandle = 9,
		csDocking = 10,
		csDesignerHide = 11,
		csPanning = 12,
		csRecreating = 13,
		csAligning = 14,
	}
	
	/// <summary>
	/// Fifteen flags reach 16384 for csAligning (1 &lt;&lt; 14), so they fit in ushort. A flag
	/// beyond bit 15 would need a wider type.
	/// </summary>
	[Flags]
	[Serializable]
	public enum TControlState : ushort
	{
		csLButtonDown = 1,
		csClicked = 2,
		csPalette = 4,
		csReadingState = 8,
		csAlignmentNeeded = 16,
		csFocusing = 32,
		csCreating = 64,
		csPaintCopy = 128,
		csCustomPaint = 256,
		csDestroyingHandle = 512,
		csDocking = 1024,
		csDesignerHide = 2048,
		csPanning = 4096,
		csRecreating = 8192,
		csAligning = 16384,
	}
	
	public enum ControlStyleBit : byte
	{
		csAcceptsControls = 0,
		csCaptureMouse = 1,
		csDesignInteractive = 2,
		csClickEvents = 3,
		csFramed = 4,
		csSetCaption = 5,
		csOpaque = 6,
		csDoubleClicks = 7,
		csFixedWidth = 8,
		csFixedHeight = 9,
		csNoDesignVisible = 10,
		csReplicatable = 11,
		csNoStdEvents = 12,
		csDisplayDragImage = 13,
		csReflector = 14,
		csActionClient = 15,
		csMenuEvents = 16,
		csNeedsBorderPaint = 17,
		csParentBackground = 18,
		csPannable = 19,
		csAlignWithMargins = 20,
	}
	
	/// <summary>
	/// csAlignWithMargins at bit 20 is 1048576, which is past 16 bits, hence uint storage. For
	/// example, csAcceptsControls|csOpaque is 1|64 = 65.
	/// </summary>
	[Flags]
	[Serializable]
	public enum TControlStyle : uint
	{
		csAcceptsControls = 1u,
		csCaptureMouse = 2u,
		csDesignInteractive = 4u,
		csClickEvents = 8u,
		csFramed = 16u,
		csSetCaption = 32u,
		csOpaque = 64u,
		csDoubleClicks = 128u,
		csFixedWidth = 256u,
		csFixedHeight = 512u,
		csNoDesignVisible = 1024u,
		csReplicatable = 2048u,
		csNoStdEvents = 4096u,
		csDisplayDragImage = 8192u,
		csReflector = 16384u,
		csActionClient = 32768u,
		csMenuEvents = 65536u,
		csNeedsBorderPaint = 131072u,
		csParentBackground = 262144u,
		csPannable = 524288u,
		csAlignWithMargins = 1048576u,
	}
	
	public interface IControl
	{
		/// <summary>
		/// Browsable(false) keeps the property out of design-time property grids. It does not limit
		/// access at run time.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		TDragMode DragMode
		{ get; set; }
		
		void HookDelegate(string EventName, MulticastDelegate Handler);
		
		void UnhookDelegate(string EventName, MulticastDelegate Handler);
		
		/// <summary>
		/// Msg is passed by ref, so an implementation can change the message in place and the
		/// caller sees the change.
		/// </summary>
		void WndProc(ref TMessage Msg);
		
		void RestoreWndProc();
		
		[System.ComponentModel.Browsable(false)]
		bool MouseCapture
		{ get; set; }
	}
	
	public delegate void TContextPopupEvent(object Sender, TPoint MousePos, ref bool Handled);
	
	/// <summary>
	/// All four limits are ref, so a handler can raise or lower the minimum and maximum sizes it
	/// receives before the caller uses them.
	/// </summary>
	public delegate void TConstrainedResizeEvent(object Sender, ref int MinWidth, ref int MinHeight, ref int MaxWidth, ref int MaxHeight);
	
	public interface IWinControl
	{
		/// <summary>
		/// Params is ref, so an implementation adjusts the caller's structure in place rather than
		/// returning a new one.
		/// </summary>
		void CreateParams(ref TCreateParams Params);
	}
	
	internal enum DragOperation : byte
	{
		dopNone = 0,
		dopDrag = 1,
		dopDock = 2,
	}
	
	public delegate void TFinalizeHWNDNotify(uint Handle);
	
	public delegate void TForEachZoneProc(TDockZone Zone);
	
	[Guid("8619FD79-C281-11D1-AA60-00C04FA370E8")]
	public interface IDockManager
	{
		void BeginUpdate();
		
		void EndUpdate();
		
		void LoadFromStream(TStream Stream);
		
		void PaintSite(uint DC);
		
		void ResetBounds(bool Force);
		
		void SaveToStream(TStream Stream);
	}
	
	public interface IDesignerHook : IDesignerNotify, IServiceProvider
	{
		[System.ComponentModel.Browsable(false)]
		bool IsControl
		{ get; set; }
		
		void PaintGrid();
		
		void PaintMenu();
		
		/// <summary>
		/// [In] marks both name strings as input-only for marshalling.
		/// </summary>
		void ValidateRename(System.ComponentModel.Component AComponent, [In] string CurName, [In] string NewName);
		
		string UniqueName([In] string BaseName);
		
		System.ComponentModel.Component GetRoot();
	}
	
	public enum TFindItemKind : byte
	{
		fkCommand = 0,
		fkHandle = 1,
		fkShortCut = 2,
	}
	
	public interface IMDIForm
	{
		TFormStyle GetFormStyle();
		
		[System.ComponentModel.Browsable(false)]
		int MDIChildCount
		{ get; }
	}
	
	public enum FormStateBit : byte
	{
		fsCreating = 0,
		fsVisible = 1,
		fsShowing = 2,
		fsModal = 3,
		fsCreatedMDIChild = 4,
		fsActivated = 5,
	}
	
	public enum StoredPropertyBit : byte
	{
		sfLeft = 0,
		sfTop = 1,
		sfWidth = 2,
		sfHeight = 3,
		sfFont = 4,
		sfDesignSize = 5,
	}
	
	public interface IOleForm
	{
		void OnDestroy();
		
		void OnResize();
	}
	
	/// <summary>
	/// LayoutKind.Auto lets the runtime order fields as it likes, so these structs cannot be
	/// marshalled to native code with a fixed layout and are meant for managed use.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct FilerHolder
	{
		public TFiler Filer ;
	}
	
	internal delegate void ExceptionHandler(System.Exception E);
	
	[StructLayout(LayoutKind.Auto)]
	internal struct RangeInfo
	{
		public int NewRange ;
		public int AlignMargin ;
	}
	
	[StructLayout(LayoutKind.Auto)]
	internal struct ScrollBarInfo
	{
		public bool ControlSB ;
		public bool AssumeSB ;
		public int BorderAdjust ;
	}
	
	[StructLayout(LayoutKind.Auto)]
	internal struct AlignListHolder
	{
		public TList AlignList ;
	}
	
	[StructLayout(LayoutKind.Auto)]
	internal struct ActionHolder
	{
		public TBasicAction Action ;
	}
	
	[StructLayout(LayoutKind.Auto)]
	internal struct ActionCarrier
	{
		public TBasicAction Action ;
	}
	
	[StructLayout(LayoutKind.Auto)]
	internal struct HitTestInfo
	{
		public TPoint Point ;
		public TPoint Pos ;
		public bool AllowDisabled ;
	}
	
	internal delegate void NotifyHandler(object Sender);
	
	[StructLayout(LayoutKind.Auto)]
	internal struct RectHolder
	{
		public TRect Rect ;
	}
	
	[StructLayout(LayoutKind.Auto)]
	internal struct IndexHolder
	{
		public byte IIndex ;
	}
	
	/// <summary>
	/// Groups fifteen fields of menu painting state into one value. As a struct it is copied on
	/// assignment, so changes made to a copy do not reach the original.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct PopupPaintInfo
	{
		public bool WinXP ;
		public bool WinXPFlatMenus ;
		public TOwnerDrawState State ;
		public bool TopLevel ;
		public bool Selected ;
		public TRect ARect ;
		public TPopupAlignment Alignment ;
		public TRect GlyphRect ;
		public bool DrawGlyph ;
		public bool DrawImage ;
		public TColor OldBrushColor ;
		public TRect SaveRect ;
		public bool Win98Plus ;
		public int DrawStyle ;
		public bool Win2K ;
	}
	
	/// <summary>
	/// Mixes string and TStringList fields. The lists are references, so copying the struct shares
	/// the same list objects rather than duplicating them.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct TextFitState
	{
		public string LAvailable ;
		public TStringList LBest ;
		public TStringList DoneList ;
		public int LBestCount ;
		public TStringList LDoing ;
		public string LBestAvailable ;
	}
	
	[StructLayout(LayoutKind.Auto)]
	internal struct ShortCutInfo
	{
		public TMenuItem ShortCutItem ;
		public TShortCut ShortCut ;
	}
	
	[StructLayout(LayoutKind.Auto)]
	internal struct DockQueryInfo
	{
		public TPoint MousePos ;
		public bool CanDock ;
	}
	
	[StructLayout(LayoutKind.Auto)]
	internal struct DropInfo
	{
		public bool Drop ;
	}
	
	[StructLayout(LayoutKind.Auto)]
	internal struct AlignWork
	{
		public TList AlignList ;
	}
	
	/// <summary>
	/// FilerWrapper, FilerBox and FilerRef have the same single TFiler field as FilerHolder, but
	/// they are distinct types, so one cannot be assigned to another without a conversion.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct FilerWrapper
	{
		public TFiler Filer ;
	}
	
	[StructLayout(LayoutKind.Auto)]
	internal struct FilerBox
	{
		public TFiler Filer ;
	}
	
	[StructLayout(LayoutKind.Auto)]
	internal struct ZoneProcHolder
	{
		public TForEachZoneProc Proc ;
	}
	
	[StructLayout(LayoutKind.Auto)]
	internal struct CtlZoneHolder
	{
		public TDockZone CtlZone ;
	}
	
	[StructLayout(LayoutKind.Auto)]
	internal struct DockZoneResult
	{
		public TPoint MousePos ;
		public TDockZone ResultZone ;
	}
	
	[StructLayout(LayoutKind.Auto)]
	internal struct DockLimitInfo
	{
		public TDockZone AZone ;
		public int LimitResult ;
	}
	
	[StructLayout(LayoutKind.Auto)]
	internal struct StreamHolder
	{
		public TStream Stream ;
	}
	
	[StructLayout(LayoutKind.Auto)]
	internal struct StreamBox
	{
		public TStream Stream ;
	}
	
	[StructLayout(LayoutKind.Auto)]
	internal struct FilerRef
	{
		public TFiler Filer ;
	}
}
