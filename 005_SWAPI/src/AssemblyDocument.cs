/*
 * Wraps an assembly document in the host's API. The component queries all start from
 * GetComponentList, which asks the host for top-level or all-level components, can filter out
 * suppressed and hidden ones, and wraps each one with this document as its owner. Dedupe, part
 * lookup and the render-material totals are built on that list. The event region links each
 * handler to one COM event: on the ModelDoc2 view for document events and on the AssemblyDoc view
 * for component events. A register call returns the handler it was given, so the caller can later
 * pass that object back to an unregister overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SW_API
{
	/// <summary>
	/// An assembly: its components and their events.
	/// </summary>
	public class AssemblyDocument : ModelDocument
	{
		/// <summary>
		/// The as-cast gives null when the wrapped COM object is not an AssemblyDoc. Every member
		/// below that goes through _assemblyDoc would then throw NullReferenceException.
		/// </summary>
		internal AssemblyDoc _assemblyDoc => ComObject as AssemblyDoc;

		/// <summary>
		/// The same COM object goes to the base as its ModelDoc2 view, so the members using
		/// _modelDoc and those using _assemblyDoc act on one document.
		/// </summary>
		internal AssemblyDocument(AssemblyDoc assemblyDoc, SldWorks instance) : base((ModelDoc2)assemblyDoc, instance)
		{
		}

		/// <summary>
		/// The top-level components, or with subAsm those of the sub-assemblies too. visibleOnly drops
		/// suppressed and hidden components.
		/// </summary>
		public IEnumerable<Component> GetComponentList(bool visibleOnly, bool subAsm)
		{
			// The host's argument means "top level only", so subAsm is negated. The host returns
			// an object array, and that array is null when the assembly has no components.
			var comps = _assemblyDoc.GetComponents(!subAsm) as object[];
			// An empty list stands in for the host's null, so callers can always enumerate the
			// result.
			if (comps == null)
				return new List<Component>();
			// When visibleOnly is false, every component passes the filter. ToList builds the
			// wrappers once, so enumerating the result again does not create new Component
			// objects.
			return comps.Cast<Component2>()
				.Where(c => !visibleOnly || (!c.IsSuppressed() && c.Visible == (int)swComponentVisibilityState_e.swComponentVisible))
				.Select(c => new Component(c, this)).ToList();
		}

		/// <summary>
		/// One component per referenced file and configuration.
		/// </summary>
		public List<Component> GetUniqueComponents(bool visibleOnly, bool subAsm)
		{
			// The key is the lowercased path plus the referenced configuration, and the first
			// component in list order represents each group. For example, two instances of one
			// file in configuration "Default" and one instance in "Long" give two components.
			return GetComponentList(visibleOnly, subAsm).GroupBy(c => (c._component.GetPathName().ToLowerInvariant(), c.ReferencedConfiguration)).Select(g => g.First()).ToList();
		}

		/// <summary>
		/// The components, at any level, whose document is the given part.
		/// </summary>
		public IEnumerable<Component> GetPartOwnerComponents(PartDocument part, bool releaseCollection)
		{
			// This searches all levels and includes hidden and suppressed components, with a
			// case-insensitive path compare. When part is null, it compares against null, which
			// matches only components whose path is null.
			return GetComponentList(false, true).Where(c => string.Equals(c._component.GetPathName(), part?.PathName, StringComparison.OrdinalIgnoreCase)).ToList();
		}

		/// <summary>
		/// Selects every top-level component and fixes them in one host call, because FixComponent
		/// acts on the current selection.
		/// </summary>
		public void FixAllComponent()
		{
			// Clearing first stops anything the user had selected from being fixed along with the
			// components.
			ClearSelection();
			// Select4 with append true adds each component to the selection instead of replacing
			// it. A null result from GetComponents counts as no components.
			foreach (var comp in (_assemblyDoc.GetComponents(true) as object[] ?? new object[0]).Cast<Component2>())
				comp.Select4(true, null, false);
			_assemblyDoc.FixComponent();
			// Clears the selection again, so the components stay fixed but are no longer selected.
			ClearSelection();
		}

		/// <summary>
		/// The box around the components: x, y, z of the low corner, then of the high corner.
		/// </summary>
		public double[] GetBox(bool includeRefPlanes, bool includeSketches) => _assemblyDoc.GetBox((includeRefPlanes ? 1 : 0) | (includeSketches ? 2 : 0)) as double[];

		/// <summary>
		/// Gives null when the host finds no feature of that name, because of the ?. before
		/// ToPublic.
		/// </summary>
		public override Feature FeatureByName(string featurename) => (_assemblyDoc.FeatureByName(featurename) as SolidWorks.Interop.sldworks.Feature)?.ToPublic(SWInstance);

		#region Render materials
		public override List<RenderMaterial> GetRenderMaterialList()
		{
			// These are only the materials of the assembly document itself, in its current display
			// state. Materials held by components come from the methods below.
			var mats = _modelDoc.Extension.GetRenderMaterials2((int)swDisplayStateOpts_e.swThisDisplayState, null) as object[];
			// A null array from the host becomes an empty list.
			return mats == null ? new List<RenderMaterial>() : mats.Cast<SolidWorks.Interop.sldworks.RenderMaterial>().Select(m => new RenderMaterial(m, this, SWInstance)).ToList();
		}
		/// <summary>
		/// Covers components at all levels, including hidden and suppressed ones.
		/// </summary>
		public override Dictionary<string, List<RenderMaterial>> GetComponentRenderMaterialList()
		{
			// The key is the component name, and components that share a name keep only the first
			// one's materials. Grouping first prevents ToDictionary from throwing on a duplicate
			// key.
			return GetComponentList(false, true).GroupBy(c => c.Name).ToDictionary(g => g.Key, g => g.First().GetChildRenderMaterialList());
		}
		/// <summary>
		/// Duplicates collapse according to RenderMaterial's own equality.
		/// </summary>
		public override HashSet<RenderMaterial> GetRenderMaterials() => new HashSet<RenderMaterial>(GetRenderMaterialList());
		/// <summary>
		/// Starts from the assembly-level materials and adds those of every visible component at
		/// any level. needsUpToDateMaterials is only passed through to each component.
		/// </summary>
		public override HashSet<RenderMaterial> GetActiveRenderMaterials(bool needsUpToDateMaterials = false)
		{
			var mats = GetRenderMaterials();
			// UnionWith merges equal materials, so a material used by several components counts
			// once.
			foreach (var comp in GetComponentList(true, true))
				mats.UnionWith(comp.GetRenderMaterials(needsUpToDateMaterials));
			return mats;
		}
		public override HashSet<RenderMaterial> GetActiveDecals() => new HashSet<RenderMaterial>(GetDecals());
		/// <summary>
		/// Each call rebuilds the whole set, walking every visible component.
		/// </summary>
		public override int GetNumActiveRenderMaterials() => GetActiveRenderMaterials().Count;
		/// <summary>
		/// Returns the total entity count summed over the distinct active materials. The number of
		/// those materials comes back through the out parameter. For example, two materials with 3
		/// and 5 entities give a return of 8 and an out value of 2.
		/// </summary>
		public override int GetNumActiveRenderMaterialsEntities(out int numActiveRenderMaterials)
		{
			var mats = GetActiveRenderMaterials();
			numActiveRenderMaterials = mats.Count;
			return mats.Sum(m => m.GetEntitiesCount());
		}
		#endregion

		#region Notify/Eventhandler functions
		/// <summary>
		/// Register returns the handler itself as an object, ready for the object overload of
		/// unregister. Delegates made from the same method on the same instance compare equal, so a
		/// method group passed again also removes the earlier one.
		/// </summary>
		public override object registerDestroyNotifyEventHandler(Func<int, int> handler) { _modelDoc.DestroyNotify2 += handler; return handler; }
		public override void unregisterDestroyNotifyEventHandler(Func<int, int> handler) => _modelDoc.DestroyNotify2 -= handler;
		/// <summary>
		/// The object must be the delegate type of this event; any other type throws
		/// InvalidCastException at the cast.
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
		public override object registerFileSavePostCancelNotifyEventHandler(Func<int> handler) { _modelDoc.FileSavePostCancelNotify += handler; return handler; }
		/// <summary>
		/// This event and the two active-configuration events have only the object overload for
		/// unregistering.
		/// </summary>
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
		/// The two store-notify events return nothing on register, so only the typed unregister can
		/// remove their handlers.
		/// </summary>
		public override void registerLoadFromStorageStoreNotifyEventHandler(Func<int> handler) => _modelDoc.LoadFromStorageStoreNotify += handler;
		public override void unregisterLoadFromStorageStoreNotifyEventHandler(Func<int> handler) => _modelDoc.LoadFromStorageStoreNotify -= handler;
		public override void registerSaveToStorageStoreNotifyEventHandler(Func<int> handler) => _modelDoc.SaveToStorageStoreNotify += handler;
		public override void unregisterSaveToStorageStoreNotifyEventHandler(Func<int> handler) => _modelDoc.SaveToStorageStoreNotify -= handler;

		/// <summary>
		/// These component events live on the AssemblyDoc view and are not overrides. Callers can
		/// reach them only through an AssemblyDocument, and each one has only the typed unregister.
		/// </summary>
		public object registerComponentStateChangeNotifyEventHandler(Func<object, short, short, int> handler) { _assemblyDoc.ComponentStateChangeNotify += handler; return handler; }
		public void unregisterComponentStateChangeNotifyEventHandler(Func<object, short, short, int> handler) => _assemblyDoc.ComponentStateChangeNotify -= handler;
		public object registerComponentStateChangeNotify2EventHandler(Func<object, string, short, short, int> handler) { _assemblyDoc.ComponentStateChangeNotify2 += handler; return handler; }
		public void unregisterComponentStateChangeNotify2EventHandler(Func<object, string, short, short, int> handler) => _assemblyDoc.ComponentStateChangeNotify2 -= handler;
		public object registerComponentVisualPropertiesChangeNotifyEventHandler(Func<object, int> handler) { _assemblyDoc.ComponentVisualPropertiesChangeNotify += handler; return handler; }
		public void unregisterComponentVisualPropertiesChangeNotifyEventHandler(Func<object, int> handler) => _assemblyDoc.ComponentVisualPropertiesChangeNotify -= handler;
		public object registerComponentDisplayStateChangeNotifyEventHandler(Func<object, int> handler) { _assemblyDoc.ComponentDisplayStateChangeNotify += handler; return handler; }
		public void unregisterComponentDisplayStateChangeNotifyEventHandler(Func<object, int> handler) => _assemblyDoc.ComponentDisplayStateChangeNotify -= handler;
		#endregion
	}
}
