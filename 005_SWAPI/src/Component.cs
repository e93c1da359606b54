/*
 * Wraps one assembly component and exposes its identity, visibility, hierarchy, geometry, mates,
 * transform and render-material queries. A component built with a root assembly sets its SldWorks
 * instance from that root, and the root is needed for selection data, appearance removal and
 * root-level material lookups; built from a bare instance, several of these return false, null or
 * empty results. Children and parents are created with the same root or instance as this
 * component, so a walk of the tree keeps that context. A document wrapper is cached at
 * construction for the reference-plane properties, while ModelDocument re-reads the model on each
 * call. Equality goes through SldWorks.IsSame and hashing through the select-by-ID string.
 */
using System;
using SolidWorks.Interop.swconst;
using SolidWorks.Interop.sldworks;
using System.Collections.Generic;
using SystemEx;
using System.Linq;

namespace SW_API
{
  public class Component : SWSelectableObject
  {
    /// <summary>
    /// Application instance used to wrap every returned object (entities, features, bodies,
    /// materials) and for IsSame comparisons.
    /// </summary>
    public SldWorks _swInstance;
    /// <summary>
    /// Root assembly this component was reached from; stays null when the instance-only constructor
    /// is used, and members that need it either return early or dereference it.
    /// </summary>
    private AssemblyDocument _rootAssemblyDoc;
    /// <summary>
    /// Part or assembly wrapper built once in the constructor from the component's model doc; null
    /// when the component had no model doc at that time, and read by TopPlane, FrontPlane,
    /// RightPlane, Origin and DeInitModelDocument.
    /// </summary>
    private ModelDocument _componentDocument;

    /// <summary>
    /// Typed view of the base class COM object; the as-cast yields null if the stored object is not
    /// a Component2.
    /// </summary>
    internal SolidWorks.Interop.sldworks.Component2 _component
    {
      get { return ComObject as SolidWorks.Interop.sldworks.Component2; }
    }

    /// <summary>
    /// Takes the instance from the root assembly, then wraps the model doc as a PartDocument when
    /// SW_IsPart says so and as an AssemblyDocument otherwise.
    /// </summary>
    internal Component(SolidWorks.Interop.sldworks.Component2 swComponent, AssemblyDocument rootAssemblyDoc) :
    base(swComponent, SWComObject.ReleaseMode.RM_RELEASE)
    {
      _rootAssemblyDoc = rootAssemblyDoc;
      _swInstance = rootAssemblyDoc.SWInstance;
      var modelDoc = swComponent.GetModelDoc2() as SolidWorks.Interop.sldworks.ModelDoc2;
      if (modelDoc != null)
      {
        if (SW_API.SWExtension.SW_IsPart(modelDoc))
          _componentDocument = new PartDocument(modelDoc as SolidWorks.Interop.sldworks.PartDoc, _swInstance);
        else
          _componentDocument = new AssemblyDocument(modelDoc as SolidWorks.Interop.sldworks.AssemblyDoc, _swInstance);
      }
      else
        _componentDocument = null;
    }

    /// <summary>
    /// Public entry for late-bound callers; the explicit cast throws InvalidCastException when the
    /// object is not a Component2.
    /// </summary>
    public Component(object swComponent, AssemblyDocument rootAssemblyDoc) : this((SolidWorks.Interop.sldworks.Component2)swComponent, rootAssemblyDoc)
    { }

    /// <summary>
    /// Same document wrapping as the root-based constructor, but leaves _rootAssemblyDoc null, so
    /// root-dependent members fall back or return early.
    /// </summary>
    internal Component(SolidWorks.Interop.sldworks.Component2 swComponent, SldWorks swInstance) :
    base(swComponent, SWComObject.ReleaseMode.RM_RELEASE)
    {
      _swInstance = swInstance;
      var modelDoc = swComponent.GetModelDoc2() as SolidWorks.Interop.sldworks.ModelDoc2;
      if (modelDoc == null)
      {
        _componentDocument = null;
      }
      else
      {
        if (SW_API.SWExtension.SW_IsPart(modelDoc))
          _componentDocument = new PartDocument(modelDoc as SolidWorks.Interop.sldworks.PartDoc, _swInstance);
        else
          _componentDocument = new AssemblyDocument(modelDoc as SolidWorks.Interop.sldworks.AssemblyDoc, _swInstance);
      }
    }


    public AssemblyDocument RootAssemblyDoc
    {
      get { return _rootAssemblyDoc; }
    }

    public int ID
    {
      get { return _component.GetID(); }
    }

    public String ComponentReference
    {
      get { return _component.ComponentReference; }
      set { _component.ComponentReference = value; }
    }

    public String PathName
    {
      get { return _component.GetPathName(); }
    }

    public Boolean IsSuppressed
    {
      get { return _component.IsSuppressed(); }
    }


    public bool IsVisible
    {
      // True only for the exact visible state; any other value of Visible counts as not visible.
      get { return (_component.Visible == ((int)swComponentVisibilityState_e.swComponentVisible)); }
    }

    /// <summary>
    /// Removes the appearance from every component that shares this component's render material in
    /// the root assembly, one component at a time; returns false when there is no root or no such
    /// component.
    /// </summary>
    public Boolean RemoveAppearance()
    {
      if (_rootAssemblyDoc == null) {
          return false;
      }
      List<Component> compsInR = GetComponentsInRenderMaterial();
      if (compsInR.Count == 0) {
          return false;
      }

      // One display-state setting object is reused for all components: it works at assembly level,
      // not part level, and is marked to remove the appearance.
      DisplayStateSetting compDispSetting = _rootAssemblyDoc.GetThisDisplayStateSetting();
      compDispSetting.PartLevel = false;
      compDispSetting.RemoveAppearance = true;
      foreach (Component c in compsInR)
      {
        // Narrows the setting to a single component, reads that component's appearance values and
        // writes them back through the same setting, which carries the RemoveAppearance flag.
        compDispSetting.SetComponents(new List<Entity>() { c.AsEntity()});
        List< AppearanceSetting> settings = _rootAssemblyDoc.getDisplayStateSpecMaterialPropertyValues(compDispSetting);
        _rootAssemblyDoc.setDisplayStateSpecMaterialPropertyValues(compDispSetting, settings);
      }
      return true;
    }

    /// <summary>
    /// Walks up the parent chain and returns false at the first hidden ancestor, then checks the
    /// component itself; IsHidden(true) also treats suppression as hidden.
    /// </summary>
    public bool IsVisibleAtRoot
    {
      get
      {
        SolidWorks.Interop.sldworks.Component2 tmpParCom = _component.GetParent();
        while (tmpParCom != null)
        {
          // For example, with Top containing Sub containing this component, a hidden Sub makes
          // this false even though the component itself is shown.
          if (tmpParCom.IsHidden(true))
            return false;
          tmpParCom = tmpParCom.GetParent();
        }
        return !_component.IsHidden(true);
      }
    }

    public bool IsHidden
    {
      get { return _component.IsHidden(true); }
    }

    public ComponentVisibilityState Visible
    {
        get
        {
            return (ComponentVisibilityState)_component.Visible;
        }
        set
        {
            _component.Visible = ((int)value);
        }
    }
    /// <summary>
    /// Unlike IsHidden, lets the caller choose whether suppression counts as hidden.
    /// </summary>
    public bool GetIsHidden(bool considerSuppressed)
    {
        return _component.IsHidden(considerSuppressed);
    }


    /// <summary>
    /// The attribute definition and index are passed through unchanged; a missing attribute gives
    /// null instead of an empty wrapper.
    /// </summary>
    public Attribute FindAttribute(AttributeDef attributeDef, int whichOne)
    {
      var a = _component.FindAttribute(attributeDef._attributeDef, whichOne);
      if (a == null)
      {
        return null;
      }
      else
      {
        return new Attribute(a, _swInstance);
      }
    }

    /// <summary>
    /// Maps an entity into this component's context through Component2.GetCorresponding, returning
    /// null when nothing corresponds.
    /// </summary>
    public Entity GetCorresponding(Entity input)
    {
      object retObj = _component.GetCorresponding(input.AsNativeObject());
      if (retObj == null)
      {
        return null;
      }
      return new Entity(retObj, _swInstance);
    }

    /// <summary>
    /// Same wrapping as GetCorresponding but goes through Component2.GetCorrespondingEntity.
    /// </summary>
    public Entity GetCorrespondingEntity(Entity input)
    {
      object retObj = _component.GetCorrespondingEntity(input.AsNativeObject());
      if (retObj == null)
      {
        return null;
      }
      else
      {
        return new Entity(retObj, _swInstance);
      }
    }

    /// <summary>
    /// Raw variant: calls GetCorrespondingEntity on an unwrapped object and returns the result
    /// without wrapping it.
    /// </summary>
    public object GetCorrespondingObject(object input)
    {
      object retObj = _component.GetCorrespondingEntity(input);
      return retObj;
    }

    /// <summary>
    /// Parts are returned unchanged; any other non-body entity is mapped directly; a body is mapped
    /// through its first face because the face is what gets matched in the component context, and
    /// the body owning the matched face is returned.
    /// </summary>
    public Entity GetEntityInComponentContext(Entity entity)
    {
      Entity entCompContext = null;
      if(entity.IsPart()) {
        entCompContext = entity;
      } else if (entity.IsBody()) {
        Body tmp1 = entity.AsBody();
        Face tmp2 = tmp1.GetFirstFace();
        Entity tmp3 = GetCorresponding(tmp2.AsEntity());
        // Each step of the body path can fail, and a failure at any step returns null instead of a
        // partial result.
        if (tmp3 == null) {
            return null;
        }
        tmp2 = tmp3.AsFace();
        if (tmp2 == null) {
            return null;
        }
        tmp1 = tmp2.GetBody();
        if (tmp1 == null) {
            return null;
        }
        entCompContext = tmp1.AsEntity();
      } else {
        Entity tmp1 = GetCorresponding(entity);
        if (tmp1 == null) {
            return null;
        }
        entCompContext = tmp1;
      }
      return entCompContext;
    }

    /// <summary>
    /// Lists direct children of the given COM component, or of this component when none is passed;
    /// with visibleOnly, children that are suppressed or not in the visible state are skipped.
    /// </summary>
    private List<Component> DoGetChildren(bool visibleOnly, SolidWorks.Interop.sldworks.Component2 component = null )
    {
      var result = new List<Component>();
      if (component == null)
      {
        component = _component;
      }
      var children = component.GetChildren() as object[];
      // A component with no children gives an empty list rather than null.
      if (children == null)
      {
        return result;
      }
      foreach (object o in children)
      {
        var c = o as SolidWorks.Interop.sldworks.Component2;
        if (c != null)
        {
          if (visibleOnly && (c.IsSuppressed() ||  c.Visible != (int) swComponentVisibilityState_e.swComponentVisible))
          {
            continue;
          }
          // Children are built with _rootAssemblyDoc as root when there is one, otherwise with
          // this component's SldWorks instance.
          result.Add(_rootAssemblyDoc != null ? new Component(c, _rootAssemblyDoc) : new Component(c, _swInstance));
        }
      }
      return result;
    }

    public List<Component> GetChildren(bool visibleOnly)
    {
      return DoGetChildren(visibleOnly, _component);
    }

    /// <summary>
    /// Depth-first pre-order: each child is followed at once by all of its descendants, so children
    /// B (containing D) and C yield B, D, C; the same visibleOnly filter is applied at every level.
    /// </summary>
    public List<Component> GetChildrenRec(bool visibleOnly)
    {
      var result = new List<Component>();
      var children = GetChildren(visibleOnly);
      foreach (var child in children)
      {
        result.Add(child);
        var childChildren = child.GetChildrenRec(visibleOnly);
        result.AddRange(childChildren);
      }
      return result;
    }

    /// <summary>
    /// Collects only leaf part components: a child whose ModelDocument is a PartDocument is kept
    /// and not descended into, while any other child, including one whose model doc is null, is
    /// recursed into and is not itself added.
    /// </summary>
    public List<Component> GetChildPartComponentsRec(bool visibleOnly)
    {
      var result = new List<Component>();
      var children = GetChildren(visibleOnly);
      foreach (var child in children)
      {
        if (child.PartDocument != null)
        {   //this is a part , no need to go into it
          result.Add(child);
        }
        else
        {
          var childChildren = child.GetChildPartComponentsRec(visibleOnly);
          result.AddRange(childChildren);
        }
      }
      return result;
    }

    /// <summary>
    /// Needs a root assembly, since it is dereferenced for both the selection and the call; the
    /// component is selected without appending, then made independent under newPath.
    /// </summary>
    public bool MakeIndependant(string newPath)
    {
      bool strict = false;
      // The selection data comes from the root assembly, which MakeIndependent below also uses.
      Select(strict, _rootAssemblyDoc.SelectionManager.CreateSelectData());
      return _rootAssemblyDoc._assemblyDoc.MakeIndependent(newPath);
    }

    /// <summary>
    /// Counts render materials of the component's model in the display state this component
    /// references; 0 when there is no model doc.
    /// </summary>
    public int GetNumRenderMaterials()
    {
      var modelDoc = _component.GetModelDoc2() as ModelDoc2;
      if (modelDoc == null)
        return 0;
      var namedView = (int)swDisplayStateOpts_e.swSpecifyDisplayState;
      var arr = new string[] { ReferencedDisplayState };
      return modelDoc.Extension.GetRenderMaterialsCount2(namedView, arr);
    }

    /// <summary>
    /// Returns the total entity count across all render materials of the referenced display state
    /// and reports how many materials were found; two materials with 3 and 1 entities give 4, with
    /// numActiveRenderMaterials set to 2.
    /// </summary>
    public int GetNumRenderMaterialsEntities(out int numActiveRenderMaterials)
    {
      numActiveRenderMaterials = 0;
      var modelDoc = _component.GetModelDoc2() as ModelDoc2;
      if (modelDoc == null)
        return 0;
      int count = 0;

      var namedView = (int)swDisplayStateOpts_e.swSpecifyDisplayState;
      var arr = new string[] { ReferencedDisplayState };
      object[] renderMaterials = modelDoc.Extension.GetRenderMaterials2(namedView, arr) as object[];

      if (renderMaterials != null)
      {
        foreach (object matObj in renderMaterials)
        {
          var mat = (matObj as SolidWorks.Interop.sldworks.RenderMaterial);
          if (mat != null)
          {
            numActiveRenderMaterials++;
            count += mat.GetEntitiesCount();
          }
        }
      }
      return count;
    }

    /// <summary>
    /// Finds this component's material in the root assembly and returns every component among that
    /// material's entities; empty when there is no root or no material.
    /// </summary>
    public List<Component> GetComponentsInRenderMaterial()
    {
      var result = new List<Component>();
      RenderMaterial mat = GetComponentRenderMaterial();
      if(mat == null) {
        return result;
      }

      var entities = mat.GetEntities(true);
      foreach (Entity ent in entities)
      {
        if (ent.IsComponent())
          result.Add(ent.AsComponent());
      }
      return result;
    }

    /// <summary>
    /// Scans the root assembly's materials for the current display state and returns the first one
    /// whose entity list holds a component that IsSame reports equal to this one.
    /// </summary>
    public RenderMaterial GetComponentRenderMaterial()
    {
      if (_rootAssemblyDoc == null)
        return null;
      var matsObj = _rootAssemblyDoc._modelDoc.Extension.GetRenderMaterials2((int)swDisplayStateOpts_e.swThisDisplayState, null);
      var mats = matsObj as object[];
      if (mats == null)
        return null;
      foreach (var matO in mats)
      {
        var mat = matO as SolidWorks.Interop.sldworks.RenderMaterial;
        if (mat != null)
        {
          // Materials with no entities are skipped before GetEntities is read.
          if (mat.GetEntitiesCount() != 0)
          {
            var ents = mat.GetEntities() as object[];
            foreach (var e in ents)
            {
              if (e is Component2)
              {
                var d = e as Component2;
                if (_swInstance.IsSame(d, _component))
                {
                  return new RenderMaterial(mat, _rootAssemblyDoc, _swInstance, this);
                }
              }
            }
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Reads materials from the component in the current display state and flags each wrapper as a
    /// component child material; empty when there are none.
    /// </summary>
    public List<RenderMaterial> GetChildRenderMaterialList()
    {
      var h = new List<RenderMaterial>();
      var mats = _component.GetRenderMaterials2((int)swDisplayStateOpts_e.swThisDisplayState, null) as object[];
      if (mats == null || mats.Count() == 0)
        return h;
      foreach (var matO in mats)
      {
        var mat = matO as SolidWorks.Interop.sldworks.RenderMaterial;
        if(mat != null) {
          var rm = new RenderMaterial(mat, _rootAssemblyDoc, _swInstance, this);
          rm.IsComponentChildMaterial = true;
          h.Add(rm);
        }
      }
      return h;
    }

     /// <summary>
     /// Same materials and flagging as GetChildRenderMaterialList, collected into a list first and
     /// then turned into a set.
     /// </summary>
     public HashSet<RenderMaterial> GetChildRenderMaterials()
    {
      var h = new List<RenderMaterial>();
      var mats = _component.GetRenderMaterials2((int)swDisplayStateOpts_e.swThisDisplayState, null) as object[];
      if (mats == null || mats.Count() == 0)
        return h.ToHashSet();
      foreach (var matO in mats)
      {
        var mat = matO as SolidWorks.Interop.sldworks.RenderMaterial;
        if(mat != null) {
          var rm = new RenderMaterial(mat, _rootAssemblyDoc, _swInstance, this);
          rm.IsComponentChildMaterial = true;
          h.Add(rm);
        }
      }
      return h.ToHashSet();
    }

    /// <summary>
    /// With refreshIDs the materials are read from the component's model; otherwise they are read
    /// from the component, optionally after switching the model to the referenced configuration and
    /// display state so the entity lists match them.
    /// </summary>
    public HashSet<RenderMaterial> GetRenderMaterials(bool needsUpToDateMaterials, bool refreshIDs = false)
    {
      // By default, the render material entities are not up to date. They are not respresnting the components of the current configuration.
      // Especially if we are referencing different display states, they need to be updated.
      // https://forum.solidworks.com/thread/111524

      var h = new HashSet<RenderMaterial>();

      ModelDoc2 modelDoc = _component.GetModelDoc2() as ModelDoc2;
      if (modelDoc == null)
        return h;


      object[] mats;
      if (refreshIDs) {
        mats = modelDoc.Extension.GetRenderMaterials2((int)swDisplayStateOpts_e.swThisDisplayState, null) as object[];
        if (mats == null) {
          return h;
        }
      } else {
        //update
        var currConfigName = this.ModelDocument.GetActiveConfiguration().Name;
        var currDisplayState = this.ModelDocument.GetActiveConfiguration().GetDisplayStateNames().First();
        bool? graphicsOldValue = ModelDocument.ActiveView?.EnableGraphicsUpdate;
        if (needsUpToDateMaterials) {
            // Graphics updates are turned off for the duration of the temporary switch and set
            // back to their saved value afterwards.
            if (ModelDocument.ActiveView != null) {
              this.ModelDocument.ActiveView.EnableGraphicsUpdate = false;
            }
            // The configuration must be shown before the display state is applied, because
            // ApplyDisplayState is called on the now-active configuration.
            this.ModelDocument.ShowConfiguration(ReferencedConfiguration);
            this.ModelDocument.GetActiveConfiguration().ApplyDisplayState(ReferencedDisplayState);

            modelDoc.Extension.GetRenderMaterials2((int)swDisplayStateOpts_e.swThisDisplayState, null); // Updates entities!
        }
        mats = _component.GetRenderMaterials2((int)swDisplayStateOpts_e.swThisDisplayState, null) as object[];
        if (needsUpToDateMaterials) {
            // Restores the configuration first and then the saved display state, mirroring the
            // switch above.
            this.ModelDocument.ShowConfiguration(currConfigName);
            this.ModelDocument.GetActiveConfiguration().ApplyDisplayState(currDisplayState);
            if (ModelDocument.ActiveView != null) {
              this.ModelDocument.ActiveView.EnableGraphicsUpdate = graphicsOldValue.Value;
            }
        }
        // This return happens after the restore block above.
        if (mats == null) {
          return h;
        }
      }

        foreach (var matO in mats)
        {
          var mat = matO as SolidWorks.Interop.sldworks.RenderMaterial;
          if (mat != null)
          {
            // Only materials with entities are used, and only when a root assembly exists.
            if (mat.GetEntitiesCount() != 0 && _rootAssemblyDoc!=null)
            {
              var ents = mat.GetEntities() as object[];
              // The kind of the first entity decides the case for the whole material: components
              // lead to one wrapper per component, anything else to one wrapper for the whole
              // material.
              if (ents[0] is Component2)
              { // this is a render material on a component comingt from the root assembly!
                  foreach (object compO in ents) {
                      var e = new Entity(compO, _swInstance);
                      var c = e.AsComponent();
                      // Suppressed components are skipped, so a material on three components with
                      // one of them suppressed yields two wrappers, each holding its single
                      // component entity.
                      if(c.IsSuppressed) {
                        continue;
                      }
                      var rm = new RenderMaterial(mat, _rootAssemblyDoc, _swInstance, c);
                      rm.Entities = new List<Entity> { e };
                      h.Add(rm);
                  }
              }
              else
              {
                // We have the components already!
                var rm = new RenderMaterial(mat, _rootAssemblyDoc, _swInstance, this);
                h.Add(rm);
              }
            }
          }
        }
      return h;
    }

    public int GetRenderMaterialsCount()
    {
      // Counts materials for the current display state, passing an empty display-state name.
      return _component.GetRenderMaterialsCount2((int)swDisplayStateOpts_e.swThisDisplayState, "");
    }

    /// <summary>
    /// Keeps only decals that are also render materials with at least one entity.
    /// </summary>
    public HashSet<Decal> GetDecals()
    {
      var h = new HashSet<Decal>();
      var decalsObj = _component.GetDecals();
      var decals = decalsObj as object[];
      if (decals == null)
        return h;
      foreach (var decalO in decals)
      {
        var decal = decalO as SolidWorks.Interop.sldworks.Decal;
        if (decal != null)
        {
          var entry = decal as SolidWorks.Interop.sldworks.RenderMaterial;
          if (entry != null && entry.GetEntitiesCount() != 0)
            h.Add(new Decal(decal, _rootAssemblyDoc, _swInstance, this));
        }
      }
      return h;
    }

    public String Name
    {
      get
      {
        return _component.Name2;
      }
      set
      {
        // Renaming is refused, with a warning, when there is a root assembly and the
        // external-reference option for updating component names is on.
        if (_rootAssemblyDoc != null && _swInstance.GetUserPreferenceToggle(UserPreferenceToggle.ExtRefUpdateCompNames))
        {
          SWLogger.Warn("Component name cannot be changed to " + value + " because swExtRefUpdateCompNames is set!");
          return ;
        }

        // The component is selected without appending and with no selection data before Name2 is
        // written.
        bool strict = false;
        Select(strict, null);
        _component.Name2 = value;
      }
    }

    public String SelectByIDString
    {
      get
      {
        return _component.GetSelectByIDString();
      }
    }

    /// <summary>
    /// Gets the component's IDString. Use this instead of SelectByIDString which uses "/" as a name separator.
    /// If forward slash is used sketch entities that have "()" in their name cause the sketch entities to be unselectable.
    /// </summary>
    public String IDString
    {
      get
      {
        // Every '/' becomes '@', so "A/B" is returned as "A@B".
        return _component.GetSelectByIDString().Replace('/','@');
      }
    }

    public bool HasMaterial
    {
      get { return _component.HasMaterialPropertyValues(); }
    }

    public RefPlane TopPlane
    {
      // Reads from the wrapper cached in the constructor, not from a fresh model doc.
      get { return _componentDocument.TopPlane; }
    }

    public RefPlane FrontPlane
    {
      get { return _componentDocument.FrontPlane; }
    }

    public RefPlane RightPlane
    {
      get { return _componentDocument.RightPlane; }
    }

    public Feature Origin
    {
      get { return _componentDocument.Origin; }
    }


    /// <summary>
    /// Safely gets the model document; If component is suppressed, it will get activated before getting the ModelDocument.
    /// Necessary because ModelDocument from a suppressed component can become corrupt.
    /// </summary>
    public ModelDocument ModelDocumentSafe
    {
      get
      {
        // If the component is not Resolved, it is selected with the root's selection data (which
        // requires a root) and set to Resolved before the model doc is read.
        var oldSuppression = GetSuppression();
        bool wasSuppressed = false;
        SolidWorks.Interop.sldworks.ModelDoc2 mdl = null;
        if (GetSuppression() != ComponentSuppressionState.Resolved)
        {
          bool strict = true;
          Select(strict, _rootAssemblyDoc.SelectionManager.CreateSelectData());
          SetSuppression(ComponentSuppressionState.Resolved);
          wasSuppressed = true;
        }
        mdl = _component.GetModelDoc2() as SolidWorks.Interop.sldworks.ModelDoc2;
        if (mdl == null)
        {
          // When no model doc is obtained, the earlier suppression state is put back only if this
          // getter changed it.
          if (wasSuppressed)
            SetSuppression(oldSuppression);
          return null;
        }
        return ModelDocument.FromSldWorksInterop(mdl, _swInstance);
      }
    }

    public ModelDocument ModelDocument
    {
      get
      {
        // Reads the model doc on every call and wraps it anew; null when the component has no
        // loaded model.
        var mdl = _component.GetModelDoc2() as SolidWorks.Interop.sldworks.ModelDoc2;
        if (mdl == null)
          return null;
        return ModelDocument.FromSldWorksInterop(mdl, _swInstance);
      }
    }

    public PartDocument PartDocument
    {
      // Null both for assemblies and when no model doc is available.
      get { return ModelDocument as PartDocument; }
    }

    public AssemblyDocument AssemblyDocument
    {
      get { return ModelDocument as AssemblyDocument; }
    }

    /// <summary>
    /// Gets the diagonal length of the component's bounding box
    /// </summary>
    /// <param name="diagonalLength"></param>
    /// <returns></returns>
    public bool GetDiagonalLenghth(out double diagonalLength)
    {
      diagonalLength = 0;
      var boundBox = _component.GetBox(false, false) as double[];
      if (boundBox == null)
        return false;
      if (boundBox.Length != 6)
        return false;
      var corner1 = new SystemEx.Vector3(boundBox[0], boundBox[1], boundBox[2]);
      var corner2 = new SystemEx.Vector3(boundBox[3], boundBox[4], boundBox[5]);
      diagonalLength = (corner1 - corner2).Length;
      return true;
    }

    /// <summary>
    /// Same diagonal as the out overload, returned directly without checking the box.
    /// </summary>
    public double GetDiagonalLenghth()
    {
       var boundBoxObj = _component.GetBox(false, false);
       var boundBox = boundBoxObj as double[];
       var corner1Last = new SystemEx.Vector3(boundBox[0], boundBox[1], boundBox[2]);
       var corner2Last = new SystemEx.Vector3(boundBox[3], boundBox[4], boundBox[5]);
       return (corner1Last - corner2Last).Length;
    }
    /// <summary>
    /// Returns the largest absolute extent along any axis; corners (0,0,0) and (3,4,12) differ by
    /// (-3,-4,-12), giving 12.
    /// </summary>
    public double GetMappingWidth()
    {
       var boundBoxObj = _component.GetBox(false, false) as double[];
       var corner1 = new SystemEx.Vector3(boundBoxObj[0], boundBoxObj[1], boundBoxObj[2]);
       var corner2 = new SystemEx.Vector3(boundBoxObj[3], boundBoxObj[4], boundBoxObj[5]);
       var d = corner1 - corner2;
       return System.Math.Max(System.Math.Max(System.Math.Abs(d.X), System.Math.Abs(d.Y)), System.Math.Abs(d.Z));
    }

    /// <summary>
    /// Wraps the component itself as an entity, as used for display-state component lists.
    /// </summary>
    public Entity AsEntity()
    {
      return new Entity(_component, _swInstance);
    }


    public String ReferencedConfiguration
    {
      get { return _component.ReferencedConfiguration; }
      set { _component.ReferencedConfiguration = value; }
    }
    public String ReferencedDisplayState
    {
      get { return _component.ReferencedDisplayState2; }
      set { _component.ReferencedDisplayState2 = value; }
    }

    /// <summary>
    /// Passes the option and names straight through and returns the referenced names, or null if
    /// the result is not a string array.
    /// </summary>
    public string[] GetReferencedDisplayStates(DisplayStateOpts assemblyDisplayStateOption, string[] assemblyDisplayStateNames)
    {
      var referencedDisplayStateNames = _component.GetReferencedDisplayStates((int)assemblyDisplayStateOption, assemblyDisplayStateNames);
      return referencedDisplayStateNames as string[];
    }

    /// <summary>
    /// Any failure while reading or wrapping the first feature is rethrown as SWAPIException with
    /// the original as inner exception.
    /// </summary>
    public Feature FirstFeature()
    {
      try
      {
        return _component.SW_FirstFeature().ToPublic(_swInstance);
      }
      catch (Exception ex)
      {
        throw new SWAPIException("FirstFeature failed!", ex);
      }
    }

    public override bool Select(bool append, SelectData selectData)
    {
      try
      {
        return _component.SW_Select(append, selectData);
      }
      catch (Exception ex)
      {
        throw new SWAPIException("Select failed!", ex);
      }
    }

    /// <summary>
    /// Uses the RootAssemblyDoc SelectionManager to create the SelectData!
    /// </summary>
    public bool Select(bool append)
    {
      // Returns false without a root, because the selection data comes from the root's selection
      // manager.
      if(_rootAssemblyDoc == null) {
        return false;
      }
      return _component.SW_Select(append, _rootAssemblyDoc.SelectionManager.CreateSelectData());
    }

    /// <summary>
    /// Builds a transform from the array, multiplies the current Transform2 by it and writes the
    /// product back; any failure becomes SWAPIException.
    /// </summary>
    public void Transform(double[] matrix)
    {
      try
      {
        MathTransform inTransform = _swInstance.MathUtility.CreateTransform(matrix);
        var ret = _component.Transform2.Multiply(inTransform._mathTransform);
        _component.Transform2 = ret;
      }
      catch (Exception ex)
      {
        throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
      }
    }

    public MathTransform GetTransform()
    {
      // A component without a transform is reported as the identity transform.
      if (_component.Transform2 == null)
        return _swInstance.MathUtility.CreateIdentityTransform();
      return new MathTransform(_component.Transform2, _swInstance);
    }

    /// <summary>
    /// Closes the cached document wrapper if one exists.
    /// </summary>
    private void DeInitModelDocument()
    {
      if (_componentDocument != null)
        _componentDocument.Close();
    }
    /// <summary>
    /// Rebuilds the cached wrapper from SW_GetModelDocument, setting it to null when no document is
    /// returned; failures are rethrown as SWAPIException.
    /// </summary>
    private void InitModelDocument(SldWorks instance)
    {
      try
      {
        var doc = _component.SW_GetModelDocument();
        if (doc == null)
          _componentDocument = null;
        else
          _componentDocument = ModelDocument.FromSldWorksInterop(doc, instance);
      }
      catch (Exception ex)
      {
        throw new SWAPIException("InitModelDocument failed!", ex);
      }
    }

    public ComponentSuppressionState GetSuppression()
    {
      return ((ComponentSuppressionState)_component.GetSuppression2());
    }

    public SuppressionError SetSuppression(ComponentSuppressionState suppressionState)
    {
      return (SuppressionError)_component.SetSuppression2((int)suppressionState);
    }



    /// <summary>
    /// Gets bodies of all types; with visibleOnly, bodies whose Visible is false are skipped after
    /// wrapping.
    /// </summary>
    public List<Body> GetBodies(bool visibleOnly = false)
    {
      var result = new List<Body>();

      object bodiesObj = null;
      var bodies = _component.GetBodies3((int)swBodyType_e.swAllBodies, out bodiesObj) as object[];
      if (bodies == null)
      {
        return result;
      }
      foreach (object bodyObj in bodies)
      {
        var body = new Body(bodyObj as SolidWorks.Interop.sldworks.Body2, _swInstance);
        if (visibleOnly && !body.Visible)
        {
          continue;
        }
        result.Add(body);
      }
      return result;
    }


    /// <summary>
    /// Walks the feature list from FirstFeature through GetNextFeature.
    /// </summary>
    public List<Feature> GetFeatures(bool visbleOnly = false)
    {
      var result = new List<Feature>();
      SolidWorks.Interop.sldworks.Feature swFeature = _component.FirstFeature();
      while (swFeature != null)
      {
        var feature = new Feature(swFeature, _swInstance, SWComObject.ReleaseMode.RM_RELEASE);
        // The next feature is fetched before the visibility check so that skipping a hidden
        // feature still advances the loop.
        swFeature = swFeature.GetNextFeature();
        if (visbleOnly && !feature.Visible)
        {
          continue;
        }
        result.Add(feature);
      }
      return result;
    }

    /// <summary>
    /// Keeps only Mate2 items from the component's mates array; an empty or null array gives an
    /// empty list.
    /// </summary>
    public List<Mate> GetMates()
    {
      var res = new List<Mate>();
      var matesObj = _component.GetMates() as object[];
      if (matesObj == null || matesObj.Count() == 0)
        return res;
      foreach (var m in matesObj)
      {
        if (m is SolidWorks.Interop.sldworks.Mate2)
        {
          res.Add(new Mate(m as SolidWorks.Interop.sldworks.Mate2, _swInstance));
        }
      }
      return res;
    }

   /// <summary>
   /// Reads the same mates array as GetMates and keeps only MateInPlace items.
   /// </summary>
   public List<MateInPlace> GetMatesInPlace()
    {
      var res = new List<MateInPlace>();
      var matesObj = _component.GetMates() as object[];
      if (matesObj == null || matesObj.Count() == 0)
        return res;
      foreach (var m in matesObj)
      {
        if (m is SolidWorks.Interop.sldworks.MateInPlace)
        {
          res.Add(new MateInPlace(m as SolidWorks.Interop.sldworks.MateInPlace, _swInstance));
        }
      }
      return res;
    }

    /// <summary>
    /// Null for a top-level component; otherwise the parent is built with this component's root
    /// when there is one, else with its instance.
    /// </summary>
    public Component GetParent()
    {
      var swParentComponent = _component.GetParent();
      if (swParentComponent == null)
      { //this component doesn't have a parent
          return null;
      }
      else
      {
        if (_rootAssemblyDoc != null) {
          return new Component(swParentComponent, _rootAssemblyDoc);
        } else {
          return new Component(swParentComponent, _swInstance);
        }
        
      }
    }

    /// <summary>
    /// Two wrappers with no component compare equal; one missing component makes them unequal;
    /// otherwise SldWorks.IsSame decides, so two wrappers of the same component are equal.
    /// </summary>
    public override bool Equals(object obj)
    {
      var refCmp = _component as Component2;
      var objCmp = (obj as Component)?._component as Component2;
      if (objCmp == null && refCmp == null)
      {
        return true;
      }
      else if (refCmp == null || objCmp == null)
      {
        return false;
      }
      return _swInstance.IsSame(refCmp, objCmp);
    }


    /// <summary>
    /// Hashes the select-by-ID string, falling back to the base hash when there is no component.
    /// </summary>
    public override int GetHashCode()
    {
      var x = _component;
      if (x == null) {
        return base.GetHashCode();
      }
      return x.GetSelectByIDString().GetHashCode();
    }

    public Feature FeatureByName(string featureName)
    {
      var feature = _component.FeatureByName(featureName);
      // A missing feature gives null instead of an empty wrapper.
      return (feature == null) ? null : new Feature(feature, _swInstance, SWComObject.ReleaseMode.RM_RELEASE);
    }


    /// <summary>
    /// Get the bodyID corresponding to the body if it is from a saved sldprt ('PartDocument', 'openDocs', 'partDocOpen'). -1 otherwise
    /// </summary>
    /// <param name="body"></param>
    /// <returns></returns>
    public int GetBodyId(Body body)
    {
      if (body == null) {
        return -1;
      }
      var pd = this.PartDocument;
      if (pd == null)
        return -1;

      var bodyID = pd.GetPersistReference(body._body);
      //here we follow the example of the custom document properties in this link:
      // http://help.solidworks.com/2013/english/api/swconst/SolidWorks.Interop.swconst~SolidWorks.Interop.swconst.swDocModelGeometryRelationTypes_e.html
      // we map the bytes to an int: array of bytes look like: "0x34 0x00 0x00 0x08 0x00 0x00 0x00 0x00 0x00 0x00 0x00 0x00 0x06 0x02 0x00....."
      //Bodies are returned in the order shown in the FeatureManager design tree
      //Body ID field in the element is at byte number 21.
      if (bodyID == null || bodyID.Length < 24)
        return -1;
      // Bytes 20 to 23 are combined with byte 20 lowest, so bytes 0x05, 0x00, 0x00, 0x00 there
      // give 5.
      return (bodyID[23] << 24) | (bodyID[22] << 16) | (bodyID[21] << 8) | bodyID[20];
    }

  } //component
} //namespace
