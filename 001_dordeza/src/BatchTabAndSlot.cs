/*
 * Builds tab-and-slot features in the active part from the current selection. The first selected
 * face fixes the slot face, and each later selected face is a tab whose other faces are found by a
 * ray cast through its body. For each tab face, the edge that lies along the slot face and is
 * nearest to it becomes one data entry, and every entry then becomes a feature. The ray helper
 * replaces the document selection, so the user's selection is read and cleared first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SW_API;
using SystemEx;

namespace dordeza
{
    public class BatchTabAndSlot
    {
        public SldWorks _swInstance;

        public class BatchTabAndSlotFeatureData
        {
            public Edge TabEdge { get; }
            public Face TabFace { get; }
            public double TabThickness { get; }
            public double TabHeight { get; }
            public double TabLength { get; }

            public BatchTabAndSlotFeatureData(Edge tabEdge, Face slotFace, double tabThickness)
            {
                this.TabEdge = tabEdge;
                this.TabThickness = tabThickness;

                // Workaround to not get both Top and Bottom faces
                foreach (Face adjacentFace in tabEdge.GetTwoAdjecentFaces())
                {
                    // A face is taken as TabFace when its normal is within about 0.8 degrees of
                    // parallel or antiparallel to the slot normal (absolute dot product above
                    // 0.9999). If neither adjacent face qualifies, TabFace stays null.
                    if (Math.Abs(adjacentFace.Normal * slotFace.Normal) > 1 - 0.0001)
                    {
                        this.TabFace = adjacentFace;
                        break;
                    }
                }

                // Default fallback values, default logic not implemented.
                this.TabHeight = 0.01;
                this.TabLength = 0.01;
            }
        }

        public BatchTabAndSlot(SldWorks swInstance)
        {
            this._swInstance = swInstance;

            ModelDocument modelDoc = this._swInstance.ActiveDocument;
            PartDocument partDoc = modelDoc as PartDocument;
            List<BatchTabAndSlotFeatureData> batchTabAndSlotFeatureDatas = new List<BatchTabAndSlotFeatureData>();

            Face slotFace = null;
            byte[] slotFaceIdByeArray = null; //NOT PURE COM STUFF, BUT SHOULD WORK

            // The user's selection is read first because the ray searches below replace the
            // document's selection.
            List<Entity> sel = partDoc.GetSelectedEntities(-1);
            partDoc.ClearSelection();

            foreach (Entity entity in sel)
            {
                if (entity.IsFace())
                {
                    Face selFace = entity.AsFace();

                    // The first face in selection order defines the slot. First() throws if the
                    // ray finds no other face of that body.
                    if (slotFace == null)
                    {
                        slotFace = this.FindParallelBodyFacesWithRay(selFace).First();
                        // A persistent reference lets the slot face be looked up again after
                        // features have been added.
                        slotFaceIdByeArray = modelDoc.GetPersistReference(slotFace.AsEntity()) as byte[];

                        continue;
                    }
                    else
                    {
                        Face tabMainFace = selFace;
                        List<Face> foundTabFaces = FindParallelBodyFacesWithRay(tabMainFace);

                        // The ray hits are split into the bottom face (last hit) and the top face
                        // (first hit), and thickness is measured from the selected face to the top
                        // face.
                        Face tabBottomFace = foundTabFaces.Last();
                        Face tabTopFace = foundTabFaces.First();

                        double tabThickness = FindParallelFaceDistance(tabMainFace, tabTopFace);

                        Edge topTabBestFit = FindClosestParallelEdge(slotFace, tabMainFace);
                        Edge bottomTabBestFit = FindClosestParallelEdge(slotFace, tabBottomFace);

                        // Each tab face can yield up to two entries, one for the selected face and
                        // one for the bottom face. A face with no qualifying edge adds nothing.
                        if (topTabBestFit != null)
                            batchTabAndSlotFeatureDatas.Add(new BatchTabAndSlotFeatureData(topTabBestFit, slotFace, tabThickness));
                        if (bottomTabBestFit != null)
                            batchTabAndSlotFeatureDatas.Add(new BatchTabAndSlotFeatureData(bottomTabBestFit, slotFace, tabThickness));
                    }
                }
            }

            foreach (BatchTabAndSlotFeatureData batchTabAndSlotFeatureData in batchTabAndSlotFeatureDatas)
            {
                // The slot face is resolved again on each pass, so every feature receives a face
                // taken from the model as it stands after the previous feature.
                slotFace = modelDoc.GetEntityByPersistReference(slotFaceIdByeArray).AsFace();

                SW_API.FeatureData.TabAndSlotFeature tabAndSlotFeature = new SW_API.FeatureData.TabAndSlotFeature(modelDoc as PartDocument);
                SW_API.FeatureData.TabAndSlotFeatureGroupData group = tabAndSlotFeature.SelectionAddNewGroup();
                group.SelectionSlotFace = slotFace;
                group.SelectionTabEdge = batchTabAndSlotFeatureData.TabEdge;
                group.TabFace = batchTabAndSlotFeatureData.TabFace;
                group.Spacing = 0.0;
                group.SpacingNumberOfInstances = 1;
                group.TabHeightType = SW_API.FeatureData.TabSlotFeatureHeightType.Blind;
                group.TabHeight = batchTabAndSlotFeatureData.TabHeight;
                group.TabLength = batchTabAndSlotFeatureData.TabLength;
                group.TabThickness = batchTabAndSlotFeatureData.TabThickness;
                group.Offset = true;
                // This centres the tab along its edge: for a 0.05 edge and the 0.01 tab length,
                // the offset is (0.05 - 0.01) / 2 = 0.02 from the start.
                group.D1OffsetFromStart = (batchTabAndSlotFeatureData.TabEdge.GetLength() - batchTabAndSlotFeatureData.TabLength) / 2;
                
                tabAndSlotFeature.CreateFeature();
            }
        }

        /// <summary>
        /// Casts a ray from the face centre along its normal and keeps the selected faces that lie
        /// on the same body, excluding the start face. The result can be empty, and the document is
        /// left with no selection.
        /// </summary>
        public List<Face> FindParallelBodyFacesWithRay(Face mainFace)
        {
            List<Face> faces = new List<Face>();

            Body mainBody = mainFace.GetBody();
            mainFace.GetFaceCenterParameters(out Vector3 xyz, out Vector3 xyzNormal);
            double[] rayParams = new double[7] { xyz.X, xyz.Y, xyz.Z, xyzNormal.X, xyzNormal.Y, xyzNormal.Z, 0.0 };

            _swInstance.ActiveDocument.MultiSelectByRay(rayParams, SelectType.SelFACES, false);
            List<Entity> sel = _swInstance.ActiveDocument.GetSelectedEntities(-1);
            _swInstance.ActiveDocument.ClearSelection();

            foreach (Entity ent in sel)
            {
                Face face = ent.AsFace();

                if (!face.IsSame(mainFace) && face.GetBody().Equals(mainBody))
                {
                    faces.Add(face);
                }
            }

            return faces;
        }

        /// <summary>
        /// Projects the centre-to-centre vector onto the normal of face1, so any in-plane offset is
        /// ignored. For example, centres (0,0,0) and (0.03,0,0.002) with normal (0,0,1) give 0.002.
        /// </summary>
        public double FindParallelFaceDistance(Face face1, Face face2)
        {
            face1.GetFaceCenterParameters(out Vector3 xyz1, out Vector3 xyzNormal1);
            face2.GetFaceCenterParameters(out Vector3 xyz2, out Vector3 xyzNormal2);

            Vector3 difference = xyz2 - xyz1;
            return Math.Abs(difference * xyzNormal1);
        }

        /// <summary>
        /// Keeps the edges whose direction is perpendicular to the slot normal (absolute dot
        /// product below 0.0001), then returns the one whose start vertex is closest to the slot
        /// face. On a tie the earlier edge is kept, and null means no edge qualified.
        /// </summary>
        public Edge FindClosestParallelEdge(Face slotFace, Face tabFace)
        {
            Edge foundEdge = null;
            List<Edge> parallelEdges = new List<Edge>();

            foreach (Edge edge in tabFace.GetEdges())
            {
                Vector3 direction = edge.GetDirection();
                // A closed edge such as a hole's circle has no direction, so it is never parallel.
                if (direction == null)
                {
                    continue;
                }
                double edgeToSlotDotProduct = Math.Abs(direction * slotFace.Normal);

                if (edgeToSlotDotProduct < 0.0001)
                {
                    parallelEdges.Add(edge);
                }
            }

            double foundDistance = double.MaxValue;

            foreach (Edge edge in parallelEdges)
            {
                Vector3 edgeStartVertex = edge.GetStartVertex().GetPoint();
                Vector3 slotClosestPoint = slotFace.GetClosestPointOn(edgeStartVertex);

                double distance = Vector3.Distance(edgeStartVertex, slotClosestPoint);

                if (distance < foundDistance)
                {
                    foundDistance = distance;
                    foundEdge = edge;
                }
            }

            return foundEdge;
        }
    }
}
