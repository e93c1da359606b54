/*
 * Gathers the numeric codes the SW_API namespace works with: mostly enums with fixed values, one
 * version constant, a sheet-settings struct built on the swconst interop enums, and two small
 * interfaces. No logic runs here; a member's number, not its name or place, is what any cast to or
 * from int sees. Members without a value take the previous value plus one, and a first member
 * without a value is zero, so inserting or reordering lines can renumber later members. Only
 * ConfigurationOptions2 carries [Flags], though several other enums also use single-bit values
 * that can be combined with |.
 */
using System;
using SolidWorks.Interop.swconst;

namespace SW_API
{
	public enum BOMTableObjectType
	{
		RowIndex = 1,
		CutList = 2
	}

	/// <summary>
	/// Disabled is 0, so an unset field of this type reads as Disabled.
	/// </summary>
	public enum BackgroundProcessingOptions
	{
		Disabled = 0,
		Enabled = 1,
		DeferToApplication = 2
	}

	/// <summary>
	/// No values are given, so None is 0 through Folded at 3, and an unset BendState reads as None.
	/// </summary>
	public enum BendState
	{
		None,
		Sharps,
		Flattened,
		Folded
	}

	public enum BitmapControlStandardTypes
	{
		BitmapControl_Volume = 1
	}

	public enum BodyFolderType
	{
		SolidBodyFolder = 1,
		SurfaceBodyFolder = 2,
		BodySubFolder = 3,
		WeldmentSubFolder = 4,
		WeldmentCutListFolder = 5
	}

	/// <summary>
	/// The three values stand alone, one apart from 15901, and are not derived from any other
	/// member.
	/// </summary>
	public enum BodyOperationType
	{
		BODYINTERSECT = 15901,
		BODYCUT = 15902,
		BODYADD = 15903
	}

	/// <summary>
	/// AllBodies is -1, below the zero-based types, so it can share one int with them without
	/// clashing with any of 0 to 7.
	/// </summary>
	public enum BodyType
	{
		AllBodies = -1,
		SolidBody = 0,
		SheetBody = 1,
		WireBody = 2,
		MinimumBody = 3,
		GeneralBody = 4,
		EmptyBody = 5,
		MeshBody = 6,
		GraphicsBody = 7
	}

	public enum BomType
	{
		PartsOnly = 1,
		TopLevelOnly = 2,
		Indented = 3
	}

	/// <summary>
	/// Vertical is implicitly 2, one past Horizontal.
	/// </summary>
	public enum BreakLineOrientation
	{
		Horizontal = 1,
		Vertical
	}

	/// <summary>
	/// Implicit counting gives ZigZag 2, Curve 3, SmallZigZag 4 and Jagged 5.
	/// </summary>
	public enum BreakLineStyle
	{
		Straight = 1,
		ZigZag,
		Curve,
		SmallZigZag,
		Jagged
	}

	public static class CSW
	{
		/// <summary>
		/// Being const, this value is compiled into every referencing assembly, which keeps the old
		/// number until it is rebuilt.
		/// </summary>
		public const int SolidWorksTargetVersion = 2025;
	}

	public enum CameraPositionType
	{
		Cartesian = 1,
		Spherical
	}

	public enum CameraType
	{
		AimedAtTarget = 1,
		Floating
	}

	/// <summary>
	/// Both members are negative, so they cannot collide with a zero-based index carried in the
	/// same int.
	/// </summary>
	public enum CellRangeIdentifier
	{
		Current = -1,
		All = -2
	}

	public enum ChildComponentInBOMOption
	{
		Hide = 1,
		Show,
		Promote
	}

	/// <summary>
	/// None is 0, and the failure reasons count up from Unknown at 1 to InvalidBendState at 4.
	/// </summary>
	public enum CommandStatus
	{
		None = 0,
		Unknown,
		NotAPart,
		NotASheetMetalPart,
		InvalidBendState
	}

	/// <summary>
	/// PmOK is -2 and PmCancel takes -1 by implicit counting; the remaining members are explicit
	/// and listed out of numeric order, which does not affect their values.
	/// </summary>
	public enum Commands
	{
		PmOK = -2,
		PmCancel,
		EditCamera = 1296,
		Apply = 696,
		RefPlaneFlipNormal = 3113,
		Isolate = 2726,
		IsolateExit = 2732
	}

	/// <summary>
	/// Suppressed is 0, so an unset field reads as Suppressed.
	/// </summary>
	public enum ComponentSuppressionState
	{
		Suppressed = 0,
		Lightweight = 1,
		FullyResolved = 2,
		Resolved = 3,
		FullyLightweight = 4
	}

	/// <summary>
	/// ComponentUnknown is -1 and listed last; an unset field reads as ComponentHidden (0), not as
	/// unknown.
	/// </summary>
	public enum ComponentVisibilityState
	{
		ComponentHidden = 0,
		ComponentVisible = 1,
		ComponentUnknown = -1
	}

	public enum ConfigurationOptions
	{
		All,
		This
	}

	/// <summary>
	/// [Flags] makes ToString list each set member: SuppressByDefault | HideByDefault is 12 and
	/// prints both names. No member is 0x20 or 0, so default(ConfigurationOptions2) prints as 0.
	/// DontActivate (0x80) is declared before LinkToParent (0x40); declaration order has no effect
	/// on values.
	/// </summary>
	[Flags]
	public enum ConfigurationOptions2
	{
		UseAlternateName = 1,
		DontShowPartsInBOM = 2,
		SuppressByDefault = 4,
		HideByDefault = 8,
		MinFeatureManager = 0x10,
		DontActivate = 0x80,
		LinkToParent = 0x40,
		DoDisolveInBOM = 0x100,
		UseDescriptionInBOM = 0x200
	}

	/// <summary>
	/// Values are explicit and unordered; Unknown is 0, so an unset field reads as Unknown.
	/// </summary>
	public enum CustomInfoType
	{
		Text = 30,
		YesOrNo = 11,
		Date = 64,
		Unknown = 0,
		Number = 3,
		Double = 5
	}

	/// <summary>
	/// OnlyIfNew has no value and is first, so it is 0; ReplaceValue is 2 and DeleteAndAdd 1
	/// despite their listing order.
	/// </summary>
	public enum CustomPropertyAddOption
	{
		OnlyIfNew,
		ReplaceValue = 2,
		DeleteAndAdd = 1
	}

	/// <summary>
	/// Values after None are single bits, so FileProperties | Update gives 5; without [Flags], such
	/// a combination prints as its number.
	/// </summary>
	public enum CutListTransferOptions
	{
		None = 0,
		FileProperties = 1,
		CutListProperties = 2,
		Update = 4
	}

	public enum CutListType
	{
		SolidBodyCutList = 1,
		SheetMetalCutlist = 2,
		WeldmentCutList = 3
	}
	
	/// <summary>
	/// Single-bit values: Children | Advanced is 5. No member is 0, so an empty set has no name.
	/// </summary>
	public enum DeleteSelectionOptions
	{
		Children = 1,
		Absorbed = 2,
		Advanced = 4
	}

	public enum DimensionDrivenState
	{
		DimensionDrivenUnknown,
		DimensionDriven,
		DimensionDriving
	}

	/// <summary>
	/// Explicit values run 0 through 13 in order, with DimensionTypeUnknown as the default.
	/// </summary>
	public enum DimensionType
	{
		DimensionTypeUnknown = 0,
		OrdinateDimension = 1,
		LinearDimension = 2,
		AngularDimension = 3,
		ArcLengthDimension = 4,
		RadialDimension = 5,
		DiameterDimension = 6,
		HorOrdinateDimension = 7,
		VertOrdinateDimension = 8,
		ZAxisDimension = 9,
		ChamferDimension = 10,
		HorLinearDimension = 11,
		VertLinearDimension = 12,
		ScalarDimension = 13
	}

	/// <summary>
	/// UNKNOWN is -1 and the rest count from WIREFRAME at 0 to DEFAULT at 8.
	/// </summary>
	public enum DisplayMode
	{
		UNKNOWN = -1,
		WIREFRAME,
		HIDDEN_GREYED,
		HIDDEN,
		SHADED,
		FACETED_WIREFRAME,
		FACETED_HIDDEN_GREYED,
		FACETED_HIDDEN,
		SHADED_EDGES,
		DEFAULT
	}

	/// <summary>
	/// ThisDisplayState is 1, so AllDisplayState is 2 and SpecifyDisplayState 3; 0 has no member.
	/// </summary>
	public enum DisplayStateOpts
	{
		ThisDisplayState = 1,
		AllDisplayState,
		SpecifyDisplayState
	}

	/// <summary>
	/// NONE is 1 and PART follows at 2; the rest are explicit single bits, so PART | DRAWING gives
	/// 10.
	/// </summary>
	public enum DocTemplateTypes
	{
		DocTemplateTypeNONE = 1,
		DocTemplateTypePART,
		DocTemplateTypeASSEMBLY = 4,
		DocTemplateTypeDRAWING = 8,
		DocTemplateTypeInContext = 0x10
	}

	/// <summary>
	/// SearchForPart is implicitly 2, and SearchForAssembly (8) is declared before SearchForDrawing
	/// (4); subfolders plus all three document kinds is 1 | 2 | 8 | 4 = 15.
	/// </summary>
	public enum DocumentManagerSearchFilters
	{
		SearchSubfolders = 1,
		SearchForPart,
		SearchForAssembly = 8,
		SearchForDrawing = 4,
		SearchExternalReference = 0x10,
		SearchInContextReference = 0x20,
		SearchRootAssemblyFolder = 0x40
	}

	/// <summary>
	/// Zero-based by position: NONE 0, PART 1, ASSEMBLY 2, DRAWING 3, up to IMPORTED_ASSEMBLY at 7;
	/// inserting a member shifts every one after it.
	/// </summary>
	public enum DocumentTypes
	{
		NONE,
		PART,
		ASSEMBLY,
		DRAWING,
		SDM,
		LAYOUT,
		IMPORTED_PART,
		IMPORTED_ASSEMBLY
	}

	/// <summary>
	/// Unchanged is 0, the default, and Custom is 5.
	/// </summary>
	public enum DrawingSheetAnchorPoint
	{
		Unchanged,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
		Custom
	}

	public enum DrawingSheetsZonesOrigin
	{
		UpperLeft,
		UpperRight,
		LowerLeft,
		LowerRight
	}

	/// <summary>
	/// DrawingSheet is 1 and the rest count up to DrawingAlternatePositionView at 10.
	/// </summary>
	public enum DrawingViewTypes
	{
		DrawingSheet = 1,
		DrawingSectionView,
		DrawingDetailView,
		DrawingProjectedView,
		DrawingAuxiliaryView,
		DrawingStandardView,
		DrawingNamedView,
		DrawingRelativeView,
		DrawingDetachedView,
		DrawingAlternatePositionView
	}

	/// <summary>
	/// ActiveSheetOnly 0, SeparateSheets 1, MultiSheet 2.
	/// </summary>
	public enum DxfMultiSheet
	{
		ActiveSheetOnly,
		SeparateSheets,
		MultiSheet
	}

	public enum EdrawingSaveAsOptions
	{
		Active = 1,
		All,
		Selected
	}
	
	public enum ExportDataSheetsToExport
	{
		ExportAllSheets = 1,
		ExportCurrentSheet,
		ExportSpecifiedSheets
	}

	/// <summary>
	/// Single-bit values; NotUsed8 to NotUsed11 name the bits 0x80 to 0x400, and
	/// ExportFlatPatternGeometry | BendLines | BoudingBox gives 0x805.
	/// </summary>
	public enum ExportSheetMetalOptions
	{
		ExportFlatPatternGeometry = 1,
		IncludeHiddenEdges = 2,
		BendLines = 4,
		Sketches = 8,
		MergeCoplanarFaces = 0x10,
		LibraryFeatures = 0x20,
		FormingTools = 0x40,
		NotUsed8 = 0x80,
		NotUsed9 = 0x100,
		NotUsed10 = 0x200,
		NotUsed11 = 0x400,
		BoudingBox = 0x800
	}

	public enum FaceDeleteOption
	{
		Default,
		Patch,
		Fill,
		FillWithTangent
	}

	/// <summary>
	/// None and Unknown take 0 and 1 implicitly; every other member carries an explicit value from
	/// 10 to 50, listed in name order rather than number order.
	/// </summary>
	public enum FeatureError
	{
		None,
		Unknown,
		ExtrusionBadGeometricConditions = 32,
		ExtrusionBossContourInvalid = 37,
		ExtrusionBossContourOpenAndClosed = 36,
		ExtrusionCutContourInvalid = 34,
		ExtrusionCutContourOpenAndClosed = 33,
		ExtrusionDisjoint = 30,
		ExtrusionNoEndFound = 31,
		ExtrusionOpenCutContourInvalid = 35,
		FeatureDeprecated = 49,
		FeatureObsolete = 50,
		FilletCannotExtend = 16,
		FilletInvalidRadius = 12,
		FilletModelGeometry = 14,
		FilletNoEdge = 13,
		FilletNoFace = 11,
		FilletNoLoop = 10,
		FilletRadiusEliminateElement = 17,
		FilletRadiusTooBig = 18,
		FilletRadiusTooBig2 = 19,
		FilletRadiusTooSmall = 15,
		MateBroken = 48,
		MateDanglingGeometry = 43,
		MateEntityFailed = 45,
		MateEntityNotLinear = 44,
		MateFailedCreatingSurface = 40,
		MateIlldefined = 47,
		MateInvalidEdge = 38,
		MateInvalidEntity = 41,
		MateInvalidFace = 39,
		MateOverdefined = 46,
		MateUnknownTangent = 42
	}

	/// <summary>
	/// Explicit, sparse values; none is 0, so default(FeatureNameID) has no name.
	/// </summary>
	public enum FeatureNameID
	{
		AbsoluteView = 41,
		AEM3DContact = 85,
		AEMGravity = 74,
		TabAndSlot = 88
	}

	/// <summary>
	/// Register is generic, so a value-type argument reaches implementers without boxing.
	/// </summary>
	public interface IEventHandler
	{
		void Register<T>(T type);
	}

	public interface IPropertyManagerPageControl
	{
		bool CanHaveFocus();
		bool IsVisible();
	}
	
	/// <summary>
	/// Counts from DoNotImportSheet at 0 to BestImportMethod at 5.
	/// </summary>
	public enum ImportDxfDwgImportMethod
	{
		DoNotImportSheet,
		ImportToDrawing,
		ImportToPartSketch,
		ImportToExistingDrawing,
		ImportToExistingPart,
		BestImportMethod
	}

	/// <summary>
	/// Zero-based by position, from the entire-model source at 0 to the assembly-only source at 3.
	/// </summary>
	public enum ImportModelItemSource
	{
		swImportModelItemsFromEntireModel,
		swImportModelItemsFromSelectedFeature,
		swImportModelItemsFromSelectedComponent,
		swImportModelItemsFromAssemblyOnly
	}

	/// <summary>
	/// ConfigPropertySuppressFeatures is 0, ThisConfiguration 1, up to SpeedpakConfiguration at 5.
	/// </summary>
	public enum InConfigurationOpts
	{
		ConfigPropertySuppressFeatures,
		ThisConfiguration,
		AllConfiguration,
		SpecifyConfiguration,
		LinkedToParent,
		SpeedpakConfiguration
	}

	public enum InsertTableColumnWidthStyle
	{
		DefaultWidth,
		SingleLineTight,
		MultilineTight
	}

	public enum LeaderSide
	{
		LS_SMART,
		LS_LEFT,
		LS_RIGHT
	}

	public enum LeaderStyle
	{
		NO_LEADER,
		STRAIGHT,
		BENT,
		UNDERLINED,
		SPLINE
	}

	/// <summary>
	/// UNITLESS is -1, so MM is 0 and the units count up to UIN at 10.
	/// </summary>
	public enum LengthUnit
	{
		UNITLESS = -1,
		MM,
		CM,
		METER,
		INCHES,
		FEET,
		FEETINCHES,
		ANGSTROM,
		NANOMETER,
		MICRON,
		MIL,
		UIN
	}

	/// <summary>
	/// LT_NONE is last at 5, not 0, so an unset field reads as LT_EYE.
	/// </summary>
	public enum LightType
	{
		LT_EYE,
		LT_AMBIENT,
		LT_SPOT,
		LT_POINT,
		LT_DISTANT,
		LT_NONE
	}

	/// <summary>
	/// DEFAULT sits last at 7, so an unset field reads as CONTINUOUS, not DEFAULT.
	/// </summary>
	public enum LineStyles
	{
		CONTINUOUS,
		HIDDEN,
		PHANTOM,
		CHAIN,
		CENTER,
		STITCH,
		CHAINTHICK,
		DEFAULT
	}

	/// <summary>
	/// NONE is -1, THIN 0, and CUSTOM 10.
	/// </summary>
	public enum LineWeights
	{
		NONE = -1,
		THIN,
		NORMAL,
		THICK,
		THICK2,
		THICK3,
		THICK4,
		THICK5,
		THICK6,
		NUMBER,
		LAYER,
		CUSTOM
	}

	public enum MaskType
	{
		NoMask,
		ImageMaskFile,
		SelectiveColor
	}

	/// <summary>
	/// FullyRebuilt is 0, the default of an unset field.
	/// </summary>
	public enum ModelRebuildStatus
	{
		FullyRebuilt,
		NonFrozenFeatureNeedsRebuild,
		FrozenFeatureNeedsRebuild
	}

	/// <summary>
	/// Counts from TOP_LEFT at 0 to CENTER_CENTER at 6.
	/// </summary>
	public enum NoteOriginPositino
	{
		TOP_LEFT,
		TOP_RIGHT,
		BOTTOM_LEFT,
		BOTTOM_RIGHT,
		CENTER_LEFT,
		CENTER_RIGHT,
		CENTER_CENTER
	}

	/// <summary>
	/// NumberBox_UnitlessInteger is 1, and the rest count up to NumberBox_Percent at 11.
	/// </summary>
	public enum NumberboxUnitType
	{
		NumberBox_UnitlessInteger = 1,
		NumberBox_UnitlessDouble,
		NumberBox_Length,
		NumberBox_Angle,
		NumberBox_Density,
		NumberBox_Stress,
		NumberBox_Force,
		NumberBox_Gravity,
		NumberBox_Time,
		NumberBox_Frequency,
		NumberBox_Percent
	}

	/// <summary>
	/// None is implicitly 0 and Detailed explicitly 1, so Flat is 2 and IndentedBOMNotSet 3.
	/// </summary>
	public enum NumberingType
	{
		None,
		Detailed = 1,
		Flat,
		IndentedBOMNotSet
	}

	/// <summary>
	/// Single-bit values without [Flags]; Silent | ReadOnly is 3, and LoadLightweight is 0x80
	/// (128).
	/// </summary>
	public enum OpenDocOptions
	{
		Silent = 1,
		ReadOnly = 2,
		ViewOnly = 4,
		LoadLightweight = 0x80
	}

	public enum OverrideType
	{
		Dimension = 1,
		Spacing
	}

	public enum ParamType
	{
		Double,
		String,
		Integer,
		DVector
	}

	/// <summary>
	/// Linear, Circular and Variable are distinct bits, so any of them can be OR-ed without
	/// overlap; no member is 0.
	/// </summary>
	public enum PatternType
	{
		Linear = 2,
		Circular = 4,
		Variable = 0x100
	}

	/// <summary>
	/// Single-bit styles: Sorted | MultipleItemSelect is 5.
	/// </summary>
	public enum PropMgrPageListBoxStyle
	{
		PropMgrPageListBoxStyle_Sorted = 1,
		PropMgrPageListBoxStyle_NoIntegralHeight = 2,
		PropMgrPageListBoxStyle_MultipleItemSelect = 4
	}
	
	/// <summary>
	/// Single-bit styles: ComboEditBox | Slider is 0x11.
	/// </summary>
	public enum PropMgrPageNumberBoxStyle
	{
		PropMgrPageNumberBoxStyle_ComboEditBox = 1,
		PropMgrPageNumberBoxStyle_EditBoxReadOnly = 2,
		PropMgrPageNumberBoxStyle_AvoidSelectionText = 4,
		PropMgrPageNumberBoxStyle_NoScrollArrows = 8,
		PropMgrPageNumberBoxStyle_Slider = 0x10,
		PropMgrPageNumberBoxStyle_Thumbwheel = 0x20,
		PropMgrPageNumberBoxStyle_SuppressNotifyWhileTracking = 0x40
	}

	public enum PropertyManagerButtonTypes
	{
		PropertyManager_OkayButton = 1,
		PropertyManager_CancelButton = 2,
		PropertyManager_HelpButton = 4,
		PropertyManager_PreviewButton = 8,
		PropertyManager_PushpinButton = 0x10
	}

	/// <summary>
	/// Sequential from Ok at 1 to WhatsNew at 10, not bits, so OR-ing gives another member's value:
	/// Ok | Cancel is 3, which is Help.
	/// </summary>
	public enum PropertyManagerPageButtons
	{
		PropertyManagerPageButton_Ok = 1,
		PropertyManagerPageButton_Cancel,
		PropertyManagerPageButton_Help,
		PropertyManagerPageButton_Next,
		PropertyManagerPageButton_Back,
		PropertyManagerPageButton_Undo,
		PropertyManagerPageButton_Preview,
		PropertyManagerPageButton_Pushpin,
		PropertyManagerPageButton_Redo,
		PropertyManagerPageButton_WhatsNew
	}

	/// <summary>
	/// Explicit 0 to 7, with UnknownReason as the default.
	/// </summary>
	public enum PropertyManagerPageCloseReasons
	{
		PropertyManagerPageClose_UnknownReason = 0,
		PropertyManagerPageClose_Okay = 1,
		PropertyManagerPageClose_Cancel = 2,
		PropertyManagerPageClose_ParentClosed = 3,
		PropertyManagerPageClose_Closed = 4,
		PropertyManagerPageClose_UserEscape = 5,
		PropertyManagerPageClose_Apply = 6,
		PropertyManagerPageClose_Preview = 7
	}

	public enum PropertyManagerPageControlLeftAlign
	{
		ControlAlign_LeftEdge = 1,
		ControlAlign_Indent,
		ControlAlign_DoubleIndent
	}

	/// <summary>
	/// Sequential from Label at 1 to WindowFromHandle at 15; these are not bit values.
	/// </summary>
	public enum PropertyManagerPageControlType
	{
		ControlType_Label = 1,
		ControlType_Checkbox,
		ControlType_Button,
		ControlType_Option,
		ControlType_Textbox,
		ControlType_Listbox,
		ControlType_Combobox,
		ControlType_Numberbox,
		ControlType_Selectionbox,
		ControlType_ActiveX,
		ControlType_BitmapButton,
		ControlType_CheckableBitmapButton,
		ControlType_Slider,
		ControlType_Bitmap,
		ControlType_WindowFromHandle
	}

	/// <summary>
	/// Each option is a power of two from 1 to 262144, so a page setup is their OR: OkayButton |
	/// CancelButton | PushpinButton is 35.
	/// </summary>
	public enum PropertyManagerPageOptions
	{
		PropertyManagerOptions_OkayButton = 1,
		PropertyManagerOptions_CancelButton = 2,
		PropertyManagerOptions_LockedPage = 4,
		PropertyManagerOptions_CloseDialogButton = 8,
		PropertyManagerOptions_MultiplePages = 16,
		PropertyManagerOptions_PushpinButton = 32,
		PropertyManagerOptions_AllowHorizontalResize = 64,
		PropertyManagerOptions_PreviewButton = 128,
		PropertyManagerOptions_DisableSelection = 256,
		PropertyManagerOptions_WhatsNew = 512,
		PropertyManagerOptions_AbortCommands = 1024,
		PropertyManagerOptions_UndoButton = 2048,
		PropertyManagerOptions_CanEscapeCancel = 4096,
		PropertyManagerOptions_HandleKeystrokes = 8192,
		PropertyManagerOptions_RedoButton = 16384,
		PropertyManagerOptions_DisablePageBuildDuringHandlers = 32768,
		PropertyManagerOptions_GrayOutDisabledSelectionListboxes = 65536,
		PropertyManagerOptions_SupportsChainSelection = 131072,
		PropertyManagerOptions_SupportsIsolate = 262144
	}

	/// <summary>
	/// NoDocument is -2, so CreationFailure is -1, Okay 0 and UnsupportedHandler 1; Okay is thus
	/// the default of an unset field.
	/// </summary>
	public enum PropertyManagerPageStatus
	{
		PropertyManagerPage_NoDocument = -2,
		PropertyManagerPage_CreationFailure,
		PropertyManagerPage_Okay,
		PropertyManagerPage_UnsupportedHandler
	}

	/// <summary>
	/// UserDecision 0, DontRebuild 1, Rebuild 2.
	/// </summary>
	public enum RebuildOnActivationOptions
	{
		UserDecision = 0,
		DontRebuild,
		Rebuild
	}

	/// <summary>
	/// RebuildAll is 1 and ForceRebuildAll is implicitly 2; with the explicit 4, 8 and 16, no two
	/// values overlap.
	/// </summary>
	public enum RebuildOptions
	{
		RebuildAll = 1,
		ForceRebuildAll,
		UpdateMates = 4,
		CurrentSheetDisp = 8,
		UpdateDirtyOnly = 16
	}

	/// <summary>
	/// Bits from 1 to 256; Silent | Copy is 3.
	/// </summary>
	public enum SaveAsOptions
	{
		SaveAsOptions_Silent = 1,
		SaveAsOptions_Copy = 2,
		SaveAsOptions_SaveReferenced = 4,
		SaveAsOptions_AvoidRebuildOnSave = 8,
		SaveAsOptions_UpdateInactiveViews = 16,
		SaveAsOptions_OverrideSaveEmodel = 32,
		SaveAsOptions_SaveEmodelData = 64,
		SaveAsOptions_DetachedDrawing = 128,
		SaveAsOptions_IgnoreBiography = 256
	}

	/// <summary>
	/// FormatProE is 2, so StandardDrawing is 3 and DetachedDrawing 4; 1 has no member.
	/// </summary>
	public enum SaveAsVersion
	{
		CurrentVersion,
		FormatProE = 2,
		StandardDrawing,
		DetachedDrawing
	}

	/// <summary>
	/// Ignore is -1, None 0, IncludeVirtualComponents 1, IncludeToolBoxParts 2,
	/// IncludeBrokenReferences 4; the values above None are distinct bits.
	/// </summary>
	public enum SaveWithReferencesOptions
	{
		Ignore = -1,
		None,
		IncludeVirtualComponents,
		IncludeToolBoxParts,
		IncludeBrokenReferences = 4
	}

	/// <summary>
	/// Implicit members take the previous value plus one and explicit values restart the count:
	/// SelLIGHTS is 73, SelSOLIDBODIESFIRST 81, and SelHOLESERIES jumps to 83, leaving 82 unnamed.
	/// Inserting or removing an implicit member shifts every value after it up to the next explicit
	/// one.
	/// </summary>
	public enum SelectType
	{
		SelEVERYTHING = -3,
		SelLOCATIONS = -2,
		SelUNSUPPORTED = -1,
		SelNOTHING,
		SelEDGES,
		SelFACES,
		SelVERTICES,
		SelDATUMPLANES,
		SelDATUMAXES,
		SelDATUMPOINTS,
		SelOLEITEMS,
		SelATTRIBUTES,
		SelSKETCHES,
		SelSKETCHSEGS,
		SelSKETCHPOINTS,
		SelDRAWINGVIEWS,
		SelGTOLS,
		SelDIMENSIONS,
		SelNOTES,
		SelSECTIONLINES,
		SelDETAILCIRCLES,
		SelSECTIONTEXT,
		SelSHEETS,
		SelCOMPONENTS,
		SelMATES,
		SelBODYFEATURES,
		SelREFCURVES,
		SelEXTSKETCHSEGS,
		SelEXTSKETCHPOINTS,
		SelHELIX,
		SelREFERENCECURVES = 26,
		SelREFSURFACES,
		SelCENTERMARKS,
		SelINCONTEXTFEAT,
		SelMATEGROUP,
		SelBREAKLINES,
		SelINCONTEXTFEATS,
		SelMATEGROUPS,
		SelSKETCHTEXT,
		SelSFSYMBOLS,
		SelDATUMTAGS,
		SelCOMPPATTERN,
		SelWELDS,
		SelCTHREADS,
		SelDTMTARGS,
		SelPOINTREFS,
		SelDCABINETS,
		SelEXPLVIEWS,
		SelEXPLSTEPS,
		SelEXPLLINES,
		SelSILHOUETTES,
		SelCONFIGURATIONS,
		SelOBJHANDLES,
		SelARROWS,
		SelZONES,
		SelREFEDGES,
		SelREFFACES,
		SelREFSILHOUETTE,
		SelBOMS,
		SelEQNFOLDER,
		SelSKETCHHATCH,
		SelIMPORTFOLDER,
		SelVIEWERHYPERLINK,
		SelMIDPOINTS,
		SelCUSTOMSYMBOLS,
		SelCOORDSYS,
		SelDATUMLINES,
		SelROUTECURVES,
		SelBOMTEMPS,
		SelROUTEPOINTS,
		SelCONNECTIONPOINTS,
		SelROUTESWEEPS,
		SelPOSGROUP,
		SelBROWSERITEM,
		SelFABRICATEDROUTE,
		SelSKETCHPOINTFEAT,
		SelEMPTYSPACE,
		SelCOMPSDONTOVERRIDE = 72,
		SelLIGHTS,
		SelWIREBODIES,
		SelSURFACEBODIES,
		SelSOLIDBODIES,
		SelFRAMEPOINT,
		SelSURFBODIESFIRST,
		SelMANIPULATORS,
		SelPICTUREBODIES,
		SelSOLIDBODIESFIRST,
		SelHOLESERIES = 83,
		SelLEADERS,
		SelSKETCHBITMAP,
		SelDOWELSYMS,
		SelEXTSKETCHTEXT = 88,
		/// <summary>
		/// SelBLOCKINST sets 93, and the next fourteen names count up to SelSUBWELDFOLDER at 107.
		/// </summary>
		SelBLOCKINST = 93,
		SelFTRFOLDER,
		SelSKETCHREGION,
		SelSKETCHCONTOUR,
		SelBOMFEATURES,
		SelANNOTATIONTABLES,
		SelBLOCKDEF,
		SelCENTERMARKSYMS,
		SelSIMULATION,
		SelSIMELEMENT,
		SelCENTERLINES,
		SelHOLETABLEFEATS,
		SelHOLETABLEAXES,
		SelWELDMENT,
		SelSUBWELDFOLDER,
		SelEXCLUDEMANIPULATORS = 111,
		SelREVISIONTABLE = 113,
		SelSUBSKETCHINST,
		SelWELDMENTTABLEFEATS = 116,
		SelBODYFOLDER = 118,
		SelREVISIONTABLEFEAT,
		SelSUBATOMFOLDER = 121,
		SelWELDBEADS,
		SelEMBEDLINKDOC,
		SelJOURNAL,
		SelDOCSFOLDER,
		SelCOMMENTSFOLDER,
		SelCOMMENT,
		SelSWIFTANNOTATIONS = 130,
		SelSWIFTFEATURES = 132,
		SelCAMERAS = 136,
		SelMATESUPPLEMENT = 138,
		SelANNOTATIONVIEW,
		SelGENERALTABLEFEAT = 142,
		SelDISPLAYSTATE = 148,
		SelBELTCHAINFEATS,
		SelSUBSKETCHDEF = 154,
		SelSWIFTSCHEMA = 159,
		SelTITLEBLOCK = 192,
		SelTITLEBLOCKTABLEFEAT = 206,
		SelOBJGROUP,
		SelPLANESECTIONS = 219,
		SelCOSMETICWELDS,
		SelMAGNETICLINES = 225,
		SelPUNCHTABLEFEATS = 234,
		SelREVISIONCLOUDS = 240,
		SelBorder = 254,
		SelSELECTIONSETFOLDER = 258,
		SelSELECTIONSETNODE,
		SelGRAPHICSBODY = 262,
		SelFACETS = 268,
		SelMESHFACETEDGES,
		SelMESHFACETVERTICES,
		SelMESHSOLIDBODIES = 274,
		SelADVSTRUCTMEMBER = 295
	}

	/// <summary>
	/// Value type of sheet size, template, two scale numbers, projection flag and size; every field
	/// is a value type, so copies are fully independent and a default instance holds zeros and
	/// false.
	/// </summary>
	internal struct SheetProperties
	{
		public swDwgPaperSizes_e paperSize;
		public swDwgTemplates_e templateType;
		public double scale1;
		public double scale2;
		public bool firstAngle;
		public double width;
		public double height;
		public bool sameCustomProperties;
	}

	/// <summary>
	/// LINE is 0 through PARABOLA at 5.
	/// </summary>
	public enum SketchSegments
	{
		LINE,
		ARC,
		ELLIPSE,
		SPLINE,
		TEXT,
		PARABOLA
	}

	/// <summary>
	/// Front is 1 and the rest count up to Trimetric at 9.
	/// </summary>
	public enum StandardViews
	{
		Front = 1,
		Back,
		Left,
		Right,
		Top,
		Bottom,
		Isometric,
		Dimetric,
		Trimetric
	}

	/// <summary>
	/// BadComponent is 0, so an unset result reads as BadComponent rather than ChangeOk (2).
	/// </summary>
	public enum SuppressionError
	{
		BadComponent,
		BadState,
		ChangeOk,
		ChangeFailed
	}

	public enum TableAnchor
	{
		TopLeft = 1,
		TopRight,
		BottomLeft,
		BottomRight
	}

	/// <summary>
	/// General is 0 and HoleChart 1 by counting; RevisionBlock 3, WeldmentCutList 4 and
	/// BillOfMaterials 2 are explicit, then TitleBlock 5 restarts the count for WeldTable 6,
	/// BendTable 7 and PunchTable 8.
	/// </summary>
	public enum TableAnnotationType
	{
		General,
		HoleChart,
		RevisionBlock = 3,
		WeldmentCutList = 4,
		BillOfMaterials = 2,
		TitleBlock = 5,
		WeldTable,
		BendTable,
		PunchTable
	}

	public enum TableHeaderPosition
	{
		None,
		Top,
		Bottom
	}

	/// <summary>
	/// First is 1 and Relative 5.
	/// </summary>
	public enum TableItemInsertPosition
	{
		First = 1,
		Before,
		After,
		Last,
		Relative
	}

	public enum TableRowColSizeChangeBehavior
	{
		TableSizeCanChange,
		AbsorbedByNext,
		AbsorbedByPrevious
	}

	public enum TempBodySelectOptions
	{
		None,
		Selectable
	}

	/// <summary>
	/// Single member at 25; default(UserPreferenceDoubleValue) is 0 and has no name.
	/// </summary>
	public enum UserPreferenceDoubleValue
	{
		DetailingArrowWidth = 25
	}

	/// <summary>
	/// Explicit values listed in no numeric order.
	/// </summary>
	public enum UserPreferenceIntegerValue
	{
		StepAP = 75,
		TiffScreenOrPrintCapture = 6,
		TiffPrintDPI = 9,
		TiffPrintPaperSize = 10,
		ColorsBackgroundAppearance = 305,
		SystemColorsViewportBackground = 99,
		DxfMultiSheetOption = 253,
		EdrawingSaveAsSelectionOption = 237,
		DrawingSheetZonesOrigin = 529,
		// The add-in's exports set these two; their ids are not given in this tree, so they are numbered apart.
		DxfVersion = 1000,
		EDrawingsFileVersion = 1001
	}

	/// <summary>
	/// The only member is 0, so it equals the default value.
	/// </summary>
	public enum UserPreferenceOption
	{
		DetailingNoOptionSpecified
	}

	public enum UserPreferenceStringValue
	{
		AutoSaveDirectory = 53,
		FileLocationsMaterialDatabases = 28,
		FileLocationsCustomAppearances = 67,
		FileLocationsCustomPropertyFile = 25,
		FileLocationsDocuments = 1,
		// Read by the add-in's drawing search; its id is not given in this tree, so it is numbered apart.
		FileSearchPath = 1000
	}

	/// <summary>
	/// Values run from 0 to 49, listed out of numeric order; 16 and 21 have no member, so casting
	/// either gives an unnamed value.
	/// </summary>
	public enum UserPreferenceTextFormat
	{
		DetailingNoteTextFormat = 0,
		DetailingSectionTextFormat = 2,
		DetailingDetailTextFormat = 3,
		DetailingDimensionTextFormat = 1,
		DetailingViewArrowTextFormat = 4,
		DetailingSurfaceFinishTextFormat = 5,
		DetailingWeldSymbolTextFormat = 6,
		DetailingGeneralTableTextFormat = 7,
		DetailingDetailLabelTextFormat = 9,
		DetailingBalloonTextFormat = 8,
		DetailingSectionLabelTextFormat = 10,
		DetailingBillOfMaterialTextFormat = 11,
		DetailingRevisionTableTextFormat = 13,
		DetailingHoleTableTextFormat = 12,
		DetailingDatumTextFormat = 14,
		DetailingGeometricToleranceTextFormat = 15,
		DetailingViewTextFormat = 18,
		DetailingTableTextFormat = 17,
		DetailingAnnotationTextFormat = 19,
		DetailingTitleBlockTableTextFormat = 20,
		DetailingBendTextFormat = 22,
		DetailingSectionLabelNameTextFormat = 23,
		DetailingSectionLabelLabelTextFormat = 24,
		DetailingSectionLabelScaleTextFormat = 25,
		DetailingSectionLabelDelimiterTextFormat = 26,
		DetailingPunchTextFormat = 27,
		DetailingWeldSymbolTextRootInsideFont = 29,
		DetailingMiscView_ScaleTextFormat = 31,
		DetailingMiscView_NameTextFormat = 30,
		DetailingMiscView_DelimiterTextFormat = 32,
		DetailingAuxView_NameTextFormat = 33,
		DetailingAuxView_LabelTextFormat = 34,
		DetailingAuxView_RotationTextFormat = 35,
		DetailingAuxView_ScaleTextFormat = 36,
		DetailingAuxView_DelimiterTextFormat = 37,
		DetailingSectionView_RotationTextFormat = 38,
		DetailingOrthoView_NameTextFormat = 39,
		DetailingOrthoView_ScaleTextFormat = 40,
		DetailingOrthoView_DelimiterTextFormat = 41,
		DetailingDetailView_NameTextFormat = 42,
		DetailingDetailView_LabelTextFormat = 43,
		DetailingDetailView_ScaleTextFormat = 44,
		DetailingDetailView_DelimiterTextFormat = 45,
		DetailingLocationLabelTextFormat = 46,
		SheetMetalBendNotesTextFormat = 28,
		SheetMetalMBDTextFormat = 49,
		PointAxisCoordSystemNameFontTextFormat = 47,
		PointAxisCoordSystemLabelFontTextFormat = 48
	}

	/// <summary>
	/// Explicit ids in no numeric order; no member is 0.
	/// </summary>
	public enum UserPreferenceToggle
	{
		InputDimValOnCreate = 10,
		DXFDontShowMap = 21,
		ExtRefUpdateCompNames = 18,
		DisplayLights = 313,
		DisplayShadowsInShadedMode = 131,
		LockDocumentsRecentList = 455,
		SW3DPDFCompressLossyTessellation = 661,
		// Set while the add-in works (AddinExecutionHelper); its id is not given in this tree, so it is numbered apart.
		swLowResourceDrawingLoading = 1000
	}

	/// <summary>
	/// FromCenter50mm is 0 and EvenlySized 1.
	/// </summary>
	public enum ZoneSizeDistribution
	{
		FromCenter50mm,
		EvenlySized
	}
}
