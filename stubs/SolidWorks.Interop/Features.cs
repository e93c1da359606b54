// Stands in for the CAD host's feature tree (SolidWorks.Interop.sldworks): features with a name, a type name,
// suppression, a definition object and sub-features. A call that makes a feature adds it to the tree.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SolidWorks.Interop.swconst;

namespace SolidWorks.Interop.sldworks
{
    public partial class Feature
    {
        internal ModelDoc2 Document;
        internal Feature Owner;

        public string Name { get; set; }
        /// <summary>The feature's type name, e.g. "Extrusion", "ProfileFeature", "FlatPattern".</summary>
        public string TypeName { get; set; }
        public bool Suppressed { get; set; }
        public string Description { get; set; }
        /// <summary>The object GetDefinition hands out (the feature data), if any.</summary>
        public object Definition { get; set; }
        public List<Feature> SubFeatures { get; } = new List<Feature>();
        /// <summary>The faces the feature made (read by the callers that need them).</summary>
        public List<Face2> Faces { get; } = new List<Face2>();

        internal IEnumerable<Feature> AllSubFeatures() => SubFeatures.SelectMany(f => new[] { f }.Concat(f.AllSubFeatures()));

        IList<Feature> Siblings => Owner != null ? Owner.SubFeatures : (IList<Feature>)Document?.Features ?? new List<Feature>();
        Feature After(IList<Feature> list) { int i = list.IndexOf(this); return i >= 0 && i + 1 < list.Count ? list[i + 1] : null; }

        public string GetTypeName2() => TypeName;
        public string GetTypeName() => TypeName;
        public int GetID() => Document == null ? 0 : Document.AllFeatures().ToList().IndexOf(this) + 1;
        public Feature GetNextFeature() => Owner == null ? After(Siblings) : null;
        public Feature GetFirstSubFeature() => SubFeatures.FirstOrDefault();
        public Feature GetNextSubFeature() => Owner != null ? After(Siblings) : null;
        public dynamic GetOwnerFeature() => Owner;
        public dynamic GetDefinition() => Definition;
        public dynamic GetSpecificFeature2() => Definition ?? this;
        public object GetFaces() => Faces.Cast<object>().ToArray();
        public int GetFaceCount() => Faces.Count;
        public bool IsSuppressed() => Suppressed;
        public bool IsSuppressed2(int option, object configurations, out object states) { states = new[] { Suppressed }; return Suppressed; }

        public bool SetSuppression2(int action, int option, object configurations)
        {
            Suppressed = action == (int)swFeatureSuppressionAction_e.swSuppressFeature;
            return true;
        }

        public bool Select2(bool append, int mark)
        {
            Document?.SelectionManager.Add(this, append, mark);
            return Document != null;
        }

        public bool ModifyDefinition(object definition, object topDoc, object component)
        {
            Definition = definition;
            return true;
        }

        internal XElement ToXml() => new XElement("Feature", new XAttribute("Name", Name ?? ""), new XAttribute("Type", TypeName ?? ""), new XAttribute("Suppressed", Suppressed), SubFeatures.Select(f => f.ToXml()));

        internal static Feature FromXml(XElement x)
        {
            var f = new Feature { Name = (string)x.Attribute("Name"), TypeName = (string)x.Attribute("Type"), Suppressed = (bool)x.Attribute("Suppressed") };
            foreach (var s in x.Elements("Feature"))
            {
                var sub = FromXml(s);
                sub.Owner = f;
                f.SubFeatures.Add(sub);
            }
            return f;
        }
    }

    public partial class FeatureManager
    {
        readonly ModelDoc2 _doc;
        internal FeatureManager(ModelDoc2 doc) { _doc = doc; }

        /// <summary>The features of the tree; all of them with their sub-features, or the top level only.</summary>
        public object GetFeatures(bool topLevelOnly) => (topLevelOnly ? _doc.Features : _doc.AllFeatures()).Cast<object>().ToArray();

        public object GetFlatPatternFolder() => null;
        public object GetSheetMetalFolder() => null;

        /// <summary>Adds a feature of the given type with a name made from it, as the host numbers new features.</summary>
        internal Feature Add(string typeName, string baseName)
        {
            int n = 1;
            while (_doc.FeatureByName(baseName + n) != null) n++;
            return _doc.AddFeature(baseName + n, typeName);
        }

        /// <summary>Splits the bodies: the marked bodies are consumed, or saved where a path is given.</summary>
        public Feature PostSplitBody(Body2[] bodies, bool consumeCut, Vertex[] origins, string[] savePaths)
        {
            if (bodies == null)
                return null;
            var part = _doc as PartDoc;
            for (int i = 0; i < bodies.Length; i++)
            {
                var path = savePaths != null && i < savePaths.Length ? savePaths[i] : null;
                if (!string.IsNullOrEmpty(path))
                {
                    var piece = new PartDoc();
                    piece.AddBody(bodies[i].Name, bodies[i].Box, bodies[i].IsSolid);
                    int errors = 0;
                    piece.SaveTo(path, ref errors);
                }
                if (consumeCut)
                    part?.Bodies.Remove(bodies[i]);
            }
            return Add("Split", "Split");
        }
    }
}
