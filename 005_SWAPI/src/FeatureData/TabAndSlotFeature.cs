/*
 * Builds a new tab-and-slot feature in a part, or wraps an existing one. On the build path, the
 * constructor gets a definition from the part's feature manager with CreateDefinition(88). The
 * caller then adds groups with SelectionAddNewGroup and sets their faces, edge, spacing and tab
 * sizes through TabAndSlotFeatureGroupData, and finally CreateFeature turns the definition into a
 * Feature. FromFeature instead wraps an existing feature and reads its definition back. Each group
 * keeps a reference to its TabAndSlotFeature so the edge getter can reach the part's SolidWorks
 * instance.
 */
using System.Collections.Generic;
using SolidWorks.Interop.sldworks;

namespace SW_API.FeatureData
{
    public class TabAndSlotFeature
    {
        /// <summary>
        /// The definition that groups are added to and that CreateFeature submits.
        /// </summary>
        private TabAndSlotFeatureData _nData;
        internal PartDocument _part;
        internal Feature _createdFeature;
        internal List<TabAndSlotFeatureGroupData> _groups = new List<TabAndSlotFeatureGroupData>();

        public TabAndSlotFeature(PartDocument part)
        {
            _nData = (TabAndSlotFeatureData)part.FeatureManager._featureManager.CreateDefinition(88);
            _part = part;
        }

        public Feature CreateFeature()
        {
            // The definition is submitted as it stands, so groups must be added and filled in
            // first. Each call replaces _createdFeature.
            SolidWorks.Interop.sldworks.Feature feat = _part.FeatureManager._featureManager.CreateFeature(_nData);
            _createdFeature = new Feature(feat, _part.SWInstance, SWComObject.ReleaseMode.RM_RELEASE);
            return _createdFeature;
        }

        public TabAndSlotFeatureGroupData SelectionAddNewGroup()
        {
            // The API's new group is wrapped with a back reference to this feature and also
            // recorded in _groups.
            TabAndSlotFeatureGroupData group = new TabAndSlotFeatureGroupData((TabAndSlotGroupData)_nData.SelectionAddNewGroup(), this);
            _groups.Add(group);
            return group;
        }


        private TabAndSlotFeature(SolidWorks.Interop.sldworks.Feature feature, SldWorks swInstance)
        {
            _createdFeature = new Feature(feature, swInstance, SWComObject.ReleaseMode.RM_RELEASE);
            // The feature is reached through the active part, which CreateFeature and the groups use.
            _part = swInstance.GetActiveDocument() as PartDocument;

            if (_createdFeature == null)
            {
                throw new SWAPIException("Invalid feature!");
            }

            // GetDefinition's result is assigned directly to the definition type; a null result is
            // rejected below.
            _nData = feature.GetDefinition();

            if (_nData == null)
            {
                throw new SWAPIException("Could not retrive TabSlotFeature definition data!");
            }
        }

        public static TabAndSlotFeature FromFeature(Feature feat)
        {
            return new TabAndSlotFeature(feat._feature, feat._swInstance);
        }



        private TabAndSlotFeature CreateFeature(PartDocument part, Face face, Edge edge)
        {
            TabAndSlotFeatureData data = (TabAndSlotFeatureData)part.FeatureManager._featureManager.CreateDefinition(88);
            part.ClearSelection();

            // Builds exactly one group. It uses the given face as the slot face and the given edge
            // as the tab edge, with Offset turned off.
            TabAndSlotGroupData group1Data = (TabAndSlotGroupData)data.SelectionAddNewGroup();

            group1Data.Offset = false;
            group1Data.SelectionSlotFace = face._face;
            group1Data.SelectionTabEdge = edge._edge;
            // If neither adjacent face passes the test, TabFace is left unset. Taking the absolute
            // value lets a product of -1 pass as well as +1, against a threshold of 0.9999.
            foreach (var f in edge.GetTwoAdjecentFaces())
            {
                // The normals match when parallel within rounding.
                if (System.Math.Abs(f.Normal * face.Normal) > 1 - 0.0001)
                {
                    group1Data.TabFace = f._face;
                    break;
                }
            }

            // The created feature is wrapped through the private constructor, which reads the
            // definition back and takes the part from the active document.
            return new TabAndSlotFeature(part.FeatureManager._featureManager.CreateFeature(data), part.SWInstance);

        }


    }
    /// <summary>
    /// Getters build a new Face or Edge wrapper on every read, and setters pass the wrapped COM
    /// object straight to the group.
    /// </summary>
    public class TabAndSlotFeatureGroupData
    {
        private TabAndSlotGroupData _groupData;
        TabAndSlotFeature _feature;
        internal TabAndSlotFeatureGroupData(TabAndSlotGroupData groupData, TabAndSlotFeature feature)
        {
            _groupData = groupData;
            _feature = feature;
        }

        public Face SelectionSlotFace
        {
            get { return new Face(_groupData.SelectionSlotFace); }
            set { _groupData.SelectionSlotFace = value._face; }
        }
        public Face TabFace
        {
            get { return new Face(_groupData.TabFace); }
            set { _groupData.TabFace = value._face; }
        }
        public Edge SelectionTabEdge
        {
            // Edge needs a SolidWorks instance, which is reached through the owning feature's
            // _part.
            get { return new Edge(_groupData.SelectionTabEdge, _feature._part.SWInstance); }
            set { _groupData.SelectionTabEdge = value._edge; }
        }
        public double Spacing
        {
            get { return _groupData.Spacing; }
            set { _groupData.Spacing = value; }
        }
        public int SpacingNumberOfInstances
        {
            get { return _groupData.SpacingNumberOfInstances; }
            set { _groupData.SpacingNumberOfInstances = value; }
        }
        public bool Offset
        {
            get { return _groupData.Offset; }
            set { _groupData.Offset = value; }
        }
        public double D1OffsetFromStart
        {
            get { return _groupData.D1OffsetFromStart; }
            set { _groupData.D1OffsetFromStart = value; }
        }

        public double TabLength
        {
            get { return _groupData.TabLength; }
            set { _groupData.TabLength = value; }
        }
        public double TabThickness
        {
            get { return _groupData.TabThickness; }
            set { _groupData.TabThickness = value; }
        }
        public double TabHeight
        {
            // Maps to the API's TabHeightValue, not a member called TabHeight.
            get { return _groupData.TabHeightValue; }
            set { _groupData.TabHeightValue = value; }
        }
        public TabSlotFeatureHeightType TabHeightType
        {
            // Converted as a plain integer in both directions, with no range check.
            get { return (TabSlotFeatureHeightType)_groupData.TabHeightType; }
            set { _groupData.TabHeightType = (int)value; }
        }
    }
}
