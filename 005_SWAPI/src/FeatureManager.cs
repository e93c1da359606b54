using System;
using System.Collections.Generic;
using System.Linq;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SW_API {

    /// <summary>
    /// Main Wrapper class for the <see cref="ModelDoc2"/> Feature Manager 
    /// </summary>
    public class FeatureManager : SWComObject {

        internal SldWorks _swInstance = null;

        internal SolidWorks.Interop.sldworks.FeatureManager _featureManager {
            get => ComObject as SolidWorks.Interop.sldworks.FeatureManager;
        }

        ModelDocument _document = null;

        /// <summary>
        /// Feature name that have been retrieved from SW
        /// </summary>
        public enum FeatureNameID {
            Sweep = 17,
            AbsoluteView = 41,
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="featureManager"></param>
        /// <param name="document"></param>
        /// <param name="instance"></param>
        internal FeatureManager(SolidWorks.Interop.sldworks.FeatureManager featureManager, ModelDocument document, SldWorks instance)
            : base(featureManager, ReleaseMode.RM_RELEASE) {
            _document = document;
            _swInstance = instance;
        }

        /// <summary>
        /// Document property
        /// </summary>
        public ModelDocument Document => _document;

        /// <summary>
        /// Feature Tree Visibility
        /// </summary>
        public bool EnableFeatureTree {
            get {
                return _featureManager.EnableFeatureTree;
            }
            set {
                _featureManager.EnableFeatureTree = value;
            }
        }

        /// <summary>
        /// Sets the feature tree window between visible and invisible.
        /// </summary>
        public bool EnableFeatureTreeWindow {
            get {
                return _featureManager.EnableFeatureTreeWindow;
            }
            set {
                _featureManager.EnableFeatureTreeWindow = value;
            }
        }

        /// <summary>
        /// Creates New Variable Pattern
        /// </summary>
        /// <param name="feature2Pattern">Feature to Pattern</param>
        /// <param name="controllingDimensions">Controlling Dimensions</param>
        /// <param name="values">Values</param>
        /// <returns>Varying Pattern Feature</returns>
        /// <remarks>The resulting Feature is Unknown feature</remarks>
        public Feature CreateNewVarPattern(Feature feature2Pattern, IEnumerable<string> controllingDimensions, IEnumerable<double> values) {
            // The feature to pattern has to be selected with mark 4 before the overrides and the
            // table driven pattern call, or the pattern has no seed feature.
            feature2Pattern.Select(false, 4);
            foreach (var dim in controllingDimensions) {
                // values.Count() and ElementAt(row) walk the sequence again on every step, so a
                // lazy IEnumerable is evaluated many times. An empty values list queues no
                // overrides.
                for (var row = 0; row < values.Count(); ++row) {
                    _featureManager.InsertVaryInstanceOverride(
                        dim,
                        256, // applies for all pattern types
                        1, // value override
                        0, // Direction is primary - we don't care for standard patterns - but have to set this
                        row + 1, // row is 1 based, but the array is 0 besed. Standard patterns have only one column
                               0, // column is 0 based when set - and standard patterns always only get 0 (0)
                        values.ElementAt(row) // value
                        );
                }
            }
            // Every controlling dimension gets one override per value, so with 2 dimensions and 3
            // values InsertVaryInstanceOverride runs 6 times, rows 1 to 3 for each dimension. The
            // pattern feature is only built after all overrides are queued.
            return new UnknownFeature(_featureManager.FeatureAdvancedTableDrivenPattern(), _swInstance);
        }

        /// <summary>
        /// Inserts a sketch feature in dxf or dwg file format into a part or assembly document
        /// </summary>
        /// <param name="filePath">The path of the dxf/dwg file to import as a sketch</param>
        /// <param name="sketchPlane">Plane of the sketch. Insert must contains only one plane and not faces etc</param>
        /// <param name="importData">Import options</param>
        /// <remarks>After the work with Sketch from Dxf/Dwg import, you should manage it by yourself (visibility, deletion etc)</remarks>
        /// <exception cref="SWAPIException"></exception>
        /// <returns>Always a <see cref="Sketch"/> object</returns>
        public Sketch InsertSketchFromDwgOrDxfFile(string filePath, RefPlane sketchPlane, SW_API.Data.ImportDxfDwg importData) {
            // InsertDwgOrDxfFile2 works on the current selection, so the target plane must be the
            // only selected item before the call.
            sketchPlane.Select(false, 0);
            var feat = _featureManager.InsertDwgOrDxfFile2(filePath, importData._data);
            // A null return does not always mean the import failed. The newest feature in the
            // document is checked before giving up.
            if (feat == null) {
                // This fallback trusts that the last feature added came from this import. If
                // nothing was created, it can pick up an older feature, and the sketch check below
                // then rejects it only when that feature is not a sketch.
                feat = _document._modelDoc.Extension.GetLastFeatureAdded() as SolidWorks.Interop.sldworks.Feature;
                if (feat == null) {
                    throw new SWAPIException($"Could not create sketch feature from dxf/dwg file: {filePath}");
                }
            }
            var sw_skcetch = (SolidWorks.Interop.sldworks.Sketch)feat.GetSpecificFeature2();
            if (sw_skcetch == null) {
                throw new SWAPIException($"Created feature from dxf/dwg file was not a sketch: {filePath}");
            }

            return new Sketch(sw_skcetch, _document);
        }

        /// <summary>
        /// Collects the given feature, its siblings and all their sub features recursively
        /// </summary>
        /// <param name="features">Collected features by name</param>
        /// <param name="f">Feature to start with</param>
        private void GetFeatures_rec(Dictionary<string, Feature> features, Feature f) {
            // Walks one sibling chain. Each sibling's sub features are collected before the
            // sibling itself, so children come before their parents in the dictionary.
            while (f != null) {
                // Features are keyed by name. A name already seen ends the whole remaining sibling
                // chain, not just this entry, which guards against cycles but also stops at a
                // repeated name.
                if (features.ContainsKey(f.Name)) {
                    return; // Cycle detected, so end it
                }
                var sf = f.GetFirstSubFeature();
                GetFeatures_rec(features, sf); //REC

                // Dictionary.Add throws if a sub feature added the same name during the recursive
                // call above.
                features.Add(f.Name, f);
                f = f.GetNext();
            }
        }

        /// <summary>
        /// Returns a List of all <see cref="Feature"/> of the document
        /// </summary>
        /// <returns></returns>
        public List<Feature> GetFeatures(bool topLevelOnly) {
            // The topLevelOnly argument is not passed on. The call always asks with false.
            var res = _document.FeatureManager._featureManager.GetFeatures(false);
            if (res == null) {
                throw new NullReferenceException("GetFeatures returned null!");
            }

            // The 'as' cast and the 'is' check test the same thing, so a result that is not
            // object[] is rejected before resFeatures is used.
            object[] resFeatures = res as object[];
            if (!(res is object[])) {
                throw new NullReferenceException("Returned object is not object[]!");
            }

            var swFeatures = new List<Feature>();

            foreach (var swFeature in resFeatures) {
                // Every feature is wrapped as UnknownFeature whatever its real type. An element
                // that is not a Feature is wrapped as null.
                swFeatures.Add(new UnknownFeature(swFeature as SolidWorks.Interop.sldworks.Feature, _swInstance));
            }
            return swFeatures;
        }

        /// <summary>
        /// Returns all <see cref="Feature"/> recursively within the featuretree
        /// </summary>
        /// <returns>List of <see cref="Feature"/></returns>
        public List<Feature> GetAllFeatures() {
            var features = new Dictionary<string, Feature>();

            var f = _document.FirstFeature();
            GetFeatures_rec(features, f);
            // The values come out in dictionary insertion order, which is depth first with sub
            // features before their parents.
            return features.Values.ToList();
        }

        /// <summary>
        /// Returns feature representing a flat pattern folder inside the document. If none such folder exists, returns null.
        /// </summary>
        /// <returns></returns>
        public Feature GetFlatPatternFolder() {
            var res = _document._modelDoc.FeatureManager.GetFlatPatternFolder() as SolidWorks.Interop.sldworks.FlatPatternFolder;
            if (res == null) {
                return null;
            }
            return new UnknownFeature(res.GetFeature() as SolidWorks.Interop.sldworks.Feature, _swInstance);
        }

        /// <summary>
        /// Returns the first feature whose TypeName matches, in the order set by
        /// GetAllFeaturesWithSpecialFolders, or null if none matches.
        /// </summary>
        public Feature GetFeaturesWithSpecialFoldersByType(string typeName) {
            var f = GetAllFeaturesWithSpecialFolders();
            if (f == null || f.Count == 0) return null;
            foreach (var t in f) {
                if (t.TypeName == typeName)
                    return t;
            }
            return null;
        }

        /// <summary>
        /// Returns a list of features sames as GetFeatures does with addition of a flat-pattern folder and sheet-metal folder if any such folders exist. 
        /// 
        /// Sheet-metal folder features are returned as individual features and not just a folder (like GetFeatures does) 
        /// </summary>
        /// <returns></returns>
        public List<Feature> GetAllFeaturesWithSpecialFolders() {
            var features = GetFeatures(false);
            var fpFeature = GetFlatPatternFolder();
            // This uses reference comparison on fresh wrapper objects unless Feature overrides ==,
            // so it may never find a duplicate and the folder can be added twice.
            if (fpFeature != null && !features.Any(f => f == fpFeature)) {
                features.Add(fpFeature);
            }

            var smFolder = _featureManager.GetSheetMetalFolder() as SolidWorks.Interop.sldworks.SheetMetalFolder;
            if (smFolder != null) {
                var smFeature = new UnknownFeature(smFolder.GetFeature() as SolidWorks.Interop.sldworks.Feature, _swInstance);
                // Each sheet metal feature is inserted at index 0, so they end up in reverse order
                // at the front of the list. The folder feature itself is inserted last and so
                // comes first.
                foreach (var obj in smFolder.GetSheetMetals() as object[]) {
                    var feat = new UnknownFeature(obj as SolidWorks.Interop.sldworks.Feature, _swInstance);
                    if (!features.Any(f => f == feat)) {
                        features.Insert(0, feat);
                    }
                }
                if (!features.Any(f => f == smFeature)) {
                    features.Insert(0, smFeature);
                }
            }
            return features;
        }

        /// <summary>
        /// Created a Save body feature
        /// </summary>
        /// <param name="bodies">List of bodies to save</param>
        /// <param name="filePaths">List of paths where bodies will be save, must contains same number of elements as <paramref name="bodies"/></param>
        /// <param name="assemblyName">Assembly Name as an integer.To name the part files in an assembly with the name of the tier-1 folder, pass me the reference string stored in swSaveBodiesAssemblyFolderTier1Name_c. For example: vArr.SetValue(SwPart2Const.swSaveBodiesAssemblyFolderTier1Name_c, nIndexTier1)</param>
        /// <param name="deleteAfter">If set to true, it will be deleted automatically</param>
        /// <returns>Returns a <see cref="Feature"/></returns>
        /// <remarks>The resulting Feature is <see cref="UnknownFeature"/></remarks>
        public Feature CreateSaveBodyFeature(List<Body> bodies, List<string> filePaths, string assemblyName, bool deleteAfter) {
            var swBodies = new List<SolidWorks.Interop.sldworks.Body2>();
            foreach (var b in bodies) {
                // Bodies with no underlying body are dropped silently, so the body array can get
                // shorter than filePaths and the two lists no longer line up by index.
                if (b._body != null) {
                    swBodies.Add(b._body);
                }
            }
            // The two trailing flags are always passed as false, whatever the caller passes.
            var feature = _featureManager.CreateSaveBodyFeature(swBodies.ToArray(), filePaths.ToArray(), assemblyName, false, false);

            var result = new Feature(feature, _swInstance);
            // With deleteAfter, the new feature is selected and deleted right away, and the method
            // returns null instead of the feature.
            if (deleteAfter) {
                result.Select(false, 0);
                _document.DeleteSelection(true, false);
                return null;
            }
            return result;
        }

        /// <summary>
        /// See <see cref="SolidWorks.Interop.sldworks.IPartFeatureManager"/> and https://help.solidworks.com/2015/English/api/sldworksapi/SOLIDWORKS.Interop.sldworks~SOLIDWORKS.Interop.sldworks.IFeatureManager~PreSplitBody2.html
        /// <see cref="SolidWorks.Interop.sldworks.Entity"/>
        /// </summary>
        /// <param name="cuttingEntities">Entities to split body with, SelectionMgr.CreateSelectData function must be used for each object to select Select object type see <see cref="swSelectType_e"/> and <param name="cuttingEntities"/></param>
        /// <remarks>Parameter <paramref name="cuttingEntities"/> from solidworks api is unknown and we use an <see cref="Entity"/> instead</remarks>
        public Body[] PreSplitBody(IEnumerable<Entity> cuttingEntities) {
            // The selection is cleared first so that only the given cutting entities are seen by
            // PreSplitBody2.
            Document.ClearSelection();
            foreach (var entity in cuttingEntities) {
                // Every entity is appended with Select(true, ...), which adds to the selection
                // instead of replacing it.
                entity.Select(true, Document.SelectionManager.CreateSelectData());
            }
            var result = _featureManager.PreSplitBody2() as object[];
            // An empty or null result is treated as an error here, while PreIntersect returns an
            // empty list in the same case.
            if (result == null || result.Length == 0) {
                throw new SWAPIException("PreSplitBody2 did not produce any results");
            }
            var bodyResult = new Body[result.Length];
            for (int i = 0; i < result.Length; ++i) {
                // This is a direct cast, so a result element that is not a Body2 throws
                // InvalidCastException.
                bodyResult[i] = new Body((SolidWorks.Interop.sldworks.Body2)result[i], _swInstance);
            }
            return bodyResult;
        }

        /// <summary>
        /// Insert the PreIntersect feature to define intersections between two bodies in a multibody part. See https://help.solidworks.com/2015/English/api/sldworksapi/solidworks.interop.sldworks~solidworks.interop.sldworks.ifeaturemanager~preintersect2.html
        /// </summary>
        /// <param name="capPlanar">If set to True, ends of non-hollow, planar intersections are capped off to form planar faces</param>
        /// <param name="regionType">The regions of the model to keep 0 = outside regions, 1 = inside regions, 2 = all regions</param>
        /// <returns>List with resulting bodies</returns>
        public List<Body> PreIntersect(bool capPlanar, int regionType) {
            var resultList = new List<Body>();
            // PreIntersect2 works on whatever is selected at call time. This method does not
            // change the selection.
            var preInstersectResult = _featureManager.PreIntersect2(capPlanar, regionType) as object[];
            if (preInstersectResult == null || preInstersectResult.Length == 0) {
                return resultList;
            }
            foreach (var o in preInstersectResult) {
                var sw_body = o as SolidWorks.Interop.sldworks.Body2;
                // Elements that are not Body2 are skipped, so the list can be shorter than the raw
                // result.
                if (sw_body != null) {
                    resultList.Add(new Body(sw_body, _swInstance));
                }
            }
            return resultList;
        }

        /// <summary>
        /// Completes the PreIntersect feature by inserting it into an assembly. See https://help.solidworks.com/2019/English/api/sldworksapi/solidworks.interop.sldworks~solidworks.interop.sldworks.ifeaturemanager~postintersect.html
        /// </summary>
        /// <param name="intersectionsToExclude">Bodies to be excluded from the PreIntersect feature</param>
        /// <param name="merge">Merges the results if the postintersect creates multiple bodies. This generally happens if an intersect produced multiple cavities</param>
        /// <param name="consume">Not used - Leave False</param>
        /// <returns></returns>
        public Feature PostIntersect(bool[] intersectionsToExclude, bool merge, bool consume) {
            var res = _featureManager.PostIntersect(intersectionsToExclude, merge, consume);
            if (res == null) {
                return null;
            }
            return new Feature(res, _swInstance, ReleaseMode.RM_RELEASE);
        }

        /// <summary>
        /// Creates feature that combines parts.
        /// Enable the consumed option when using combine in an
        /// assembly(when the first body is from that assembly) or if you want
        /// the bodies you are combining to be removed from the document.
        /// Bodies can be created in sketch block definition, part, or assembly document
        /// </summary>
        /// <param name="operationType">See <see cref="SolidWorks.Interop.swconst.swBodyOperationType_e"/></param>
        /// <param name="mainBody">Main body</param>
        /// <param name="toolVar">Array of tool body or bodies, pass null if there are
        ///  no tool bodies associated with the feature</param>
        /// <returns></returns>
        public Feature InsertCombineFeature(BodyOperationType operationType, Body mainBody, List<Body> toolVar) {
            SolidWorks.Interop.sldworks.Body2[] bodies = null;
            // When toolVar is null, null is passed on to mean there are no tool bodies.
            if (toolVar != null) {
                bodies = new SolidWorks.Interop.sldworks.Body2[toolVar.Count];
                for (int i = 0; i < toolVar.Count; i++) {
                    bodies[i] = toolVar[i]._body;
                }
            }

            // A null mainBody is passed on as null rather than rejected here.
            var resFeature = _featureManager.InsertCombineFeature((int)operationType, mainBody?._body, bodies);
            if (resFeature == null) {
                return null;
            }
            return new Feature(resFeature, _swInstance, ReleaseMode.RM_RELEASE);
        }

        /// <summary>
        /// Post operation to PreSplit (combine with save bodies) - whenever this function is being used, PreSplitBody must be called beforehand
        /// 
        /// For more information, see API help: https://help.solidworks.com/2019/English/api/sldworksapi/SOLIDWORKS.Interop.sldworks~SOLIDWORKS.Interop.sldworks.IFeatureManager~PostSplitBody2.html
        /// </summary>
        /// <param name="opts"></param>
        /// <returns></returns>
        public FeatureData.SplitBodyFeature PostSplitBody(Options.PostSplitBodyOptions opts) {
            // The selection is cleared because PostSplitBody takes its input from the arrays, not
            // from selected entities.
            Document.ClearSelection();
            // BodiesToMark and Origins are indexed together by the split call, so they are
            // expected to have the same length.
            var bodies = opts.BodiesToMark.Select(b => b._body).ToArray();
            // A null origin stays null in the array and keeps its place, so origins stay
            // index-aligned with the bodies.
            var origins = opts.Origins.Select(o => o?._vertex).ToArray();
            var res = _featureManager.PostSplitBody(bodies, opts.ConsumeCut, origins, opts.SavePaths);
            if (res == null) {
                throw new SWAPIException("PostSplitBody2 return null or cannot cast to body2 array!");
            }
            return new FeatureData.SplitBodyFeature(res, _document.SWInstance);
        }

        /// <summary>
        /// Creates a plane formed by three points. This plane does not appear in the History folder
        /// </summary>
        /// <param name="firstPP">First three-space coordinates of a point on the reference plane</param>
        /// <param name="secondPP">Second three-space coordinates of a point on the reference plane</param>
        /// <param name="thirdPP">Third three-space coordinates of a point on the reference plane</param>
        /// <param name="hideRefSketch"></param>
        /// <returns></returns>
        public RefPlane InsertCoincidentRefPlane(SystemEx.Vector3 firstPP, SystemEx.Vector3 secondPP, SystemEx.Vector3 thirdPP, bool hideRefSketch) {
            try {
                var s = Document.SketchManager.Create3DSketch();
                var p1 = Document.SketchManager.CreatePoint(firstPP);
                if (p1 == null) {
                    throw new SWAPIException($"Failed to create point 1 for ref plane: {firstPP}");
                }
                var p2 = Document.SketchManager.CreatePoint(secondPP);
                if (p2 == null) {
                    throw new SWAPIException($"Failed to create point 2 for ref plane: {secondPP}");
                }
                var p3 = Document.SketchManager.CreatePoint(thirdPP);
                if (p3 == null) {
                    throw new SWAPIException($"Failed to create point 3 for ref plane: {thirdPP}");
                }
                // The 3D sketch must be closed before the points are selected, because selecting
                // while the sketch is open would act inside the sketch.
                Document.SketchManager.Close3DSketch();
                // Blanking selects the sketch and hides it. The selection is cleared so the sketch
                // does not become a plane reference by mistake.
                if (hideRefSketch) {
                    s.Select(false, 0);
                    _document.BlankSketch();
                    _document.ClearSelection();
                }

                // Marks 0, 1 and 2 give the three points distinct reference slots for the
                // coincident plane. The first call replaces the selection and the next two append.
                var p1_s = Document.SelectionManager.CreateSelectDataWithMark(0);
                p1.Select(false, p1_s);
                var p2_s = Document.SelectionManager.CreateSelectDataWithMark(1);
                p2.Select(true, p2_s);
                var p3_s = Document.SelectionManager.CreateSelectDataWithMark(2);
                p3.Select(true, p3_s);

                return new RefPlane(_featureManager.SW_InsertCoincidentRefPlane(), _document.SWInstance);
            }
            catch (Exception e) {
                // Any failure, including the point checks above, is rethrown wrapped, so callers
                // only see the FunctionFailedError message with the cause as inner exception.
                throw new SWAPIException(ExceptionEx.FunctionFailedError, e);
            }
        }

        /// <summary>
        /// Create a Reference Plane at a specified angle
        /// </summary>
        /// <param name="face">Face to use as reference</param>
        /// <param name="edge">Edge to be used as axis of rotation</param>
        /// <param name="angle">Angle of rotation in radians</param>
        /// <param name="flipOffset"> </param>
        /// <returns></returns>
        public RefPlane InsertRefPlane(Face face, Edge edge, double angle, bool flipOffset = false) {
            var callbackFace = face.AsEntity();
            var callbackEdge = edge.AsEntity();
            var vertex = edge.GetStartVertex().AsEntity();
            var vertex2 = edge.GetEndVertex().AsEntity();

            var selectData = Document.SelectionManager.CreateSelectDataWithMark(0);
            // The face goes in with mark 0 as the first plane reference and replaces any earlier
            // selection.
            callbackFace.Select(false, selectData);

            selectData = Document.SelectionManager.CreateSelectDataWithMark(1);
            // The two edge vertices are tried first as the second and third references. correct
            // collects whether both selections worked.
            bool correct = vertex.Select(true, selectData);

            selectData = Document.SelectionManager.CreateSelectDataWithMark(2);
            correct &= vertex2.Select(true, selectData);

            // If either vertex could not be selected, both are deselected and the edge itself
            // becomes the second reference with mark 1.
            if (!correct) {
                // we need to clear the selection
                vertex.Deselect();
                vertex2.Deselect();
                // edge needs to be on the previously cleared selection
                selectData = Document.SelectionManager.CreateSelectDataWithMark(1); //edgemark
                (edge.AsEntity()).Select(true, selectData);
            }
            // The angle constraint always applies. flipOffset only adds the flip bit on top of it.
            swRefPlaneReferenceConstraints_e constraints = swRefPlaneReferenceConstraints_e.swRefPlaneReferenceConstraint_Angle;
            if (flipOffset) {
                constraints |= swRefPlaneReferenceConstraints_e.swRefPlaneReferenceConstraint_OptionFlip;
            }
            // Only the first reference carries a constraint. The 4 and 0 pairs are passed
            // unchanged for the second and third references.
            var res = _featureManager.InsertRefPlane((int)constraints, angle, 4, 0, 4, 0);
            if (res == null) {
                throw new SWAPIException("FeatureManager InsertRefPlane returned null");
            }
            return new RefPlane(res, _swInstance);
        }

        /// <summary>
        /// Stitch face with path to form a shell
        /// </summary>
        /// <param name="face">Face</param>
        /// <param name="opts">Sew options</param>
        /// <returns></returns>
        public FeatureData.SurfaceKnitFeature InsertSewRefSurface(Face face, Options.SewRefSurfaceOptions opts) {
            // The face replaces the current selection with mark 1 before the sew call reads it.
            var sdFace = Document.SelectionManager.CreateSelectDataWithMark(1);
            face.AsEntity().Select(false, sdFace);
            var res = _featureManager.InsertSewRefSurface(opts.useGapFilters, opts.tryToFormSolid, opts.mergeEntities, opts.knitTolerance, opts.maxValueForGapRange);
            if (res == null) {
                throw new SWAPIException("FeatureManager InsertSewRefSurface returned null");
            }
            return new FeatureData.SurfaceKnitFeature(res, _swInstance);
        }

        /// <summary>
        /// Create an Extend Surface feature to extend a selected surface
        /// </summary>
        /// <param name="face">Selected surface to extend</param>
        /// <param name="opts">Extend surface options</param>
        /// <returns></returns>
        public Feature InsertExtendSurface(Face face, Options.ExtendSurfaceOptions opts) {
            var sdFace = Document.SelectionManager.CreateSelectDataWithMark(0);
            face.AsEntity().Select(false, sdFace);
            // The return value of InsertExtendSurface is not checked. The result is taken from the
            // last feature added, so a failed extend can return an older feature.
            Document._modelDoc.InsertExtendSurface(opts.ExtendLinear, (int)opts.EndCondition, opts.Distance);
            return new Feature(Document._modelDoc.Extension.GetLastFeatureAdded() as SolidWorks.Interop.sldworks.Feature, _swInstance, ReleaseMode.RM_RELEASE);
        }

        /// <summary>
        /// Create a Thicken feature using specified options
        /// </summary>
        /// <param name="surfaceFeature">Surface to thicken Feature (must be a surface such as infinite plane)</param>
        /// <param name="opts">Thicken options</param>
        /// <returns></returns>
        public FeatureData.ThickenFeature FeatureBossThicken(Feature surfaceFeature, Options.FeatureBossThickenOptions opts) {
            var sdSurface = Document.SelectionManager.CreateSelectDataWithMark(1);
            // Mark 1 tells FeatureBossThicken which surface to thicken. Select(false) drops any
            // earlier selection.
            surfaceFeature.AsEntity().Select(false, sdSurface);

            // A null result from FeatureBossThicken is wrapped without a check.
            return new FeatureData.ThickenFeature(_featureManager.FeatureBossThicken(opts.Thickness, (int)opts.Direction, opts.FaceIndex, opts.FillVolume, opts.Merge, opts.UseFeatScope, opts.UseAutoSelect), _swInstance);
        }

        /// <summary>
        /// Insert a new Linear Extrusion Feature
        /// </summary>
        /// <param name="sketch">Sketch</param>
        /// <param name="optionalSketchContour">If specified, this contour is extruded instead of the whole sketch</param>
        /// <param name="direction">Direction of the extrusion, its length is the depth</param>
        /// <param name="directionReference">Sketch segment giving the direction, required for 3D sketches</param>
        /// <returns>Returns a <see cref="Feature"/></returns>
        public Feature CreateBlindExtrusion(Sketch sketch, SketchContour optionalSketchContour, SystemEx.Vector3 direction, SketchSegment directionReference = null) {
            try {
                // Profile usage 1 is checked before anything is selected. A sketch that fails the
                // check returns null without throwing.
                if (sketch.CheckFeatureUse((swSketchCheckFeatureProfileUsage_e)1, out var outer_loop, out var inner_loop) != 0) {
                    return null;
                }
                var selectData = Document.SelectionManager.CreateSelectData();
                // Depth is the length of direction, so (0, 0, 0.02) gives a 0.02 deep extrusion.
                var dist = direction.Norm;
                var reverseDirection = false;
                // A 3D sketch has no plane normal, so the caller's segment with mark 16 sets the
                // direction. The profile uses mark 4.
                if (sketch.Is3D) {
                    if (directionReference == null) {
                        throw new SWAPIException("Extrusion with 3dSketch needs to have direction reference specified!");
                    }
                    selectData.Mark = 4;
                    if (optionalSketchContour != null) {
                        optionalSketchContour.Select(false, selectData);
                    }
                    else {
                        sketch.Select(false, 0);
                    }
                    selectData.Mark = 16;
                    directionReference.Select(true, selectData);
                }
                else {
                    // This test is true when direction is parallel to the sketch normal, not at
                    // right angles to it, despite the name ortho. Exact equality with zero means a
                    // tiny numeric error sends the call down the reference line path.
                    bool ortho = (direction.Cross(sketch.SketchPlane.Normal)) == SystemEx.Vector3.Zero;
                    // The angle is in degrees. For a parallel direction it is 0 or 180, and 180
                    // means extrude opposite to the normal.
                    var angle = SystemEx.Vector3.Angle(sketch.SketchPlane.Normal, direction) * (180 / Math.PI);
                    reverseDirection = false;
                    if (ortho) {
                        if (ortho && angle == 180) {
                            reverseDirection = true;
                        }
                        if (optionalSketchContour != null) {
                            optionalSketchContour.Select(false, selectData);
                        }
                        else {
                            sketch.Select(false, 0);
                        }
                    }
                    else {
                        // Vector3.Angle probably never passes 180, so in practice this is true
                        // from 90 to 180 degrees, that is, when direction points against the
                        // normal.
                        if (angle >= 90 && angle <= 270) {
                            reverseDirection = true;
                        }
                        // For a slanted direction, a construction line from the plane's first
                        // corner along direction is drawn in a new 3D sketch and used as the
                        // direction reference.
                        Document.SketchManager.Create3DSketch();
                        var p1 = new SystemEx.Vector3(sketch.SketchPlane.CornerPoints[0].Point);
                        var p2 = p1 + new SystemEx.Vector3(direction);
                        var refLine = Document.SketchManager.CreateLine(p1, p2, true);
                        Document.SketchManager.Close3DSketch();

                        selectData.Mark = 4;
                        if (optionalSketchContour != null) {
                            optionalSketchContour.Select(false, selectData);
                        }
                        else {
                            // This passes mark 4 directly, unlike the contour branch, which uses
                            // selectData.
                            sketch.Select(false, 4);
                        }


                        selectData.Mark = 16; //direction of reverseDirection is normal of sketch plane - so we need to lay down a new 3dSketch entity to guide it to the right place
                        refLine.Select(true, selectData);
                    }
                }
                // dist is the vector length in every branch. The sign comes only from
                // reverseDirection.
                var res = _featureManager.SW_CreateBlindExtrusion(dist, reverseDirection);
                if (res == null) {
                    throw new SWAPIException("Failed to create extrusion feature");
                }
                // The rebuild runs before ToPublic so the returned feature reflects the
                // regenerated model.
                Document.Rebuild();
                return res.ToPublic(_document.SWInstance);
            }
            catch (Exception e) {
                throw new SWAPIException(ExceptionEx.FunctionFailedError, e);
            }
        }

        /// <summary>
        /// Creates a simple box using a sketch and extrusion
        /// </summary>
        /// <param name="ul"></param>
        /// <param name="lr"></param>
        /// <param name="featureName"></param>
        /// <returns></returns>
        public Feature CreateBox(SystemEx.Vector3 ul, SystemEx.Vector3 lr, string featureName = null) {
            _document.ClearSelection();
            // The sketch is drawn on the plane shown in the *Front view, so ul and lr X and Y are
            // in that plane and Z only sets depth and offset.
            _document.ShowNamedView("*Front", 1);
            _document.SketchManager._sketchManager.InsertSketch(true);
            // CreateCornerRectangle returns its segments. A null or empty result returns null
            // while the sketch is still open.
            var rect = _document.SketchManager._sketchManager.CreateCornerRectangle(ul.X, ul.Y, 0, lr.X, lr.Y, 0) as object[];
            if (rect == null || rect.Length == 0) {
                return null;
            }
            _document.SketchManager.ExitSketchModeAndRebuild();

            // The depth is ul.Z minus lr.Z for both directions. With ul.Z of 0.03 and lr.Z of
            // 0.01, the depth is 0.02, started 0.01 from the plane and flipped when lr.Z is
            // negative. A negative depth is passed through unchanged.
            var resFeature = _document.FeatureManager._featureManager.FeatureExtrusion3(true, false, false,
                (int)swEndConditions_e.swEndCondBlind, // end condition direction 1
                (int)swEndConditions_e.swEndCondBlind, // end condition direction 2
                ul.Z - lr.Z, // first direction depth
                ul.Z - lr.Z, // second direction depth
                false, // Draft while extruding
                false, // bool Draft 2 when extruding
                false, // Draft outward
                false, // bool Draft 2 outward
                0,
                0, // angles
                false, // offset reverse 1
                false, // offset reverse 2
                false, // translate surface 1
                false, false, // translate surface 2, merge
                true, //use feat scope
                true, //use auto select
                3, // start condition: offset
                Math.Abs(lr.Z), // start offset
            lr.Z < 0 // flip start offset
            );

            if (resFeature == null) {
                return null;
            }
            if (featureName != null) {
                // The rename is applied only when featureName is given. A name already in use is
                // not checked here.
                resFeature.Name = featureName;
            }
            return new Feature(resFeature, _swInstance, ReleaseMode.RM_RELEASE);
        }

        /// <summary>
        /// Creates a sweep definition for you to specify the sweep feature inputs.
        /// After using this function to create a sweep definition, you can:
        /// - Set input properties(profiles, path) via sweep definition object or via the return type of IFeatureManager :: CreateFeature
        /// - Set sweep options(sweep method, etc) via the sweep definition object
        /// 
        /// https://help.solidworks.com/2019/English/api/sldworksapi/solidworks.interop.sldworks~solidworks.interop.sldworks.ifeaturemanager~createsweepfeature.html
        /// https://help.solidworks.com/2015/English/api/sldworksapi/Sweep_Without_Guide_Curve_f.htm
        /// </summary>
        /// <returns></returns>
        public SweepFeatureData CreateDefinitionSweep() {
            // Sweep = 17 is the feature name id that CreateDefinition expects for a sweep. A cast
            // failure returns null.
            var res = _featureManager.CreateDefinition((int)FeatureNameID.Sweep) as SolidWorks.Interop.sldworks.SweepFeatureData;
            if (res == null) {
                return null;
            }
            return new SweepFeatureData(res);
        }

        /// <summary>
        /// Creates a sweep feature (refer to <see cref="CreateDefinitionSweep"/> for more info)
        /// </summary>
        /// <param name="sweepData"></param>
        /// <returns></returns>
        public Feature CreateSweepFeature(SweepFeatureData sweepData) {
            // A null result from CreateFeature is wrapped without a check.
            return new Feature(_featureManager.CreateFeature(sweepData._sweepFeatureData), _swInstance, ReleaseMode.RM_RELEASE);
        }

        /// <summary>
        /// Creates a blind extrusion feature on currently selected profile using supplied depth and direction
        /// </summary>
        /// <param name="depth"></param>
        /// <param name="reverseDirection"></param>
        /// <returns></returns>
        public Feature CreateBlindExtrusion(double depth, bool reverseDirection = false) {
            // This works on whatever profile is currently selected. The caller must select it,
            // using mark 4 where it applies.
            var res = _featureManager.SW_CreateBlindExtrusion(depth, reverseDirection);
            if (res == null) {
                throw new SWAPIException("Failed to create extrusion feature");
            }
            return new Feature(res, _swInstance, ReleaseMode.RM_RELEASE);
        }

        /// <summary>
        /// Creates a linear pattern of given component within an assemby
        /// </summary>
        /// <param name="dir1">Direction 1 - will be the direction where the patterned instances will appear in as vector, its length is the spacing</param>
        /// <param name="count1">Number of instances in direction 1</param>
        /// <param name="dir2">Direction 2 - will be the direction where the patterned instances will appear in as vector, its length is the spacing</param>
        /// <param name="count2">Number of instances in direction 2</param>
        /// <returns></returns>
        public Feature CreateComponentLinearPattern(Component component, SystemEx.Vector3 dir1, uint count1, SystemEx.Vector3 dir2, uint? count2 = null) {
            var dist1 = dir1.Norm;
            // A zero dir2 falls back to a spacing of 1. count2 defaults to 1, which means one
            // instance in direction 2.
            var dist2 = dir2 != SystemEx.Vector3.Zero ? dir2.Norm : 1;
            Document.SketchManager.Create3DSketch();

            // The direction lines start at the origin. Only their direction and dir1's length
            // matter here, which gives the spacing.
            var l1 = Document.SketchManager.CreateLine(SystemEx.Vector3.Zero, dir1, true);
            l1.ConstructionGeometry = true;

            SketchLine l2 = null;
            // The second line is created and selected only when count2 is greater than 1.
            // Otherwise direction 2 is left without a reference.
            if (count2 != null && count2 > 1) {
                l2 = Document.SketchManager.CreateLine(SystemEx.Vector3.Zero, dir2, true);
                l2.ConstructionGeometry = true;
            }
            Document.SketchManager.Close3DSketch();

            // Mark 2 is direction 1, mark 4 is direction 2 and mark 1 is the component to pattern.
            // The first Select replaces the selection and the rest append.
            var sdLine1 = Document.SelectionManager.CreateSelectDataWithMark(2);
            l1.Select(false, sdLine1);

            if (count2 != null && count2 > 1) {
                var sdLine2 = Document.SelectionManager.CreateSelectDataWithMark(4);
                l2.Select(true, sdLine2);
            }

            var sdComponent = Document.SelectionManager.CreateSelectDataWithMark(1);
            component.Select(true, sdComponent);

            // A null pattern result is passed to ToPublic without a check here.
            return _featureManager.SW_ComponentLinearPattern(count1, dist1, count2 ?? 1, dist2).ToPublic(_document.SWInstance);
        }

        /// <summary>
        /// Creates a feature cut from given sketch
        /// </summary>
        /// <param name="sketch">Sketch to use for cut profile</param>
        /// <param name="depthOfCut">Depth</param>
        /// <param name="cutDirection">If specified, this sketch segment will used to determine the direction of the cut</param>
        /// <param name="reverseDirection">If set to True, direction will be reversed</param>
        /// <returns>New cut Feature or an empty <see cref="UnknownFeature"/></returns>
        public Feature CreateBlindCut(Sketch sketch, double depthOfCut, bool reverseDirection, SketchSegment cutDirection = null) {
            try {
                // Usage 1 checks that the sketch can serve as a closed profile. A non-zero status
                // is logged and an empty UnknownFeature is returned instead of throwing.
                var sketchStatus = sketch.CheckFeatureUse((swSketchCheckFeatureProfileUsage_e)1, out int outer_loop, out int inner_loop);
                if (sketchStatus != 0) {
                    SWLogger.Error($"Sketch {sketch.Name} cannot be used for cut. Status: {sketchStatus}");
                    return new UnknownFeature(_document.SWInstance);
                }

                var selectData = Document.SelectionManager.CreateSelectData();
                // The 3D check comes after the profile check, so a 3D sketch that fails the
                // profile check returns an empty feature instead of throwing.
                if (sketch.Is3D) throw new NotSupportedException("Only 2d sketch is supported!");
                // The sketch is selected with mark 4 as the profile. A failed selection is only
                // logged, and the cut is still attempted.
                if (!sketch.Select(false, 4)) {
                    SWLogger.Error("Failed to select sketch " + sketch.Name + " on document " + _document.PathName);
                }

                if (cutDirection != null) {
                    selectData.Mark = 16;
                    // Appended, so the sketch selected with mark 4 just above stays selected.
                    cutDirection.Select(true, selectData);
                }
                var res = _featureManager.SW_CreateFeatureCut(depthOfCut, reverseDirection);
                if (res == null) {
                    SWLogger.Error($"Failed to create cut feature using sketch {sketch.Name} and depth {depthOfCut} on document {_document.PathName} - configuration {_document.ActiveConfigurationName()}");
                    // The model is rebuilt even when the cut fails, so the document is regenerated
                    // before the empty feature goes back.
                    Document.Rebuild();
                    return new UnknownFeature(_document.SWInstance);
                }
                Document.Rebuild();
                return res.ToPublic(_document.SWInstance);
            }
            catch (Exception e) {
                throw new SWAPIException(ExceptionEx.FunctionFailedError, e);
            }
        }

        /// <summary>
        /// Creates a feature cut from given sketch
        /// </summary>
        /// <param name="sketch">Sketch to use for cut profile</param>
        /// <param name="depthOfCut">Depth</param>
        /// <param name="widthOfCut">Width</param>
        /// <param name="cutDirection">If specified, this sketch segment will used to determine the direction of the cut</param>
        /// <param name="reverseDirection">If set to True, direction will be reversed</param>
        /// <returns>New cut Feature or NULL</returns>
        public Feature CreateThinCut(Sketch sketch, double widthOfCut, double depthOfCut, bool reverseDirection, SketchSegment cutDirection = null) {
            try {
                // Usage 4 is the thin feature profile check. Failure returns null, unlike
                // CreateBlindCut, which returns an empty feature.
                var sketchStatus = sketch.CheckFeatureUse((swSketchCheckFeatureProfileUsage_e)4, out int outer_loop, out int inner_loop);
                if (sketchStatus != 0) {
                    return null;
                }

                var selectData = Document.SelectionManager.CreateSelectData();
                if (sketch.Is3D) throw new NotSupportedException("Only 2d sketch is supported!");
                sketch.Select(false, 4);
                if (cutDirection != null) {
                    selectData.Mark = 16;
                    // As in CreateBlindCut, appended to the sketch selected with mark 4.
                    cutDirection.Select(true, selectData);
                }
                var res = _featureManager.SW_CreateFeatureCutThin(widthOfCut, depthOfCut, reverseDirection);
                if (res == null) {
                    // This exception is caught below and rethrown wrapped in SWAPIException.
                    throw new NullReferenceException($"Thin cut failed with: {widthOfCut}, {depthOfCut},{reverseDirection}");
                }
                Document.Rebuild();
                return res.ToPublic(_document.SWInstance);
            }
            catch (Exception e) {
                throw new SWAPIException(ExceptionEx.FunctionFailedError, e);
            }
        }

        /// <summary>
        /// For patterns with displayed grids (such as linear and circular ), this function can be used to define overrides for an individual pattern instance. See 
        /// https://help.solidworks.com/2015/English/api/sldworksapi/solidworks.interop.sldworks~solidworks.interop.sldworks.ifeaturemanager~insertvaryinstanceoverride.html
        /// </summary>
        /// <param name="dimName">name of the dimension to override</param>
        /// <param name="patternType">see <see cref="PatternType"/></param>
        /// <param name="overrideType">see <see cref="OverrideType"/></param>
        /// <param name="direction">for linear only (set to 1, for circular/rows = 0, for columns = 1</param>
        /// <param name="instanceRowIndex">row instance/vertex index</param>
        /// <param name="instanceColumnIndex">row column/diagonal index</param>
        /// <param name="overrideValue">value of the override (radians for angle style, meters for value style, unitless multiplier for proportional style)</param>
        /// <returns></returns>
        public bool InsertVaryInstanceOverride(string dimName, PatternType patternType, OverrideType overrideType, int direction, int instanceRowIndex, int instanceColumnIndex, double overrideValue) {
            try {
                return _featureManager.InsertVaryInstanceOverride(dimName, (int)patternType, (int)overrideType, direction, instanceRowIndex, instanceColumnIndex, overrideValue);
            }
            catch (Exception e) {
                throw new SWAPIException(ExceptionEx.FunctionFailedError, e);
            }
        }

        /// <summary>
        /// Translates and/or copies entire body
        /// </summary>
        /// <param name="transX">X translation component</param>
        /// <param name="transY">Y translation component</param>
        /// <param name="transZ">Z translation component</param>
        ///  <param name="bCopy">Copies the body if TRUE; moves the body if FALSE</param>
        /// <remarks>The original body is consumed if copying is FALSE</remarks>
        public Feature InsertMoveCopyBodyTranslate(double transX, double transY, double transZ, bool bCopy = false) {
            // Only the translation values are set. The rotation point and angles stay zero, and
            // the last argument is the copy count, 1 when copying and 0 when moving.
            var res = _featureManager.InsertMoveCopyBody2(transX, transY, transZ, 0, 0, 0, 0, 0, 0, 0, bCopy, bCopy == true ? 1 : 0);
            if (res == null) {
                return null;
            }
            return new Feature(res, _swInstance, ReleaseMode.RM_RELEASE);
        }

        /// <summary>
        /// Rotates and/or copies entire body
        /// </summary>
        /// <param name="rotPointX">X Rotation point</param>
        /// <param name="rotPointY">Y Rotation point</param>
        /// <param name="rotPointZ">Z Rotation point</param>
        /// <param name="rotAngleX">X (yaw)</param>
        /// <param name="rotAngleY">Y (pitch)</param>
        /// <param name="rotAngleZ">Z (roll)</param>
        /// <param name="bCopy">Copies the body if TRUE; moves the body if FALSE</param>
        /// <remarks>The original body is consumed if copying is FALSE</remarks>
        public Feature InsertMoveCopyBodyRotate(double rotPointX, double rotPointY, double rotPointZ,
                                                double rotAngleX, double rotAngleY, double rotAngleZ,
                                                bool bCopy = false) {
            // Translation is zero and only the rotation point and angles are passed. The angles go
            // straight through, so they are in the API's radians.
            var res = _featureManager.InsertMoveCopyBody2(0, 0, 0, 0, rotPointX, rotPointY, rotPointZ, rotAngleX, rotAngleY, rotAngleZ, bCopy, bCopy == true ? 1 : 0);
            if (res == null) {
                return null;
            }
            return new Feature(res, _swInstance, ReleaseMode.RM_RELEASE);
        }

        /// <summary>
        /// Determines whether a feature name is already assigned on the document
        /// </summary>
        /// <param name="type">The type of feature (see <see cref="swFeatureNameID_e"/></param>
        /// <param name="name">The name of the feature to look for as string</param>
        /// <returns>Returns True if the feature name is found, otherwise returns False</returns>
        public bool IsNameUsed(int type, string name) {
            // type is passed through unchecked. Its values come from swFeatureNameID_e.
            return _featureManager.IsNameUsed(type, name);
        }

        /// <summary>
        /// Inserts a new subfolder into the FeatureManager design tree for use with custom folder producing features
        /// </summary>
        /// <returns>Upon success returns a <see cref="Feature"/> of the subfolder</returns>
        /// <remarks>See http://help.solidworks.com/2017/english/api/sldworksapi/solidworks.interop.sldworks~solidworks.interop.sldworks.ifeaturemanager~insertsubfolder.html?id=c7514a179dd44f13ab34af4db4f24862#Lauchbutton for additional info </remarks>
        public Feature InsertSubFolder() {
            var res = _featureManager.InsertSubFolder();
            if (res == null) {
                return null;
            }
            return new Feature(res, _document.SWInstance, SWComObject.ReleaseMode.RM_RELEASE);
        }

        /// <summary>
        /// Moves features into a folder of the FeatureManager design tree
        /// </summary>
        /// <returns>Returns True if the move succeeded, otherwise returns False</returns>
        public bool MoveToFolder(string toFeature, string fromFeature, bool isFolder) {
            return _featureManager.MoveToFolder(toFeature, fromFeature, isFolder);
        }

        /// <summary>
        /// Updates and recreate the Feature Manager tree
        /// </summary>
        public void UpdateFeatureTree() {
            _featureManager.UpdateFeatureTree();
        }
    }
}
