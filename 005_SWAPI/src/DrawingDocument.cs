/*
 * Wraps a drawing's COM interface so callers can switch and list sheets, select and activate
 * views, set dimension arrow sizes, insert model annotations, copy or delete sheets, and attach
 * event handlers. Sheet copying and deleting go through the host's selection: they clear it,
 * select the sheet by name with type "SHEET", then act on what is selected. GetSheets reads sheets
 * by activating each one in turn, so it changes the active sheet as it runs. The render-material
 * members report nothing, and the event members attach delegates straight to the document's
 * events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolidWorks.Interop.sldworks;

namespace SW_API
{
	/// <summary>
	/// A drawing: its sheets and views.
	/// </summary>
	public class DrawingDocument : ModelDocument
	{
		/// <summary>
		/// The base object seen as the drawing interface; the as-cast gives null if that object is
		/// not a drawing.
		/// </summary>
		internal DrawingDoc _drawingDoc => ComObject as DrawingDoc;

		/// <summary>
		/// The drawing is handed to the base constructor cast to ModelDoc2; on a COM object that
		/// cast throws InvalidCastException if the interface is not supported.
		/// </summary>
		internal DrawingDocument(DrawingDoc drawingDoc, SldWorks instance) : base((ModelDoc2)drawingDoc, instance)
		{
		}

		/// <summary>
		/// CopySheet calls this on the target drawing to activate the renamed sheet.
		/// </summary>
		public void ActivateSheet(string name) => _drawingDoc.ActivateSheet(name);

		/// <summary>
		/// Passes the host's boolean result through unchanged.
		/// </summary>
		public bool ActivateView(string name) => _drawingDoc.SW_ActivateView(name);

		/// <summary>
		/// Selects a view by name with selection type DRAWINGVIEW; the coordinates are zero because
		/// the name alone identifies the view. append true adds to the current selection instead of
		/// replacing it, and mark is passed on as the selection mark.
		/// </summary>
		public bool SelectView(string name, bool append, int mark) => _modelDoc.Extension.SelectByID2(name, "DRAWINGVIEW", 0, 0, 0, append, mark, null, 0);

		/// <summary>
		/// Always replaces the current selection and uses mark 0.
		/// </summary>
		public bool SelectView(DrawingView view) => SelectView(view.Name, false, 0);

		/// <summary>
		/// BreakView and UnBreakView pass no view, so the host decides which view they act on.
		/// </summary>
		public void BreakView() => _drawingDoc.SW_BreakView();

		public void UnBreakView() => _drawingDoc.SW_UnBreakView();

		/// <summary>
		/// Sets the document's arrow width, length and height for dimensions.
		/// </summary>
		public bool SetDimensionArrowSize(double width, double length, double height)
		{
			var ext = _modelDoc.Extension;
			// The three preferences are set in the order width, length, height, and && stops at
			// the first one the host rejects. A false result can therefore leave width already
			// changed while length and height keep their old values.
			return ext.SetUserPreferenceDouble((int)SolidWorks.Interop.swconst.swUserPreferenceDoubleValue_e.swDetailingArrowWidth, 0, width)
				&& ext.SetUserPreferenceDouble((int)SolidWorks.Interop.swconst.swUserPreferenceDoubleValue_e.swDetailingArrowLength, 0, length)
				&& ext.SetUserPreferenceDouble((int)SolidWorks.Interop.swconst.swUserPreferenceDoubleValue_e.swDetailingArrowHeight, 0, height);
		}

		public IEnumerable<Annotation> InsertModelAnnotations(ImportModelItemSource source, AnnotationInsertTypes types, bool allViews, bool duplicateDims, bool hiddenFeatureDims, bool usePlacementInSketch)
		{
			// Returns null when the host gives no array; otherwise ToList wraps each host
			// annotation once, so enumerating the result again does not call the host again.
			return _drawingDoc.SW_InsertModalAnnotation(source, types, allViews, duplicateDims, hiddenFeatureDims, usePlacementInSketch)?.Select(a => new Annotation(a)).ToList();
		}

		/// <summary>
		/// With activate true the last sheet in the host's order stays active; with false the sheet
		/// that was active before the call is activated again.
		/// </summary>
		public IEnumerable<DrawingSheet> GetSheets(bool activate)
		{
			// The active sheet's name is saved before the loop changes it; if there is no current
			// sheet it is null and nothing is restored afterwards.
			var current = (_drawingDoc.GetCurrentSheet() as Sheet)?.GetName();
			var sheets = new List<DrawingSheet>();
			// A null names array gives an empty loop and an empty list.
			foreach (string name in _drawingDoc.GetSheetNames() as object[] ?? new object[0])
			{
				// GetCurrentSheet only returns the active sheet, so each sheet is activated before
				// it is wrapped. Example: sheets A, B, C with B active; the loop ends on C, and
				// with activate false B is activated again.
				_drawingDoc.ActivateSheet(name);
				sheets.Add(new DrawingSheet(_drawingDoc.GetCurrentSheet() as Sheet, this));
			}
			if (!activate && current != null)
				_drawingDoc.ActivateSheet(current);
			return sheets;
		}

		/// <summary>
		/// Copies a sheet of this drawing into the target drawing under a new name.
		/// </summary>
		public void CopySheet(DrawingSheet sheet, DrawingDocument target, string name, bool activate)
		{
			// Starts from an empty selection so EditCopy takes only the sheet.
			ClearSelection();
			_modelDoc.Extension.SelectByID2(sheet.Name, "SHEET", 0, 0, 0, false, 0, null, 0);
			// Copies the selected sheet; the paste into the target follows directly.
			_modelDoc.EditCopy();
			// The rename runs only when the paste yields a DrawingSheet; otherwise no name is set.
			if (target.SW_PasteSheet() is DrawingSheet pasted)
				pasted.Name = name;
			// Activation uses the new name, the one given to the pasted sheet.
			if (activate)
				target.ActivateSheet(name);
		}

		public void DeleteSheet(string name)
		{
			// DeleteSelection2 removes whatever is selected, so the selection is cleared first and
			// deletion runs only when the named sheet was selected; an unknown name deletes
			// nothing.
			ClearSelection();
			if (_modelDoc.Extension.SelectByID2(name, "SHEET", 0, 0, 0, false, 0, null, 0))
				_modelDoc.Extension.DeleteSelection2(0);
		}

		/// <summary>
		/// A missing feature, or one that is not an interop Feature, gives null; anything else is
		/// converted with ToPublic.
		/// </summary>
		public override Feature FeatureByName(string featurename) => (_drawingDoc.FeatureByName(featurename) as SolidWorks.Interop.sldworks.Feature)?.ToPublic(SWInstance);

		#region Render materials
		// A drawing holds no render materials.
		public override List<RenderMaterial> GetRenderMaterialList() => new List<RenderMaterial>();
		/// <summary>
		/// Each member returns a new empty collection or zero, so callers may change what they get
		/// without touching shared state.
		/// </summary>
		public override Dictionary<string, List<RenderMaterial>> GetComponentRenderMaterialList() => new Dictionary<string, List<RenderMaterial>>();
		public override HashSet<RenderMaterial> GetRenderMaterials() => new HashSet<RenderMaterial>();
		public override HashSet<RenderMaterial> GetActiveRenderMaterials(bool needsUpToDateMaterials = false) => new HashSet<RenderMaterial>();
		public override HashSet<RenderMaterial> GetActiveDecals() => new HashSet<RenderMaterial>();
		public override int GetNumActiveRenderMaterials() => 0;
		/// <summary>
		/// Both the returned entity count and the out material count are zero.
		/// </summary>
		public override int GetNumActiveRenderMaterialsEntities(out int numActiveRenderMaterials)
		{
			numActiveRenderMaterials = 0;
			return 0;
		}
		#endregion

		#region Notify/Eventhandler functions
		/// <summary>
		/// Each register method adds the delegate to the document's event and returns that same
		/// delegate as the token the object overload of unregister takes back.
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
		/// ComponentReferredDisplayStateChange have only the object overload, so callers must keep
		/// the token register returned.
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
		/// These two register methods return nothing, so unregistering needs the original delegate
		/// instance.
		/// </summary>
		public override void registerLoadFromStorageStoreNotifyEventHandler(Func<int> handler) => _modelDoc.LoadFromStorageStoreNotify += handler;
		public override void unregisterLoadFromStorageStoreNotifyEventHandler(Func<int> handler) => _modelDoc.LoadFromStorageStoreNotify -= handler;
		public override void registerSaveToStorageStoreNotifyEventHandler(Func<int> handler) => _modelDoc.SaveToStorageStoreNotify += handler;
		public override void unregisterSaveToStorageStoreNotifyEventHandler(Func<int> handler) => _modelDoc.SaveToStorageStoreNotify -= handler;
		#endregion
	}
}
