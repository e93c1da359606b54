/*
 * Wraps one raw SolidWorks interop object of unknown kind and gives it a single interface. Runtime
 * type tests on that object pick which typed wrapper (assembly, part, component, face, edge, body,
 * feature) each operation is forwarded to. The SldWorks instance passed at construction is handed
 * to every wrapper the class builds, and Equals uses it to compare underlying objects. Display
 * names, hashing, face collection, selection, highlighting, mapping width and attribute lookup all
 * follow the same pattern: test the object's kind, wrap it, then call the wrapper.
 */
using System.Collections.Generic;
using System.Linq;
using SolidWorks.Interop.swconst;
using R = SolidWorks.Interop.sldworks;

namespace SW_API
{
    public class Entity
    {
        private dynamic _entity;

        /// <summary>
        /// Passed to each wrapper the As* methods create, and used by Equals to compare underlying
        /// objects.
        /// </summary>
        private SldWorks _swInstance;

        /// <summary>
        /// GetEntityType returns these values; it has no test for edges, so an edge maps to Unknown
        /// unless it also passes one of the other tests.
        /// </summary>
        public enum EntityType
        {
            Assembly = 0,
            Component = 1,
            Face = 2,
            Feature = 3,
            Body = 4,
            Surface = 5,
            Part = 6,
            Unknown = 7
        }

        /// <summary>
        /// The owner component is only a fallback for the display name when the entity itself
        /// reports no component.
        /// </summary>
        public Entity(dynamic entity, SldWorks instance, Component entityOwnerComponent = null)
        {
            _swInstance = instance;
            _entity = entity;
            EntityOwnerComponent = entityOwnerComponent;
        }

        /// <summary>
        /// Integer type code from the interop Entity's own GetType, not the .NET Object.GetType; -1
        /// when the object is not an R.Entity.
        /// </summary>
        public int Type => AsNativeEntity() == null ? -1 : AsNativeEntity().GetType();

        /// <summary>
        /// Reads give an empty string for objects that are not R.Entity, and writes to such objects
        /// are silently dropped.
        /// </summary>
        public string ModelName
        {
            get
            {
                var theEntity = AsNativeEntity();
                return theEntity == null ? "" : theEntity.ModelName;
            }

            set
            {
                var theEntity = AsNativeEntity();
                if (theEntity != null)
                {
                    theEntity.ModelName = value;
                }
            }
        }

        public Component EntityOwnerComponent { get; private set; }

        /// <summary>
        /// Both accessors return the same stored object.
        /// </summary>
        public object AsNativeObject() => _entity;

        public object AsNativeDynamic() => _entity;

        public bool IsEntity() => _entity is R.Entity;

        public R.Entity AsNativeEntity() => _entity as R.Entity;

        public bool IsComponentLevel() => IsAssembly() || IsComponent();

        /// <summary>
        /// True for anything not an assembly or component, including null and unrecognised objects.
        /// </summary>
        public bool IsPartLevel() => !IsComponentLevel();

        public bool IsModelDoc() => _entity is R.ModelDoc2;

        public bool IsAssembly() => _entity is R.ModelDoc2 modelDoc && modelDoc.SW_IsAssembly();

        /// <summary>
        /// Returns null unless the object is both a ModelDoc2 and an AssemblyDoc; AsPart works the
        /// same way for PartDoc.
        /// </summary>
        public AssemblyDocument AsAssembly() => _entity is R.ModelDoc2 model && model is R.AssemblyDoc assembly ? new AssemblyDocument(assembly, _swInstance) : null;

        public bool IsPart() => _entity is R.ModelDoc2 modelDoc && modelDoc.SW_IsPart();
        public PartDocument AsPart() => _entity is R.ModelDoc2 model && model is R.PartDoc part ? new PartDocument(part, _swInstance) : null;

        public ModelDocument AsModelDoc() => ModelDocument.FromSldWorksInterop(_entity as R.ModelDoc2, _swInstance);

        public bool IsComponent() => _entity is R.Component2;

        /// <summary>
        /// The As* methods below do not check the kind; for any other object the cast yields null
        /// and the wrapper gets null, so call the matching Is* first.
        /// </summary>
        public Component AsComponent() => new Component(_entity as R.Component2, _swInstance);

        public bool IsFace() => _entity is R.Face2;

        public Face AsFace() => new Face(_entity as R.Face2, _swInstance);

        public bool IsEdge() => _entity is R.Edge;

        public Edge AsEdge() => new Edge(_entity as R.Edge, _swInstance);

        public bool IsBody() => _entity is R.Body2;

        public Body AsBody() => new Body(_entity as R.Body2, _swInstance);

        public bool IsFeature() => _entity is R.Feature;

        /// <summary>
        /// Unlike the other wrappers, the feature wrapper is built with an explicit RM_RELEASE
        /// mode.
        /// </summary>
        public Feature AsFeature() => new Feature(_entity as R.Feature, _swInstance, SWComObject.ReleaseMode.RM_RELEASE);

        public bool IsSurface() => _entity is R.Surface;

        public bool IsValid() => GetEntityType() != EntityType.Unknown;

        /// <summary>
        /// The first test that matches wins, so documents are classified as assembly or part before
        /// any geometry test runs, and components are tested last.
        /// </summary>
        public EntityType GetEntityType()
        {
            if (IsAssembly())
                return EntityType.Assembly;
            if (IsPart())
                return EntityType.Part;
            if (IsBody())
                return EntityType.Body;
            if (IsFeature())
                return EntityType.Feature;
            if (IsSurface())
                return EntityType.Surface;
            if (IsFace())
                return EntityType.Face;
            if (IsComponent())
                return EntityType.Component;

            return EntityType.Unknown;
        }

        public string GetDisplayName(ModelDocument modelDocument) => DoGetDisplayName(modelDocument);

        private string DoGetDisplayName(ModelDocument modelDocument)
        {
            // The component reported by the entity itself wins; the owner given to the constructor
            // is used only when the entity reports none.
            var component = GetComponent() ?? EntityOwnerComponent;

            var name = string.Empty;
            var componentName = string.Empty;

            if (component != null)
            {
                componentName = component.Name;
            }

            if (string.IsNullOrEmpty(name))
            {
                if (IsAssembly())
                {
                    name = "Assembly [ " + AsAssembly().Title + " ]";
                }
                else if (IsPart())
                {
                    name = "Part [ " + AsPart().Title + " ]";
                }
                else if (IsBody())
                {
                    name = "Body [ " + AsBody().Name + " ]";
                }
                else if (IsFeature())
                {
                    name = "Feature [ " + AsFeature().Name + " ]";
                }
                else if (IsSurface())
                {
                    // Surfaces have no name, so the label uses this object's GetHashCode.
                    name = string.Format("Surface [ {0} ]", GetHashCode());
                }
                else if (IsFace())
                {
                    var face = AsFace();

                    // A face is labelled by its owning feature when it has one, otherwise by hash
                    // code.
                    if (face.GetFeature() != null)
                    {
                        name = "Face ( @" + face.GetFeature().Name + " )";
                    }
                    else
                    {
                        name = string.Format("Face ( @{0} )", GetHashCode());
                    }
                }
                else if (IsComponent())
                {
                    // The component's own name is appended below, so only the kind is written
                    // here.
                    name = "Component";
                }
            }

            // Covers edges and every other unrecognised object.
            if (string.IsNullOrEmpty(name))
            {
                name = "Unknown";
            }

            if (!string.IsNullOrEmpty(componentName))
            {
                return $"{name}@{componentName}";
            }

            return name;
        }

        /// <summary>
        /// Only R.Entity objects can report an owning component; anything else, or an entity with
        /// no component, gives null.
        /// </summary>
        public Component GetComponent()
        {
            if (_entity is R.Entity entity)
            {
                dynamic ownerComponent = entity.GetComponent();
                return ownerComponent == null ? null : new Component(ownerComponent, _swInstance);
            }

            return null;
        }

        /// <summary>
        /// A non-Entity argument counts as wrapping null, so two null objects compare equal;
        /// otherwise SolidWorks IsSame decides.
        /// </summary>
        public override bool Equals(object obj)
        {
            object entity1 = _entity;
            object entity2 = (obj as Entity)?._entity;

            if (entity2 == null && entity1 == null)
            {
                return true;
            }
            else if (entity1 == null || entity2 == null)
            {
                return false;
            }

            return _swInstance.IsSame(entity1, entity2);
        }

        /// <summary>
        /// Delegates to the typed wrapper's hash, in the order face, feature, body, part,
        /// component, assembly.
        /// </summary>
        public override int GetHashCode()
        {
            var modelEntity = _entity as R.Entity;
            if (IsFace())
            {
                return AsFace().GetHashCode();
            }
            else if (IsFeature())
            {
                return AsFeature().GetHashCode();
            }
            else if (IsBody())
            {
                return AsBody().GetHashCode();
            }
            else if (IsPart())
            {
                return AsPart().GetHashCode();
            }
            else if (IsComponent())
            {
                return AsComponent().GetHashCode();
            }
            else if (IsAssembly())
            {
                return AsAssembly().GetHashCode();
            }

            // The fallback hashes the interop integer type code, so every remaining entity with
            // the same type code shares one hash, and non-entities hash to 0.
            return modelEntity == null ? 0 : modelEntity.GetType().GetHashCode();
        }

        /// <summary>
        /// A face yields itself, a body its faces, a component the faces of all its bodies, and a
        /// feature its own faces; any other kind yields an empty list.
        /// </summary>
        public List<Face> GetFaces(SldWorks swInstance)
        {
            var facesList = new List<Face>();

            if (IsFace())
            {
                var face = AsFace();
                facesList.Add(face);
            }
            else if (IsBody())
            {
                var faces = AsBody().GetFaces();
                facesList.AddRange(faces);
            }
            else if (IsComponent())
            {
                // Requests every body type and discards the out body-info array; a null result
                // returns the empty list.
                dynamic bodies = (_entity as R.Component2).GetBodies3((int)swBodyType_e.swAllBodies, out _);
                if (bodies == null)
                {
                    return facesList;
                }

                foreach (dynamic body in bodies)
                {
                    var tempBody = new Body(body as R.Body2, _swInstance);
                    var faces = tempBody.GetFaces();
                    facesList.AddRange(faces);
                }
            }
            else if (IsFeature())
            {
                dynamic faces = (_entity as R.Feature).GetFaces();
                if (faces == null)
                {
                    return facesList;
                }

                foreach (dynamic face in faces)
                {
                    var tempFace = new Face(face as R.Face2, _swInstance);
                    facesList.Add(tempFace);
                }
            }

            return facesList;
        }

        /// <summary>
        /// The component wrapper is built against the given assembly document; every other kind
        /// returns false without selecting.
        /// </summary>
        public bool SelectIfComponent(AssemblyDocument assDoc, bool append, SelectData selectData)
        {
            if (_entity is R.Component2 comp)
            {
                var component = new Component(comp, assDoc);
                var successfullySelected = component.Select(append, selectData);
                return successfullySelected;
            }

            return false;
        }

        /// <summary>
        /// True for anything that is not an R.Entity; otherwise it returns the interop IsSafe flag.
        /// </summary>
        public bool IsSafe() => !IsEntity() || AsNativeEntity().IsSafe;

        /// <summary>
        /// Without an assembly document the object is highlighted directly; with one, the matching
        /// geometry is found in every component instance that uses the same part and highlighted
        /// there.
        /// </summary>
        public void Highlight(bool enable, AssemblyDocument assemblyDoc)
        {
            if (assemblyDoc == null)
            {
                if (IsFace())
                {
                    AsFace().Highlight(enable);
                }
                else if (IsBody())
                {
                    AsBody().Highlight(enable);
                }
                else if (IsFeature())
                {
                    AsFeature().Highlight(enable);
                }
                else if (IsPart())
                {
                    AsPart().Highlight(enable);
                }

                return;
            }

            // Components highlight each of their bodies.
            if (IsComponent())
            {
                foreach (var body in AsComponent().GetBodies())
                {
                    body.Highlight(true);
                }
            }
            else if (IsFace())
            {
                var selectedFace = AsFace();
                var component = GetComponent();

                if (selectedFace == null || component == null)
                {
                    return;
                }

                // Searches every instance of the owning part, because the same face appears once
                // per instance.
                var multibodyComponentsCollection = assemblyDoc.GetPartOwnerComponents(component.PartDocument, releaseCollection: true);

                foreach (var cmp in multibodyComponentsCollection)
                {
                    var bodiesCollection = cmp.GetBodies();

                    foreach (var body in bodiesCollection)
                    {
                        foreach (var face in body.GetFaces())
                        {
                            // IsSame picks the matching face; the break ends the search within
                            // this body after the first match.
                            if (selectedFace.IsSame(face))
                            {
                                face.Highlight(true);
                                break;
                            }
                        }
                    }
                }
            }
            else if (IsBody())
            {
                var selectedBody = AsBody();
                // A body is identified across instances by its first face.
                var firstFace = selectedBody.GetFirstFace();

                if (selectedBody == null || firstFace == null)
                {
                    return;
                }

                // The owning component comes from that first face, because the body wrapper itself
                // is not asked for one.
                var component = firstFace.AsEntity().GetComponent();
                if (component == null)
                {
                    return;
                }

                var componentsCollection = assemblyDoc.GetPartOwnerComponents(component.PartDocument, releaseCollection: true);

                foreach (var cmp in componentsCollection)
                {
                    var bodiesCollection = cmp.GetBodies();

                    foreach (var body in bodiesCollection)
                    {
                        var bodyFirstFace = body.GetFirstFace();

                        // Bodies are matched by comparing first faces with IsSame.
                        if (firstFace.IsSame(bodyFirstFace))
                        {
                            body.Highlight(true);
                            break;
                        }
                    }
                }
            }
            else if (IsFeature())
            {
                var selectedFeature = AsFeature();
                // Features use the same first-face matching as bodies, but search each instance's
                // feature list.
                var firstFace = selectedFeature.GetFirstFace();

                if (selectedFeature == null || firstFace == null)
                {
                    return;
                }

                var component = firstFace.AsEntity().GetComponent();
                if (component == null)
                {
                    return;
                }

                var componentsCollection = assemblyDoc.GetPartOwnerComponents(component.PartDocument, releaseCollection: true);

                foreach (var cmp in componentsCollection)
                {
                    var featuresList = cmp.GetFeatures();

                    foreach (var feature in featuresList)
                    {
                        var featureFirstFace = feature.GetFirstFace();

                        if (firstFace.IsSame(featureFirstFace))
                        {
                            feature.Highlight(true);
                            break;
                        }
                    }
                }
            }
            else if (IsPart())
            {
                // For a part, every body of every instance of that part is highlighted.
                var multibodyComponentsCollection = assemblyDoc.GetPartOwnerComponents(AsPart(), releaseCollection: true);

                foreach (var cmp in multibodyComponentsCollection)
                {
                    var bodiesCollection = cmp.GetBodies();

                    foreach (var body in bodiesCollection)
                    {
                        body.Highlight(true);
                    }
                }
            }
        }

        /// <summary>
        /// Typed wrappers are tried in this order; any other R.Entity falls back to Select4 with
        /// the raw selection data, or null when selectData is null.
        /// </summary>
        public bool Select(bool append, SelectData selectData)
        {
            if (IsAssembly())
            {
                return AsAssembly().Select(append, selectData);
            }
            if (IsPart())
            {
                return AsPart().Select(append, selectData);
            }
            if (IsComponent())
            {
                return AsComponent().Select(append, selectData);
            }
            if (IsBody())
            {
                return AsBody().Select(append, selectData);
            }
            if (IsFeature())
            {
                return AsFeature().Select(append, selectData);
            }

            var selectionMgr = _entity as R.Entity;
            return selectionMgr != null && selectionMgr.Select4(append, selectData?._selectData);
        }

        /// <summary>
        /// False when the object is not an R.Entity.
        /// </summary>
        public bool Deselect() => _entity is R.Entity entity && entity.DeSelect();

        /// <summary>
        /// Forwards to the typed wrapper; unrecognised kinds return 0.
        /// </summary>
        public double GetMappingWidth()
        {
            if (IsFace())
            {
                return AsFace().GetMappingWidth();
            }
            if (IsFeature())
            {
                return AsFeature().GetMappingWidth();
            }
            if (IsBody())
            {
                return AsBody().GetMappingWidth();
            }
            if (IsPart())
            {
                return AsPart().GetMappingWidth();
            }
            if (IsComponent())
            {
                return AsComponent().GetMappingWidth();
            }
            if (IsAssembly())
            {
                return AsAssembly().GetMappingWidth();
            }

            return 0;
        }

        /// <summary>
        /// Bodies and components use their wrappers; any other R.Entity queries the interop
        /// directly and is wrapped when found; otherwise the result is null.
        /// </summary>
        public Attribute FindAttribute(AttributeDef attributeDef, int whichOne)
        {
            Attribute retVal = null;

            if (IsBody())
            {
                var body = AsBody();
                retVal = body.FindAttribute(attributeDef, whichOne);
            }
            else if (IsComponent())
            {
                var component = AsComponent();
                retVal = component.FindAttribute(attributeDef, whichOne);
            }
            else if (AsNativeEntity() is R.Entity entity)
            {
                dynamic dynamicAttribute = entity.FindAttribute(attributeDef._attributeDef, whichOne);
                if (dynamicAttribute != null)
                {
                    retVal = new Attribute(dynamicAttribute, _swInstance);
                }
            }

            return retVal;
        }

        /// <summary>
        /// The persistent reference is produced by the model document, not by the entity.
        /// </summary>
        public dynamic GetPersistentID(ModelDocument modelDocument) => modelDocument.GetPersistReference(this);
    }
}
