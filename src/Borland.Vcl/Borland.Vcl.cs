/*
 * Declares the shared value types and event signatures for forms, controls, graphics, image lists,
 * menus, printers and themes as plain .NET enums and delegates, each tagged with TUnitName. No
 * behavior lives here; the types only fix the numbering and signatures that other code relies on.
 * Three kinds of enum recur. Ordinal enums are numbered implicitly from 0. [Flags] set enums use
 * TSetElementType to name an element type. [TSubrange] enums use two members, MinValue and
 * MaxValue, to mark an integer range on the underlying type. Delegates pass by ref the values a
 * handler may change, so the caller sees the new value after the call.
 */
using System;
using Borland.Delphi;

namespace Borland.Vcl
{
    /// <summary>
    /// Members are numbered implicitly from 0, here as for every ordinal enum in the file, so
    /// inserting or reordering a member changes the number of each member after it.
    /// </summary>
    [TUnitName("Borland.Vcl.Menus")]
public enum TPopupAlignment : byte
{
    paLeft,
    paRight,
    paCenter
}
[TUnitName("Borland.Vcl.Forms")]
public enum TFormStyle : byte
{
    fsNormal,
    fsMDIChild,
    fsMDIForm,
    fsStayOnTop
}
/// <summary>
/// The window handle travels as a uint marked by the HWND attribute; because it is ref, a handler
/// can write a different handle back to the caller.
/// </summary>
[TUnitName("Borland.Vcl.Forms")]
public delegate void TGetHandleEvent([HWND] ref uint Handle);
/// <summary>
/// Done is ref, so the value the handler leaves in it reaches the caller once the invoke returns.
/// </summary>
[TUnitName("Borland.Vcl.Forms")]
public delegate void TIdleEvent(object Sender, ref bool Done);
/// <summary>
/// Each member is one distinct bit from 1 to 32, so any combination fits in the byte, e.g.
/// fsVisible | fsShowing is 6. Members are listed out of bit order; only the explicit values count,
/// so a new member needs an unused bit (64 or 128) to stay within byte.
/// </summary>
[Serializable]
[TUnitName("Borland.Vcl.Forms")]
[TSetElementType(typeof(FormStateBit))]
[Flags()]
public enum TFormState : byte
{
    fsModal = 8,
    fsActivated = 32,
    fsVisible = 2,
    fsShowing = 4,
    fsCreatedMDIChild = 16,
    fsCreating = 1
}
[TUnitName("Borland.Vcl.Forms")]
public enum TPopupMode : byte
{
    pmNone,
    pmAuto,
    pmExplicit
}
[TUnitName("Borland.Vcl.Forms")]
public enum TShowAction : byte
{
    saIgnore,
    saRestore,
    saMinimize,
    saMaximize
}
[TUnitName("Borland.Vcl.Forms")]
public enum TScrollBarKind : byte
{
    sbHorizontal,
    sbVertical
}
[TUnitName("Borland.Vcl.Forms")]
public enum TScrollBarStyle : byte
{
    ssRegular,
    ssFlat,
    ssHotTrack
}
/// <summary>
/// Subrange of 1 to 32767 held in a ushort, so 0 lies outside it. Only the bounds are named; a
/// value in between is made by casting, e.g. (TScrollBarInc)8. C# does not check the range on a
/// cast, so the bounds hold only where code compares against MinValue and MaxValue.
/// </summary>
[TUnitName("Borland.Vcl.Forms")]
[TSubrange]
[TUInt32Subrange(1, 32767, typeof(ushort))]
public enum TScrollBarInc : ushort
{
    MinValue = 1,
    MaxValue = 32767
}
[TUnitName("Borland.Vcl.Forms")]
public enum TMonitorDefaultTo : byte
{
    mdNearest,
    mdNull,
    mdPrimary
}
/// <summary>
/// Reports two separate results: the bool return value and CallHelp, which is written back by ref.
/// Data is typed Object, so a handler must cast it to whatever the caller supplied for Command.
/// </summary>
[TUnitName("Borland.Vcl.Forms")]
public delegate bool THelpEvent(ushort Command, Object Data, ref bool CallHelp);
/// <summary>
/// Msg is ref, so the handler reads and may change the caller's own tagMSG structure, not a copy;
/// Handled is likewise returned to the caller.
/// </summary>
[TUnitName("Borland.Vcl.Forms")]
public delegate void TMessageEvent(ref tagMSG Msg,
    ref bool Handled);
/// <summary>
/// Same pattern as TMessageEvent, with the key message as a TWMKey passed by ref together with
/// Handled.
/// </summary>
[TUnitName("Borland.Vcl.Forms")]
public delegate void TShortCutEvent(ref TWMKey Msg,
    ref bool Handled);
/// <summary>
/// The po prefix is shared with TPosition and TPrinterOrientation. C# scopes members by enum type,
/// so poNone here and poDesigned there never clash, but each must be written with its type name.
/// </summary>
[TUnitName("Borland.Vcl.Forms")]
public enum TPrintScale : byte
{
    poNone,
    poProportional,
    poPrintToFit
}
[TUnitName("Borland.Vcl.Forms")]
public enum TPosition : byte
{
    poDesigned,
    poDefault,
    poDefaultPosOnly,
    poDefaultSizeOnly,
    poScreenCenter,
    poDesktopCenter,
    poMainFormCenter,
    poOwnerFormCenter
}
/// <summary>
/// Result is the only ref parameter, so it is how a handler answers; Flag and Section arrive by
/// value.
/// </summary>
[TUnitName("Borland.Vcl.Forms")]
public delegate void TSettingChangeEvent(object Sender, int Flag,
    string Section, ref int Result);
/// <summary>
/// Key is ref, so a handler can replace the character that the caller goes on to use.
/// </summary>
[TUnitName("Borland.Vcl.Controls")]
public delegate void TKeyPressEvent(object Sender, ref char Key);
[TUnitName("Borland.Vcl.Controls")]
public enum TMouseActivate : byte
{
    maDefault,
    maActivate,
    maActivateAndEat,
    maNoActivate,
    maNoActivateAndEat
}
/// <summary>
/// MouseActivate is the only ref parameter and so the handler's output; it holds one of the five
/// TMouseActivate values, with maDefault at 0.
/// </summary>
[TUnitName("Borland.Vcl.Controls")]
public delegate void TMouseActivateEvent(object Sender, TMouseButton Button,
    TShiftState Shift, int X, int Y, int HitTest,
    ref TMouseActivate MouseActivate);
/// <summary>
/// Signed subrange from -1 to 32767 in a short, so -1 is the one negative value in range. The upper
/// bound equals short.MaxValue, so casting 32768 back to short in an unchecked context wraps to
/// -32768 instead of failing.
/// </summary>
[TUnitName("Borland.Vcl.Controls")]
[TSubrange]
[TInt32Subrange(-1, 32767, typeof(short))]
public enum TTabOrder : short
{
    MinValue = -1,
    MaxValue = 32767
}
/// <summary>
/// Both parameters are ref: a handler may rewrite the hint text and decide through CanShow, and the
/// caller reads both after the call.
/// </summary>
[TUnitName("Borland.Vcl.ActnList")]
public delegate void THintEvent(ref string HintStr, ref bool CanShow);
[TUnitName("Borland.Vcl.Controls")]
public enum TMouseButton : byte
{
    mbLeft,
    mbRight,
    mbMiddle
}
[TUnitName("Borland.Vcl.Controls")]
public enum TImeMode : byte
{
    imDisable,
    imClose,
    imOpen,
    imDontCare,
    imSAlpha,
    imAlpha,
    imHira,
    imSKata,
    imKata,
    imChinese,
    imSHanguel,
    imHanguel
}
/// <summary>
/// Key is a ushort passed by ref, so the handler can change the key value seen by the caller; Shift
/// is read-only.
/// </summary>
[TUnitName("Borland.Vcl.Controls")]
public delegate void TKeyEvent(object Sender, ref ushort Key,
    TShiftState Shift);
[TUnitName("Borland.Vcl.Controls")]
public delegate void TMouseEvent(object Sender, TMouseButton Button,
    TShiftState Shift, int X, int Y);
[TUnitName("Borland.Vcl.Controls")]
public delegate void TMouseMoveEvent(object Sender, TShiftState Shift,
    int X, int Y);
/// <summary>
/// DragObject is ref, so a handler can supply its own TDragObject for the caller to use.
/// </summary>
[TUnitName("Borland.Vcl.Controls")]
public delegate void TStartDragEvent(object Sender,
    ref TDragObject DragObject);
/// <summary>
/// WheelDelta and MousePos arrive by value; only Handled flows back to the caller.
/// </summary>
[TUnitName("Borland.Vcl.Controls")]
public delegate void TMouseWheelEvent(object Sender, TShiftState Shift,
    int WheelDelta, TPoint MousePos, ref bool Handled);
[TUnitName("Borland.Vcl.Controls")]
public delegate void TMouseWheelUpDownEvent(object Sender,
    TShiftState Shift, TPoint MousePos, ref bool Handled);
/// <summary>
/// Six flags take bits 1 through 32, e.g. sfLeft | sfWidth is 5, leaving the two top bits of the
/// byte free.
/// </summary>
[Serializable]
[TUnitName("Borland.Vcl.Controls")]
[TSetElementType(typeof(StoredPropertyBit))]
[Flags()]
public enum TScalingFlags : byte
{
    sfLeft = 1,
    sfTop = 2,
    sfWidth = 4,
    sfHeight = 8,
    sfFont = 16,
    sfDesignSize = 32
}
/// <summary>
/// Range 0 to 2147483647 in a uint. The upper bound equals int.MaxValue, so any in-range value
/// converts to int without loss, while uint values from 2147483648 up fall outside the range.
/// </summary>
[TUnitName("Borland.Vcl.Controls")]
[TSubrange]
[TUInt32Subrange(0, 2147483647, typeof(uint))]
public enum TMarginSize : uint
{
    MinValue = 0,
    MaxValue = 2147483647
}
/// <summary>
/// Every parameter is by value, so unlike the key and mouse events a handler cannot pass anything
/// back through them.
/// </summary>
[TUnitName("Borland.Vcl.Graphics")]
public delegate void TProgressEvent(object Sender, TProgressStage Stage,
    byte PercentDone, bool RedrawNow, TRect R, string Msg);
[TUnitName("Borland.Vcl.Graphics")]
public enum TProgressStage : byte
{
    psStarting,
    psRunning,
    psEnding
}
/// <summary>
/// Each member's value is 1 shifted left by the ordinal of the same-named TTextFormats member. For
/// example, tfCenter is ordinal 2, so its value is 1 &lt;&lt; 2 = 4, and tfSingleLine is ordinal
/// 14, giving 16384. tfWordBreak, at ordinal 17, needs 131072, which is too large for ushort; that
/// is why this enum is uint while TTextFormats fits in a byte.
/// </summary>
[Serializable]
[TSetElementType(typeof(TTextFormats))]
[TUnitName("Borland.Vcl.Graphics")]
[Flags()]
public enum TTextFormat : uint
{
    tfSingleLine = 16384,
    tfWordBreak = 131072,
    tfExpandTabs = 64,
    tfExternalLeading = 128,
    tfCalcRect = 2,
    tfLeft = 256,
    tfTop = 32768,
    tfRight = 4096,
    tfBottom = 1,
    tfVerticalCenter = 65536,
    tfCenter = 4,
    tfModifyString = 512,
    tfEditControl = 8,
    tfEndEllipsis = 16,
    tfPathEllipsis = 32,
    tfNoPrefix = 2048,
    tfNoClip = 1024,
    tfRtlReading = 8192
}
/// <summary>
/// The order here sets the bit numbers of TTextFormat, so a new or moved member must be matched
/// there by the bit 1 &lt;&lt; ordinal, or the two enums fall out of step.
/// </summary>
[TUnitName("Borland.Vcl.Graphics")]
public enum TTextFormats : byte
{
    tfBottom,
    tfCalcRect,
    tfCenter,
    tfEditControl,
    tfEndEllipsis,
    tfPathEllipsis,
    tfExpandTabs,
    tfExternalLeading,
    tfLeft,
    tfModifyString,
    tfNoClip,
    tfNoPrefix,
    tfRight,
    tfRtlReading,
    tfSingleLine,
    tfTop,
    tfVerticalCenter,
    tfWordBreak
}
[TUnitName("Borland.Vcl.Graphics")]
public enum TPixelFormat : byte
{
    pfDevice,
    pf1bit,
    pf4bit,
    pf8bit,
    pf15bit,
    pf16bit,
    pf24bit,
    pf32bit,
    pfCustom
}
[TUnitName("Borland.Vcl.Graphics")]
public enum TPenStyle : byte
{
    psSolid,
    psDash,
    psDot,
    psDashDot,
    psDashDotDot,
    psClear,
    psInsideFrame,
    psUserStyle,
    psAlternate
}
[TUnitName("Borland.Vcl.Graphics")]
public enum TPenMode : byte
{
    pmBlack,
    pmWhite,
    pmNop,
    pmNot,
    pmCopy,
    pmNotCopy,
    pmMergePenNot,
    pmMaskPenNot,
    pmMergeNotPen,
    pmMaskNotPen,
    pmMerge,
    pmNotMerge,
    pmMask,
    pmNotMask,
    pmXor,
    pmNotXor
}
/// <summary>
/// Uses the same bit scheme against TLoadResource: lrDefaultColor at ordinal 0 is 1, and
/// lrMonoChrome at ordinal 5 is 1 &lt;&lt; 5 = 32.
/// </summary>
[Serializable]
[TSetElementType(typeof(TLoadResource))]
[TUnitName("Borland.Vcl.ImgList")]
[Flags()]
public enum TLoadResources : byte
{
    lrDefaultColor = 1,
    lrDefaultSize = 2,
    lrFromFile = 4,
    lrMap3DColors = 8,
    lrTransparent = 16,
    lrMonoChrome = 32
}
/// <summary>
/// The ordinals 0 to 5 here are the shift counts behind the TLoadResources values, so order must
/// match that enum.
/// </summary>
[TUnitName("Borland.Vcl.ImgList")]
public enum TLoadResource : byte
{
    lrDefaultColor,
    lrDefaultSize,
    lrFromFile,
    lrMap3DColors,
    lrTransparent,
    lrMonoChrome
}
[TUnitName("Borland.Vcl.ImgList")]
public enum TImageType : byte
{
    itImage,
    itMask
}
/// <summary>
/// Subrange 0 to 3 in a byte: four usable values, with only the bounds named.
/// </summary>
[TUnitName("Borland.Vcl.ImgList")]
[TSubrange]
[TUInt32Subrange(0, 3, typeof(byte))]
public enum TOverlay : byte
{
    MinValue = 0,
    MaxValue = 3
}
[TUnitName("Borland.Vcl.ImgList")]
public enum TResType : byte
{
    rtBitmap,
    rtCursor,
    rtIcon
}
/// <summary>
/// Bits follow TMenuAnimations ordinals, so maTopToBottom at ordinal 2 is 4. maNone is an ordinary
/// bit (16), so nothing in the type stops it being combined with a direction bit.
/// </summary>
[Serializable]
[TSetElementType(typeof(TMenuAnimations))]
[TUnitName("Borland.Vcl.Menus")]
[Flags()]
public enum TMenuAnimation : byte
{
    maLeftToRight = 1,
    maRightToLeft = 2,
    maTopToBottom = 4,
    maBottomToTop = 8,
    maNone = 16
}
[TUnitName("Borland.Vcl.Menus")]
public enum TMenuAnimations : byte
{
    maLeftToRight,
    maRightToLeft,
    maTopToBottom,
    maBottomToTop,
    maNone
}
[TUnitName("Borland.Vcl.Menus")]
public enum TMenuBreak : byte
{
    mbNone,
    mbBreak,
    mbBarBreak
}
[TUnitName("Borland.Vcl.Menus")]
public enum TMenuItemAutoFlag : byte
{
    maAutomatic,
    maManual,
    maParent
}
/// <summary>
/// Subrange over TMenuItemAutoFlag from 0 to 1. It covers maAutomatic and maManual but leaves out
/// maParent at ordinal 2. Because the numbers match, casting 0 or 1 between the two enums keeps its
/// meaning.
/// </summary>
[TUnitName("Borland.Vcl.Menus")]
[TSubrange]
[TUInt32Subrange(0, 1, typeof(TMenuItemAutoFlag))]
public enum TMenuAutoFlag : byte
{
    maAutomatic = 0,
    maManual = 1
}
/// <summary>
/// Three capabilities map to bits 1, 2 and 4 from TPrinterCapability ordinals 0 to 2, so a printer
/// with copies and collation is 5.
/// </summary>
[Serializable]
[TUnitName("Borland.Vcl.Printers")]
[Flags()]
[TSetElementType(typeof(TPrinterCapability))]
public enum TPrinterCapabilities : byte
{
    pcCopies = 1,
    pcOrientation = 2,
    pcCollation = 4
}
[TUnitName("Borland.Vcl.Printers")]
public enum TPrinterCapability : byte
{
    pcCopies,
    pcOrientation,
    pcCollation
}
[TUnitName("Borland.Vcl.Printers")]
public enum TPrinterOrientation : byte
{
    poPortrait,
    poLandscape
}
/// <summary>
/// Three states numbered 0 to 2, with psNoHandle at 0, which is also the value of a default
/// TPrinterState.
/// </summary>
[TUnitName("Borland.Vcl.Printers")]
public enum TPrinterState : byte
{
    psNoHandle,
    psHandleIC,
    psHandleDC
}
/// <summary>
/// Like every TThemed detail enum here, it opens with a DontCare member at 0 and a Root member at
/// 1. Its 30 members run 0 to 29, and since numbering is implicit, inserting one shifts every later
/// state.
/// </summary>
[TUnitName("Borland.Vcl.Themes")]
public enum TThemedButton : byte
{
    tbButtonDontCare,
    tbButtonRoot,
    tbPushButtonNormal,
    tbPushButtonHot,
    tbPushButtonPressed,
    tbPushButtonDisabled,
    tbPushButtonDefaulted,
    tbRadioButtonUncheckedNormal,
    tbRadioButtonUncheckedHot,
    tbRadioButtonUncheckedPressed,
    tbRadioButtonUncheckedDisabled,
    tbRadioButtonCheckedNormal,
    tbRadioButtonCheckedHot,
    tbRadioButtonCheckedPressed,
    tbRadioButtonCheckedDisabled,
    tbCheckBoxUncheckedNormal,
    tbCheckBoxUncheckedHot,
    tbCheckBoxUncheckedPressed,
    tbCheckBoxUncheckedDisabled,
    tbCheckBoxCheckedNormal,
    tbCheckBoxCheckedHot,
    tbCheckBoxCheckedPressed,
    tbCheckBoxCheckedDisabled,
    tbCheckBoxMixedNormal,
    tbCheckBoxMixedHot,
    tbCheckBoxMixedPressed,
    tbCheckBoxMixedDisabled,
    tbGroupBoxNormal,
    tbGroupBoxDisabled,
    tbUserButton
}
[TUnitName("Borland.Vcl.Themes")]
public enum TThemedClock : byte
{
    tcClockDontCare,
    tcClockRoot,
    tcTimeNormal
}
[TUnitName("Borland.Vcl.Themes")]
public enum TThemedComboBox : byte
{
    tcComboBoxDontCare,
    tcComboBoxRoot,
    tcDropDownButtonNormal,
    tcDropDownButtonHot,
    tcDropDownButtonPressed,
    tcDropDownButtonDisabled
}
[TUnitName("Borland.Vcl.Themes")]
public enum TThemedEdit : byte
{
    teEditDontCare,
    teEditRoot,
    teEditTextNormal,
    teEditTextHot,
    teEditTextSelected,
    teEditTextDisabled,
    teEditTextFocused,
    teEditTextReadOnly,
    teEditTextAssist,
    teEditCaret
}
/// <summary>
/// Lists 24 element kinds, numbered 0 to 23. It is the one TThemed enum here without DontCare and
/// Root entries, so its 0 is a real element, teButton.
/// </summary>
[TUnitName("Borland.Vcl.Themes")]
public enum TThemedElement : byte
{
    teButton,
    teClock,
    teComboBox,
    teEdit,
    teExplorerBar,
    teHeader,
    teListView,
    teMenu,
    tePage,
    teProgress,
    teRebar,
    teScrollBar,
    teSpin,
    teStartPanel,
    teStatus,
    teTab,
    teTaskBand,
    teTaskBar,
    teToolBar,
    teToolTip,
    teTrackBar,
    teTrayNotify,
    teTreeview,
    teWindow
}
[TUnitName("Borland.Vcl.Themes")]
public enum TThemedExplorerBar : byte
{
    tebExplorerBarDontCare,
    tebExplorerBarRoot,
    tebHeaderBackgroundNormal,
    tebHeaderBackgroundHot,
    tebHeaderBackgroundPressed,
    tebHeaderCloseNormal,
    tebHeaderCloseHot,
    tebHeaderClosePressed,
    tebHeaderPinNormal,
    tebHeaderPinHot,
    tebHeaderPinPressed,
    tebHeaderPinSelectedNormal,
    tebHeaderPinSelectedHot,
    tebHeaderPinSelectedPressed,
    tebIEBarMenuNormal,
    tebIEBarMenuHot,
    tebIEBarMenuPressed,
    tebNormalGroupBackground,
    tebNormalGroupCollapseNormal,
    tebNormalGroupCollapseHot,
    tebNormalGroupCollapsePressed,
    tebNormalGroupExpandNormal,
    tebNormalGroupExpandHot,
    tebNormalGroupExpandPressed,
    tebNormalGroupHead,
    tebSpecialGroupBackground,
    tebSpecialGroupCollapseSpecial,
    tebSpecialGroupCollapseHot,
    tebSpecialGroupCollapsePressed,
    tebSpecialGroupExpandSpecial,
    tebSpecialGroupExpandHot,
    tebSpecialGroupExpandPressed,
    tebSpecialGroupHead
}
[TUnitName("Borland.Vcl.Themes")]
public enum TThemedHeader : byte
{
    thHeaderDontCare,
    thHeaderRoot,
    thHeaderItemNormal,
    thHeaderItemHot,
    thHeaderItemPressed,
    thHeaderItemLeftNormal,
    thHeaderItemLeftHot,
    thHeaderItemLeftPressed,
    thHeaderItemRightNormal,
    thHeaderItemRightHot,
    thHeaderItemRightPressed,
    thHeaderSortArrowSortedUp,
    thHeaderSortArrowSortedDown
}
[TUnitName("Borland.Vcl.Themes")]
public enum TThemedListview : byte
{
    tlListviewDontCare,
    tlListviewRoot,
    tlListItemNormal,
    tlListItemHot,
    tlListItemSelected,
    tlListItemDisabled,
    tlListItemSelectedNotFocus,
    tlListGroup,
    tlListDetail,
    tlListSortDetail,
    tlEmptyText
}
[TUnitName("Borland.Vcl.Themes")]
public enum TThemedMenu : byte
{
    tmMenuDontCare,
    tmMenuRoot,
    tmMenuItemNormal,
    tmMenuItemSelected,
    tmMenuItemDemoted,
    tmMenuDropDown,
    tmMenuBarItem,
    tmMenuBarDropDown,
    tmChevron,
    tmSeparator
}
[TUnitName("Borland.Vcl.Themes")]
public enum TThemedPage : byte
{
    tpPageDontCare,
    tpPageRoot,
    tpUpNormal,
    tpUpHot,
    tpUpPressed,
    tpUpDisabled,
    tpDownNormal,
    tpDownHot,
    tpDownPressed,
    tpDownDisabled,
    tpUpHorzNormal,
    tpUpHorzHot,
    tpUpHorzPressed,
    tpUpHorzDisabled,
    tpDownHorzNormal,
    tpDownHorzHot,
    tpDownHorzPressed,
    tpDownHorzDisabled
}
[TUnitName("Borland.Vcl.Themes")]
public enum TThemedProgress : byte
{
    tpProgressDontCare,
    tpProgressRoot,
    tpBar,
    tpBarVert,
    tpChunk,
    tpChunkVert
}
[TUnitName("Borland.Vcl.Themes")]
public enum TThemedRebar : byte
{
    trRebarDontCare,
    trRebarRoot,
    trGripper,
    trGripperVert,
    trBandNormal,
    trBandHot,
    trBandPressed,
    trBandDisabled,
    trBandChecked,
    trBandHotChecked,
    trChevronNormal,
    trChevronHot,
    trChevronPressed,
    trChevronDisabled,
    trChevronVertNormal,
    trChevronVertHot,
    trChevronVertPressed,
    trChevronVertDisabled
}
/// <summary>
/// At 52 members, numbered 0 to 51, this is one of the longest lists and still fits its byte.
/// </summary>
[TUnitName("Borland.Vcl.Themes")]
public enum TThemedScrollBar : byte
{
    tsScrollBarDontCare,
    tsScrollBarRoot,
    tsArrowBtnUpNormal,
    tsArrowBtnUpHot,
    tsArrowBtnUpPressed,
    tsArrowBtnUpDisabled,
    tsArrowBtnDownNormal,
    tsArrowBtnDownHot,
    tsArrowBtnDownPressed,
    tsArrowBtnDownDisabled,
    tsArrowBtnLeftNormal,
    tsArrowBtnLeftHot,
    tsArrowBtnLeftPressed,
    tsArrowBtnLeftDisabled,
    tsArrowBtnRightNormal,
    tsArrowBtnRightHot,
    tsArrowBtnRightPressed,
    tsArrowBtnRightDisabled,
    tsThumbBtnHorzNormal,
    tsThumbBtnHorzHot,
    tsThumbBtnHorzPressed,
    tsThumbBtnHorzDisabled,
    tsThumbBtnVertNormal,
    tsThumbBtnVertHot,
    tsThumbBtnVertPressed,
    tsThumbBtnVertDisabled,
    tsLowerTrackHorzNormal,
    tsLowerTrackHorzHot,
    tsLowerTrackHorzPressed,
    tsLowerTrackHorzDisabled,
    tsUpperTrackHorzNormal,
    tsUpperTrackHorzHot,
    tsUpperTrackHorzPressed,
    tsUpperTrackHorzDisabled,
    tsLowerTrackVertNormal,
    tsLowerTrackVertHot,
    tsLowerTrackVertPressed,
    tsLowerTrackVertDisabled,
    tsUpperTrackVertNormal,
    tsUpperTrackVertHot,
    tsUpperTrackVertPressed,
    tsUpperTrackVertDisabled,
    tsGripperHorzNormal,
    tsGripperHorzHot,
    tsGripperHorzPressed,
    tsGripperHorzDisabled,
    tsGripperVertNormal,
    tsGripperVertHot,
    tsGripperVertPressed,
    tsGripperVertDisabled,
    tsSizeBoxRightAlign,
    tsSizeBoxLeftAlign
}
[TUnitName("Borland.Vcl.Themes")]
public enum TThemedSpin : byte
{
    tsSpinDontCare,
    tsSpinRoot,
    tsUpNormal,
    tsUpHot,
    tsUpPressed,
    tsUpDisabled,
    tsDownNormal,
    tsDownHot,
    tsDownPressed,
    tsDownDisabled,
    tsUpHorzNormal,
    tsUpHorzHot,
    tsUpHorzPressed,
    tsUpHorzDisabled,
    tsDownHorzNormal,
    tsDownHorzHot,
    tsDownHorzPressed,
    tsDownHorzDisabled
}
[TUnitName("Borland.Vcl.Themes")]
public enum TThemedStartPanel : byte
{
    tspStartPanelDontCare,
    tspStartPanelRoot,
    tspUserPane,
    tspMorePrograms,
    tspMoreProgramsArrowNormal,
    tspMoreProgramsArrowHot,
    tspMoreProgramsArrowPressed,
    tspProgList,
    tspProgListSeparator,
    tspPlacesList,
    tspPlacesListSeparator,
    tspLogOff,
    tspLogOffButtonsNormal,
    tspLogOffButtonsHot,
    tspLogOffButtonsPressed,
    tspUserPicture,
    tspPreview
}
[TUnitName("Borland.Vcl.Themes")]
public enum TThemedStatus : byte
{
    tsStatusDontCare,
    tsStatusRoot,
    tsPane,
    tsGripperPane,
    tsGripper
}
/// <summary>
/// Holds 44 members, 0 to 43; the top-tab states repeat the plain tab states in the same Normal,
/// Hot, Selected, Disabled, Focused order.
/// </summary>
[TUnitName("Borland.Vcl.Themes")]
public enum TThemedTab : byte
{
    ttTabDontCare,
    ttTabRoot,
    ttTabItemNormal,
    ttTabItemHot,
    ttTabItemSelected,
    ttTabItemDisabled,
    ttTabItemFocused,
    ttTabItemLeftEdgeNormal,
    ttTabItemLeftEdgeHot,
    ttTabItemLeftEdgeSelected,
    ttTabItemLeftEdgeDisabled,
    ttTabItemLeftEdgeFocused,
    ttTabItemRightEdgeNormal,
    ttTabItemRightEdgeHot,
    ttTabItemRightEdgeSelected,
    ttTabItemRightEdgeDisabled,
    ttTabItemRightEdgeFocused,
    ttTabItemBothEdgeNormal,
    ttTabItemBothEdgeHot,
    ttTabItemBothEdgeSelected,
    ttTabItemBothEdgeDisabled,
    ttTabItemBothEdgeFocused,
    ttTopTabItemNormal,
    ttTopTabItemHot,
    ttTopTabItemSelected,
    ttTopTabItemDisabled,
    ttTopTabItemFocused,
    ttTopTabItemLeftEdgeNormal,
    ttTopTabItemLeftEdgeHot,
    ttTopTabItemLeftEdgeSelected,
    ttTopTabItemLeftEdgeDisabled,
    ttTopTabItemLeftEdgeFocused,
    ttTopTabItemRightEdgeNormal,
    ttTopTabItemRightEdgeHot,
    ttTopTabItemRightEdgeSelected,
    ttTopTabItemRightEdgeDisabled,
    ttTopTabItemRightEdgeFocused,
    ttTopTabItemBothEdgeNormal,
    ttTopTabItemBothEdgeHot,
    ttTopTabItemBothEdgeSelected,
    ttTopTabItemBothEdgeDisabled,
    ttTopTabItemBothEdgeFocused,
    ttPane,
    ttBody
}
[TUnitName("Borland.Vcl.Themes")]
public enum TThemedTaskBand : byte
{
    ttbTaskBandDontCare,
    ttbTaskBandRoot,
    ttbGroupCount,
    ttbFlashButton,
    ttpFlashButtonGroupMenu
}
/// <summary>
/// Three members: DontCare 0, Root 1 and one part at 2.
/// </summary>
[TUnitName("Borland.Vcl.Themes")]
public enum TThemedTaskBar : byte
{
    ttTaskBarDontCare,
    ttTaskBarRoot,
    ttbTimeNormal
}
}
