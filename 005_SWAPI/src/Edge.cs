/*
 * Wraps a SolidWorks edge and hands the same SldWorks instance to every Face, Vertex and Entity
 * wrapper it creates. Faces and vertices are fetched from the underlying edge on each call, and
 * null results stay null instead of being wrapped. Length is measured along the edge's curve,
 * while GetDirection builds on the two vertex getters, so a missing vertex makes it return null.
 */
using SystemEx;
using SolidWorks.Interop.sldworks;

namespace SW_API
{
    public class Edge
    {
        internal SolidWorks.Interop.sldworks.Edge _edge;
        private SldWorks _swInstance;

        internal Edge(SolidWorks.Interop.sldworks.Edge edge, SldWorks swInstance)
        {
            _edge = edge;
            _swInstance = swInstance;
        }

        public Face[] GetTwoAdjecentFaces()
        {
            Face[] faces = new Face[2];
            // The result is indexed at 0 and 1, so at least two slots are expected; each null slot
            // stays null in the returned pair.
            dynamic mfs = _edge.GetTwoAdjacentFaces2();
            if ((mfs[0]) != null)
            {
                faces[0] = new Face(mfs[0], _swInstance);  
            }
            else
            {
                faces[0] = null;
            }
            if ((mfs[1]) != null)
            {
                faces[1] = new Face(mfs[1], _swInstance); 
            }
            else
            {
                faces[1] = null;
            }
            return faces;  
        }

        public Vertex GetStartVertex()
        {
            dynamic startVertex = _edge.GetStartVertex();
            if (startVertex == null)
            {
                return null;
            }
            Vertex v = new Vertex(startVertex, _swInstance);
            return v;
        }

        public Vertex GetEndVertex()
        {
            dynamic endVertex = _edge.GetEndVertex();
            if (endVertex == null)
            {
                return null;
            }
            Vertex v = new Vertex(endVertex, _swInstance);
            return v;
        }

        public double GetLength()
        {
            SolidWorks.Interop.sldworks.Curve c = _edge.GetCurve() as SolidWorks.Interop.sldworks.Curve;
            double[] curvePara = _edge.GetCurveParams2() as double[];
            // Elements 6 and 7 of the curve parameters are passed to GetLength3 as the range to
            // measure.
            double length = c.GetLength3(curvePara[6], curvePara[7]);
            return length; 
        }

        public Vector3 GetDirection()
        {
            Vertex startVertex = GetStartVertex();
            Vertex endVertex = GetEndVertex();
            // A closed edge such as a full circle has no vertices, so it has no direction.
            if (startVertex == null || endVertex == null)
            {
                return null;
            }
            // Only the endpoints are used, so a curved edge yields its chord direction: start
            // (0,0,0) and end (3,4,0) give (0.6,0.8,0).
            return (endVertex.GetPoint() - startVertex.GetPoint()).Normalized;
        }

        /// <summary>
        /// Provides a configuration-independant entity object for the edge.
        /// </summary>
        /// <returns></returns>
        public Entity AsEntity()
        {
            return new Entity(_edge, _swInstance, null);
        }
    }
}
