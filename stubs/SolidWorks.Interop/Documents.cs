// Stands in for the CAD host's documents (SolidWorks.Interop.sldworks): parts, assemblies and drawings.
namespace SolidWorks.Interop.sldworks
{
    public partial class IModelDoc2
    {
        /// <summary>The document type: 1 part, 2 assembly, 3 drawing.</summary>
        public new int GetType() => 0;
    }

    public partial class ModelDoc2
    {
        /// <summary>The user name of the light with the given id.</summary>
        public string this[int lightId] => null;
    }

    public partial class ModelDocExtension
    {
        /// <summary>The custom properties of a configuration; "" gives the file's own.</summary>
        public CustomPropertyManager this[string configuration] => null;
    }
}
