// Stands in for the CAD host's constants (SolidWorks.Interop.swconst). The enums whose numbers the project's
// own enums mirror, or that the stand-in's behaviour returns, are written here; the others are listed with
// the do-nothing members of their areas.
namespace SolidWorks.Interop.swconst
{
    public enum swDocumentTypes_e { swDocNONE = 0, swDocPART = 1, swDocASSEMBLY = 2, swDocDRAWING = 3 }
    public enum swBodyType_e { swAllBodies = -1, swSolidBody = 0, swSheetBody = 1 }
    public enum swObjectEquality { swObjectNotSame = 0, swObjectSame = 1 }
    public enum swCustomInfoType_e { swCustomInfoUnknown = 0, swCustomInfoNumber = 3, swCustomInfoDouble = 5, swCustomInfoYesOrNo = 11, swCustomInfoText = 30, swCustomInfoDate = 64 }
    public enum swCustomPropertyAddOption_e { swCustomPropertyOnlyIfNew = 0, swCustomPropertyDeleteAndAdd = 1, swCustomPropertyReplaceValue = 2 }
    /// <summary>Add3's results: 0 added or changed, 2 an existing value kept.</summary>
    public enum swCustomInfoAddResult_e { swCustomInfoAddResult_AddedOrChanged = 0, swCustomInfoAddResult_GenericFail = 1, swCustomInfoAddResult_ExistingKept = 2 }
    public enum swCustomInfoGetResult_e { swCustomInfoGetResult_CachedValue = 0, swCustomInfoGetResult_ResolvedValue = 1, swCustomInfoGetResult_NotPresent = 2 }
    public enum swCustomInfoSetResult_e { swCustomInfoSetResult_OK = 0, swCustomInfoSetResult_NotPresent = 1 }
    public enum swCustomInfoDeleteResult_e { swCustomInfoDeleteResult_OK = 0, swCustomInfoDeleteResult_NotPresent = 1 }
    public enum swComponentVisibilityState_e { swComponentHidden = 0, swComponentVisible = 1 }
    public enum swComponentSuppressionState_e { swComponentSuppressed = 0, swComponentLightweight = 1, swComponentFullyResolved = 2, swComponentResolved = 3 }
    public enum swFileLoadError_e { swGenericError = 1, swFileNotFoundError = 2 }
    public enum swFileLoadWarning_e { swFileLoadWarning_ReadOnly = 2, swFileLoadWarning_AlreadyOpen = 128, swFileLoadWarning_NeedsRegen = 32 }
    public enum swFileSaveError_e { swGenericSaveError = 1 }
    public enum swOpenDocOptions_e { swOpenDocOptions_Silent = 1, swOpenDocOptions_ReadOnly = 2 }
    public enum swSaveAsOptions_e { swSaveAsOptions_Silent = 1, swSaveAsOptions_Copy = 2 }
    public enum swFeatureSuppressionAction_e { swSuppressFeature = 0, swUnSuppressFeature = 1 }
    public enum swNotifyEntityType_e { swNotifyFeature = 1 }
    public enum swSketchSegments_e { swSketchLINE = 0, swSketchARC = 1 }
    /// <summary>Numbered as the project's SelectType.</summary>
    public enum swSelectType_e
    {
        swSelNOTHING = 0, swSelEDGES = 1, swSelFACES = 2, swSelVERTICES = 3, swSelDATUMPLANES = 4, swSelSKETCHES = 9, swSelSKETCHSEGS = 10, swSelSKETCHPOINTS = 11,
        swSelDRAWINGVIEWS = 12, swSelSHEETS = 19, swSelCOMPONENTS = 20, swSelBODYFEATURES = 22, swSelEXTSKETCHPOINTS = 25, swSelSURFACEBODIES = 75, swSelSOLIDBODIES = 76
    }
}

// Members the tree calls whose results no job reads: they do nothing and return the default.
namespace SolidWorks.Interop.swconst
{
    /// <summary>
    /// These enums give their members no numbers, so each counts from zero in declaration order and
    /// need not match the number of the host's constant with the same name.
    /// </summary>
    public enum swConstraintType_e { swConstraintType_COINCIDENT }
    public enum swDeleteSelectionOptions_e { swDelete_Absorbed, swDelete_Children }
    public enum swDestroyNotifyType_e { swDestroyNotifyDestroy }
    public enum swDisplayStateOpts_e { swSpecifyDisplayState, swThisDisplayState }
    /// <summary>
    /// This enum and the five other empty enums below declare no members, while the host's enums of
    /// these names list their values; here a value of them can only come from casting an integer.
    /// </summary>
    public enum swDwgPaperSizes_e {  }
    public enum swDwgTemplates_e {  }
    public enum swEndConditions_e { swEndCondBlind }
    public enum swExportDataFileType_e { swExportPdfData }
    public enum swFeatureEditStatus_e { swFeatureEdit_InEditing, swFeatureEdit_NonEditable }
    public enum swFeatureError_e {  }
    public enum swFileSaveWarning_e {  }
    public enum swHlrQuality_e { swPreciseHlr, swFastHlr }
    public enum swInConfigurationOpts_e { swThisConfiguration, swAllConfiguration, swSpecifyConfiguration }
    public enum swManipulatorType_e { swTriadManipulator, swDragArrowManipulator, swPlaneManipulator }
    public enum swMouseEventFlags_e { swMouseMove, swLeftDown, swLeftUp, swDoubleClick, swClick, swMouseEventFlagsSelectComponentsFilter }
    public enum swNeedRebuild_e { swNeedRebuild_False }
    public enum swRefPlaneReferenceConstraints_e { swRefPlaneReferenceConstraint_Angle, swRefPlaneReferenceConstraint_OptionFlip }
    public enum swSaveAsVersion_e { swSaveAsCurrentVersion }
    public enum swSelectOption_e { swSelectOptionDefault }
    public enum swSetValueInConfiguration_e { swSetValue_InThisConfiguration }
    public enum swSetValueReturnStatus_e { swSetValue_Successful }
    public enum swSketchCheckFeatureProfileUsage_e {  }
    public enum swSketchCheckFeatureStatus_e {  }
    public enum swStandardViews_e { swFrontView }
    public enum swThinWallSideType_e { swThinWallMidPlane }
    public enum swUserPreferenceDoubleValue_e { swDetailingArrowWidth, swDetailingArrowLength, swDetailingArrowHeight }
    public enum swUserPreferenceOption_e { swDetailingNoOptionSpecified }
    public enum swUserPreferenceStringValue_e { swDefaultTemplatePart, swDefaultTemplateAssembly, swDefaultTemplateDrawing }
    public enum swUserPreferenceToggle_e { swImageQualityApplyToAllReferencedPartDocs, swViewDisplayHideAllTypes }
    public enum swViewDisplayMode_e { swViewDisplayMode_Wireframe, swViewDisplayMode_HiddenLinesRemoved, swViewDisplayMode_HiddenLinesGrayed, swViewDisplayMode_Shaded, swViewDisplayMode_ShadedWithEdges, swViewDisplayMode_ShadedCurvatureOn, swViewDisplayMode_ShadedCurvatureOFF, swViewDisplayMode_StripesOn, swViewDisplayMode_StripesOff, swViewDisplayMode_PerspectiveOn, swViewDisplayMode_PerspectiveOff, swViewDisplayMode_Faceted, swViewDisplayMode_IntegratedPreview }
    public enum swVisibilityState_e { swVisibilityStateShown }
    public enum swWindowState_e { swWindowNormal, swWindowMinimized, swWindowMaximized }
}
