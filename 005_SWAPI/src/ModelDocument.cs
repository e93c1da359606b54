using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using SW_API.DocumentManager;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using SystemEx;
using ExcelDataReader;
using SW_API.Data;

namespace SW_API
{
	/// <summary>
	/// Virtual base class for all 3 model documents
	/// </summary>
	public abstract class ModelDocument : SWSelectableObject
	{
		public NewViewDelegate NewViewCallback;
		public ViewDestroyDelegate ViewDestroyCallback;
		public DocDestroyingDelegate DocDestroyingCallback;

		private SketchManager _sketchManager;
		private FeatureManager _featureManager;
		private SelectionManager _selectionManager;
		private ConfigurationManager _configurationManager;
		private ModelViewManager _modelViewManager;
		private Feature _featureOrigin;
		private RefPlane[] _basicPlanes;

		public enum LicenseType
		{
			Full = 0,
			Educational = 1,
			Student = 2,
			StudentDesignKit = 3,
			PersonalEdition = 4,
			Full_Office = 5,
			Full_Professional = 6,
			Full_Premium = 7
		}

		// Delegates
		public delegate void NewViewDelegate(ModelView viewBeingAdded);
		public delegate void ViewDestroyDelegate(ModelView viewAboutToBeDeleted);
		public delegate void DocDestroyingDelegate(ModelDocument modelDocument);

		internal ModelDoc2 _modelDoc => ComObject as ModelDoc2;

		private HashSet<ModelView> _modelViews = new HashSet<ModelView>();

		private object DestroyNotifyEventHandler;
		private object ViewNewNotify2EventHandler;

		#region Abstract methods

		public abstract List<RenderMaterial> GetRenderMaterialList();
		public abstract Dictionary<string, List<RenderMaterial>> GetComponentRenderMaterialList();
		public abstract HashSet<RenderMaterial> GetRenderMaterials();
		public abstract HashSet<RenderMaterial> GetActiveRenderMaterials(bool needsUpToDateMaterials = false);
		public abstract HashSet<RenderMaterial> GetActiveDecals();
		public abstract int GetNumActiveRenderMaterials();
		public abstract int GetNumActiveRenderMaterialsEntities(out int numActiveRenderMaterials);

		public abstract Feature FeatureByName(string featurename);

		#endregion

		#region Notify/Eventhandler functions

		public abstract object registerDestroyNotifyEventHandler(Func<int, int> handler);
		public abstract void unregisterDestroyNotifyEventHandler(Func<int, int> handler);
		public abstract void unregisterDestroyNotifyEventHandler(object handler);
		public abstract object registerUserSelectionPreNotifyEventHandler(Func<int, int> handler);
		public abstract void unregisterUserSelectionPreNotifyEventHandler(Func<int, int> handler);
		public abstract void unregisterUserSelectionPreNotifyEventHandler(object handler);
		public abstract object registerUserSelectionPostNotifyEventHandler(Func<int> handler);
		public abstract void unregisterUserSelectionPostNotifyEventHandler(Func<int> handler);
		public abstract void unregisterUserSelectionPostNotifyEventHandler(object handler);
		public abstract object registerNewSelectionNotifyEventHandler(Func<int> handler);
		public abstract void unregisterNewSelectionNotifyEventHandler(Func<int> handler);
		public abstract void unregisterNewSelectionNotifyEventHandler(object handler);
		public abstract object registerViewNewNotify2EventHandler(Func<object, int> handler);
		public abstract void unregisterViewNewNotify2EventHandler(Func<object, int> handler);
		public abstract void unregisterViewNewNotify2EventHandler(object handler);
		public abstract object registerFileSaveAsNotify2EventHandler(Func<string, int> handler);
		public abstract void unregisterFileSaveAsNotify2EventHandler(Func<string, int> handler);
		public abstract void unregisterFileSaveAsNotify2EventHandler(object handler);
		public abstract object registerFileSavePostCancelNotifyEventHandler(Func<int> handler);
		public abstract void unregisterFileSavePostCancelNotifyEventHandler(object handler);
		public abstract object registerFileSaveNotifyEventHandler(Func<string, int> handler);
		public abstract void unregisterFileSaveNotifyEventHandler(Func<string, int> handler);
		public abstract void unregisterFileSaveNotifyEventHandler(object handler);
		public abstract object registerFileSavePostNotifyEventHandler(Func<int, string, int> handler);
		public abstract void unregisterFileSavePostNotifyEventHandler(Func<int, string, int> handler);
		public abstract void unregisterFileSavePostNotifyEventHandler(object handler);
		public abstract object registerActiveConfigChangeNotifyEventHandler(Func<int> handler);
		public abstract void unregisterActiveConfigChangeNotifyEventHandler(object handler);
		public abstract object registerActiveConfigChangePostNotifyEventHandler(Func<int> handler);
		public abstract void unregisterActiveConfigChangePostNotifyEventHandler(object handler);
		public abstract object registerComponentReferredDisplayStateChangeNotifyHandler(Func<object, string, int, string, int, string, int> handler);
		public abstract void unregisterComponentReferredDisplayStateChangeNotifyHandler(object handler);
		public abstract object registerFeatureManagerTreeRebuildNotifyEventHandler(Func<int> handler);
		public abstract void unregisterFeatureManagerTreeRebuildNotifyEventHandler(Func<int> handler);
		public abstract void unregisterFeatureManagerTreeRebuildNotifyEventHandler(object handler);
		public abstract object registerAddItemNotifyEventHandler(Func<int, string, int> handler);
		public abstract void unregisterAddItemNotifyEventHandler(Func<int, string, int> handler);
		public abstract void unregisterAddItemNotifyEventHandler(object handler);
		public abstract object registerLoadFromStorageNotifyEventHandler(Func<int> handler);
		public abstract void unregisterLoadFromStorageNotifyEventHandler(Func<int> handler);
		public abstract void unregisterLoadFromStorageNotifyEventHandler(object handler);
		public abstract object registerSaveToStorageNotifyEventHandler(Func<int> handler);
		public abstract void unregisterSaveToStorageNotifyEventHandler(Func<int> handler);
		public abstract void unregisterSaveToStorageNotifyEventHandler(object handler);
		public abstract void registerLoadFromStorageStoreNotifyEventHandler(Func<int> handler);
		public abstract void unregisterLoadFromStorageStoreNotifyEventHandler(Func<int> handler);
		public abstract void registerSaveToStorageStoreNotifyEventHandler(Func<int> handler);
		public abstract void unregisterSaveToStorageStoreNotifyEventHandler(Func<int> handler);
		public abstract object registerLightingDialogCreateNotifyEventHandler(Func<object, int> handler);
		public abstract void unregisterLightingDialogCreateNotifyEventHandler(Func<object, int> handler);
		public abstract void unregisterLightingDialogCreateNotifyEventHandler(object handler);

		#endregion Notify/Eventhandler functions

		internal ModelDocument(ModelDoc2 modeldoc, SldWorks instance)
			: base(modeldoc, SWComObject.ReleaseMode.RM_RELEASE)
		{
			SWInstance = instance;
			_featureOrigin = null;
			_basicPlanes = null;
			// Views that already exist are wrapped before the view-created handler is registered.
			// Each view is added once, either here or later through the callback.
			var views = modeldoc.Extension.GetModelViews();
			if (views != null)
			{
				foreach (var viewObj in (dynamic)views)
				{
					OnNewViewNotify(viewObj);
				}
			}
			// The handler objects returned here are kept, so that Dispose can unregister exactly
			// these subscriptions.
			DestroyNotifyEventHandler = registerDestroyNotifyEventHandler(OnDocDestroyPreNotify);
			ViewNewNotify2EventHandler = registerViewNewNotify2EventHandler(OnNewViewNotify);
		}

		public bool MultiSelect(List<Entity> entities, bool append)
		{
			return _modelDoc.Extension.MultiSelect2(entities.Select(e => e.AsNativeObject()).ToArray(), append, SelectionManager.CreateSelectData()) > 0;
		}

		public override bool Select(bool append, SelectData selectData)
		{
			if (append == false)
				_modelDoc.ClearSelection();

			_modelDoc.Extension.SelectAll();
			return true;
		}

		public enum ScaleAbout : int
		{
			ScaleAboutCentroid = 0,
			ScaleAboutOrigin = 1,
			ScaleAboutCoordinateSystem = 2
		}

		// Creates a scale feature for this model document.
		public Feature Scale(ScaleAbout type, double xScale, double yScale, double zScale)
		{
			var feature = _modelDoc.FeatureManager.InsertScale((short)type, false, xScale, yScale, zScale);
			return feature != null ? new Feature(feature, SWInstance, SWComObject.ReleaseMode.RM_RELEASE) : null;
		}

		public bool Visible { get => _modelDoc.Visible; set => _modelDoc.Visible = value; }

		public static ModelDocument FromSldWorksInterop(ModelDoc2 modelDoc, SldWorks instance)
		{
			if (modelDoc is PartDoc)
			{
				return new PartDocument(modelDoc as PartDoc, instance);
			}

			if (modelDoc is AssemblyDoc)
			{
				return new AssemblyDocument(modelDoc as AssemblyDoc, instance);
			}

			if (modelDoc is DrawingDoc)
			{
				return new DrawingDocument(modelDoc as DrawingDoc, instance);
			}
			throw new NotSupportedException("Unknow model document type(should not happen)!");
		}

		public object[] GetRenderStockReferences()
		{
			return (object[])_modelDoc.Extension.GetRenderStockReferences();
		}
		public object[] GetRenderCustomReferences()
		{
			return (object[])_modelDoc.Extension.GetRenderCustomReferences();
		}

		public ModelViewManager ModelViewManager
		{
			get
			{
				if (_modelViewManager == null)
				{
					_modelViewManager = new ModelViewManager(_modelDoc.ModelViewManager);
				}
				return _modelViewManager;
			}
		}

		public SldWorks SWInstance { get; set; }
		public MathUtility MathUtility => SWInstance?.MathUtility;

		public MotionStudyManager MotionStudyManager => new MotionStudyManager((dynamic)_modelDoc.Extension.GetMotionStudyManager(), SWInstance);

		public ModelView ActiveView => _modelViews?.FirstOrDefault((view) => view.Equals(_modelDoc?.ActiveView as SolidWorks.Interop.sldworks.ModelView));

		/// <summary>
		/// Sets the width that the feature manager design tree will use (in pixels)
		/// </summary>
		/// <param name="width"></param>
		/// <returns></returns>
		public bool SetFeatureManagerWidth(int width)
		{
			return _modelDoc.SetFeatureManagerWidth(width) == 0;
		}

		public bool HasMaterial => _modelDoc.Extension.HasMaterialPropertyValues();

		public double[] MaterialPropertyValues => (dynamic)_modelDoc.MaterialPropertyValues;

		public string MaterialIdName => _modelDoc.MaterialIdName;

		public string MaterialUserName => _modelDoc.MaterialUserName;

		public bool IsTesselationValid => _modelDoc.IsTessellationValid();

		#region Basic Properties

		public bool IsAssembly
		{
			get
			{
				return _modelDoc.SW_IsAssembly();
			}
		}

		public bool IsPart
		{
			get
			{
				return _modelDoc.SW_IsPart();
			}
		}

		public bool IsDrawing
		{
			get
			{
				return _modelDoc.SW_IsDrawing();
			}
		}

		public string Title
		{
			get
			{
				return _modelDoc.SW_GetTitle();
			}
		}

		public string PathName
		{
			get
			{
				return _modelDoc.SW_GetPathName();
			}
		}

		/// <summary>
		/// Return the path name of document that can be used in calls for exporting model data like STL, STEP etc.
		/// If document is not saved, pathname is empty, but creating an exporting from path name would fail, hence safe usage.
		/// </summary>
		public static string GetPathNameSafe(ModelDoc2 modelDoc)
		{
			// A null document gives an empty string, not an exception.
			if (modelDoc == null) return string.Empty;

			string path = modelDoc.GetPathName();

			if (!string.IsNullOrEmpty(path))
				return path;

			// An unsaved document gets a path in the temp folder made from its title plus the
			// document type's extension. For example, an unsaved part titled "Part1" gives
			// "<temp>\Part1.SLDPRT". Unknown types keep the title unchanged.
			swDocumentTypes_e docType = (swDocumentTypes_e)((IModelDoc2)modelDoc).GetType();
			string docExtension = string.Empty;

			if (docType == swDocumentTypes_e.swDocASSEMBLY)
				docExtension = ".SLDASM";
			else if (docType == swDocumentTypes_e.swDocPART)
				docExtension = ".SLDPRT";
			else if (docType == swDocumentTypes_e.swDocDRAWING)
				docExtension = ".SLDDRW";

			string fileName = modelDoc.GetTitle();

			if (!string.IsNullOrEmpty(docExtension))
				fileName = Path.ChangeExtension(fileName, docExtension);

			return Path.Combine(Path.GetTempPath(), fileName);
		}

		public string PathNameSafe
		{
			get => GetPathNameSafe(_modelDoc);
		}

		public string PathNameSafeTempDir
		{
			get
			{
				string path = _modelDoc.GetPathName();

				if (!string.IsNullOrEmpty(path))
					return path;

				swDocumentTypes_e docType = (swDocumentTypes_e)((IModelDoc2)_modelDoc).GetType();
				string docExtension = string.Empty;

				if (docType == swDocumentTypes_e.swDocASSEMBLY)
					docExtension = ".SLDASM";
				else if (docType == swDocumentTypes_e.swDocPART)
					docExtension = ".SLDPRT";
				else if (docType == swDocumentTypes_e.swDocDRAWING)
					docExtension = ".SLDDRW";

				string fileName = _modelDoc.GetTitle();

				if (!string.IsNullOrEmpty(docExtension))
					fileName = Path.ChangeExtension(fileName, docExtension);

				// Each read creates a new random subfolder under temp. Two reads never return the
				// same path for an unsaved document.
				string tempDirRip = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

				if (!Directory.Exists(tempDirRip))
					Directory.CreateDirectory(tempDirRip);

				return Path.Combine(tempDirRip, fileName);
			}
		}

		public string FileName
		{
			get
			{
				return Path.GetFileName(PathName);
			}
		}

		public string PartName // Remove the *.sld* extension from file name
		{
			get
			{
				return Path.GetFileNameWithoutExtension(PathName);
			}
		}
		#endregion

		#region Sub Manager Properties

		public SketchManager SketchManager
		{
			get
			{
				if (_sketchManager == null)
				{
					_sketchManager = new SketchManager(_modelDoc.SketchManager, this);
				}
				// AddToDB is set to true on every access, not only when the manager is created.
				_sketchManager.AddToDB = true;
				return _sketchManager;
			}
		}

		public FeatureManager FeatureManager
		{
			get
			{
				if (_featureManager == null)
				{
					_featureManager = new FeatureManager(_modelDoc.FeatureManager, this, SWInstance);
				}
				return _featureManager;
			}
		}

		/// <summary>
		/// Retrieves the SelectionManager object for the specified model.
		/// </summary>
		public SelectionManager SelectionManager
		{
			get
			{
				if (_selectionManager == null)
				{
					_selectionManager = new SelectionManager((dynamic)_modelDoc.SelectionManager, this);
				}
				return _selectionManager;
			}
		}

		public ConfigurationManager ConfigurationManager
		{
			get
			{
				if (_configurationManager == null)
				{
					_configurationManager = new ConfigurationManager(_modelDoc.ConfigurationManager, this);
				}
				return _configurationManager;
			}
		}

		#endregion

		#region Basic Features

		public RefPlane TopPlane
		{
			get
			{
				if (_basicPlanes == null)
				{
					InitBaseFeatures();
				}
				return _basicPlanes[0];
			}
		}

		public RefPlane FrontPlane
		{
			get
			{
				if (_basicPlanes == null)
				{
					InitBaseFeatures();
				}
				return _basicPlanes[1];
			}
		}

		public RefPlane RightPlane
		{
			get
			{
				if (_basicPlanes == null)
				{
					InitBaseFeatures();
				}
				return _basicPlanes[2];
			}
		}

		public Feature Origin
		{
			get
			{
				if (_featureOrigin == null)
				{
					InitBaseFeatures();
				}
				return _featureOrigin;
			}
		}

		#endregion

		#region Visual Editing Mode

		/// <summary>
		/// Indicates if this model document is currently in visual material editing mode.
		/// </summary>
		public bool EditingMaterial
		{
			get
			{
				string pageName = GetActivePropertyManagerPage();
				if (string.IsNullOrEmpty(pageName))
					return false;

				// Editing mode is detected by comparing the active PropertyManager page name
				// exactly against these page identifiers. A null or empty page name means no page
				// is open.
				if (pageName == "materialDveColorDlg_c" ||
					pageName == "materialDveMappingDlg_c" ||
					pageName == "materialDveIlluminationDlg_c" ||
					pageName == "materialDveSurfaceFinishDlg_c")
				{
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Indicates if this model document is currently in visual decal editing mode.
		/// </summary>
		public bool EditingDecal
		{
			get
			{
				string pageName = GetActivePropertyManagerPage();
				if (pageName == "decalDveMaskDlg_c" ||
					pageName == "decalDveColorDlg_c" ||
					pageName == "decalDveIlluminationDlg_c")
				{
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Indicates if this model document is currently in visual camera editing mode.
		/// </summary>
		public bool EditingCamera
		{
			get
			{
				string pageName = GetActivePropertyManagerPage();
				if (pageName == "uiDveCameraProps_c")
				{
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Indicates if this model document is currently in visual scene editing mode.
		/// </summary>
		public bool EditingScene
		{
			get
			{
				string pageName = GetActivePropertyManagerPage();
				if (pageName == "sceneDveBasicPage_c" ||
					pageName == "sceneDveAdvancedPage_c" ||
					pageName == "sceneDveIlluminationPage_c")
				{
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Indicates if this model document is currently in visual light editing mode.
		/// </summary>
		public bool EditingLight
		{
			get
			{
				string pageName = GetActivePropertyManagerPage();
				if (pageName == "uiDveAmbientLightProps_c" ||
					pageName == "uiDveDirectionalLightPropsBasic_c" ||
					pageName == "uiDveDirectionalLightPropsSW_c" ||
					pageName == "uiDveDirectionalLightProps_c" ||
					pageName == "uiDvePVDirectionalLightProps_c" ||
					pageName == "uiDveSpotLightPropsBasic_c" ||
					pageName == "uiDveSpotLightPropsSW_c" ||
					pageName == "uiDveSpotLightProps_c" ||
					pageName == "uiDvePVSpotLightProps_c" ||
					pageName == "uiDvePointLightPropsBasic_c" ||
					pageName == "uiDvePointLightPropsSW_c" ||
					pageName == "uiDvePointLightProps_c" ||
					pageName == "uiDvePVPointLightProps_c" ||
					pageName == "uiDveSunLightProps_c" ||
					pageName == "uiDvePVSunLightProps_c")
				{
					return true;
				}

				return false;
			}
		}

		#endregion

		#region Visual Editing Methods

		/// <summary>
		/// Locks solution
		/// </summary>
		public void Lock()
		{
			_modelDoc.Lock();
		}

		/// <summary>
		/// Unlocks solution
		/// </summary>
		public void UnLock()
		{
			_modelDoc.UnLock();
		}

		/// <summary>
		/// Display this model document with hidden lines removed
		/// </summary>
		public void ViewDisplayHiddenremoved()
		{
			_modelDoc.ViewDisplayHiddenremoved();
		}

		/// <summary>
		/// Dislay this model document in wireframe view mode
		/// </summary>
		public void ViewDisplayWireframe()
		{
			_modelDoc.ViewDisplayWireframe();
		}

		/// <summary>
		/// Display this model document shaded
		/// </summary>
		public void ViewDisplayShaded()
		{
			_modelDoc.ViewDisplayShaded();
		}

		/// <summary>
		/// Display this model document in Realview shading mode
		/// </summary>
		public void ViewRwShading()
		{
			_modelDoc.ViewRwShading();
		}

		/// <summary>
		/// Display this model document shaded with edges
		/// </summary>
		public void ViewOglShading()
		{
			_modelDoc.ViewOglShading();
		}

		/// <summary>
		/// Displays this model document in hidden - greyed mode
		/// </summary>
		public void ViewDisplayHiddengreyed()
		{
			_modelDoc.ViewDisplayHiddengreyed();
		}

		/// <summary>
		///  Saves a screen capture of this model to a specified BMP file
		/// </summary>
		/// <param name="fileNameIn">Name of file where screen capture should be saved</param>
		/// <param name="widthIn">Desired width of image</param>
		/// <param name="heightIn">Desired height of image</param>
		/// <returns></returns>
		public bool SaveBMP(String fileNameIn, int widthIn, int heightIn)
		{
			return _modelDoc.SaveBMP(fileNameIn, widthIn, heightIn);
		}
		#endregion Visual Editing Methods

		// Checks if this model and the other in the parameter are pointing to the same ModelDoc2 interop object
		public override bool Equals(object obj)
		{
			ModelDoc2 thislhs = _modelDoc;
			ModelDoc2 otherrhs = (obj as ModelDocument)?._modelDoc;
			// Two documents with no COM object compare equal. Otherwise identity is decided by the
			// application's IsSame, not by reference equality.
			if (thislhs == null && otherrhs == null)
				return true;
			else if ((thislhs != null && otherrhs == null) || (thislhs == null && otherrhs != null))
				return false;
			else
				return SWInstance.IsSame(thislhs, otherrhs);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public bool IsSamePersistentID(Entity e1, Entity e2)
		{
			object entityId1 = _modelDoc.Extension.GetPersistReference3(e1.AsNativeObject());
			object entityId2 = _modelDoc.Extension.GetPersistReference3(e2.AsNativeObject());
			return _modelDoc.Extension.IsSamePersistentID(entityId1, entityId2) == 1;
		}

		public bool IsSamePersistentID(object swObject11, object swObject2)
		{
			object id1 = _modelDoc.Extension.GetPersistReference3(swObject11);
			object id2 = _modelDoc.Extension.GetPersistReference3(swObject2);
			return _modelDoc.Extension.IsSamePersistentID(id1, id2) == 1;
		}

		public struct ErrorMessage
		{
			public Feature Feature { get; set; }
			public int ErrorCode { get; set; }
			public string ErrorCodeMessage { get; set; }
			public bool Warning { get; set; }
		}

		public IEnumerable<ErrorMessage> GetWhatsWrongMessages()
		{
			if (!_modelDoc.Extension.GetWhatsWrong(out object featuresWithErrors, out object errorCodes, out object warningFlags))
			{
				return null;
			}
			List<ErrorMessage> errorMessages = new List<ErrorMessage>();
			object[] objs = (object[])featuresWithErrors;
			int[] codes = (int[])errorCodes;
			var warnings = (bool[])warningFlags;
			for (int i = 0; i < objs.Count(); i++)
			{
				var obj = objs[i] as SolidWorks.Interop.sldworks.Feature;
				var code = (swFeatureError_e)codes[i];
				errorMessages.Add(new ErrorMessage { ErrorCodeMessage = code.ToString(), ErrorCode = codes[i], Feature = new UnknownFeature(obj, SWInstance), Warning = warnings[i] });
			}
			return errorMessages;
		}


		/// <summary>
		/// Checks document custom properties against linked properties.
		/// </summary>
		/// <param name="path">Document path.</param>
		/// <returns>True if all custom properties are valid against linked properties; otherwise false.</returns>
		public bool CheckCustomPropertiesIntegrity(string path)
		{
			using (var doc = new SW_API.DocumentManager.Document(path, true))
			{
				foreach (var confName in doc.GetAllConfigurationNames())
				{
					var customProperties = GetCustomPropertyManager(confName).GetAllValues();
					var customPropertiesFromDocument = doc.GetConfiguration(confName).GetAllCustomPropertyNamesAndValues();

					// Quick check if custom properties count match.
					if (customProperties.Count() != customPropertiesFromDocument.Count())
						return false;

					foreach (var pr in customProperties)
					{
						// Properties are matched by name. Each document value must equal the
						// linked value from the file once surrounding whitespace is removed on
						// both sides. A count mismatch in any configuration fails the whole check.
						var customPropertyInfo = customPropertiesFromDocument.FirstOrDefault((p) => p.Name == pr.Name);

						if (customPropertyInfo == null) return false; // property is missing

						if (customPropertyInfo.LinkedTo.Trim() != pr.Value.Trim()) // linked property does not match one from document
							return false;
					}
				}
			}

			return true;
		}


		public int OnDocDestroyPreNotify(int unused)
		{
			DocDestroyingCallback?.Invoke(this);
			return 0;
		}

		public override void Dispose()
		{
			if (_modelDoc == null) return;

			try
			{
				// The subscriptions are removed before the views and managers are disposed, so no
				// notification reaches a half-disposed object.
				unregisterViewNewNotify2EventHandler(ViewNewNotify2EventHandler);
				unregisterDestroyNotifyEventHandler(DestroyNotifyEventHandler);

				if (_modelViews != null)
				{
					foreach (var modelView in _modelViews)
					{
						// The view's destroy callback is detached before disposing the view, so
						// OnViewDestroy does not remove from _modelViews while the set is being
						// enumerated.
						modelView.ViewDestroyCallback -= OnViewDestroy;
						modelView.Dispose();
					}
					_modelViews.Clear();
					_modelViews = null;
				}

				// Dispose if default managers are not null
				_sketchManager?.Dispose();
				_sketchManager = null;

				_featureManager?.Dispose();
				_featureManager = null;

				_selectionManager?.Dispose();
				_selectionManager = null;

				_configurationManager?.Dispose();
				_configurationManager = null;

				_modelViewManager?.Dispose();
				_modelViewManager = null;

				_basicPlanes = null;

				_featureOrigin?.Dispose();
				_featureOrigin = null;


				DocDestroyingCallback = null;
				NewViewCallback = null;
			}
			catch (Exception ex)
			{
				// Any failure during cleanup is wrapped and rethrown. base.Dispose is then not
				// reached.
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
			base.Dispose();
		}
		#region Document Methods

		/// <summary>
		/// Sets the filename for a document to be saved
		/// Use this method when creating new document that has default savepath of "Document1.SLDPRT" but user saves document in another directory. 
		/// Must call SetSaveFlag() before saving.
		/// </summary>
		/// <param name="fileName"></param>
		public void SetSaveAsFileName(string fileName)
		{
			_modelDoc.SetSaveAsFileName(fileName);
		}

		public virtual Entity AsEntity(Component ownerComponent = null)
		{
			return new Entity(_modelDoc, SWInstance, ownerComponent);
		}

		/// <summary>
		/// Call this function after adding or assigning the RenderMaterial to an entity, in order to update the
		/// attributes in the Feature Tree that tags the entity with the material.
		/// </summary>
		public void UpdateRenderMaterialsInSceneGraph()
		{
			_modelDoc.Extension.UpdateRenderMaterialsInSceneGraph(true);
		}

		/// <summary>
		/// Redraws the model document.
		/// </summary>
		public void Refresh3DViews()
		{
			_modelDoc.Extension.Refresh3DViews();
		}

		/// <summary>
		/// Forces the given model to rebuild by discarding all relationships and events. 
		/// This is slower than performing ForceRebuildAll on an assembly.
		/// </summary>
		/// <returns></returns>
		public bool ForceRebuildAll()
		{
			return _modelDoc.Extension.ForceRebuildAll();
		}

		/// <summary>
		/// Starts recording undo items made by a macro. 
		/// Call this when your macro contains one or more customized or API-only features or objects in this document.
		/// </summary>
		public void StartRecordingUndoObject()
		{
			_modelDoc.Extension.StartRecordingUndoObject();
		}

		/// <summary>
		/// Finishes recording undo items made by a macro. 
		/// You should do this when your Undo, Redo, or Redo Undo buttons in your macro are enabled.
		/// </summary>
		/// <param name="undoObjectName">Name of the undo item</param>
		/// <param name="makeHidden"> Indicates if the operation will be hidden from the Undo / Redo button in the Standard toolbar.</param>
		public void FinishRecordingUndoObject(string undoObjectName, bool makeHidden)
		{
			_modelDoc.Extension.FinishRecordingUndoObject2(undoObjectName, makeHidden);
		}

		/// <summary>
		/// Undoes the last operation this document.
		/// </summary>
		public void EditUndo(int steps)
		{
			_modelDoc.EditUndo2(steps);
		}

		/// <summary>
		/// Copies current selected entities to the clipboard
		/// </summary>
		public void EditCopy()
		{
			_modelDoc.EditCopy();
		}

		public void Paste()
		{
			_modelDoc.Paste();
		}

		/// <summary>
		/// Return the diagonal length of the model bounding box
		/// </summary>
		/// <returns></returns>
		public virtual double GetDiagonalLenghth()
		{
			return 0.0;
		}

		/// <summary>
		/// Gets the box that encloses all visible faces in the specified model document.
		/// </summary>
		public virtual void GetBox(out Vector3 upperLeft, out Vector3 LowerRight)
		{
			upperLeft = Vector3.Zero;
			LowerRight = Vector3.Zero;
		}

		/// <summary>
		/// Hides all visible faces in this model outside the specified box.
		/// </summary>
		/// <param name="upperLeft"></param>
		/// <param name="lowerRight"></param>
		public void SetVisibleBox(Vector3 upperLeft, Vector3 lowerRight)
		{
			_modelDoc.Extension.SetVisibleBox(SWInstance.MathUtility.CreatePoint(upperLeft.X, upperLeft.Y, upperLeft.Z)._mathPoint, SWInstance.MathUtility.CreatePoint(lowerRight.X, lowerRight.Y, lowerRight.Z)._mathPoint);
		}

		/// <summary>
		/// Gets the box that encloses all showing faces in this model.
		/// </summary>
		/// <param name="upperLeft"></param>
		/// <param name="lowerRight"></param>
		/// <returns></returns>
		public bool GetVisibleBox(out Vector3 upperLeft, out Vector3 lowerRight)
		{
			if (_modelDoc.Extension.GetVisibleBox(out SolidWorks.Interop.sldworks.MathPoint ul, out SolidWorks.Interop.sldworks.MathPoint lr))
			{
				upperLeft = new Vector3(((dynamic)ul.ArrayData)[0], ((dynamic)ul.ArrayData)[1], ((dynamic)ul.ArrayData)[2]);
				lowerRight = new Vector3(((dynamic)lr.ArrayData)[0], ((dynamic)lr.ArrayData)[1], ((dynamic)lr.ArrayData)[2]);
				return true;
			}
			else
			{
				upperLeft = Vector3.Zero;
				lowerRight = Vector3.Zero;
				return false;
			}
		}

		/// <summary>
		/// Return the mapping width of the part (used for texture scale detemination)
		/// </summary>
		/// <returns></returns>
		public virtual double GetMappingWidth()
		{
			return 0.0;
		}

		/// <summary>
		/// Return a dictionary of Entities to Active Render Materials, each entity in this model document can only be mapped to one active render material max.
		/// </summary>
		public Dictionary<Entity, RenderMaterial> GetEntityToMaterialMap()
		{
			var entityToMaterial = new Dictionary<Entity, RenderMaterial>();
			foreach (var material in GetActiveRenderMaterials())
			{
				foreach (var entity in material.GetEntities(true))
				{
					// When an entity appears under several active materials, the first material
					// enumerated wins.
					if (!entityToMaterial.TryGetValue(entity, out RenderMaterial existingMaterial))
						entityToMaterial.Add(entity, material);
				}
			}

			return entityToMaterial;
		} 
		#endregion Document Methods


		public virtual string GetEntityName(Entity entity)
		{
			return _modelDoc.GetEntityName(entity.AsNativeEntity());
		}

		/// <summary>
		/// Returns all Decals in this model document
		/// </summary>
		/// <returns>List of decals if found, otherwise empty list</returns>
		public List<Decal> GetDecals()
		{
			var decalList = new List<Decal>();
			var decalEntities = _modelDoc.Extension.GetDecals() as object[];
			if (decalEntities != null)
			{
				foreach (var decalDispatch in decalEntities)
				{
					var rawDecal = decalDispatch as SolidWorks.Interop.sldworks.Decal;
					if (rawDecal != null)
					{
						var material = rawDecal as SolidWorks.Interop.sldworks.RenderMaterial;
						if (material != null)
						{
							// Decals with no entities assigned are left out of the result.
							int entityCount = material.GetEntitiesCount();
							if (entityCount != 0)
							{
								decalList.Add(new Decal(rawDecal, this, SWInstance));
							}
						}
					}
				}
			}
			return decalList;
		}

		public bool DeleteDisplayStateSpecificRenderMaterial(RenderMaterial rm)
		{
			rm.GetMaterialIds(out int pw1, out int pw2);
			return _modelDoc.Extension.DeleteDisplayStateSpecificRenderMaterial(pw1, pw2);
		}

		/// <summary>
		/// if assigning a decal material elsewhere, you can set it up so that only if the matId(pw1) and entityId(pw2) is correct will you update the result
		/// </summary>
		/// <param name="pw1">material ID</param>
		/// <param name="pw2">simple entity ID</param>
		/// <returns></returns>
		public bool DeleteDisplayStateSpecificRenderMaterial(int pw1, int pw2)
		{
			return _modelDoc.Extension.DeleteDisplayStateSpecificRenderMaterial(pw1, pw2);
		}

		/// <summary>
		/// Updates display state specifically with new render material that was modified
		/// </summary>
		/// <param name="rm"></param>
		/// <returns></returns>
		public bool UpdateDisplayStateSpecificRenderMaterial(RenderMaterial rm)
		{
			// The display states linked to the material decide where it is re-added. The material
			// ids returned by the call are discarded.
			int pw1, pw2;
			string[] dss = rm.GetLinkedDisplayStates().ToArray();
			return _modelDoc.Extension.AddDisplayStateSpecificRenderMaterial(rm._rm, (int)swInConfigurationOpts_e.swSpecifyConfiguration, dss, out pw1, out pw2);
		}

		/// <summary>
		/// Added or update render material with all of its active entities and/or decals to provided display states
		/// </summary>
		/// <param name="rm"></param>
		/// <param name="displayStateNames"></param>
		/// <param name="displayStateOpts"></param>
		/// <returns></returns>
		public bool AddDisplayStateSpecificRenderMaterial(RenderMaterial rm, string[] displayStateNames, int displayStateOpts = (int)swInConfigurationOpts_e.swSpecifyConfiguration)
		{
			return _modelDoc.Extension.AddDisplayStateSpecificRenderMaterial(rm._rm, displayStateOpts, displayStateNames, out int pw1, out int pw2);
		}

		/// <summary>
		/// Added existing active render material with all of its active entities and/or decals to a provided specific display state
		/// </summary>
		/// <param name="rm">Render material that has some entities/decals assigned to it</param>
		/// <param name="displayStateName">Display state name to assign those entities/decals into. If null, it will default to "This Display State"</param>
		public void AddRenderMaterialToDisplayState(RenderMaterial rm, string displayStateName, out int pw1, out int pw2)
		{
			pw1 = 0;
			pw2 = 0;
			// A null display state name selects this configuration's display state. A non-null
			// name is applied as a specified display state.
			if (!_modelDoc.Extension.AddDisplayStateSpecificRenderMaterial(rm._rm, displayStateName == null ? (int)swInConfigurationOpts_e.swThisConfiguration : (int)swInConfigurationOpts_e.swSpecifyConfiguration, new string[] { displayStateName }, out pw1, out pw2))
			{
				throw new SWAPIException($"Failed to add render material {rm.FileName} to display state {displayStateName}!");
			}
		}


		/// <summary>
		/// Added existing active render material with all of its active entities and/or decals to a provided specific display state
		/// </summary>
		/// <param name="rm">Render material that has some entities/decals assigned to it</param>
		/// <param name="displayStateName">Display state name to assign those entities/decals into. If null, it will default to "This Display State"</param>
		public void AddRenderMaterialToDisplayState(RenderMaterial rm, string displayStateName)
		{
			if (!_modelDoc.Extension.AddDisplayStateSpecificRenderMaterial(rm._rm, displayStateName == null ? (int)swInConfigurationOpts_e.swThisConfiguration : (int)swInConfigurationOpts_e.swSpecifyConfiguration, new string[] { displayStateName }, out int pw1, out int pw2))
			{
				throw new SWAPIException($"Failed to add render material {rm.FileName} to display state {displayStateName}!");
			}
		}

		/// <summary>
		/// Retrieve the list of AppearanceSettings for provided display state setting. 
		/// </summary>
		/// <param name="dss">Display state setting from GetThisDisplayStateSetting or GetAllDisplayStateSetting</param>
		public List<AppearanceSetting> getDisplayStateSpecMaterialPropertyValues(DisplayStateSetting dss)
		{
			var appearanceSettings = new List<AppearanceSetting>();
			var values = _modelDoc.Extension.get_DisplayStateSpecMaterialPropertyValues(dss._dss);
			if (values == null) return appearanceSettings;

			foreach (var value in (dynamic)values)
			{
				appearanceSettings.Add(new AppearanceSetting(value));
			}
			return appearanceSettings;
		}

		public void setDisplayStateSpecMaterialPropertyValues(DisplayStateSetting dss, List<AppearanceSetting> asettings)
		{
			var values = new SolidWorks.Interop.sldworks.AppearanceSetting[asettings.Count];
			for (int i = 0; i < asettings.Count; i++)
			{
				values[i] = asettings[i]._asettings;
			}
			_modelDoc.Extension.set_DisplayStateSpecMaterialPropertyValues(dss._dss, values);
		}

		/// <summary>
		/// Retrieves the Appearance setting in this model document that is configuration specific or a document appearance change if it was not set with any specific configuration
		/// </summary>
		/// <returns></returns>
		public AppearanceSetting GetAppearanceSetting()
		{
			return new AppearanceSetting(_modelDoc.Extension.GetAppearanceSetting());
		}

		/// <summary>
		/// Retrieves the display state setting for this current model configuration
		/// </summary>
		/// <returns></returns>
		public DisplayStateSetting GetThisDisplayStateSetting()
		{
			var dss = _modelDoc.Extension.GetDisplayStateSetting((int)swInConfigurationOpts_e.swThisConfiguration);
			if (dss == null) return null;
			return new DisplayStateSetting(dss, SWInstance);
		}

		/// <summary>
		/// Retrieves the display state setting for all configurations in this model document
		/// </summary>
		/// <returns></returns>
		public DisplayStateSetting GetAllDisplayStateSetting()
		{
			var dss = _modelDoc.Extension.GetDisplayStateSetting((int)swInConfigurationOpts_e.swAllConfiguration);
			if (dss == null) return null;
			return new DisplayStateSetting(dss, SWInstance);
		}

		/// <summary>
		/// Retrieve the custom property manager object from this model document that has active render material in this this current configuration
		/// </summary>
		/// <returns></returns>
		public CustomPropertyManager GetCustomPropertyManager()
		{
			return new CustomPropertyManager(_modelDoc.Extension[""]);
		}

		/// <summary>
		/// Retrieve the custom property manager object from this model document that has active render material in this this current configuration
		/// </summary>
		/// <param name="configurationName"></param>
		/// <returns></returns>
		public CustomPropertyManager GetCustomPropertyManager(string configurationName)
		{
			return new CustomPropertyManager(_modelDoc.Extension[configurationName]);
		}

		public enum ImageQualityShaded
		{
			ShadedImageQualityCoarse = 1,
			ShadedImageQualityCustom = 3,
			ShadedImageQualityFine = 2
		}

		public ImageQualityShaded ImageQuality
		{
			// These preference ids are passed as raw integers with no option specified.
			get => (ImageQualityShaded)_modelDoc.Extension.GetUserPreferenceInteger(44, (int)swUserPreferenceOption_e.swDetailingNoOptionSpecified);
			set => _modelDoc.Extension.SetUserPreferenceInteger(44, (int)swUserPreferenceOption_e.swDetailingNoOptionSpecified, (int)value);
		}

		public double ImageQualityDeviation
		{
			get => _modelDoc.Extension.GetUserPreferenceDouble(32, (int)swUserPreferenceOption_e.swDetailingNoOptionSpecified);
			set => _modelDoc.Extension.SetUserPreferenceDouble(32, (int)swUserPreferenceOption_e.swDetailingNoOptionSpecified, value);
		}

		public double ImageQualityDeviationMin
		{
			get
			{
				double defaultValue = 0.0;
				double min = 0.0, max = 0.0;
				int result = _modelDoc.Extension.GetUserPreferenceDoubleValueRange(32, ref defaultValue, ref min, ref max);
				// When the range query does not return 0, the current deviation is returned in
				// place of the bound.
				if (result == 0)
					return min;
				else
					return ImageQualityDeviation;
			}
		}
		public double ImageQualityDeviationMax
		{
			get
			{
				double defaultValue = 0.0;
				double min = 0.0, max = 0.0;
				int result = _modelDoc.Extension.GetUserPreferenceDoubleValueRange(32, ref defaultValue, ref min, ref max);
				if (result == 0)
					return max;
				else
					return ImageQualityDeviation;
			}
		}

		/// <summary>
		/// Gets the lights in the graphics area
		/// </summary>
		public bool ShowingLights
		{
			get => _modelDoc.Extension.GetUserPreferenceToggle(313, (int)swUserPreferenceOption_e.swDetailingNoOptionSpecified);
		}

		/// <summary>
		/// Specifies whether to save the current rendering mode, such as RealView, with the model
		/// </summary>
		public bool StoreVisuals
		{
			get => _modelDoc.Extension.GetUserPreferenceToggle(438, (int)swUserPreferenceOption_e.swDetailingNoOptionSpecified);
			set => _modelDoc.Extension.SetUserPreferenceToggle(438, (int)swUserPreferenceOption_e.swDetailingNoOptionSpecified, value);
		}

		public LengthUnit GetDocumentLengthUnit()
		{
			return (LengthUnit)_modelDoc.Extension.GetUserPreferenceInteger(47, (int)swUserPreferenceOption_e.swDetailingNoOptionSpecified);
		}
		/// <summary>
		/// Given a double value in meters, returns the user-specific length unit for this model doc.
		/// Example: value of 0.0127 m (0.5 inches) would return the enum for Inches
		/// </summary>
		/// <param name="value">Value in meters</param>
		/// <returns></returns>
		public string GetUserLengthUnit(double value)
		{
			UserUnit userUnit = _modelDoc.GetUserUnit(0) as UserUnit;
			return userUnit.ConvertToUserUnit(value, false, false);
		}

		public string GetUserAngleUnit(double value)
		{
			UserUnit userUnit = _modelDoc.GetUserUnit(1) as UserUnit;
			return userUnit.ConvertToUserUnit(value, false, false);
		}


		public void ClearSelection()
		{
			_modelDoc.ClearSelection2(true);
		}

		public void BlankSketch()
		{
			_modelDoc.BlankSketch();
		}

		public void BeginEditSketch()
		{
			_modelDoc.EditSketch();
		}
		public void BeginEditSketch(Sketch sketch)
		{
			sketch.Select(false, -1);
			_modelDoc.EditSketch();
		}
		public void EndEditSketch(Sketch sketch)
		{
			_modelDoc.InsertSketch();
		}

		/// <summary>
		/// If the model doc already has a global variables in the feature tree, it will return the existing Equation Manager
		/// Otherwise, a new equation manager will be added to it
		/// Throws SWAPIException if model document is for drawing
		/// </summary>
		/// <returns></returns>
		public EquationMgr GetEquationMgr()
		{
			return new EquationMgr(_modelDoc.GetEquationMgr());
		}

		public PackAndGo GetPackAndGo()
		{
			var packAndGo = _modelDoc.Extension.GetPackAndGo();
			if (packAndGo == null) throw new SWAPIException("GetPackAndGo function call failed!");
			return new PackAndGo(packAndGo);
		}

		/// <summary>
		/// Packs and copies the current document to the specified directory.
		/// Note: That list file is not made because in reality it cannot be generated. The documentation doesn't actually say that so, but list file actually lists really all copied files.
		/// </summary>
		/// <param name="packAndGo">PackAndGoObject</param>
		/// <returns>int array that contains number of referenced documents by type</returns>
		public int[] SavePackAndGo(PackAndGo packAndGo)
		{
			return (int[])_modelDoc.Extension.SavePackAndGo(packAndGo._packAndGo);
		}

		/// <summary>
		/// Deletes the design table of this model document if it exists
		/// </summary>
		public void DeleteDesignTableIfExists()
		{
			// Select design table in case of macro was run before
			if (_modelDoc.Extension.SelectByID2("Design Table", "DESIGNTABLE", 0, 0, 0, false, 0, null, (int)swSelectOption_e.swSelectOptionDefault))
			{
				_modelDoc.EditDelete();
			}
		}

		/// <summary>
		/// Reads the design table of this model document into a dictionary data structure
		/// 
		/// Note: For a valid design table, make sure that first element in the table is left blank "".This is needed for procedure activation.
		/// </summary>
		/// <returns></returns>
		public DesignTableData getDesignTable()
		{
			try
			{
				var designTable = _modelDoc.GetDesignTable() as SolidWorks.Interop.sldworks.DesignTable;
				if (designTable == null) throw new SWAPIException("Failed to retrieve design table from this document!");
				if (designTable.Attach() == false) throw new SWAPIException("Failed to attach design table!");

				DesignTableData dict = new DesignTableData();

				string title = designTable.GetTitle();

				// Auto-adding is switched off so that reading the table cannot add configurations
				// or parameters to the model.
				designTable.AutoAddNewConfigs = false;
				designTable.AutoAddNewParams = false;

				// Row 0 holds the parameter names and column 0 holds the configuration names, so
				// data starts at (1,1). Reading stops at the first empty configuration cell or the
				// first empty parameter header.
				for (int row = 1; row <= designTable.GetTotalRowCount(); row++)
				{
					if (string.IsNullOrEmpty(designTable.GetEntryText(row, 0))) break; // No more config names if empty
					string configName = Convert.ToString(designTable.GetEntryValue(row, 0)); // Configuration name is in first column
					if (configName == null) break;

					for (int col = 1; col <= designTable.GetTotalColumnCount(); col++)
					{
						if (string.IsNullOrEmpty(designTable.GetEntryText(0, col))) break; // No more parameter names if empty
						string fullname = Convert.ToString(designTable.GetEntryValue(0, col)); // Parameter full name is in first row

						object value = designTable.GetEntryValue(row, col); // Get values for this configuration for all columns

						dict.setValue(configName, fullname, value);
					}
				}

				// The table is detached on the success path only. If an exception occurs, it is
				// wrapped and rethrown with the table still attached.
				designTable.Detach();

				return dict;
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		public DesignTable GetDesignTable()
		{
			var desingTable = _modelDoc.GetDesignTable() as SolidWorks.Interop.sldworks.DesignTable;
			if (desingTable == null) return null;
			return new DesignTable(desingTable);
		}

		public void CloseFamilyTable()
		{
			_modelDoc.CloseFamilyTable();
		}

		/// <summary>
		/// Export design table to external excel file and read it back with IExcelDataReader. 
		/// Returns values in dictionary data structure.
		/// </summary>
		/// <returns>Dictionary variable</returns>
		public DesignTableData ExportAndReadDesignTable(string designTablePath)
		{
			try
			{
				// An existing file at the path is read as it is and is not re-exported from the
				// model.
				if (!File.Exists(designTablePath))
				{
					saveDesignTable(designTablePath);
				}

				var data = ReadExternalDesignTable(designTablePath);

				return data;
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		/// <summary>
		/// https://github.com/ExcelDataReader/ExcelDataReader
		/// </summary>
		/// <param name="excelPath"></param>
		/// <returns></returns>
		public DesignTableData ReadExternalDesignTable(string excelPath)
		{
			try
			{
				using (var stream = File.Open(excelPath, FileMode.Open))
				{
					using (var reader = ExcelDataReader.ExcelReaderFactory.CreateOpenXmlReader(stream))
					{
						var result = reader.AsDataSet(new ExcelDataReader.ExcelDataSetConfiguration()
						{
							ConfigureDataTable = (_) => new ExcelDataReader.ExcelDataTableConfiguration()
							{
								UseHeaderRow = true // Use first row is column name is true. Worksheet_name can have any name
							}
						});

						// Only the first worksheet is read. Any other sheets are ignored.
						var table = result.Tables[0]; // Only read first table

						var data = new DesignTableData();
						
						var header = table.Rows[0];
						for (int i = 1; i < table.Rows.Count; i++)
						{
							// Column 0 of each row holds the configuration name. The first empty
							// or null name ends the scan.
							var configName = table.Rows[i][0]; // Configuration name is in first column

							if (configName == null) break;

							var configNameStr = configName.ToString();

							if (string.IsNullOrEmpty(configNameStr)) break;

							for (int j = 1; j < table.Rows[0].ItemArray.Length; j++) // Parameter is in first row for explored configuration
							{
								var fullname = table.Rows[0].ItemArray[j].ToString();

								// Parameter names are taken from table row 0. The first empty name
								// ends that configuration's columns.
								if (string.IsNullOrEmpty(fullname)) break; // No more parameter names if empty

								object value = table.Rows[i][j]; // Get values for this configuration for all columns

								data.setValue(configNameStr, fullname, value);
							}
						}
						return data;
					}
				}
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		public void saveDesignTable(string outputPath)
		{
			var designTable = _modelDoc.GetDesignTable() as SolidWorks.Interop.sldworks.DesignTable;
			if (designTable == null) throw new SWAPIException("Failed to retrieve design table from this document!");
			if (designTable.Attach() == false) throw new SWAPIException("Failed to attach design table!");
			if (designTable.SaveAsExcelFile(outputPath) == false) throw new SWAPIException("Failed to save design table as external file!");
			// The table is detached only if it is still active after saving.
			if (designTable.IsActive()) designTable.Detach();
		}

		/// <summary>
		/// Gets the parameter for the parameters fullname from current configuration
		/// </summary>
		/// <param name="key">Full name of parameter, e.g "D1@Sketch1@Part1.SLDPRT" or "D1@Sketch1@Assembly1.SLDASM"</param>
		/// <returns></returns>
		public ParameterBase getParameter(string key)
		{
			var dispatch = _modelDoc.Parameter(key);
			if (dispatch == null) return null;

			if (dispatch is SolidWorks.Interop.sldworks.Dimension)
			{
				return new Dimension(dispatch as SolidWorks.Interop.sldworks.Dimension);
			}
			else if (dispatch is SolidWorks.Interop.sldworks.Parameter)
			{
				return new Parameter(dispatch as SolidWorks.Interop.sldworks.Parameter);
			}
			throw new NotSupportedException(string.Format("Not yet supported implementation parameter type {0}", dispatch.GetType()));
		}

		/// <summary>
		/// Gets the dimension for the dimension fullname from current configuration
		/// </summary>
		/// <param name="fullname">Full name of parameter, e.g "D1@Sketch1@Part1.SLDPRT" or "D1@Sketch1@Assembly1.SLDASM"</param>
		/// <returns></returns>
		public Dimension getParameterDimension(string fullname)
		{
			var dispatch = _modelDoc.Parameter(fullname);
			if (dispatch is SolidWorks.Interop.sldworks.Dimension)
			{
				return new Dimension(dispatch as SolidWorks.Interop.sldworks.Dimension);
			}
			return null;
		}

		/// <summary>
		/// <para>
		/// Set multiple configuration dependent dimension values. Note keys and values should match in the sense that 
		/// length of both collections are equal and number at nth position can be interpreted as key and value pair at the place. e.g key[0] == value[0]
		/// </para>
		/// Example: 
		/// <example>
		/// <code>
		/// - Fastener mfr components are 
		/// model.SetConfigurationParameters(config.Name, new string[]
		/// {
		/// "D1@Polygon1@Hole.SLDPRT", "00000000.0",
		/// "D1@Sketch1@LHS-DimBegin_L-DimEnd.SLDPRT", "00000000.1",
		/// "D1@Sketch1@RHS-DimBegin_L-DimEnd.SLDPRT", "00000000.2",
		/// "D1@Sketch3@Mttrs_Begin_Dim-End_Dim.SLDPRT", "00000000.3",
		/// "D1@Sketch2@Body_Screw_Hlf-Full_Turn.SLDPRT", "00000000.4",
		/// }, new string[]
		/// {
		/// $"{screw.DriveUnion}{screw.DriveHead.Size}",
		/// screw.BlankLeftEnd.ToString(),
		/// screw.BlankRightEnd.ToString(),
		/// string.Format("[{0}],[{1}]",screw.DriveDepth, screw.Length),
		/// string.Format("[{0}],[{1}],[{2}],[{3}],[{4}],[{5}],[{6}],[{7}],[{8}],[{9}],[{10}]",
		/// 0.0, screw.Length <= 0.5 ? 1.0 : 0.0,
		/// length <= 0.0625 ? 0.125 : 0.0,
		/// 0.0,
		/// screw.Length <= 0.5 && screw.Length > 0.0625 ? 0.125 : 0.0,
		/// screw.Length <= 0.5 && screw.Length > 0.125 ? 0.125 : 0.0,
		/// screw.Length <= 0.5 && screw.Length > 0.1875 ? 0.125 : 0.0,
		/// screw.Length <= 0.5 && screw.Length > 0.25 ? 0.125 : 0.0,
		/// screw.Length <= 0.5 && screw.Length > 0.3125 ? 0.134 : 0.0,
		/// screw.Length <= 0.5 && screw.Length > 0.375 ? 0.125 : 0.0,
		/// screw.Length > 0.5 ? 1.0 : 0.0),
		/// screw.ThreadEngagement.ToString()
		/// });
		/// </code>
		/// </example>
		/// 
		///
		/// </summary>
		/// <param name="keys"></param>
		/// <param name="values"></param>
		/// <returns></returns>
		public void SetConfigurationParameters(string configurationName, string[] keys, string[] values)
		{
			// The flow has two stages. The bulk setter runs first, and a rebuild plus read-back
			// decides which keys still need setting. When the bulk call itself fails, every
			// key/value pair goes to the per-parameter fallback. The code assumes keys and values
			// have the same length and are paired by index.
			var dict = new Dictionary<string, string>();
			using (new DurationMonitor(PathName + "-" + configurationName + ": Setting parameters primary ", (s) => SWLogger.Debug(s)))
			{
				if (ConfigurationManager.SetConfigurationParameters(configurationName, keys, values))
				{
					// Rebuilding before the read-back makes the values returned by
					// GetConfigurationParameters reflect what was just written.
					RebuildIfNeeded();
					dict = SetConfigurationParametersIntegrityCheck(configurationName, keys, values);
				}
				else
				{
					for (int i = 0; i < keys.Length; i++)
					{
						// Dictionary.Add throws on a duplicate key, so keys passed in here must be
						// unique when the bulk call fails.
						dict.Add(keys[i], values[i]);
					}
				}
			}

			if (dict.Any())
			{
				SWLogger.Warn(PathName + "-" + configurationName + ": SetConfigurationParameters failed! Retrying with parameter setter...");
				using (new DurationMonitor(PathName + "-" + configurationName + ": Setting parameters using fallback ", (s) => SWLogger.Debug(s)))
				{
					// Each remaining parameter is set on its own. A missing parameter or a failing
					// setter is logged and skipped, so one bad key does not stop the others.
					foreach (var kv in dict)
					{
						try
						{
							// Let's try one more time with fallback. This is very likely linear dimension (as before with SetConfigurationParameters)
							string key = kv.Key;

							var param = getParameter(key);
							if (param == null)
							{
								SWLogger.Warn($"Parameter {key} not found in model {PathName}");
								continue;
							}
							param.SetValueFromString(kv.Value);
						}
						catch (Exception e)
						{
							SWLogger.Error(Path.GetFileName(PathName) + " - " + configurationName + ": Cannot set " + kv.Key + ": " + e.Message);
						}
					}
					// The model is rebuilt and checked once more after the fallback. Anything
					// still differing is logged as an error; nothing is thrown.
					RebuildIfNeeded();
					dict = SetConfigurationParametersIntegrityCheck(configurationName, keys, values);
					if (dict.Any())
					{
						SWLogger.Error(Path.GetFileName(PathName) + " - " + configurationName + ": Could not set following parameters: " + string.Join(", ", dict.Keys));
					}
				}
			}
		}

		private Dictionary<string, string> SetConfigurationParametersIntegrityCheck(string configurationName, string[] keys, string[] values)
		{
			string[] names;
			string[] v;
			ConfigurationManager.GetConfigurationParameters(configurationName, out names, out v);
			Dictionary<string, string> valuesToSet = new Dictionary<string, string> { };
			for (int i = 0; i < keys.Length; i++)
			{
				string key = keys[i];
				int index = Array.IndexOf(names, key);
				if (index == -1)
				{
					// Search for longest key match, e.g from D2@Fillet1@Body_shaft_011@SPUR_GEAR-PINION_2_0233_7Z_16Z_6P_34DP_14d5.SLDPRT to D2@Fillet1@Body_shaft_011@SPUR_GEAR-PINION_2_0233_7Z_16Z_6P_34DP_14d5.Part
					string[] split = key.Split('@');
					// Only keys with three or more '@' parts are shortened. A key such as
					// "D1@Sketch1" has nothing to drop and stays unmatched.
					if (split.Length > 2) // number + name so we need to split at least in 3 parts
					{
						key = split[0] + "@" + split[1];
						index = Array.IndexOf(names, key);
					}
				}
				if (index == -1)
				{
					SWLogger.Warn(Path.GetFileName(PathName) + "-" + configurationName + ": Parameter " + key + " was not found on the document by GetConfigurationParameters.");
					continue;
				}
				if (index >= v.Count())
				{
					throw new IndexOutOfRangeException("Index is out of range for this parameters!");
				}
				// Both the stored value and the requested value must parse as plain decimals with
				// the invariant culture. If either fails to parse, the pair is not compared and
				// the key is not reported.
				bool v1 = double.TryParse(v[index], NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double d1);
				bool v2 = double.TryParse(values[i], NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double d2);

				if (v1 && v2)
				{
					//ignore small differences 
					if (Math.Abs(d1 - d2) > 0.01)
					{
						valuesToSet.Add(key, values[i]);
						SWLogger.Warn($"{Path.GetFileName(PathName)}-{configurationName}: Parameter {key} not set with new value ({d2}). Old value remains ({d1})");
					}
				}
			}
			// The returned dictionary holds only the keys whose read-back value still differs from
			// the request. An empty result means every comparable parameter took its new value.
			return valuesToSet;
		}


		/// <summary>
		/// Gets all the features in this model document. Overriden in derivatives.
		/// </summary>
		/// <param name="visibleOnly">true for only visible, false for all</param>
		/// <returns></returns>
		public virtual List<Feature> GetFeatures(bool visibleOnly = true)
		{
			return new List<Feature>();
		}

		/// <summary>
		/// Gets a list of all attribute features in this model document, regardless if they're suppressed or not.
		/// </summary>
		/// <returns></returns>
		public virtual List<Attribute> GetAllAttributes()
		{
			var attributes = new List<Attribute>();
			var objs = _modelDoc.FeatureManager.GetFeatures(true) as object[];

			foreach (var dispatch in objs)
			{
				var feature = dispatch as SolidWorks.Interop.sldworks.Feature;
				if (feature == null) continue;
				var attributeDispatch = feature.GetSpecificFeature2() as SolidWorks.Interop.sldworks.Attribute;
				if (attributeDispatch == null) continue;
				attributes.Add(new Attribute(attributeDispatch, SWInstance));
			}
			return attributes;
		}

		public void HideComponents(List<string> selectionStrings)
		{
			foreach (string selString in selectionStrings)
			{
				SelectByID(selString, "COMPONENT", true, 0);
				_modelDoc.HideComponent2();
			}
		}

		/// <summary>
		/// Deletes all features that are suppressed in this model document except they are that we don't want to touch at the moment
		/// </summary>
		public void DeleteAllSuppressedFeatures(IEnumerable<string> exceptFeaturetypes, IEnumerable<string> exceptFeatureNames, bool topLevelOnly = true, int deleteOptions = 1)
		{
			try
			{
				var features = (_modelDoc.FeatureManager.GetFeatures(topLevelOnly) as object[]).Cast<SolidWorks.Interop.sldworks.Feature>();
				if (features == null) throw new SWAPIException("GetFeatures returned nullptr!");

				var suppressedFeaturesToDelete = new List<SolidWorks.Interop.sldworks.Feature>();

				foreach (var feature in features)
				{
					// Features are skipped when their name or their type name is in an exception
					// list, and also when they are not suppressed. A null exception list excludes
					// nothing.
					if (exceptFeatureNames != null && exceptFeatureNames.Contains(feature.Name))
						continue;

					var featuretypename = feature.GetTypeName2();
					if (exceptFeaturetypes != null && exceptFeaturetypes.Contains(featuretypename)) continue;
					if (!feature.IsSuppressed()) continue;

					suppressedFeaturesToDelete.Add(feature);
				}

				// Query equations that contain "...@featurename.Part"
				var featureNames = suppressedFeaturesToDelete.Select((f) => f.Name).ToList(); // runtime optimization 
				var deletedEquations = new List<string>();

				// First, delete equations. If we do that after deleting features, nested links are broken, and errors pop out
				SolidWorks.Interop.sldworks.EquationMgr equationMgr = _modelDoc.GetEquationMgr();

				// Equations are walked from the last index down to the first, so deleting index i
				// does not shift the equations still to be visited.
				for (int i = equationMgr.GetCount() - 1; i >= 0; i--)
				{
					var equation = equationMgr.get_Equation(i);
					// An equation counts as depending on a feature when its text contains
					// "@<feature name>\"", meaning the feature name appears just before a closing
					// quote.
					bool isTransitive = featureNames.Any((fn) => equation.Contains("@" + fn + "\""));

					if (isTransitive)
					{
						equationMgr.Delete(i);
						deletedEquations.Add(equation);
					}
				}


				// The features are deleted in one multi-selection. If none could be selected,
				// nothing is deleted.
				if (_modelDoc.Extension.MultiSelect2(suppressedFeaturesToDelete.ToArray(), false, null) > 0)
				{
					_modelDoc.Extension.DeleteSelection2((int)deleteOptions);
				}


			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		public void UnsuppressFeatures(IEnumerable<Feature> features)
		{
			// A null entry throws before anything is selected. When nothing could be selected, no
			// unsuppress is attempted.
			if (features.Any((f) => f == null)) throw new SWAPIException("Some of the features in list are null!");
			var featureList = features.Select((f) => f._feature);
			int selected = _modelDoc.Extension.MultiSelect2(featureList.ToArray(), false, null);
			if (selected == 0)
				return;
			if (!UnsuppressSelection())
				SWLogger.Error("Failed to unsuppress selection!");
		}

		public void SuppresFeatures(IEnumerable<Feature> features)
		{
			if (features.Any((f) => f == null)) throw new SWAPIException("Some of the features in list are null!");

			var list = features.ToList();
			int alreadySuppressed = list.Count((f) => f.IsSupressed);
			if (alreadySuppressed > 0) SWLogger.Warn($"{alreadySuppressed} of {list.Count} features are already suppressed.");
			// If every feature is already suppressed, nothing is selected or changed.
			if (alreadySuppressed == list.Count) return;

			var featureList = features.Select((f) => f._feature);
			int selected = _modelDoc.Extension.MultiSelect2(featureList.ToArray(), false, null);
			if (selected == 0)
				return;
			if (!SuppressSelection())
				SWLogger.Error("Failed to suppress selection!");
		}

		public void SuppressAllFeatures()
		{
			var features = FeatureManager.GetFeatures(false);
			string[] exceptFeatures = new string[]
			{
				"Favorites",
				"History",
				"Selection Sets",
				"Sensors",
				"Design Binder",
				"Annotations",
				"Lights, Cameras and Scene",
				"Solid Bodies",
				"Surface Bodies",
				"Ambient",
				"Directional1",
				"Design Table",
				"Comments",
				"Equations",
				"Material < not specified >",
				"Front",
				"Top",
				"Origin",
				"Tables",
				"Axis X",
				"Axis Y"
			};

			var toSuppress = new List<Feature>();
			foreach (var f in features)
			{
				// Features whose name contains "__EndTag__" and the fixed tree folders listed
				// above are never suppressed.
				if (f.Name.Contains("__EndTag__"))
				{
					continue;
				}

				if (exceptFeatures.Contains(f.Name)) continue;
				toSuppress.Add(f);
			}

			SuppresFeatures(toSuppress);
		}

		/// <summary>
		/// Before you call this function, call SelectFeature to select the features you want to suppress.
		/// </summary>
		/// <returns></returns>
		public bool SuppressSelection()
		{
			return _modelDoc.EditSuppress2();
		}

		/// <summary>
		/// Before you call this function, call SelectFeature to select the features you want to unsuppress.
		/// </summary>
		/// <returns></returns>
		public bool UnsuppressSelection()
		{
			return _modelDoc.EditUnsuppress2();
		}

		/// <summary>
		/// Rebuilds the part or assembly.
		/// </summary>
		/// <param name="topLevelOnly">True for model only, false for model and all features.</param>
		/// <returns>True for Success, false for failure.</returns>
		public bool ForceRebuild(bool topLevelOnly = true)
		{
			try
			{
				return _modelDoc.ForceRebuild3(topLevelOnly);
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		/// <summary>
		/// Renames a component in an assembly document
		/// </summary>
		/// <param name="swComp"></param>
		/// <param name="newName"></param>
		public void RenameComponent(Component swComp, string newName)
		{
			swComp.Select(false, SelectionManager.CreateSelectData());
			int result = _modelDoc.Extension.RenameDocument(newName);
			if (result != 0) throw new SWAPIException("RenameComponent failed: " + result);
		}

		/// <summary>
		/// Renames this currently active model document. This method must be called when that document is active
		/// </summary>
		/// <param name="Name"></param>
		public int RenameDocument(string Name)
		{
			return _modelDoc.Extension.RenameDocument(Name);
		}

		/// <summary>
		/// Creates a render material from a p2m file
		/// </summary>
		/// <param name="p2mPath"></param>
		/// <param name="rootModelDoc">This model document reference instance is assigned to render material's RootModelDoc property</param>
		/// <param name="component">The component that render material belongs in assembly / sub assembly component. Optional. If null, it's assumed to be a part render material</param>
		public RenderMaterial CreateRenderMaterial(string p2mPath, ModelDocument rootModelDoc, Component component = null)
		{
			var dispatch = _modelDoc.Extension.CreateRenderMaterial(p2mPath);
			if (dispatch == null) return null;
			return new RenderMaterial(dispatch, rootModelDoc, SWInstance, component);
		}

		/// <summary>
		/// Returns a Decal object by ID number in integer form
		/// </summary>
		/// <param name="decalId">If you want to get first one, ID is 0</param>
		/// <returns></returns>
		public Decal GetDecal(int decalId, ModelDocument rootModelDoc, Component component = null)
		{
			var dispatch = _modelDoc.Extension.GetDecal(decalId, "");
			if (dispatch == null) return null;
			return new Decal(dispatch, rootModelDoc, SWInstance, component);
		}

		/// <summary>
		/// Creates a new Decal object on which can then be associated with entities in the model document
		/// , and other attributes can be assigned
		/// </summary>
		/// <returns></returns>
		public Decal CreateDecal(ModelDocument rootModelDoc, Component component = null)
		{
			var dispatch = _modelDoc.Extension.CreateDecal();
			if (dispatch == null) return null;
			return new Decal(dispatch, rootModelDoc, SWInstance, component);
		}

		/// <summary>
		/// Creates a new texture object that can then be assigned to a decal object
		/// </summary>
		/// <returns></returns>
		public Texture CreateTexture(string fileName, double scale, double angle, bool blend)
		{
			var dispatch = _modelDoc.Extension.CreateTexture(fileName, scale, angle, blend);
			if (dispatch == null) return null;
			return new Texture(dispatch);
		}

		/// <summary>
		/// Deletes all the decals in this model document
		/// </summary>
		/// <returns></returns>
		public bool DeleteAllDecals()
		{
			return _modelDoc.Extension.DeleteAllDecals();
		}

		/// <summary>
		/// You must add decals, then reassign their material IDs, and then update this part in Evaluation Tree using UpdateRenderMaterialsInSceneGraph
		/// </summary>
		/// <param name="decal"></param>
		/// <returns>Index of the added decal as output returned from the <see cref="AddDecal"/> as ulong</returns>
		public int AddDecal(Decal decal)
		{
			try
			{
				// pw1 is 0 or greater on success. Both a failed add and an exception return -1.
				int pw1; //Index number of the entity to which the added Decal is assigned. 0 or greater when succeeded. -1 when error.
				var rawDecal = decal.AsNative() as SolidWorks.Interop.sldworks.Decal;
				if (_modelDoc.Extension.AddDecal(rawDecal, out pw1))
				{
					return pw1;
				}
				else
					return -1;
			}
			catch (Exception)
			{
				return -1;
			}
		}

		/// <summary>
		/// You can update it using UpdateRenderMaterialsInSceneGraph, so that you can see result change in Evaluation Tree
		/// </summary>
		/// <param name="decalId">The index number of the Decal. Starts from 0. Use GetFirstDecal or GetNextDecal to obtain this number, or in AddDecal it returns it too.</param>
		/// <param name="reassignIdsAndInvalidate">Indicates if other decals’ Index values should be reassigned after this Decal is deleted.</param>
		/// <returns></returns>
		public bool DeleteDecal(int decalId, bool reassignIdsAndInvalidate = false)
		{
			return _modelDoc.Extension.DeleteDecal(decalId, reassignIdsAndInvalidate);
		}

		/// <summary>
		/// Deletes specified render material.
		/// </summary>
		/// <param name="materialId"></param>
		/// <returns></returns>
		public bool DeleteRenderMaterial(ulong materialId)
		{
			// The 64-bit id carries both material words. The low 32 bits become pw1 and the high
			// 32 bits become pw2. For example, 0x0000000500000003 gives pw1 = 3 and pw2 = 5.
			int pw1 = (int)(materialId & 0xFFFFFFFF);
			int pw2 = (int)(materialId >> 32);

			var pw1s = new int[] { pw1 };
			var pw2s = new int[] { pw2 };

			return _modelDoc.Extension.DeleteDisplayStateSpecificRenderMaterial(pw1s, pw2s);
		}

		public RenderMaterial GetMaterial(ulong id, Configuration configuration = null)
		{
			if (configuration == null)
				configuration = GetActiveConfiguration();

			var dispatch = _modelDoc.Extension.GetMaterial((int)id, configuration.Name);
			if (dispatch == null) return null;
			return new RenderMaterial(dispatch, this, SWInstance);
		}

		/// <summary>
		/// Remove the RenderMaterial and all of the entities linked to it
		/// </summary>
		/// <param name="material"></param>
		/// <returns></returns>
		public bool DeleteRenderMaterial(RenderMaterial material)
		{
			// Entities are detached from the material before the display-state entry is deleted.
			material.GetMaterialIds(out int pw1, out int pw2);
			var pw1s = new int[] { pw1 };
			var pw2s = new int[] { pw2 };
			material.RemoveAllEntities();
			return _modelDoc.Extension.DeleteDisplayStateSpecificRenderMaterial(pw1s, pw2s);
		}

		/// <summary>
		///  Checks if any selected objects will change after rebuilding this model document
		/// </summary>
		/// <returns>True if any selected objects will change after rebuilding. False if not.</returns>
		public bool NeedsRebuild()
		{
			return _modelDoc.Extension.NeedsRebuild2 != (int)swNeedRebuild_e.swNeedRebuild_False;
		}

		/// <summary>
		/// Rebuilds the part or assembly if model is out of date.
		/// </summary>
		/// <returns>True for Success, false for failure.</returns>
		public bool RebuildIfNeeded()
		{
			// Rebuild is called only when the model reports that it needs one. An up-to-date model
			// counts as success.
			return !NeedsRebuild() || Rebuild();
		}

		/// <summary>
		/// Rebuilds the part or assembly.
		/// </summary>
		/// <returns>True for Success, false for failure.</returns>
		public bool Rebuild()
		{
			try
			{
				return _modelDoc.SW_Rebuild();
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		/// <summary>
		/// Rebuilds the part or assembly. Rebuilds myself without affecting children.
		/// </summary>
		/// <returns>True for Success, false for failure.</returns>
		public bool Rebuild(RebuildOptions opts)
		{
			try
			{
				return _modelDoc.Extension.Rebuild((int)opts);
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		public void WindowRedraw()
		{
			_modelDoc.WindowRedraw();
		}

		/// <summary>
		/// Saves a defeatured version of this part or assembly
		/// </summary>
		/// <param name="file"> File name for the new defeatured version of this part or assembly. </param>
		/// <returns>True if the defeatured version is saved, false if not.</returns>
		public bool SaveDefeatured(string file)
		{
			try
			{
				return _modelDoc.Extension.SaveDeFeaturedFile(file);
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		/// <summary>
		/// Sets whether or not this part or assembly is dirty (i.e., if it needs to be saved).
		/// </summary>
		public void SetSaveFlag()
		{
			_modelDoc.SetSaveFlag();
		}

		/// <summary>
		/// Saves this part or assembly.
		/// </summary>
		/// <param name="options">Save options</param>
		/// <returns>True for Success, false for failure.</returns>
		public bool Save(int options = (int)swSaveAsOptions_e.swSaveAsOptions_Silent)
		{
			try
			{
				// A document that has never been saved has no path. That case throws inside the
				// try, so it is logged and reported as false.
				if (string.IsNullOrEmpty(PathName)) throw new SWAPIException("Cannot save in memory model document without setting path name first!");
#pragma warning disable CS0618 // Type or member is obsolete
				return _modelDoc.SW_Save(options);
#pragma warning restore CS0618 // Type or member is obsolete
			}
			catch (Exception)
			{
				SWLogger.Error("Document " + PathName + " save failed");
				return false;
			}
		}

		/// <summary>
		/// Saves this part or assembly.
		/// </summary>
		/// <param name="savePath">File path.</param>
		/// <param name="options">Save options</param>
		/// <returns>True for Success, false for failure.</returns>
		public bool SaveAs(string savePath, int options = (int)(swSaveAsOptions_e.swSaveAsOptions_Silent | swSaveAsOptions_e.swSaveAsOptions_Copy))
		{
			try
			{
				string dir = Path.GetDirectoryName(savePath);
				if (!Directory.Exists(dir))
				{
					Directory.CreateDirectory(dir);
				}

				// An existing target file is deleted before saving, so an older file is never left
				// in place if the save fails.
				if (File.Exists(savePath))
					File.Delete(savePath);

				return _modelDoc.SW_SaveAs(savePath, options, swSaveAsVersion_e.swSaveAsCurrentVersion);
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		public bool SaveAs3Raw(string savePath, int options = 3, int version = (int)swSaveAsVersion_e.swSaveAsCurrentVersion)
		{
			try
			{
				int errs = 0;
				int warns = 0;
				return _modelDoc.Extension.SaveAs3(savePath, version, options, null, null, ref errs, ref warns);
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}

		}

		/// <summary>
		/// Saves this part or assembly as something
		/// </summary>
		/// <param name="savePath">File path.</param>
		/// <param name="exportPdfData">ExportPdfData variable if exporting drawing to pdf and advance options are required. Otherwise use 0.</param>
		/// <param name="saveWithReferencesOptions">Null for no used advanced options which will cause iToolbox components to be broken when opening
		/// If you want the advanced save as options to work in this SaveAs3 method, you need to first call ExportAndReadSaveWithReferences to create the file,
		/// and this value to the method. If -1 no this is not used.</param>
		/// <param name="options">Save options</param>
		/// <param name="version">Different versions of swSaveAsVersion_e.swSaveAsCurrentVersion. 0 for current version.</param>
		/// <returns>True for Success, false for failure.</returns>
		public bool SaveAs3(string savePath, int options = (int)(swSaveAsOptions_e.swSaveAsOptions_Silent | swSaveAsOptions_e.swSaveAsOptions_Copy), int version = (int)swSaveAsVersion_e.swSaveAsCurrentVersion, SW_API.Data.ExportPdf exportPdfData = null, int saveWithReferencesOptions = 0)
		{
			try
			{
				string dir = Path.GetDirectoryName(savePath);
				if (!Directory.Exists(dir))
				{
					Directory.CreateDirectory(dir);

				}

				if (File.Exists(savePath))
					File.Delete(savePath);

				object saveWithReferencesData = null;
				// -1 means no advanced save-with-references data. Any other value is passed to
				// GetAdvancedSaveAsOptions.
				if (saveWithReferencesOptions != -1)
					saveWithReferencesData = _modelDoc.Extension.GetAdvancedSaveAsOptions(saveWithReferencesOptions);

				// When no PDF data is supplied, the instance's default export data is used, so
				// SaveAs3 always receives a PDF data object.
				if (exportPdfData == null)
					exportPdfData = SWInstance.GetExportPdfData();

				int errs = 0;
				int warns = 0;
				return _modelDoc.Extension.SaveAs3(savePath, version, options, exportPdfData._data, saveWithReferencesData, ref errs, ref warns);
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}

		}

		/// <summary>
		/// If worker instance, only closes the doc. If main instance, quits the app
		/// </summary>
		public void Close()
		{
			if (_modelDoc != null) // Check if already closed/released
			{
				// Title reads from the COM document, so it must be captured before Dispose
				// releases it.
				var title = Title;
				Dispose();
				SWInstance?.CloseDoc(title);
			}
		}

		/// <summary>
		/// Be very careful using this function, because it releases default managers eg. FeatureManager, SketchManager etc.
		/// </summary>
		/// <param name="releaseMode"></param>
		public void DisposeAndRelease(ReleaseMode releaseMode = ReleaseMode.RM_FINAL_RELEASE)
		{
			// A local reference is kept because _modelDoc is no longer usable after Dispose.
			var modeldoc = _modelDoc;
			// The base release is switched off so that Dispose leaves the COM object alone. This
			// method then releases it itself, using the mode requested by the caller. RM_NONE
			// skips the release entirely.
			ComObjectReleaseMode = ReleaseMode.RM_NONE;
			Dispose();
			SWInstance = null;
			if (releaseMode == ReleaseMode.RM_FINAL_RELEASE)
				Marshal.FinalReleaseComObject(modeldoc);
			else if (releaseMode == ReleaseMode.RM_RELEASE)
				Marshal.ReleaseComObject(modeldoc);
			modeldoc = null;
		}
		/// <summary>
		/// Potential memory leak if not release the com object(s) after call GC.Collect
		/// </summary>
		/// <param name="releaseMode"></param>
		public void CloseAndRelease(ReleaseMode releaseMode = ReleaseMode.RM_FINAL_RELEASE)
		{
			if (_modelDoc != null) // Check if already closed/released
			{
				// Unsaved documents have no path, so the title is used to name the document for
				// CloseDoc.
				var path = _modelDoc.GetPathName();
				if (string.IsNullOrEmpty(path))
					path = Title;
				var modeldoc = _modelDoc;
				ComObjectReleaseMode = ReleaseMode.RM_NONE;
				Dispose();
				SWInstance?._sldWorks.CloseDoc(path);
				SWInstance = null;
				if (releaseMode == ReleaseMode.RM_FINAL_RELEASE)
					Marshal.FinalReleaseComObject(modeldoc);
				else if (releaseMode == ReleaseMode.RM_RELEASE)
					Marshal.ReleaseComObject(modeldoc);
				modeldoc = null;
			}
		}

		/// <summary>
		/// Void potential memory leak by releasing com objects from memory
		/// If it's last document, then quit the app.
		/// It's faster than close and release, close and release
		/// Can be used issues after clean installation.
		/// </summary>
		/// <param name="releaseMode"></param>
		public void QuitDoc(ReleaseMode releaseMode = ReleaseMode.RM_FINAL_RELEASE)
		{
			if (_modelDoc != null) // Check if already closed/released
			{
				var path = _modelDoc.GetPathName();
				if (string.IsNullOrEmpty(path))
					path = Title;
				var modeldoc = _modelDoc;
				// This follows the same order as CloseAndRelease. The base release is disabled,
				// then Dispose runs, then the document is quit by path or title, then the
				// reference is released as requested.
				ComObjectReleaseMode = ReleaseMode.RM_NONE;
				Dispose();
				SWInstance?._sldWorks.QuitDoc(path);
				SWInstance = null;
				if (releaseMode == ReleaseMode.RM_FINAL_RELEASE)
					Marshal.FinalReleaseComObject(modeldoc);
				else if (releaseMode == ReleaseMode.RM_RELEASE)
					Marshal.ReleaseComObject(modeldoc);
				modeldoc = null;
			}
		}
		/// <summary>
		/// Close this model document, and nullify the internal _modelDoc interop object
		/// And finally call GC.Collect
		/// This can lead so memory leak?
		/// </summary>
		public void CloseAndDispose()
		{
			if (_modelDoc != null) // Check if already closed/released
			{
				var title = Title;
				Dispose();
				SWInstance?._sldWorks.CloseDoc(title);
				SWInstance = null;
			}
			// The collection runs even when the document was already closed, so that freed
			// wrappers are finalized before this method returns.
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		/// <summary>
		/// Zoom to fit all of model in active view
		/// </summary>
		public void ZoomToFit()
		{
			try
			{
				_modelDoc.ViewZoomtofit2();
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		/// <summary>
		/// Hide feature manager menu from this current model's view
		/// </summary>
		/// <param name="hide"></param>
		public bool HideFeatureManager(bool hide = true)
		{
			try
			{
				return _modelDoc.Extension.HideFeatureManager(hide);
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		/// <summary>
		/// Gets the first feature in feature tree for this document
		/// </summary>
		/// <returns></returns>
		public Feature FirstFeature()
		{
			try
			{
				var featureDispatch = _modelDoc.FirstFeature() as SolidWorks.Interop.sldworks.Feature;
				if (featureDispatch == null) throw new SWAPIException("Failed to get model document first feature.");
				return new UnknownFeature(featureDispatch, SWInstance);
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		public RefPlane GetSystemRefPlane(RefPlane.SystemPlaneType systemPlaneType)
		{
			try
			{
				RefPlane foundRefPlane = null;
				if (systemPlaneType == RefPlane.SystemPlaneType.Top)
				{
					foundRefPlane = TopPlane;
				}

				else if (systemPlaneType == RefPlane.SystemPlaneType.Front)
				{
					foundRefPlane = FrontPlane;
				}
				else if (systemPlaneType == RefPlane.SystemPlaneType.Right)
				{
					foundRefPlane = RightPlane;
				}
				return foundRefPlane;
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		private void InitBaseFeatures()
		{
			try
			{
				// The planes are the first three RefPlane features in tree order (front, top and
				// right), stored as top, front and right. The walk stops at the feature named
				// Origin, so planes after it are never reached. If fewer than three planes come before it, the remaining
				// slots stay null.
				_basicPlanes = new RefPlane[3];
				_featureOrigin = null;
				int planeCount = 0;

				// Iterate on base features
				for (Feature basef = FirstFeature(); basef != null; basef = basef.GetNext())
				{
					var sname = basef.Name; // Get the name of the feature

					if (basef.TypeName == "RefPlane") // if the feature is a reference plane
					{
						// Add it to the planes array
						if (planeCount == 0)
						{
							_basicPlanes[1] = basef.GetSpecificFeature<RefPlane>(true);
						}
						else if (planeCount == 1)
						{
							_basicPlanes[0] = basef.GetSpecificFeature<RefPlane>(true);
						}
						else if (planeCount == 2)
						{
							_basicPlanes[2] = basef.GetSpecificFeature<RefPlane>(true);
						}
						planeCount++;
					}
					else if (sname == "Origin")
					{
						// Add the origin feature
						_featureOrigin = basef;
						break;
					}
				}
			}
			catch (Exception ex)
			{
				throw new SWAPIException("InitBaseFeatures failed!", ex);
			}
		}

		/// <summary>
		/// Checks if given configuration name is found on this model document.
		/// Cannot detect configurations that are suppressed
		/// </summary>
		/// <param name="configurationName"></param>
		/// <returns></returns>
		public bool ContainsConfiguration(string configurationName)
		{
			try
			{
				var arrayObj = SWExtension.SW_GetConfigurationNames(_modelDoc);
				if (arrayObj == null)
					return false;
				return arrayObj.Contains(configurationName);
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		public string ActiveConfigurationName()
		{
			return ((dynamic)_modelDoc.GetActiveConfiguration()).Name;
		}

		public Configuration GetActiveConfiguration()
		{
			var configuration = _modelDoc.GetActiveConfiguration() as SolidWorks.Interop.sldworks.Configuration;
			if (configuration == null) return null;
			return new Configuration(configuration, this, SWInstance);
		}

		/// <summary>
		/// Shows named configuration in this model
		/// </summary>
		/// <param name="configurationName"></param>
		/// <returns>True for success, false for failure...</returns>
		public bool ShowConfiguration(string configurationName)
		{
			try
			{
				// If the configuration is already active, the method returns true without calling
				// into the document.
				if (ActiveConfigurationName() == configurationName)
				{
					return true;
				}
				if (_modelDoc.GetConfigurationByName(configurationName) != null)
				{
					return _modelDoc.ShowConfiguration2(configurationName) == true;
				}
				return false;
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		/// <summary>
		/// Gets an array of configuration names in this model document
		/// </summary>
		/// <returns></returns>
		public string[] GetConfigurationNames()
		{
			try
			{
				return (string[])_modelDoc.GetConfigurationNames();
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		/// <summary>
		/// Gets the number of configurations in this model document
		/// </summary>
		/// <returns></returns>
		public int GetConfigurationCount()
		{
			return _modelDoc.GetConfigurationCount();
		}

		/// <summary>
		/// Retrieves the configuration interop by name in this model document
		/// </summary>
		/// <param name="configurationName"></param>
		/// <returns></returns>
		public Configuration GetConfiguration(string configurationName)
		{
			try
			{
				// The configuration gets a fresh typed wrapper of this document, created from the
				// same COM object.
				return new Configuration(_modelDoc.GetConfigurationByName(configurationName), (dynamic)FromSldWorksInterop(_modelDoc, SWInstance), SWInstance);
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		/// <summary>
		/// Deletes the configuration defined by name in this model document
		/// </summary>
		/// <param name="configurationName"></param>
		/// <returns></returns>
		public bool DeleteConfiguration(string configurationName)
		{
			try
			{
				string current = ActiveConfigurationName();
				// The active configuration cannot be deleted, so another one is shown first. First
				// throws when no other configuration exists.
				if (configurationName == current)
				{
					// Can't delete configuration if it's currently active
					var first = GetConfigurationNames().First(c => c != configurationName);
					ShowConfiguration(first);
				}
				if (_modelDoc.GetConfigurationByName(configurationName) != null)
				{
					return _modelDoc.DeleteConfiguration2(configurationName);
				}
				return false;
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		/// <summary>
		/// Delete section of configuration. Configurations need to be active on the document to be successfully deleted. Hint: Use ShowConfiguration on pointer in query.
		/// </summary>
		/// <param name="configurationNames"></param>
		/// <returns></returns>
		public bool DeleteConfigurations(IEnumerable<string> configurationNames)
		{
			try
			{
				var configs = new List<SolidWorks.Interop.sldworks.Configuration>();

				foreach (var configName in configurationNames)
				{
					var config = GetConfiguration(configName);
					configs.Add(config._configuration);
				}

				if (_modelDoc.Extension.MultiSelect2(configs.ToArray(), false, null) == 0) return false;

				// Absorbed and child items are deleted together with the selected configurations.
				int delete = (int)(swDeleteSelectionOptions_e.swDelete_Absorbed | swDeleteSelectionOptions_e.swDelete_Children);

				return _modelDoc.Extension.DeleteSelection2(delete);
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		/// <summary>
		/// Adds new configuration to this document where it copies everything from base configuration
		/// </summary>
		/// <param name="configurationName"></param>
		/// <param name="baseConfigurationName"></param>
		/// <returns></returns>
		public Configuration AddConfiguration(string configurationName, string baseConfigurationName)
		{
			try
			{
				// The new configuration is copied from whichever configuration is active, so the
				// base must be shown first. If ShowConfiguration fails, the copy comes from the
				// configuration that was already active.
				ShowConfiguration(baseConfigurationName);
				var configurationDispatch = _modelDoc.AddConfiguration3(configurationName, "", "", 4);
				if (configurationDispatch == null) throw new SWAPIException("Failed to create configuration " + configurationName);
				return new Configuration(configurationDispatch, (dynamic)FromSldWorksInterop(_modelDoc, SWInstance), SWInstance);
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		/// <summary>
		/// Mostly same method is AddConfiguration2, but returns IConfiguration interface instead
		/// </summary>
		/// <param name="name"></param>
		/// <param name="comment"></param>
		/// <param name="alternateName"></param>
		/// <param name="options"></param>
		/// <param name="parentConfigName"></param>
		/// <param name="description"></param>
		/// <returns></returns>
		public Configuration AddDerivedConfiguration(string name, string comment, string alternateName, ConfigurationOptions2 options, string parentConfigName, string description)
		{
			try
			{
				return ConfigurationManager.AddConfiguration(name, comment, alternateName, options, parentConfigName, description);
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		/// <summary>
		/// Deletes currently selected objects
		/// </summary>
		public bool DeleteSelection(bool quiet = true, bool children = false)
		{
			try
			{
				// Bit 2 deletes without prompting and bit 1 also deletes children. For example,
				// quiet with children gives 3.
				int option = 0;
				if (quiet)
				{
					option |= 2;
				}
				if (children)
				{
					option |= 1;
				}
				return _modelDoc.Extension.DeleteSelection2(option);
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		/// <summary>
		/// Adds a dimension for this model document. You must call methods and set selected objects before this
		/// @return true if successful, false if fail
		/// </summary>
		/// <param name="dimTextPos">Position where dimension text will appear</param>
		/// <param name="dimensionType">Position where dimension text will appear</param>
		/// <returns>DisplayDimension object</returns>
		public DisplayDimension AddDimension(Vector3 dimTextPos, DimensionType dimensionType = DimensionType.LinearDimension)
		{
			// Ask for tolerance dialog, etc. Don't do this when they're first created
			var origDimToggle = SWInstance.GetUserPreferenceToggle(UserPreferenceToggle.InputDimValOnCreate);
			// Value input on creation is turned off while the dimension is placed. The original
			// setting is restored in finally, whether placement succeeds, returns null or throws.
			SWInstance.SetUserPreferenceToggle(UserPreferenceToggle.InputDimValOnCreate, false);
			try
			{
				dynamic dimObj;
				switch (dimensionType)
				{
					case DimensionType.HorLinearDimension:
						dimObj = _modelDoc.AddHorizontalDimension2(dimTextPos.X, dimTextPos.Y, dimTextPos.Z);
						break;
					case DimensionType.VertLinearDimension:
						dimObj = _modelDoc.AddVerticalDimension2(dimTextPos.X, dimTextPos.Y, dimTextPos.Z);
						break;
					case DimensionType.DiameterDimension:
						dimObj = _modelDoc.AddDiameterDimension2(dimTextPos.X, dimTextPos.Y, dimTextPos.Z);
						break;
					case DimensionType.LinearDimension:
						dimObj = _modelDoc.AddDimension2(dimTextPos.X, dimTextPos.Y, dimTextPos.Z);
						break;
					default:
						dimObj = _modelDoc.AddDimension2(dimTextPos.X, dimTextPos.Y, dimTextPos.Z);
						break;
				}
				if (dimObj == null)
				{
					SWLogger.Warn("Failed to add dimension!");
					return null;
				}
				return new DisplayDimension(dimObj as SolidWorks.Interop.sldworks.DisplayDimension);
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
			finally
			{
				SWInstance.SetUserPreferenceToggle(UserPreferenceToggle.InputDimValOnCreate, origDimToggle);
			}
		}

		/// <summary>
		/// Aligns all selected dimensions in an as-you-type operation. You must select a reference dimension and one or more others.
		/// If you select a reference dimension from the Feature Manager design tree, SelectByID causes the call to fail, regardless of item order.
		/// @param alignType Alignment option as defined in swsdDimensionAlignment_e
		/// @param spaceValue Distance between dimension text
		/// @return true if successful, false if not
		/// </summary>
		public bool AlignDimensions(AlignDimensionType alignType, double spaceValue)
		{
			return _modelDoc.Extension.AlignDimensions((int)alignType, spaceValue);
		}

		/// <summary>
		/// Adds a new layer to the document
		/// </summary>
		public void AddLayer(string name, LineWeights weight = LineWeights.NONE, LineStyles style = LineStyles.CONTINUOUS)
		{
			dynamic lm = (dynamic)_modelDoc.GetLayerManager(); // LayerMgr
			lm.AddLayer(name, "", 0, (int)style, (int)weight);
		}

		/// <summary>
		/// Insert a note and set the leader style
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public Note InsertNote(string text, string drawingView = "", LeaderStyle style = LeaderStyle.STRAIGHT, LeaderSide side = LeaderSide.LS_SMART,
			bool smartArrowHead = false, bool perpendicular = false, bool allaround = false, bool dasehed = false, double xPos = 0, double yPos = 0, double zPos = 0)
		{
			var noteObj = SWExtension.SW_InsertNote(_modelDoc, text);
			var annotation = (dynamic)noteObj.GetAnnotation();

			if (annotation != null)
			{
				annotation.SetLeader3((int)style, (int)side, smartArrowHead, perpendicular, allaround, dasehed);
				annotation.SetPosition2(xPos, yPos, zPos);
			}

			return new Note(noteObj);
		}

		/// <summary>
		/// Adds a comment to this model document.
		/// </summary>
		/// <param name="comment"></param>
		/// <returns></returns>
		public object AddComment(string comment)
		{
			var ret = _modelDoc.Extension.AddComment(comment);
			return ret;
		}

		public void AddCustomProperty(string name, CustomInfoType fieldType, string value, CustomPropertyAddOption overwriteExisting)
		{
			_modelDoc.Extension[""].Add3(name, (int)fieldType, value, (int)overwriteExisting);
		}

		public FlattenOperation GetFlattenOperation()
		{
			FlattenOperation op = new FlattenOperation(this)
			{
				FlattenFolder = _modelDoc.FeatureManager.GetFlatPatternFolder() as SolidWorks.Interop.sldworks.FlatPatternFolder
			};
			// When a flat pattern folder exists, it alone is returned and the features are not
			// scanned.
			if (op.FlattenFolder != null)
				return op;

			int count = _modelDoc.GetFeatureCount();
			// i runs from count down to 1, so count - i runs from 0 up to count - 1. Every
			// position from the end of the tree is visited once. For example, with count = 3 the
			// positions are 0, 1 and 2.
			for (int i = count; i >= 1; i--)
			{
				var feature = (SolidWorks.Interop.sldworks.Feature)_modelDoc.FeatureByPositionReverse(count - i);
				if (feature.GetTypeName2() == "FlatPattern")
				{
					op.FlattenFeatures.Add(feature.ToPublic(SWInstance));
				}
			}

			return op;
		}

		/// <summary>
		/// Queries the drawing view component(s) on which to insert the Table and inserts the general normal-view Table, specifying the position.
		/// @param useAnchorPoint [in] Indicates whether to use anchor point
		/// @param anchorType [in] Specify the anchor type of the table. 1 top left. 2 top right. 3 bottom right. 4 bottom left.
		/// @param xPos, yPos [in] Position of the Table
		/// @param tableTemplate [in] File path name of the Table template (*. sldtbt) of the General Table. 
		///     Specify an empty string ("") to use the default template.
		/// @param rows [in] Number of rows of the General Table
		/// @param columns [in] Number of columns of the General Table 
		/// </summary>
		public TableAnnotation InsertGeneralTableAnnotation(bool useAnchorPoint, TableAnchor anchorType, double x, double y, string tableTemplate, int rows, int columns)
		{
			try
			{
				var tableAnnotation = _modelDoc.Extension.InsertGeneralTableAnnotation(useAnchorPoint, x, y, (int)anchorType, tableTemplate, rows, columns);
				tableAnnotation.AnchorType = (int)anchorType;
				tableAnnotation.Anchored = useAnchorPoint;
				tableAnnotation.GetAnnotation().SetPosition2(x, y, 0);
				return new TableAnnotation(tableAnnotation);
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		public BomTableAnnotation InsertBomTable(string templateName, int posX, int posY, BomType bomType,
			string configurationName, bool hidden, NumberingType indentedNumberingType, bool detailedCutList)
		{
			try
			{
				var annotation = _modelDoc.Extension.InsertBomTable3(templateName, posX, posY, (int)bomType, configurationName, hidden,
					(int)indentedNumberingType, detailedCutList);

				if (annotation == null)
					return null;

				return new BomTableAnnotation(annotation);
			}
			catch (Exception e)
			{

				throw new SWAPIException(ExceptionEx.FunctionFailedError, e);
			}
		}

		public HashSet<ModelView> GetModelViews()
		{
			return _modelViews;
		}

		/// <summary>
		/// Rotates the named model view to display a specified 3D orientation.
		/// </summary>
		/// <param name="modelViewName">Name of the Name View. For standard views this is the name to used to match the enum name itself e.g StandardViews.IsometricView = "*Isometric"</param>
		public void ShowNamedView(string modelViewName, int ViewId = -1)
		{
			try
			{
				_modelDoc.ShowNamedView2(modelViewName, ViewId);
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		/// <summary>
		/// Rotates the active views around an axis through its center.
		/// </summary>
		/// <param name="xAngle">Angle of rotation (in degrees) around x-axis.</param>
		/// <param name="yAngle">Angle of rotation (in degrees) around y-axis.</param>
		/// Z-rotation is disabled, because result is usually not expected.	        
		public void RotateModelView(double xAngle, double yAngle)
		{
			try
			{
				ActiveView?.RotateAboutCenter(xAngle.ToRadians(), yAngle.ToRadians());
			}
			catch(Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		/// <summary>
		/// Translates the active views in the x- and y-directions, as specified.
		/// </summary>
		/// <param name="x">x-distance to translate, in meters.</param>
		/// <param name="y">y-distance to translate, in meters.</param>
		public void TranslateModelView(double x, double y)
		{
			try
			{
				ActiveView?.TranslateBy(x, y);
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}
		/// <summary>
		/// Zooms the active view in or out by a specified factor.
		/// </summary>
		/// <param name="factor">Factor by which to zoom. Values greater than 1 zoom in; values between 0 and 1 zoom out.</param>
		public void ZoomModelView(double factor)
		{
			try
			{
				ActiveView?.ZoomByFactor(factor);
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		/// <summary>
		/// Uses this camera for the active ModelView.
		/// The matrix transform for the active view will be set to the camera's transform, and for additional initializations done
		/// </summary>
		/// <param name="cameraName"></param>
		/// <returns></returns>
		public bool SetCameraOnActivewView(string cameraName)
		{
			try
			{
				return ActiveView?.SetCameraByName(cameraName) == true;
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		/// <summary>
		/// Saves the currently active model view, regardless of i he document is part, assemlby, or drawing
		/// Named views cannot be named the same as the Standard views or SW raises an error
		/// </summary>
		/// <param name="viewName">name of the new view, and it will automatically be activated after calling this function</param>
		public void NameView(string viewName)
		{
			try
			{
				_modelDoc.NameView(viewName);
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		/// <summary>
		/// Inserts a new camera for this document.
		/// This camera is not yet a part of any ModelView (unless set later using ModelView.SetCameraByName).
		/// </summary>
		/// <returns></returns>
		public Camera InsertCamera()
		{
			return new Camera(_modelDoc.Extension.InsertCamera(), SWInstance);
		}

		/// <summary>
		/// Deletes the given camera, as long as it's not the Default Camera.
		/// It is removed from any ModelView that uses.
		/// </summary>
		/// <param name="camera"></param>
		public void DeleteCamera(Camera camera)
		{
			var sm = SelectionManager;
			var selectData = sm.CreateSelectData();

			if (camera.Select(false, selectData))
			{
				DeleteSelection();
			}
		}

		/// <summary>
		/// Deletes the current scene in this model document including all the lights
		/// </summary>
		public void DeleteScene()
		{
			_modelDoc.Extension.DeleteScene();
		}

		/// <summary>
		/// Gets the scene name of this model document's current scene
		/// </summary>
		/// <returns></returns>
		public string GetSceneName()
		{
			return _modelDoc.SceneName;
		}

		/// <summary>
		/// Gets the scene user's name of this model document's current scene
		/// </summary>
		/// <returns></returns>
		public string GetSceneUserName()
		{
			return _modelDoc.SceneUserName;
		}

		/// <summary>
		/// Inserts standard views cameras
		/// </summary>
		/// <param name="standardViews"></param>
		/// <returns></returns>
		public List<Camera> InsertStandardViewCameras(string[] standardViews)
		{
			var cameras = new List<Camera>();

			// The feature manager is toggled once before all the views are captured, not once per
			// view.
			ToggleFeatureManager();

			foreach (var view in standardViews)
			{
				// A name that does not parse leaves standardView at 0, and that value is passed to
				// ShowNamedView2.
				Enum.TryParse<StandardViews>(view, out StandardViews standardView);
				_modelDoc.ShowNamedView2("", (int)standardView);
				ZoomToFit();
				ZoomToFit();
				ZoomModelView(1.0);
				RotateModelView(0, 0);
				TranslateModelView(0, 0);
				var camera = InsertCamera();
				// Each camera is named after the requested view string, so GetCameraByName can
				// find it later.
				camera.Name = view.ToString();
				cameras.Add(camera);
			}
			return cameras;

		}

		/// <summary>
		/// Gets the active camera in this model document
		/// </summary>
		/// <param name="isDefaultCamera">If true, camera was default camera where user clicked 'Use Default' when adding vision cameras at the start of the export dialog</param>
		/// <returns></returns>
		public Camera GetActiveCamera(out bool isDefaultCamera)
		{
			isDefaultCamera = false;
			var view = ActiveView;
			if (view != null)
			{
				// A view with no camera of its own is showing the default camera, so the camera
				// definition is returned with the flag set.
				if (view.Camera == null) // If active view doesn't have camera, it's not vision camera
				{
					isDefaultCamera = true;
					return new Camera(_modelDoc.Extension.GetCameraDefinition(), SWInstance);
				}

				return view.Camera;
			}
			return null;
		}

		/// <summary>
		/// Gets all the cameras in the current scene in this model document
		/// </summary>
		public List<Camera> GetCameras(out Camera activeCamera)
		{
			var cameras = new List<Camera>();

			// The default camera is always the first item in the list, even when no view is
			// active.
			var defaultCamera = new Camera(_modelDoc.Extension.GetCameraDefinition(), SWInstance);
			cameras.Add(defaultCamera);

			var view = ActiveView;
			if (view != null)
			{
				if (view.Camera == null) // If active view doesn't have camera, it's default camera view
				{
					activeCamera = defaultCamera;
				}
				else
				{
					activeCamera = view.Camera;
				}
			}
			else
			{
				activeCamera = null;
			}


			int count = _modelDoc.Extension.GetCameraCount();

			// The ModelView objects won't report back exactly the same instance for SetCamera
			// So we loop the camera and compare its name. Internally named cameras can't hold same name
			for (int i = 0; i < count; i++)
			{
				// Cameras are matched by name rather than by instance, because the view returns a
				// different wrapper for the same camera. When a match is found, the earlier active
				// wrapper is disposed and the listed one takes its place.
				var camera = new Camera(_modelDoc.Extension.GetCameraById(i), SWInstance);

				if (camera.Equals(activeCamera))
				{
					activeCamera.Dispose();
					activeCamera = camera;
				}

				cameras.Add(camera);
			}

			return cameras;
		}

		/// <summary>
		/// Gets a camera in the current scene in this model document
		/// </summary>
		/// <param name="name">name of the camera to find</param>
		/// <returns></returns>
		public Camera GetCameraByName(string name)
		{
			var cameras = GetCameras(out Camera activeView);

			foreach (var cam in cameras)
			{
				if (cam.Name == name)
				{
					activeView = cam;
					return activeView;
				}
			}
			return null; // Not found
		}

		public Camera GetCamera()
		{
			return GetCurrentViewAsCamera();
		}

		/// <summary>
		/// Returns the current view as a Camera object
		/// </summary>
		/// <param name="forcePerspective">Not used</param>
		/// <returns></returns>
		public Camera GetCurrentViewAsCamera(bool forcePerspective=false)
		{
			// The native active view is checked first, because the ActiveView lookup searches only
			// the views this wrapper has collected.
			if (_modelDoc.ActiveView == null) return null;

			var view = ActiveView;
			if (view.Camera != null) return view.Camera;

			var camera = _modelDoc.Extension.GetCameraDefinition();

			if (camera == null) return null;
			return new Camera(camera, SWInstance);
		}

		/// <summary>
		/// Get camera properties
		/// </summary>
		/// <returns></returns>
		public Camera GetCameraDefinition()
		{
			var camera = _modelDoc.Extension.GetCameraDefinition();
			if (camera == null) return null;
			return new Camera(camera, SWInstance);
		}

		public bool RunCommand(int commandID, string NewTitle)
		{
			return _modelDoc.Extension.RunCommand(commandID, NewTitle);
		}

		public void ToggleFeatureManager()
		{
			_modelDoc.Extension.RunCommand(2556, "");
		}

		/// <summary>
		/// Gets the next Model document that is open in this SW instance
		/// </summary>
		/// <returns></returns>
		public ModelDocument GetNext()
		{
			var nextDispatch = _modelDoc.GetNext(); // ModelDoc2
			if (nextDispatch == null)
				return null;
			return FromSldWorksInterop(nextDispatch as SolidWorks.Interop.sldworks.ModelDoc2, SWInstance);
		}

		public ModelView GetFirstModelView()
		{
			return _modelViews.FirstOrDefault();
		}

		public string GetActivePropertyManagerPage()
		{
			return _modelDoc.Extension.GetActivePropertyManagerPage() as string;
		}

		public int GetSelectedObjectCount(int mark)
		{
			return SelectionManager.GetSelectedObjectCount(mark);
		}

		public object GetSelectedObject(int index, int mark)
		{
			return SelectionManager.GetSelectedObject(index, mark);
		}

		///<summary> Will result in query error if something else is wrongly selected, e.g face... </summary>
		public Vertex GetSelectedVertex(int mark)
		{
			int count = SelectionManager.GetSelectedObjectCount(-1);
			if (count == 0) return null;
			// Selection indices start at 1. The count uses mark -1, so every selected object is
			// visited whatever its mark, and the first vertex found is returned.
			for (int i = 1; i <= count; i++)
			{
				var obj = SelectionManager.GetSelectedObject(i, mark) as SolidWorks.Interop.sldworks.Vertex;
				if (obj != null)
				{
					return new Vertex(obj, SWInstance);
				}
			}
			return null;
		}

		public bool GetSelectByIdSpecification(Entity entity, out string selectionString, out string objectType, out int type)
		{
			return SelectionManager.GetSelectByIdSpecification(entity, out selectionString, out objectType, out type);
		}

		public void GetObjectBySelectID(string selectionString)
		{
			_modelDoc.Extension.SelectByID2(selectionString, "FACE", -0.00697433509299117, 0.00085197071911125, 0.00599999999997181, false, 0, null, (int)swSelectOption_e.swSelectOptionDefault);
			((dynamic)_modelDoc.SelectionManager).GetSelectedObjectCount2(-1);
			((dynamic)_modelDoc.SelectionManager).GetSelectedObject6(1, -1);

		}

		public List<Face> GetSelectedFaces()
		{
			var list = new List<Face>();
			int count = GetSelectedObjectCount(-1);

			for (int i = 1; i <= count; i++)
			{
				var obj = GetSelectedObject(i, -1) as dynamic;
				if (obj != null)
				{
					var face = obj as SolidWorks.Interop.sldworks.Face2;
					if (face != null)
					{
						var newFace = new Face(face, SWInstance);
						list.Add(newFace);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Get all of the faces on this model.
		/// </summary>
		/// <param name="visibleOnly">If true, faces hidden in the fmd will be excluded from the search.</param>
		/// <returns></returns>
		public virtual List<Face> GetFaces(bool visibleOnly = true)
		{
			return new List<Face>();
		}

		/// <summary>
		/// Gets the corresponding entity in matching document
		/// </summary>
		/// <param name="entity"></param>
		/// <returns></returns>
		public Entity GetCorresponding(Entity entity)
		{
			object corresp = _modelDoc.Extension.GetCorresponding(entity.AsNativeObject());
			if (corresp == null)
				return null;

			return new Entity(corresp, SWInstance);
		}

		public List<Component> GetVertexComponents(Vertex input)
		{
			var components = new List<Component>();
			if (this is AssemblyDocument)
			{
				foreach (var component in (this as AssemblyDocument).GetComponentList(false, true))
				{
					var correspondingObject = component.GetCorrespondingObject(input._vertex);
					if (correspondingObject != null)
					{
						components.Add(component);
					}
				}
			}
			return components;
		}

		public Entity GetCorrespondingEntity(Entity input)
		{
			object corresp = _modelDoc.Extension.GetCorrespondingEntity(input.AsNativeObject());
			if (corresp == null)
				return null;

			return new Entity(corresp, SWInstance);
		}

		public List<Entity> GetSelectedEntities(int mark = -1)
		{
			var list = new List<Entity>();
			int count = GetSelectedObjectCount(mark);
			for (int i = 1; i <= count; i++)
			{
				var obj = GetSelectedObject(i, mark);
				if (obj != null)
				{
					var entity = new Entity(obj, SWInstance);
					list.Add(entity);
				}
			}
			return list;
		}

		/// <summary>
		/// Gets the byte array reference of this model document object
		/// </summary>
		/// <param name="swObject"></param>
		/// <returns></returns>
		public byte[] GetPersistReference(object swObject)
		{
			return _modelDoc.Extension.GetPersistReference3(swObject) as byte[];
		}

		public object GetPersistReference(Entity entity)
		{
			return _modelDoc.Extension.GetPersistReference3(entity.AsNativeObject());
		}

		public object GetPersistReference(Component component)
		{
			return GetPersistReference(component._component);
		}

		/// <summary>
		/// Call this function to retrieve the associated object from any persistent references that is retrieved the function GetPersistReference3
		/// </summary>
		/// <param name="entityId"></param>
		/// <returns></returns>
		public Entity GetEntityByPersistReference(byte[] entityId)
		{
			var dispatch = _modelDoc.Extension.GetObjectByPersistReference3(entityId, out int errorCode);

			if (dispatch == null)
				return null;

			return new Entity(dispatch, SWInstance);
		}

		/// <summary>
		/// This function must be called in context of:
		///	ModelDoc2 - ModelDocExtension function -  GetPersistReference3
		///	
		///	This function works by returning a valid Dispatch object, if the persistId[] byte array
		///	refers to a valid Component2 in the assembly and returns:
		///	Dispatch object	 The object suchas a Component2,
		///	         Face2, or other selectable entity interface
		/// </summary>
		/// <param name="persistId"></param>
		/// <param name="errorCode"></param>
		/// <returns></returns>
		public object GetObjectByPersistReference3(object persistId, out int errorCode)
		{
			return _modelDoc.Extension.GetObjectByPersistReference3(persistId, out errorCode);
		}

		public Component GetComponentByPersistReference3(object persistId)
		{
			var dispatch = _modelDoc.Extension.GetObjectByPersistReference3(persistId, out int errorCode);

			if (dispatch == null)
				return null;

			var component = dispatch as SolidWorks.Interop.sldworks.Component2;
			if (component == null)
				return null;

			AssemblyDocument parentDoc = null;
			var componentParent = component.GetParent();
			if (componentParent != null)
			{
				var doc = componentParent.GetModelDoc2() as AssemblyDoc;
				if (doc != null)
				{
					parentDoc = new AssemblyDocument(doc, SWInstance);
				}
			}

			return new Component(component, parentDoc);
		}

		public bool GetSaveFlag()
		{
			return _modelDoc.GetSaveFlag();
		}

		///<summary>
		///Gets the identification number of the body as specified in the feature manager design tree
		///@param body The the body object whose id number you want
		///@param bool isRoot Is this body the root object. (Needs to be false for CreateVoidCavity)
		///@return The identification number corresponding to the body's location in the feature manager tree
		/// </summary>
		public int GetBodyId(Body body, bool isRoot = false)
		{
			if (body == null)
			{
				return -1;
			}
			//A count on bodies on the feature is then used to parse this byte array and extract this
			//number because the returned byte array must first be expanded by the number of bodies
			//otherwise we will not have a valid index (-1 is not valid! Get negative index error!)
			byte[] selelementArray = GetPersistReference(body._body);
			if (selelementArray == null)
			{
				return -1;
			}
			int iCount = body.GetFeatureCount(); //Rule for solidbodies: iCount == 1
			int iLength = (selelementArray).Length;
			// The index points at the last byte of the body's number within the persist reference,
			// counted back from the end of the array. Each extra feature on the body adds 4 bytes
			// after it. For example, a 40-byte array with a feature count of 1 gives 40 - 0*4 - 1
			// = 39. With a count of 3 it gives 40 - 2*4 - 1 = 31.
			int index = iLength - (iCount - 1) * 4 - 1; //...4 times more bytes, for 1 more body (always full bytes)

			// At least four bytes (index 3 down to 0) must be readable before the id is assembled.
			// Anything shorter returns -1 instead of reading outside the array.
			if (index < 3)
			{
				//Data is wrong! Cant operate, since wont know the real length of an persistId
				return -1;
			}
			//Cheaper way, becase we know the length of id from the end
			if (isRoot)
			{
				index = 23;
			}
			// The four bytes are combined big-endian, reading downward from the index. The byte at
			// index becomes bits 24-31 and the byte at index-3 becomes bits 0-7. For example,
			// bytes 00 00 01 02 ending at the index give 0x00000102 = 258.
			return (((Int32)((int)selelementArray[index--]) << 24) |
					 ((Int32)((int)selelementArray[index--]) << 16) |
					 ((Int32)((int)selelementArray[index--]) << 8) |
					  (Int32)((int)selelementArray[index]));
		}

		public bool SelectByID(string name, string type, bool append, int mark)
		{
			return _modelDoc.Extension.SelectByID2(name, type, 0.0, 0.0, 0.0, append, mark, null, (int)swSelectOption_e.swSelectOptionDefault);
		}

		public bool MultiSelectByRay(double[] rayData, SelectType selType, bool append)
		{
			return _modelDoc.MultiSelectByRay(rayData, (int)selType, append);
		}

		/// <summary>
		/// Gets the default surface triangle quality, from 0.0(coarse) to 1.0(fine), more than 0.5 is high res
		/// </summary>
		/// <returns></returns>
		public int GetTessellationQuality()
		{
			return _modelDoc.GetTessellationQuality();
		}
		/// <summary>
		/// Sets the default surface triangle quality, from 0.0(coarse) to 1.0(fine)
		/// </summary>
		/// <param name="qualityNum"></param>
		public void SetTessellationQuality(int qualityNum)
		{
			_modelDoc.SetTessellationQuality(qualityNum);
		}

		/// <summary>
		/// When the export sets this to true, when exporting parts via README assemly using "Save Current(Top-level only)"
		/// , then the image quality of that part that was last exported in time is applied to all others too as if all were exported on their own
		/// </summary>
		/// <param name="enabled"></param>
		public void SetImageQualityApplyToAllReferencedPartDoc(bool enabled)
		{
			this.SW_SetUserPreference(swUserPreferenceToggle_e.swImageQualityApplyToAllReferencedPartDocs, enabled, swUserPreferenceOption_e.swDetailingNoOptionSpecified);
		}

		/// <summary>
		/// When hide all types is enabled, there is different set of objects in Hide/show object dialog
		/// </summary>
		/// <param name="enabled"></param>
		public void SetViewDisplayHideAllTypes(bool enabled)
		{
			this.SW_SetUserPreference(swUserPreferenceToggle_e.swViewDisplayHideAllTypes, enabled, swUserPreferenceOption_e.swDetailingNoOptionSpecified);
		}

		/// <summary>
		/// Gets whether or not this model document is verifies during export
		/// </summary>
		/// <returns></returns>
		public bool GetImageQualityApplyToAllReferencedPartDoc()
		{
			return _modelDoc.Extension.GetUserPreferenceToggle(158, (int)swUserPreferenceOption_e.swDetailingNoOptionSpecified);
		}

		/// <summary>
		/// Usually lights are found from specific feature only, but in 17000 version above they were separared into own custom feature
		/// </summary>
		/// <returns></returns>
		public HashSet<Light> GetLights()
		{
			HashSet<Light> lightSet = new HashSet<Light>();

			Feature originalLightFolder = null;
			// From file version 17000 onward the lights are found in the EnvFolder special folder.
			// Older versions use the named feature folder.
			if (this.SWInstance.GetLatestSupportedFileVersion() >= 17000)
			{
				originalLightFolder = this.FeatureManager.GetFeaturesWithSpecialFoldersByType("EnvFolder");
			}
			else
				originalLightFolder = this.FeatureByName("Lights, Cameras and Scene");

			if (originalLightFolder != null)
			{
				foreach (var subFeature in GetSubFeatures(originalLightFolder))
				{
					var light = subFeature.GetLightSpecificFeature();
					var lightId = subFeature.ID;
					// The light id is read before the subfeature wrapper is disposed, because the
					// wrapper cannot be used afterwards.
					subFeature.Dispose();
					if (light != null)
					{
						light.SetProperties(this, lightId);
						lightSet.Add(light);
					}
				}

				originalLightFolder.Dispose();
			}

			return lightSet;
		}

		/// <summary>
		/// Getst the lights that are active in this scene
		/// </summary>
		/// <returns></returns>
		public HashSet<Light> GetActiveLights()
		{
			HashSet<Light> lightSet = new HashSet<Light>();
			foreach (var feature in GetFeatures())
			{
				if (feature.TypeName == "EnvFolder")
				{
					foreach (var lightFeature in GetSubFeatures(feature))
					{
						var light = lightFeature.GetLightSpecificFeature();
						if (light != null)
						{
							light.SetProperties(this, lightFeature.ID);
							lightSet.Add(light);
						}
					}
					// Only the first EnvFolder found is scanned.
					break;
				}
			}
			return lightSet;
		}
		/// <summary>
		///  Retrieves the light with the specified light feature ID.	Only works when active doc is a part
		/// </summary>
		/// <param name="id"></param>
		/// <param name="propertyId"></param>
		public void GetLightSourceExtProperty(int id, int propertyId)
		{
			_modelDoc.GetLightSourceExtProperty(id, propertyId);
		}

		public void DeleteLight(Light light)
		{
			_modelDoc.DeleteLightSource(light.ID);
		}

		public List<Feature> GetSubFeatures(Feature feature)
		{
			var subFeatures = new List<Feature>();

			for (var subFeature = feature.GetFirstSubFeature(); subFeature != null; subFeature = subFeature.GetNextSubFeature())
				subFeatures.Add(subFeature);

			return subFeatures;
		}

		public IStream Get3rdPartyStorage(string stringIn, bool isStoring)
		{
			return (dynamic)_modelDoc.IGet3rdPartyStorage(stringIn, isStoring);
		}

		public void Release3rdPartyStorage(string stringIn)
		{
			_modelDoc.IRelease3rdPartyStorage(stringIn);
		}

		public double GetVolume()
		{
			return _modelDoc.Extension.CreateMassProperty().Volume;
		}

		/// <summary>
		/// Selects the display dimension for currently active configuration. Does not work for toolbox components
		/// </summary>
		/// <param name="selectionName">Full name of dimension as defined in feature tree  configuration e.g D1@Sketch1@test_box-first.SLDPRT@test_box-first-1/test_box-first</param>
		/// <param name="append"></param>
		/// <returns></returns>
		public DisplayDimension SelectDisplayDimension(string selectionName, bool append = false)
		{
			// The dimension must be the first selected object, so the selection is read back at
			// index 1 with mark 0.
			if (_modelDoc.Extension.SelectByID(selectionName, "DIMENSION", 0.0, 0.0, 0.0, append, 0, null) == false)
			{
				throw new SWAPIException("Failed to select display dimension " + selectionName);
			}

			object dispatch = SelectionManager.GetSelectedObject(1, 0);

			if (!(dispatch is SolidWorks.Interop.sldworks.DisplayDimension))
			{
				throw new SWAPIException("Selected object is not display dimension!");
			}

			return new DisplayDimension(dispatch as SolidWorks.Interop.sldworks.DisplayDimension);
		}

		/// <summary>
		/// Inserts a delete face(s) feature into this part document
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		public bool InsertDeleteFace(FaceDeleteOption options = FaceDeleteOption.Default)
		{
			// Face deletion is allowed only on parts. Other document types throw before the call
			// reaches the application.
			if (IsPart == false)
			{
				throw new SWAPIException("InsertDeleteFace can only be called on part.");
			}
			return _modelDoc.Extension.InsertDeleteFace((int)options);
		}

		/// <summary>
		/// Undoes the last operation this document.
		/// </summary>
		public void Undo(int steps = 1)
		{
			_modelDoc.EditUndo2(steps);
		}

		public LicenseType GetDocumentLicense()
		{
			return (LicenseType)_modelDoc.Extension.GetLicenseType();
		}



		public static IEnumerable<string> GetReferences(string modelDocPath, bool readOnly = false)
		{
			using (var doc = new Document(modelDocPath, readOnly))
			{
				// The references are copied into a list before the document is disposed.
				return doc.GetAllExternalReferences().ToList();
			}
		}

		public static bool UpdateReferences(string modelDocPath, string newReferencePath)
		{
			try
			{
				using (var doc = new Document(modelDocPath, false))
				{
					var references = doc.GetAllExternalReferences();

					// A file with no external references counts as updated without being saved.
					if (references.Count() == 0) return true;

					var ownerRef = references.FirstOrDefault();

					// Only the first reference is replaced, and only when its extension matches
					// the new path case-insensitively. Either way the file is saved.
					bool extsForPartMatch = Path.GetExtension(ownerRef).ToLower() == Path.GetExtension(newReferencePath).ToLower();

					if (ownerRef != null && extsForPartMatch) doc.ReplaceReference(ownerRef, newReferencePath);
					doc.Save();
					return true;
				}
			}
			catch (Exception ex)
			{
				SWLogger.Error("UpdateReferences failed with: " + ex.Message);
				return false;
			}
		}

		public static bool ContainsAllConfigurations(string partPath, IEnumerable<string> configurations, out string activeConfiguration)
		{
			Document doc = null;
			// The document is disposed in finally on every path. A missing file returns false with
			// an empty active configuration name.
			try
			{
				if (File.Exists(partPath) == false)
				{
					activeConfiguration = string.Empty;
					return false;
				}

				doc = new Document(partPath, false);
				activeConfiguration = doc.GetActiveConfigurationName();
				return doc.ContainsAllConfigurations(configurations);
			}
			catch (Exception ex)
			{
				SWLogger.Error(ExceptionEx.FunctionFailedError, ex);
				activeConfiguration = string.Empty;
				return false;
			}
			finally
			{
				doc?.Dispose();
			}
		}

		public static IEnumerable<string> GetAllConfigurationNames(string partPath)
		{
			Document doc = null;
			try
			{
				doc = new Document(partPath, false);
				return doc.GetAllConfigurationNames();
			}
			catch (Exception ex)
			{
				SWLogger.Error(ExceptionEx.FunctionFailedError, ex);
				return null;
			}
			finally
			{
				doc?.Dispose();
			}
		}

		public static Dictionary<string, int> GetAllComponentCount(string partPath)
		{
			Document doc = null;
			try
			{
				doc = new Document(partPath, false);
				return doc.GetAllComponentCount();
			}
			catch (Exception ex)
			{
				SWLogger.Error(ExceptionEx.FunctionFailedError, ex);
				return null;
			}
			finally
			{
				doc?.Dispose();
			}
		}

		public int GetUserPreferenceInteger(UserPreferenceIntegerValue userPreference, UserPreferenceOption option = UserPreferenceOption.DetailingNoOptionSpecified)
		{
			return _modelDoc.Extension.GetUserPreferenceInteger((int)userPreference, (int)option);
		}

		public bool SetUserPreferenceInteger(UserPreferenceIntegerValue userPreference, int value, UserPreferenceOption option = UserPreferenceOption.DetailingNoOptionSpecified)
		{
			return _modelDoc.Extension.SetUserPreferenceInteger((int)userPreference, (int)option, value);
		}

		public TextFormat GetUserPreferenceTextFormat(UserPreferenceTextFormat type)
		{
			var dispatch = _modelDoc.GetUserPreferenceTextFormat((int)type);
			return new TextFormat((dynamic)dispatch);
		}

		public bool SetUserPreferenceTextFormat(UserPreferenceTextFormat type, TextFormat value, UserPreferenceOption option = UserPreferenceOption.DetailingNoOptionSpecified)
		{
			return _modelDoc.Extension.SetUserPreferenceTextFormat((int)type, (int)option, value._textFormat);
		}

		protected int OnNewViewNotify(object viewBeingAdded)
		{
			var nativeView = viewBeingAdded as SolidWorks.Interop.sldworks.ModelView;
			if (nativeView == null) return 0;

			var view = new ModelView(nativeView, SWInstance);
			// The view's destroy callback removes it from _modelViews. The set therefore tracks
			// only views that are still alive.
			view.ViewDestroyCallback += OnViewDestroy;
			_modelViews.Add(view);

			NewViewCallback?.Invoke(view);
			return 0;
		}

		protected void OnViewDestroy(ModelView viewAboutToBeDeleted)
		{
			ViewDestroyCallback?.Invoke(viewAboutToBeDeleted);
			_modelViews.Remove(viewAboutToBeDeleted);
		}

		public enum StandardViews
		{
			FrontView = 1,
			BackView,
			LeftView,
			RightView,
			TopView,
			BottomView,
			IsometricView,
			TrimetricView,
			DimetricView,
			CustomView = 10
		}

	}
}
