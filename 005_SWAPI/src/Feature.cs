/*
 * Wraps a SolidWorks feature so callers can read and change its name, description, suppression and
 * selection, and walk the feature tree through parents, children, sub-features and the next
 * feature. The native object is held by the base class as ComObject and reached through _feature.
 * The SldWorks instance is carried along so that most wrappers built here (features, faces,
 * bodies, entities) can reach the application. Most members forward straight to the interop API,
 * and several turn failures into SWAPIException. The specific-feature helpers build the requested
 * wrapper type through its non-public constructors using reflection.
 */
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SW_API;
using SystemEx;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SW_API
{
    public class Feature : SWSelectableObject
    {
        public enum FeatureType
        {
            EDGE,
            FACE,
            VERTEX,
            PLANE,
            AXIS
        }

        /// <summary>
        /// Handed on to the wrappers created from this feature; Equals also uses its _sldWorks to
        /// compare native objects.
        /// </summary>
        internal SldWorks _swInstance;
        /// <summary>
        /// Recast from base.ComObject on every access, so it is null when nothing is stored or the
        /// stored object is not a feature; IsValid and ToString rely on that null.
        /// </summary>
        internal SolidWorks.Interop.sldworks.Feature _feature => base.ComObject as SolidWorks.Interop.sldworks.Feature;
        
        /// <summary>
        /// The native feature is passed to the base, which keeps it as ComObject; the release mode
        /// is forwarded unchanged and defaults to RM_RELEASE.
        /// </summary>
        internal Feature(SolidWorks.Interop.sldworks.Feature feature, SldWorks swInstance,
                         SWComObject.ReleaseMode releaseMode = SWComObject.ReleaseMode.RM_RELEASE) : base(feature, releaseMode)
        {
            _swInstance = swInstance;
        }

        public override string ToString()
        {
            // The null-conditional makes ToString return null instead of throwing for a wrapper
            // with no native feature.
            return _feature?.Name;
        }

        public virtual bool IsValid()
        {
            return _feature != null;
        }

        /// <summary>
        /// Reads the ID from SolidWorks on each access; GetHashCode uses the same value.
        /// </summary>
        public int ID => _feature.GetID();

        public string Name
        {
            get
            {
                return _feature.Name;
            }

            set
            {
                 _feature.Name = value;
            }
        }

        public Feature OwnerFeature
        {
            get
            {
                // A feature without an owner yields null here, and that null is returned as is
                // rather than being wrapped.
                var feat = _feature.GetOwnerFeature();
                if (feat == null)
                {
                    return null;
                }
                return feat.ToPublic(_swInstance);
            }
        }

        /// <summary>
        /// Enumerates GetParents only up to its first element, so just one UnknownFeature wrapper
        /// is created; null when there are no parents.
        /// </summary>
        public Feature FirstParent => GetParents().FirstOrDefault();

        public bool HasMaterial => _feature.HasMaterialPropertyValues();

        public string Description
        {
            get
            {
                return _feature.Description;
            }

            set
            {
                _feature.Description = value;
            }
        }

        public string TypeName => _feature.GetTypeName2();

        public object AsNativeObject()
        {
            return _feature;
        }

        public Entity AsEntity()
        {
            // The native feature itself is passed as the entity, with null as the third
            // constructor argument.
            return new Entity(_feature, _swInstance, null);
        }

        public void Highlight(bool enable)
        {
            // Highlighting is done face by face, so a feature with no faces is left unchanged.
            var faces = GetFaces();
            foreach (var face in faces)
            {
                face.Highlight(enable);
            }
        }

        public override bool Equals(object obj)
        {
            // Both sides are compared as plain objects so that IsSame receives the raw COM
            // references.
            var thisObj = this._feature as object;
            var otherObj = (obj as Feature)?._feature as object;
            // Two wrappers with no native feature are equal; a non-Feature argument also yields a
            // null otherObj, so it equals only a wrapper that itself has no feature.
            if (otherObj == null && thisObj == null) return true;
            if (thisObj == null || otherObj == null) return false;
            
            // Identity is decided by SolidWorks through IsSame rather than by reference, so two
            // wrappers obtained separately for the same feature compare equal.
            return _swInstance._sldWorks.IsSame(thisObj, otherObj) == (int)swObjectEquality.swObjectSame;
        }

        public override int GetHashCode()
        {
            // Hashes by feature ID and falls back to the object hash when no native feature is
            // stored.
            return _feature?.GetID() ?? base.GetHashCode();
        }

        public IEnumerable<Feature> GetParents()
        {
            var parents = _feature.GetParents();
            // A null result from SolidWorks becomes an empty sequence, so callers can enumerate
            // without a null check.
            if (parents == null) return new Feature[] { };
            // The Select is lazy, so every enumeration creates fresh UnknownFeature wrappers; the
            // parents are not passed through ToPublic.
            return (parents as object[]).Select(p => new UnknownFeature((SolidWorks.Interop.sldworks.Feature)p, _swInstance));
        }

        public List<Feature> GetChildren()
        {
            var result = new List<Feature>();

            // Children are wrapped as plain Feature objects, not through ToPublic, and entries
            // that are not features are skipped.
            var childFeats = _feature.GetChildren();
            if (childFeats == null)
            {
                return result;
            }
            
            foreach (var childFeat in childFeats as System.Collections.IEnumerable)
            {
                var f = childFeat as SolidWorks.Interop.sldworks.Feature;
                if (f == null) continue;
                
                var currMacroFeat = new Feature(f, _swInstance);
                result.Add(currMacroFeat);
            }

            return result;
        }

        public SheetMetalFeatureData GetSheetMetalFeatureData()
        {
            // The definition is cast to sheet-metal data; any other definition type gives null
            // instead of an exception.
            var data = _feature.GetDefinition() as SolidWorks.Interop.sldworks.SheetMetalFeatureData;
            if (data == null)
            {
                return null;
            }
            return new SheetMetalFeatureData(data);
        }

        public LocalLinearPatternFeatureData GetLocalLinearPatternFeatureData()
        {
            try
            {
                // Any exception from reading the definition or building the wrapper is rethrown as
                // SWAPIException with FunctionFailedError.
                return new LocalLinearPatternFeatureData(_feature.GetDefinition());
            }
            catch (Exception e)
            {
                throw new SWAPIException(SW_API.ExceptionEx.FunctionFailedError, e);
            }
        }

        public DimPatternFeatureData GetVarPatternFeatureData()
        {
            return new DimPatternFeatureData(_feature.GetDefinition());
        }

        public List<DisplayDimension> GetDisplayDimensions()
        {
            var list = new List<DisplayDimension>();
            // The previous dimension must be passed back to get the next one, so the loop keeps it
            // in first and stops when SolidWorks returns null.
            dynamic first = _feature.GetFirstDisplayDimension();
            while (first != null)
            {
                list.Add(new DisplayDimension(first));
                first = _feature.GetNextDisplayDimension(first);
            }
            
            return list;
        }

        public bool ModifyDefinition(DimPatternFeatureData data, ModelDocument topDoc, Component component)
        {
            // The component may be null and is passed on as null; topDoc must not be null because
            // its _modelDoc is read.
            return _feature.ModifyDefinition(data._data, topDoc._modelDoc, component?._component);
        }

        public bool ModifyDefinition(LocalLinearPatternFeatureData data, ModelDocument topDoc, Component component)
        {
            return _feature.ModifyDefinition(data._data, topDoc._modelDoc, component?._component);
        }

        /// <summary>
        /// Suppresses the feature in this configuration
        /// </summary>
        public bool SuppressInThisConfiguration()
        {
            // Affects only the active configuration; see SetSuppression for other configuration
            // options.
            return _feature.SW_SetSuppression(swFeatureSuppressionAction_e.swSuppressFeature,
                                              swInConfigurationOpts_e.swThisConfiguration);
        }

        /// <summary>
        /// Unsuppresses the feature in this configuration
        /// </summary>
        public bool UnSuppressInThisConfiguration()
        {
            return _feature.SW_SetSuppression(swFeatureSuppressionAction_e.swUnSuppressFeature,
                                              swInConfigurationOpts_e.swThisConfiguration);
        }

        public bool IsSuppressed2()
        {
            // Calls the native query that takes no configuration argument, unlike IsSuppressed
            // below, which asks explicitly for this configuration.
            return _feature.IsSuppressed();
        }

        public bool IsSuppressed()
        {
            var res = _feature.SW_IsSuppressed(swInConfigurationOpts_e.swThisConfiguration);

            // A request for this configuration is expected to yield exactly one state; any other
            // count raises SWAPIException instead of guessing.
            if (res.Length != 1)
            {
                throw new SWAPIException("IsSuppressed return unexpected number of suppression states!");
            }

            return res[0];
        }

        /// <summary>
        /// Selects the current feature
        /// </summary>
        public bool Select(bool append, int mark)
        {
            try
            {
                // With append false the new selection replaces the current one; the mark is passed
                // through, and any failure is wrapped in SWAPIException.
                return _feature.SW_Select(append, mark);
            }
            catch (Exception e)
            {
                throw new SWAPIException(ExceptionEx.FunctionFailedError, e);
            }
        }

        public override bool Select(bool append, SelectData selData)
        {
            try
            {
                // Only the Mark of selData is used; its other settings have no effect on this
                // selection.
                return _feature.SW_Select(append, selData.Mark);
            }
            catch (Exception e)
            {
                throw new SWAPIException("Select failed!", e);
            }
        }

        /// <summary>
        /// Supported Feature Types:
        /// 
        /// Body Folders,
        /// Component Patterns,
        /// Flat Patterns,
        /// Derived Patterns,
        /// Reference Patterns,
        /// Mirror Component Features,
        /// 2D Patterns,
        /// Scale Features
        /// </summary>
        /// <returns>First sub-feature or null if one does not exist</returns>
        public Feature GetFirstSubFeature()
        {
            // A result that is not a feature, or no result, gives null; to iterate, call
            // GetNextSubFeature on each returned sub-feature until it gives null.
            var firstSubFeat = _feature.GetFirstSubFeature() as SolidWorks.Interop.sldworks.Feature;
            if (firstSubFeat == null)
            {
                return null;
            }

            return firstSubFeat.ToPublic(_swInstance);
        }

        /// <summary>
        /// Supported Feature Types:
        /// 
        /// Body Folders,
        /// Component Patterns,
        /// Flat Patterns,
        /// Derived Patterns,
        /// Reference Patterns,
        /// Mirror Component Features,
        /// 2D Patterns,
        /// Scale Features
        /// </summary>
        /// <returns>Next sub-feature or null if one does not exist</returns>
        public Feature GetNextSubFeature()
        {
            var nextSubFeat = _feature.GetNextSubFeature() as SolidWorks.Interop.sldworks.Feature;
            if (nextSubFeat == null)
            {
                return null;
            }

            return nextSubFeat.ToPublic(_swInstance);
        }

        public bool IsInEditMode()
        {
            try
            {
                // True only for the in-editing status; every other status, including non-editable,
                // gives false.
                var tesss = _feature.SW_GetEditStatus() == swFeatureEditStatus_e.swFeatureEdit_InEditing;

                return tesss;
            }
            catch (Exception e)
            {
                throw new SWAPIException("IsInEditMode failed!", e);
            }
        }

        public bool IsNonEditable()
        {
            try
            {
                return _feature.SW_GetEditStatus() == swFeatureEditStatus_e.swFeatureEdit_NonEditable;
            }
            catch (Exception e)
            {
                throw new SWAPIException("IsNonEditable failed!", e);
            }
        }

        public string GetNameForSelection(out string selectType)
        {
            try
            {
                return _feature.SW_GetNameForSelection(out selectType);
            }
            catch (Exception e)
            {
                throw new SWAPIException("GetNameForSelection failed!", e);
            }
        }

        public bool SetSuppression(bool suppress, ConfigurationOptions opts)
        {
            try
            {
                // The flag picks suppress or unsuppress, and opts is translated to the native
                // configuration option by EnumerationMappings.
                return _feature.SW_SetSuppression(suppress 
                                                      ? swFeatureSuppressionAction_e.swSuppressFeature
                                                      : swFeatureSuppressionAction_e.swUnSuppressFeature, 
                                                  EnumerationMappings.GetInternalConfigurationOptions(opts));
            }
            catch (Exception e)
            {
                 // The message names SuppressInAllConfigurations even though this method accepts
                 // any configuration option.
                 throw new SWAPIException("SuppressInAllConfigurations failed!", e);
            }
        }

        public bool SuppressInAllConfigurations()
        {
            try
            {
                return _feature.SW_SetSuppression(swFeatureSuppressionAction_e.swSuppressFeature,
                                                  swInConfigurationOpts_e.swAllConfiguration);
            }
            catch (Exception e)
            {
                 throw new SWAPIException("SuppressInAllConfigurations failed!", e);
            }
        }

        public bool UnsuppressInAllConfigurations()
        {
            try
            {
                return _feature.SW_SetSuppression(swFeatureSuppressionAction_e.swUnSuppressFeature,
                                                  swInConfigurationOpts_e.swAllConfiguration);
            }
            catch (Exception e)
            {
                 throw new SWAPIException("UnsuppressInAllConfigurations failed!", e);
            }
        }

        /// <summary>
        /// Each read calls SolidWorks through IsSuppressed, so it can throw when the state count is
        /// unexpected.
        /// </summary>
        public bool IsSupressed => IsSuppressed();

        /// <summary>
        /// True only for the shown state; any other visibility value reads as false.
        /// </summary>
        public bool Visible => _feature.Visible == (int)swVisibilityState_e.swVisibilityStateShown;

        public List<Face> GetFaces()
        {
            var faces = new List<Face>();
            // A null or non-array result gives an empty list, and entries that are not Face2 are
            // skipped below.
            if (!(_feature.GetFaces() is object[] fs)) return faces;
            foreach (var f in fs)
            {
                if (!(f is Face2 fa)) continue;
                faces.Add(new Face(fa, _swInstance));
            }

            return faces;
        }

        public Body GetBody()
        {
            // Only the first face is used, so for a feature spanning several bodies this returns
            // one of them; GetBodies collects them all.
            var face = GetFirstFace();
            if (face == null)
            {
                return null;
            }
            return face.GetBody();
        }

        public Face GetFirstFace()
        {
            // Both a missing result and an empty array give null.
            if (!(_feature.GetFaces() is object[] faces) || faces.Count() == 0)
            {
                return null;
            }

            // Only the first entry is checked; if it is not a Face2 the method returns null
            // without looking at the others.
            if (!(faces.First() is Face2 f))
            {
                return null;
            }
            return new Face(f, _swInstance);
        }

        public int GetFaceCount()
        {
            return _feature.GetFaceCount();
        }

        /// <summary>
        /// Collects all ancestors depth first; for example, if A has parents B and C and both have
        /// parent D, the result is B, D, C.
        /// </summary>
        public List<Feature> GetAllParents()
        {
            var features = new List<Feature>();
            GetAllParents_rec(features);
            return features;
        }
        private void GetAllParents_rec(List<Feature> features)
        {
            var parents = GetParents();
            foreach (var parent in parents)
            {
                // Contains uses Equals, that is IsSame, so an ancestor reached by two paths is
                // added once and its parents are not walked again.
                if (!features.Contains(parent))
                {
                    features.Add(parent);
                    // Parents are UnknownFeature instances, so the recursion continues on those
                    // wrappers.
                    parent.GetAllParents_rec(features);
                }
            }
        }

        /// <summary>
        /// Gets the parent features with faces recursively; parents without faces are replaced by their own parents with faces.
        /// </summary>
        /// <returns></returns>
        public List<Feature> GetParentFeaturesWithFacesRec()
        {
            var list = new List<Feature>();

            // Parents are read straight from SolidWorks here rather than through GetParents, and
            // each is wrapped as a plain Feature.
            var fs = _feature.GetParents();
            if (fs == null)
            {
                return list;
            }
            var fsEn = fs as System.Collections.IEnumerable;
            foreach (dynamic feature in fsEn)
            {
                if (!(feature is SolidWorks.Interop.sldworks.Feature f)) continue;
                var pub = new Feature(f, _swInstance);
                // A parent with faces ends its branch; a faceless parent is replaced by its own
                // face-bearing ancestors, for example P with no faces and parent Q with three
                // faces contributes Q.
                if (f.GetFaceCount() > 0)
                {
                    list.Add(pub);
                }
                else
                {
                    // There is no visited set, so a face-bearing ancestor reached through two
                    // faceless parents appears twice in the list.
                    var recList = pub.GetParentFeaturesWithFacesRec();
                    list.AddRange(recList);
                }
            }

            return list;
        }

        public HashSet<Body> GetBodies()
        {
            // Duplicates are removed by the HashSet, so whether faces of the same body give one
            // entry depends on Body's equality.
            var bodies = new HashSet<Body>();
            var faces = _feature.GetFaces() as object[];
            if (faces == null)
            {
                return bodies;
            }

            foreach (var face in faces)
            {
                if (!(face is Face2 fa)) continue;
                bodies.Add(new Body(fa.GetBody(), _swInstance));
            }

            return bodies;
        }

        public CustomPropertyManager GetCustomPropertyManager()
        {
            var manager = _feature.CustomPropertyManager;
            // A feature without a property manager gives null rather than an empty wrapper.
            if (manager == null) return null;
            return new CustomPropertyManager(manager);
        }
        
        /// <summary>
        /// Gets the specific feature wrapped as <typeparamref name="T"/>; sketches are created together with the SolidWorks instance
        /// </summary>
        /// <returns>The wrapped specific feature or null if it could not be created</returns>
        public T GetSpecificFeature<T>() where T : class
        {
            try
            {
                // The binding flags leave out Public, so only a non-public instance constructor of
                // T can be used.
                object feature = _feature.SW_GetSpecificFeature();
                if (feature == null)
                {
                    return null;
                }

                // For a sketch the constructor taking the native object and the SolidWorks
                // instance is used; every other result uses the constructor taking only the native
                // object.
                if (feature is SolidWorks.Interop.sldworks.Sketch)
                {
                    return Activator.CreateInstance(typeof(T),
                                                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic,
                                                    null,
                                                    new[] {feature, _swInstance},
                                                    null) as T;
                }

                return Activator.CreateInstance(typeof(T),
                                                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic,
                                                null,
                                                new[] {feature},
                                                null) as T;
            }
            catch(Exception)
            {
                // Any failure, including a missing matching constructor, gives null instead of an
                // exception.
                return null;
            }
        }
        
        /// <summary>
        /// Gets the specific feature wrapped as <typeparamref name="T"/>
        /// </summary>
        /// <param name="includeSwInstance">Whether the SolidWorks instance is passed to the wrapper's constructor</param>
        /// <returns>The wrapped specific feature</returns>
        public T GetSpecificFeature<T>(bool includeSwInstance) where T : class
        {
            try
            {
                object feature = _feature.SW_GetSpecificFeature();
                if (feature == null)
                {
                    // Unlike the overload above, a missing specific feature is an error; this
                    // exception is caught below and its message is wrapped again.
                    throw new Exception("SW GetSpecificFeature failed.");
                }

                // The caller chooses the constructor: with the flag, T needs a non-public
                // constructor taking the native object and the SolidWorks instance.
                if (includeSwInstance)
                {
                    return Activator.CreateInstance(typeof(T),
                                                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic,
                                                    null,
                                                    new[] {feature, _swInstance},
                                                    null) as T;
                }

                return Activator.CreateInstance(typeof(T),
                                                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic,
                                                null,
                                                new[] {feature},
                                                null) as T;
            }
            catch(Exception e)
            {
                // Only the message of the caught exception is kept, so the original exception
                // object is not attached.
                throw new Exception("Failed to get specific feature: " + e.Message);
            }
        }

        public BodyFolder GetBodyFolderSpecificFeature()
        {
            var featureData = _feature.GetSpecificFeature2();
            if (featureData == null) return null;
            // The result is wrapped only when it is a body folder; any other specific feature type
            // gives null.
            if (featureData is SolidWorks.Interop.sldworks.BodyFolder)
            {
                return new BodyFolder(featureData as SolidWorks.Interop.sldworks.BodyFolder, _swInstance);
            }
            return null;
        }
        
        public Light GetLightSpecificFeature()
        {
            var featureData = _feature.GetSpecificFeature2();
            if (featureData == null) return null;
            if (featureData is SolidWorks.Interop.sldworks.ILight)
            {
                // The raw specific feature object is passed on once it is known to implement
                // ILight.
                return new Light(featureData, _swInstance);
            }
            return null;
        }
        
        public Body GetGraphicsBodySpecificFeature()
        {
            var featureData = _feature.GetSpecificFeature2();
            if (featureData == null) return null;
            // Covers features whose specific object is a body; anything else gives null.
            if (featureData is SolidWorks.Interop.sldworks.IBody2)
            {
                return new Body(featureData, _swInstance);
            }
            return null;
        }

        public Feature GetNext()
        {
            try
            {
                // Moves to the next feature in the tree; null at the end, and any exception is
                // wrapped in SWAPIException.
                SolidWorks.Interop.sldworks.Feature nextFeat = _feature.GetNextFeature();
                if (nextFeat == null)
                {
                    return null;
                }

                return nextFeat.ToPublic(_swInstance);
            }
            catch (Exception e)
            {
                throw new SWAPIException("GetNext failed!", e);
            }
        }

        public FeatureError GetErrorCode(out bool isWarning)
        {
            // The native integer code is cast to FeatureError, and SolidWorks sets isWarning to
            // tell a warning from an error.
            return (FeatureError)_feature.GetErrorCode2(out isWarning);
        }

        public double[] GetBox()
        {
            // The array is typed as object because GetBox takes a ref object; SolidWorks fills in
            // six values.
            object boundingBox = new double[6];
            if (_feature.GetBox(ref boundingBox))
            {
                // The array filled in by SolidWorks is returned only when GetBox succeeds;
                // otherwise the result is null.
                return boundingBox as double[];
            }

            return null;
        }

        public double GetMappingWidth()
        {
            object boundingBox = new double[6];
            if (_feature.GetBox(ref boundingBox))
            {
                var b = (boundingBox as double[]);
                // The first three values are used as one corner and the last three as the other;
                // the absolute differences make the order of the corners irrelevant.
                Vector3 max = new Vector3(b[0], b[1], b[2]);
                Vector3 min = new Vector3(b[3], b[4], b[5]);
                var diff = max - min;
                // The largest extent is the width; for example, corners (0,0,0) and (0.2,0.05,0.1)
                // give differences 0.2, 0.05 and 0.1, so 0.2 is returned.
                return Math.Max(Math.Max(Math.Abs(diff.X), Math.Abs(diff.Y)), Math.Abs(diff.Z));
            }

            // Zero is returned when SolidWorks cannot give a box, so callers cannot tell this
            // apart from a box with no extent.
            return 0;
        }
    }
}
