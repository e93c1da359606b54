using SolidWorks.Interop.sldworks;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SW_API
{
    /// <summary>
    /// Public API class for performing operations on Flattened Sheet Metal Bodies.
    /// </summary>
    public class FlattenOperation
    {
        private ModelDocument _modelDoc;

        internal SolidWorks.Interop.sldworks.FlatPatternFolder FlattenFolder { get; set; }

        /// <summary>
        /// Collection of all <see cref="SW_API.Feature"/> objects (Flatten features) in the part.
        /// </summary>
        public List<Feature> FlattenFeatures { get; internal set; } = new List<Feature>();

        /// <summary>
        /// Default constructor to create FlattenOperation class.
        /// </summary>
        /// <param name="modelDoc">SolidWorks document with flattened features</param>
        public FlattenOperation(ModelDocument modelDoc)
            => _modelDoc = modelDoc;

        /// <summary>
        /// Selects the feature and those child features that are still suppressed; returns true when nothing is left suppressed.
        /// </summary>
        public bool ensureUnsuppressed(Feature flatFeature)
        {
            Feature p_Feature = flatFeature.GetFirstSubFeature(),
                v_Child = null;

            // Clears the current selection first so the count checked at the end reflects only
            // features selected here.
            _modelDoc.DeleteSelection(true);
            while (p_Feature != null)
            {
                var procProfile = p_Feature.TypeName == "ProfileFeature";
                // A Flatten sub-feature is selected only if its first parent is not suppressed;
                // profile features are selected whenever they are suppressed.
                if (((p_Feature.Name.StartsWith("Flatten") && p_Feature.FirstParent != null &&
                    p_Feature.FirstParent.IsSupressed != true)
                    || procProfile) && p_Feature.IsSuppressed())
                {
                    p_Feature.Select(true, 0);
                }
                v_Child = p_Feature.GetNextSubFeature();
                p_Feature = v_Child;
            }
            if (flatFeature.IsSuppressed())
            {
                flatFeature.Select(true, 0);
            }
            // Zero selected objects means neither the feature nor any qualifying child was still
            // suppressed.
            return _modelDoc.SelectionManager.GetSelectedObjectCount(0) == 0;

        }

        /// <summary>
        /// Unsuppresses the feature and its child features, retrying up to five times.
        /// </summary>
        private bool unsuppressFlattenFeature(Feature flatFeature)
        {
            try
            {
                int counter = 0;
                // Each pass selects what is still suppressed and unsuppresses it, since
                // unsuppressing a parent can expose children that need another pass; stops after
                // five tries or once nothing is left selected.
                while ((counter++ < 5) && (!ensureUnsuppressed(flatFeature)))
                {
                    _modelDoc.UnsuppressSelection();
                }
                // Returns true even when features are still suppressed after the last try.
                return true;
            }
            catch (Exception)
            {
                // Any failure is rethrown with the feature name, and the inner exception is
                // dropped.
                throw new Exception(String.Format("Failed to unsuppress flatten feature {0}", flatFeature.Name));
            }
        }

        /// <summary>
        /// Selects all flat pattern features.
        /// </summary>
        public void SelectFlatPatterns(int mark)
        {
            // With a flat pattern folder, features come from the folder and selection failure
            // throws; otherwise the cached list is used and a failed selection is ignored.
            if (FlattenFolder != null)
            {
                foreach (SolidWorks.Interop.sldworks.Feature flatPattern in (FlattenFolder.GetFlatPatterns() as object[]).Cast<SolidWorks.Interop.sldworks.Feature>())
                {
                    int featureID = flatPattern.GetID();
                    if (flatPattern.Select2(true, mark) != true)
                    {
                        throw new SWAPIException("Could not select flat pattern feature.");
                    }
                }
            }
            else
            {
                foreach (Feature flatPattern in FlattenFeatures)
                {
                    flatPattern.Select(true, mark);
                }
            }
        }

        /// <summary>
        /// Flattens part.
        /// </summary>
        public void Flatten()
        {
            // Logs how long the whole flatten took once the block ends.
            using (new DurationMonitor("Flatten operation", s => SWLogger.Debug(s)))
            {
                if (FlattenFolder != null)
                {
                    foreach (SolidWorks.Interop.sldworks.Feature p_Feature in (FlattenFolder.GetFlatPatterns() as object[]).Cast<SolidWorks.Interop.sldworks.Feature>())
                    {
                        unsuppressFlattenFeature(p_Feature.ToPublic(_modelDoc.SWInstance));
                    }
                }
                else
                {
                    foreach (Feature feature in FlattenFeatures)
                    {
                        unsuppressFlattenFeature(feature);
                    }
                }
            }
        }

        public void UnFlatten()
        {
        }
    }
}
