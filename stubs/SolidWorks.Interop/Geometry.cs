// Stands in for the CAD host's geometry (SolidWorks.Interop.sldworks): entities, bodies, faces, edges, vertices.
namespace SolidWorks.Interop.sldworks
{
    public partial class Entity
    {
        /// <summary>The entity type (the host's select-type number).</summary>
        public new int GetType() => 0;
    }

    public partial class IBody2
    {
        /// <summary>0 solid, 1 sheet.</summary>
        public new int GetType() => 0;
    }

    public partial class ISketchSegment
    {
        /// <summary>0 line, 1 arc.</summary>
        public new int GetType() => 0;
    }

    public partial class IParameter
    {
        public new int GetType() => 0;
    }
}
