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
