/*
 * Wraps a part's COM interface to list its bodies, read and set its material, export sheet-metal
 * flat patterns to DXF, save one body as a file of its own, and list render materials. Body and
 * render-material lists come from host arrays: a null array becomes an empty list, and each
 * element is wrapped in a new Body or RenderMaterial. Methods that act on a body or on the feature
 * list set up host state first, clearing and making a selection or showing a configuration, so
 * they change the document's selection or shown configuration as a side effect. Event members
 * attach delegates straight to the document's events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SW_API
{
	/// <summary>
	/// A part: its bodies, materials and the exports made from them.
	/// </summary>
	public class PartDocument : ModelDocument
	{
		/// <summary>
		/// The as-cast gives null if the base object is not a part.
		/// </summary>
		internal PartDoc _partDoc => ComObject as PartDoc;

		/// <summary>
		/// On a COM object the ModelDoc2 cast throws InvalidCastException if the interface is not
		/// supported.
		/// </summary>
		internal PartDocument(PartDoc partDoc, SldWorks instance) : base((ModelDoc2)partDoc, instance)
		{
		}

		/// <summary>
		/// type picks which kinds of body the host returns and visibleOnly drops hidden ones.
		/// </summary>
		private List<Body> GetBodies(swBodyType_e type, bool visibleOnly)
		{
			var bodies = _partDoc.GetBodies2((int)type, visibleOnly) as object[];
			// A null array gives an empty list; Cast throws InvalidCastException if any element is
			// not a Body2.
			return bodies == null ? new List<Body>() : bodies.Cast<Body2>().Select(b => new Body(b, SWInstance)).ToList();
		}

		/// <summary>
		/// Visible bodies of every kind here, against solid bodies including hidden ones below.
		/// </summary>
		public List<Body> GetAllVisibleBodies() => GetBodies(swBodyType_e.swAllBodies, true);

		public List<Body> GetAllSolidBodies() => GetBodies(swBodyType_e.swSolidBody, false);

		/// <summary>
		/// [0] the material name, [1] its database.
		/// </summary>
		public string[] GetMaterialProperty(string configName)
		{
			// One host call gives both values: the name as its result and the database through the
			// out parameter.
			var name = _partDoc.GetMaterialPropertyName2(configName, out string database);
			return new string[] { name, database };
		}

		public bool SetMaterialProperty(string configName, string databaseName, string materialName)
		{
			_partDoc.SetMaterialPropertyName2(configName, databaseName, materialName);
			// The setter's own result is not used; success means the name read back equals
			// materialName exactly, case included. The database read back is discarded, so only
			// the name is compared.
			return _partDoc.GetMaterialPropertyName2(configName, out _) == materialName;
		}

		/// <summary>
		/// Writes one DXF per flat pattern of the configuration: the path given for a single flat pattern,
		/// else "&lt;flat pattern name&gt; - &lt;file name&gt;" beside it (isFlattenFolder is then true).
		/// </summary>
		public bool ExportSheetMetalToDxf(string dxfPath, string configName, bool exportAll, int dxfFlags, out bool isFlattenFolder)
		{
			// The configuration is shown first so the feature list and exports use it; it stays
			// shown afterwards.
			ShowConfiguration(configName);
			// Flat patterns are picked from all features by the host type name FlatPattern.
			var flatPatterns = FeatureManager.GetAllFeatures().Where(f => f._feature.GetTypeName2() == "FlatPattern").ToList();
			// Set before the early return so the out value is defined even when nothing is
			// exported.
			isFlattenFolder = flatPatterns.Count > 1;
			if (flatPatterns.Count == 0)
				return false;
			bool ok = true;
			foreach (var flatPattern in flatPatterns)
			{
				// Example: dxfPath out\plate.dxf with patterns Flat-Pattern1 and Flat-Pattern2
				// gives out\Flat-Pattern1 - plate.dxf and out\Flat-Pattern2 - plate.dxf; with one
				// pattern the file is out\plate.dxf itself.
				var path = isFlattenFolder ? Path.Combine(Path.GetDirectoryName(dxfPath), flatPattern.Name + " - " + Path.GetFileName(dxfPath)) : dxfPath;
				// &= keeps exporting after a failure, and the method returns false if any export
				// failed.
				ok &= _partDoc.ExportFlatPattern(path, flatPattern.Name, dxfFlags);
			}
			return ok;
		}

		/// <summary>
		/// Saves one body as a part file of its own.
		/// </summary>
		public bool SaveBodyToFile(Body body, string path, SaveAsOptions options, CutListTransferOptions cutListOptions, bool preserveGeometry, string templatePath)
		{
			// Clearing first makes the body the only selection when SaveToFile3 runs.
			ClearSelection();
			body.Select(false, null);
			// Success needs both a true result and zero errors; warnings are read but do not
			// affect the result. The options enums are passed as their integer values.
			return _partDoc.SaveToFile3(path, (int)options, (int)cutListOptions, preserveGeometry, templatePath, out int errors, out int warnings) && errors == 0;
		}

		public void Highlight(bool enable) => _partDoc.Highlight(enable);

		/// <summary>
		/// A missing feature, or one that is not an interop Feature, gives null; anything else is
		/// converted with ToPublic.
		/// </summary>
		public override Feature FeatureByName(string featurename) => (_partDoc.FeatureByName(featurename) as SolidWorks.Interop.sldworks.Feature)?.ToPublic(SWInstance);

		#region Render materials
		public override List<RenderMaterial> GetRenderMaterialList()
		{
			// Asks for the materials of the current display state, with null as the second
			// argument.
			var mats = _modelDoc.Extension.GetRenderMaterials2((int)swDisplayStateOpts_e.swThisDisplayState, null) as object[];
			// Each host material is wrapped together with this document and the application
			// instance.
			return mats == null ? new List<RenderMaterial>() : mats.Cast<SolidWorks.Interop.sldworks.RenderMaterial>().Select(m => new RenderMaterial(m, this, SWInstance)).ToList();
		}
		/// <summary>
		/// Always an empty dictionary for a part.
		/// </summary>
		public override Dictionary<string, List<RenderMaterial>> GetComponentRenderMaterialList() => new Dictionary<string, List<RenderMaterial>>();
		/// <summary>
		/// Each call queries the host again through GetRenderMaterialList and copies the list into
		/// a new set.
		/// </summary>
		public override HashSet<RenderMaterial> GetRenderMaterials() => new HashSet<RenderMaterial>(GetRenderMaterialList());
		/// <summary>
		/// Returns exactly what GetRenderMaterials returns.
		/// </summary>
		public override HashSet<RenderMaterial> GetActiveRenderMaterials(bool needsUpToDateMaterials = false) => GetRenderMaterials();
		/// <summary>
		/// Decals come from GetDecals, copied into a new set.
		/// </summary>
		public override HashSet<RenderMaterial> GetActiveDecals() => new HashSet<RenderMaterial>(GetDecals());
		/// <summary>
		/// Counts the list, not the set, so repeated entries each count.
		/// </summary>
		public override int GetNumActiveRenderMaterials() => GetRenderMaterialList().Count;
		public override int GetNumActiveRenderMaterialsEntities(out int numActiveRenderMaterials)
		{
			var mats = GetRenderMaterialList();
			numActiveRenderMaterials = mats.Count;
			// Example: two materials applied to 3 and 5 entities give numActiveRenderMaterials 2
			// and a return of 8; an empty list gives 0 for both.
			return mats.Sum(m => m.GetEntitiesCount());
		}
		#endregion

		#region Notify/Eventhandler functions
		/// <summary>
		/// Each register method adds the delegate to the document's event and returns that same
		/// delegate, which the object overload of unregister takes as its token.
		/// </summary>
		public override object registerDestroyNotifyEventHandler(Func<int, int> handler) { _modelDoc.DestroyNotify2 += handler; return handler; }
		public override void unregisterDestroyNotifyEventHandler(Func<int, int> handler) => _modelDoc.DestroyNotify2 -= handler;
		/// <summary>
		/// The object overloads cast the token back to the event's delegate type; any other object
		/// throws InvalidCastException.
		/// </summary>
		public override void unregisterDestroyNotifyEventHandler(object handler) => _modelDoc.DestroyNotify2 -= (Func<int, int>)handler;
		public override object registerUserSelectionPreNotifyEventHandler(Func<int, int> handler) { _modelDoc.UserSelectionPreNotify += handler; return handler; }
		public override void unregisterUserSelectionPreNotifyEventHandler(Func<int, int> handler) => _modelDoc.UserSelectionPreNotify -= handler;
		public override void unregisterUserSelectionPreNotifyEventHandler(object handler) => _modelDoc.UserSelectionPreNotify -= (Func<int, int>)handler;
		public override object registerUserSelectionPostNotifyEventHandler(Func<int> handler) { _modelDoc.UserSelectionPostNotify += handler; return handler; }
		public override void unregisterUserSelectionPostNotifyEventHandler(Func<int> handler) => _modelDoc.UserSelectionPostNotify -= handler;
		public override void unregisterUserSelectionPostNotifyEventHandler(object handler) => _modelDoc.UserSelectionPostNotify -= (Func<int>)handler;
		public override object registerNewSelectionNotifyEventHandler(Func<int> handler) { _modelDoc.NewSelectionNotify += handler; return handler; }
		public override void unregisterNewSelectionNotifyEventHandler(Func<int> handler) => _modelDoc.NewSelectionNotify -= handler;
		public override void unregisterNewSelectionNotifyEventHandler(object handler) => _modelDoc.NewSelectionNotify -= (Func<int>)handler;
		public override object registerViewNewNotify2EventHandler(Func<object, int> handler) { _modelDoc.ViewNewNotify2 += handler; return handler; }
		public override void unregisterViewNewNotify2EventHandler(Func<object, int> handler) => _modelDoc.ViewNewNotify2 -= handler;
		public override void unregisterViewNewNotify2EventHandler(object handler) => _modelDoc.ViewNewNotify2 -= (Func<object, int>)handler;
		public override object registerFileSaveAsNotify2EventHandler(Func<string, int> handler) { _modelDoc.FileSaveAsNotify2 += handler; return handler; }
		public override void unregisterFileSaveAsNotify2EventHandler(Func<string, int> handler) => _modelDoc.FileSaveAsNotify2 -= handler;
		public override void unregisterFileSaveAsNotify2EventHandler(object handler) => _modelDoc.FileSaveAsNotify2 -= (Func<string, int>)handler;
		/// <summary>
		/// FileSavePostCancel, ActiveConfigChange, ActiveConfigChangePost and
		/// ComponentReferredDisplayStateChange can only be removed through the object overload, so
		/// the token from register has to be kept.
		/// </summary>
		public override object registerFileSavePostCancelNotifyEventHandler(Func<int> handler) { _modelDoc.FileSavePostCancelNotify += handler; return handler; }
		public override void unregisterFileSavePostCancelNotifyEventHandler(object handler) => _modelDoc.FileSavePostCancelNotify -= (Func<int>)handler;
		public override object registerFileSaveNotifyEventHandler(Func<string, int> handler) { _modelDoc.FileSaveNotify += handler; return handler; }
		public override void unregisterFileSaveNotifyEventHandler(Func<string, int> handler) => _modelDoc.FileSaveNotify -= handler;
		public override void unregisterFileSaveNotifyEventHandler(object handler) => _modelDoc.FileSaveNotify -= (Func<string, int>)handler;
		public override object registerFileSavePostNotifyEventHandler(Func<int, string, int> handler) { _modelDoc.FileSavePostNotify += handler; return handler; }
		public override void unregisterFileSavePostNotifyEventHandler(Func<int, string, int> handler) => _modelDoc.FileSavePostNotify -= handler;
		public override void unregisterFileSavePostNotifyEventHandler(object handler) => _modelDoc.FileSavePostNotify -= (Func<int, string, int>)handler;
		public override object registerActiveConfigChangeNotifyEventHandler(Func<int> handler) { _modelDoc.ActiveConfigChangeNotify += handler; return handler; }
		public override void unregisterActiveConfigChangeNotifyEventHandler(object handler) => _modelDoc.ActiveConfigChangeNotify -= (Func<int>)handler;
		public override object registerActiveConfigChangePostNotifyEventHandler(Func<int> handler) { _modelDoc.ActiveConfigChangePostNotify += handler; return handler; }
		public override void unregisterActiveConfigChangePostNotifyEventHandler(object handler) => _modelDoc.ActiveConfigChangePostNotify -= (Func<int>)handler;
		public override object registerComponentReferredDisplayStateChangeNotifyHandler(Func<object, string, int, string, int, string, int> handler) { _modelDoc.ComponentReferredDisplayStateChangeNotify += handler; return handler; }
		public override void unregisterComponentReferredDisplayStateChangeNotifyHandler(object handler) => _modelDoc.ComponentReferredDisplayStateChangeNotify -= (Func<object, string, int, string, int, string, int>)handler;
		public override object registerFeatureManagerTreeRebuildNotifyEventHandler(Func<int> handler) { _modelDoc.FeatureManagerTreeRebuildNotify += handler; return handler; }
		public override void unregisterFeatureManagerTreeRebuildNotifyEventHandler(Func<int> handler) => _modelDoc.FeatureManagerTreeRebuildNotify -= handler;
		public override void unregisterFeatureManagerTreeRebuildNotifyEventHandler(object handler) => _modelDoc.FeatureManagerTreeRebuildNotify -= (Func<int>)handler;
		public override object registerAddItemNotifyEventHandler(Func<int, string, int> handler) { _modelDoc.AddItemNotify += handler; return handler; }
		public override void unregisterAddItemNotifyEventHandler(Func<int, string, int> handler) => _modelDoc.AddItemNotify -= handler;
		public override void unregisterAddItemNotifyEventHandler(object handler) => _modelDoc.AddItemNotify -= (Func<int, string, int>)handler;
		public override object registerLoadFromStorageNotifyEventHandler(Func<int> handler) { _modelDoc.LoadFromStorageNotify += handler; return handler; }
		public override void unregisterLoadFromStorageNotifyEventHandler(Func<int> handler) => _modelDoc.LoadFromStorageNotify -= handler;
		public override void unregisterLoadFromStorageNotifyEventHandler(object handler) => _modelDoc.LoadFromStorageNotify -= (Func<int>)handler;
		public override object registerSaveToStorageNotifyEventHandler(Func<int> handler) { _modelDoc.SaveToStorageNotify += handler; return handler; }
		public override void unregisterSaveToStorageNotifyEventHandler(Func<int> handler) => _modelDoc.SaveToStorageNotify -= handler;
		public override void unregisterSaveToStorageNotifyEventHandler(object handler) => _modelDoc.SaveToStorageNotify -= (Func<int>)handler;
		public override object registerLightingDialogCreateNotifyEventHandler(Func<object, int> handler) { _modelDoc.LightingDialogCreateNotify += handler; return handler; }
		public override void unregisterLightingDialogCreateNotifyEventHandler(Func<object, int> handler) => _modelDoc.LightingDialogCreateNotify -= handler;
		public override void unregisterLightingDialogCreateNotifyEventHandler(object handler) => _modelDoc.LightingDialogCreateNotify -= (Func<object, int>)handler;
		/// <summary>
		/// These two register methods return nothing, so unregistering needs the same delegate
		/// instance that was passed in.
		/// </summary>
		public override void registerLoadFromStorageStoreNotifyEventHandler(Func<int> handler) => _modelDoc.LoadFromStorageStoreNotify += handler;
		public override void unregisterLoadFromStorageStoreNotifyEventHandler(Func<int> handler) => _modelDoc.LoadFromStorageStoreNotify -= handler;
		public override void registerSaveToStorageStoreNotifyEventHandler(Func<int> handler) => _modelDoc.SaveToStorageStoreNotify += handler;
		public override void unregisterSaveToStorageStoreNotifyEventHandler(Func<int> handler) => _modelDoc.SaveToStorageStoreNotify -= handler;
		#endregion
	}
}
