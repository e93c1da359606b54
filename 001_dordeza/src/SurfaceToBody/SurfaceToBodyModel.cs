/*
 * Turns each chosen face into a solid piece, one face at a time. It places a reference plane on
 * every edge of the face, sews the face into a surface, extends it and thickens it into a separate
 * body. It then splits that body with the planes and keeps only the largest piece. A failing face
 * asks the user whether to go on. Faces that failed are reselected at the end, and the execution
 * helper is disposed before every return.
 */
using SW_API;
using SystemEx;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SW_API.Options;
using SW_API.FeatureData;

namespace dordeza.SurfaceToBody
{
    internal class SurfaceToBodyModel
    {
        ModelDocument ActiveSwDoc;
        List<Face> SelectedFaces = new List<Face>();
        /// <summary>
        /// The constructor always overwrites these starting values.
        /// </summary>
        double ExtendBy = 0.010;
        double ThickenBy = 0.005;
        ThickenThicknessType ThickenType = ThickenThicknessType.SingleDirection;

        internal SurfaceToBodyModel(ModelDocument swDoc, double extendBy, double thickenBy, ThickenThicknessType thickenType, List<Face> faces)
        {
            ActiveSwDoc = swDoc;
            SelectedFaces = faces;
            ExtendBy = extendBy;
            ThickenBy = thickenBy;
            ThickenType = thickenType;
        }

        internal void RunSurfaceToBody() 
        {
            AddinExecutionHelper AddinHelper = new AddinExecutionHelper(ActiveSwDoc.SWInstance, ActiveSwDoc, true, false, false);


            // Faces that failed after the user chose to continue, reselected once all faces are
            // done.
            List<Face> ErroredFaces = new List<Face>();
            foreach (Face face in SelectedFaces)
            {
                try { SurfaceToBody(face); }
                catch (Exception e)
                {
                    // Answering No selects only the failing face, shows the message and returns,
                    // so the helper is disposed on that path too.
                    if (MessageBox.Show("An error occured! Continue to next face?", "IB -CADDY Tools - Error", MessageBoxButtons.YesNo, MessageBoxIcon.Error).Equals(DialogResult.No))
                    {
                        AddinHelper.Dispose();
                        face.AsEntity().Select(false, ActiveSwDoc.SelectionManager.CreateSelectData());
                        MessageBox.Show($"Error message: {e.Message}");
                        return;
                    }
                    // Features already built for this face before the failure are not removed
                    // here.
                    ErroredFaces.Add(face);
                    continue;
                }
            }
            AddinHelper.Dispose();

            if (ErroredFaces.Count == 0){ 
                MessageBox.Show("Process completed successfully.");
                return;
            }

            MessageBox.Show("Process completed with errors. See selected faces");
            // Passing true appends each face to the selection. ToArray forces the lazy Select to
            // run, and the result is discarded.
            _ = ErroredFaces.Select(f => f.AsEntity().Select(true, ActiveSwDoc.SelectionManager.CreateSelectData())).ToArray();

        }

        void SurfaceToBody(Face selectedFace)
        {
            //generate a reference plane feature along each edge of the face
            List<SW_API.RefPlane> refPlanes = new List<SW_API.RefPlane>();
            Face face = selectedFace;
            foreach (Edge edge in face.GetEdges())
            {
                // Index 1 may be null when the edge borders only this face, for example along a
                // sketch.
                SW_API.Face[] adjecentFaces = edge.GetTwoAdjecentFaces();
                Vector3 faceNormal = adjecentFaces[0].Normal;
                SW_API.Face secondFace = adjecentFaces[1];
                Vector3 secondFaceNormal = secondFace?.Normal;

                //If there are no second face (might be along sketch) rotate by 90° only
                double refPlaneAngleOffset = Math.PI / 2;

                if(secondFace != null)
                {
                    // Example: if the normals differ by π/2, the offset is π/4 + π/2 = 3π/4. For a
                    // coplanar neighbour the angle is 0, so the offset stays π/2.
                    refPlaneAngleOffset = ((Vector3.Angle(faceNormal, secondFaceNormal) / 2) + Math.PI / 2);
                }
         
                RefPlane CreatedPlaneRed = ActiveSwDoc.FeatureManager.InsertRefPlane(face, edge, refPlaneAngleOffset, false);


                if (secondFace != null)
                {

                    //We can compare the angle to check if we need to flip the plane
                    var testAngle = Math.Round(Vector3.Angle(faceNormal, CreatedPlaneRed.Normal), 4);
                    var testAngle2 = Math.Round(Vector3.Angle(secondFaceNormal.Negate, CreatedPlaneRed.Normal), 4);

                    if (testAngle != testAngle2)
                    {
                        // Selecting without appending leaves the plane as the only selected item,
                        // so DeleteSelection removes just that plane before it is inserted again
                        // with the flip flag set.
                        CreatedPlaneRed.Select(false, 0);
                        if (ActiveSwDoc.DeleteSelection(true, false)){
                            CreatedPlaneRed = ActiveSwDoc.FeatureManager.InsertRefPlane(face, edge, refPlaneAngleOffset, true);
                        }
                        else
                        {
                            // If the delete fails, the unflipped plane is still added and used for
                            // the split.
                            MessageBox.Show($"Could not flip reference plane {CreatedPlaneRed.Name}");
                        }

                    }
                }

                refPlanes.Add(CreatedPlaneRed);
            }

            //generate the sewedsurface feature from current face selection
            Face sewedFace = ActiveSwDoc.FeatureManager.InsertSewRefSurface(face, new SewRefSurfaceOptions()).GetFirstFace();

            //extend the sewedsurface
            ExtendSurfaceOptions extendSurfaceSettings = new ExtendSurfaceOptions()
            {
                Distance = ExtendBy
            };
            Feature extendedFeature = ActiveSwDoc.FeatureManager.InsertExtendSurface(sewedFace, extendSurfaceSettings);


            //thicken the extended surface
            FeatureBossThickenOptions thickenSettings = new FeatureBossThickenOptions()
            {
                Thickness = ThickenBy,
                Direction = ThickenType,
                Merge = false
            };
            
            // Merge is false so the thickened body stays separate, and its split pieces can be
            // found by the feature's name.
            ThickenFeature createdBoss = ActiveSwDoc.FeatureManager.FeatureBossThicken(extendedFeature, thickenSettings);

            //splits the thickened body by the reference planes
            var resultBodies = ActiveSwDoc.FeatureManager.PreSplitBody(refPlanes.Select(crp=>crp.AsEntity()));

            Body largestBody= null;
            List<Body> bodiesMatchingName = new List<Body>();
            foreach (Body resultBody in resultBodies)
            {
                // Only split pieces named after the thicken feature count. With equal volumes the
                // earlier piece is kept.
                if (resultBody.Name.Equals(createdBoss.Name))
                {
                    bodiesMatchingName.Add(resultBody);
                    if (largestBody != null)
                    {
                        if(resultBody.GetMassProperties(1).Volume > largestBody.GetMassProperties(1).Volume)
                        {
                            largestBody = resultBody;
                        }
                    }
                    else
                    {
                        largestBody = resultBody;
                    }
                }
            }

            //Select all but the largest body
            Body[] deleteBodies = bodiesMatchingName.Where(b => !ReferenceEquals(b, largestBody)).ToArray();

            //Mark the remaining bodies and consume the cut
            PostSplitBodyOptions consumeCutSettings = new PostSplitBodyOptions()
            {
                BodiesToMark = deleteBodies,
                Origins = new Vertex[deleteBodies.Length],
                SavePaths = new string[deleteBodies.Length],
                ConsumeCut = true
                

            };
            // ConsumeCut is set, so the marked pieces are the ones consumed and the largest piece
            // is the one meant to remain.
            ActiveSwDoc.FeatureManager.PostSplitBody(consumeCutSettings);
        }
    }

    
}
