// Stands in for the CAD host's documents (SolidWorks.Interop.sldworks): parts, assemblies and drawings held
// in memory with their configurations, custom properties (file level and per configuration), feature tree,
// bodies, components, a design table, selection and preferences. Open reads, and Save/SaveAs write, the stand-in's own plain
// XML file of a document whatever its extension; SaveAs to any other format writes a small text file that
// says what was exported.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using NPOI.XSSF.UserModel;
using SolidWorks.Interop.swconst;
using Excel = Microsoft.Office.Interop.Excel;

namespace SolidWorks.Interop.sldworks
{
    public partial class IModelDoc2
    {
        internal virtual swDocumentTypes_e DocType => swDocumentTypes_e.swDocNONE;

        /// <summary>The document type: 1 part, 2 assembly, 3 drawing.</summary>
        public new int GetType() => (int)DocType;
    }

    public partial class ModelDoc2
    {
        internal SldWorks App;
        internal string PathName = "";
        readonly Dictionary<(Type, int), object> _preferences = new Dictionary<(Type, int), object>();

        /// <summary>A new document; pathName is where it is saved ("" while it is new).</summary>
        public ModelDoc2(string pathName = "")
        {
            PathName = pathName ?? "";
            Extension = new ModelDocExtension(this);
            FeatureManager = new FeatureManager(this);
            SketchManager = new SketchManager(this);
            SelectionManager = new SelectionMgr();
            ConfigurationManager = new ConfigurationManager(this);
            ConfigurationManager.AddConfiguration("Default", "", "", 0, "", "");
            Views.Add(new ModelView());
        }

        public string Title { get; set; }
        public ModelDocExtension Extension { get; }
        public FeatureManager FeatureManager { get; }
        public SketchManager SketchManager { get; }
        public SelectionMgr SelectionManager { get; }
        public ConfigurationManager ConfigurationManager { get; }
        public bool Visible { get; set; } = true;

        /// <summary>The file's own custom properties.</summary>
        public CustomPropertyManager FileProperties { get; } = new CustomPropertyManager();
        public List<Configuration> Configurations { get; } = new List<Configuration>();
        /// <summary>The top-level features, in tree order.</summary>
        public List<Feature> Features { get; } = new List<Feature>();
        public List<ModelView> Views { get; } = new List<ModelView>();
        public bool Saved { get; private set; }

        public event Func<int, int> DestroyNotify2;
        public event Func<int, int> UserSelectionPreNotify;
        public event Func<int> UserSelectionPostNotify;
        public event Func<int> NewSelectionNotify;
        public event Func<object, int> ViewNewNotify2;
        public event Func<string, int> FileSaveAsNotify2;
        public event Func<int> FileSavePostCancelNotify;
        public event Func<string, int> FileSaveNotify;
        public event Func<int, string, int> FileSavePostNotify;
        public event Func<int> ActiveConfigChangeNotify;
        public event Func<int> ActiveConfigChangePostNotify;
        public event Func<object, string, int, string, int, string, int> ComponentReferredDisplayStateChangeNotify;
        public event Func<int> FeatureManagerTreeRebuildNotify;
        public event Func<int, string, int> AddItemNotify;
        public event Func<int> LoadFromStorageNotify;
        public event Func<int> SaveToStorageNotify;
        public event Func<int> LoadFromStorageStoreNotify;
        public event Func<int> SaveToStorageStoreNotify;
        public event Func<object, int> LightingDialogCreateNotify;

        /// <summary>The user name of the light with the given id; lights are not modelled.</summary>
        public string get_LightSourceUserName(int lightId) => null;

        public string GetPathName() => PathName;
        public string GetTitle() => Title ?? Path.GetFileName(PathName);
        public ModelView ActiveView => Views.FirstOrDefault();
        public DesignTable DesignTable { get; set; }
        public DesignTable GetDesignTable() => DesignTable;
        public dynamic GetNext() => App?.NextDocument(this);

        internal void RaiseDestroy()
        {
            foreach (var view in Views)
                view.RaiseDestroy();
            DestroyNotify2?.Invoke(0);
        }

        internal void RaiseNewSelection() => NewSelectionNotify?.Invoke();

        #region Configurations
        public Configuration ActiveConfiguration { get; internal set; }
        public dynamic GetActiveConfiguration() => ActiveConfiguration;
        public dynamic GetConfigurationByName(string name) => Configurations.FirstOrDefault(c => c.Name == name);
        public object GetConfigurationNames() => Configurations.Select(c => c.Name).ToArray();
        public int GetConfigurationCount() => Configurations.Count;

        public bool ShowConfiguration2(string name)
        {
            var config = GetConfigurationByName(name) as Configuration;
            if (config == null)
                return false;
            if (config != ActiveConfiguration)
            {
                ActiveConfigChangeNotify?.Invoke();
                ActiveConfiguration = config;
                ActiveConfigChangePostNotify?.Invoke();
            }
            return true;
        }

        public bool DeleteConfiguration2(string name)
        {
            var config = GetConfigurationByName(name) as Configuration;
            if (config == null || config == ActiveConfiguration)
                return false;
            return Configurations.Remove(config);
        }
        #endregion

        #region Features
        /// <summary>Adds a feature at the end of the tree (or under a parent feature).</summary>
        public T AddFeature<T>(T feature, Feature parent = null) where T : Feature
        {
            feature.Document = this;
            if (parent == null)
                Features.Add(feature);
            else
            {
                feature.Owner = parent;
                parent.SubFeatures.Add(feature);
            }
            AddItemNotify?.Invoke((int)swNotifyEntityType_e.swNotifyFeature, feature.Name);
            return feature;
        }

        public Feature AddFeature(string name, string typeName, Feature parent = null) => AddFeature(new Feature { Name = name, TypeName = typeName }, parent);

        /// <summary>Every feature of the tree, sub-features after their owner.</summary>
        internal IEnumerable<Feature> AllFeatures() => Features.SelectMany(f => new[] { f }.Concat(f.AllSubFeatures()));

        public Feature FirstFeature() => Features.FirstOrDefault();
        public object FeatureByName(string name) => AllFeatures().FirstOrDefault(f => f.Name == name);
        public int GetFeatureCount() => AllFeatures().Count();

        internal bool RemoveFeature(Feature feature) => feature.Owner != null ? feature.Owner.SubFeatures.Remove(feature) : Features.Remove(feature);
        #endregion

        #region Selection and editing
        public void ClearSelection() => SelectionManager.Clear();
        public void ClearSelection2(bool all) => SelectionManager.Clear();

        /// <summary>
        /// Only raises FeatureManagerTreeRebuildNotify and reports true. Unlike SolidWorks, no
        /// feature or geometry is regenerated, so ForceRebuild3, ForceRebuildAll and Rebuild change
        /// nothing in the model either.
        /// </summary>
        public bool EditRebuild3() { FeatureManagerTreeRebuildNotify?.Invoke(); return true; }
        /// <summary>A whole rebuild (not top-level only) of an assembly rebuilds its components' documents too.</summary>
        public bool ForceRebuild3(bool topOnly)
        {
            if (!topOnly && this is AssemblyDoc asm)
                foreach (var doc in ((object[])asm.GetComponents(false)).Cast<Component2>().Select(c => c.ModelDoc).Where(d => d != null).Distinct())
                    doc.EditRebuild3();
            return EditRebuild3();
        }
        /// <summary>Toggles sketch mode: closes the open sketch (else opens one).</summary>
        public void InsertSketch() => SketchManager.InsertSketch(true);

        /// <summary>Deletes the selected features, bodies and components.</summary>
        internal bool DeleteSelection()
        {
            bool any = false;
            foreach (var item in SelectionManager.Items.Select(i => i.Object).ToList())
            {
                if (item is Feature f) any |= RemoveFeature(f);
                else if (item is Body2 b && this is PartDoc p) any |= p.Bodies.Remove(b);
                else if (item is Component2 c && this is AssemblyDoc a) any |= a.RemoveComponent(c);
            }
            SelectionManager.Clear();
            return any;
        }
        #endregion

        #region Preferences
        internal T Preference<T>(int id, T byDefault) => _preferences.TryGetValue((typeof(T), id), out var v) ? (T)v : byDefault;
        internal bool SetPreference<T>(int id, T value) { _preferences[(typeof(T), id)] = value; return true; }
        /// <summary>0: the document's length unit (linear-units preference 47), 1: the angle unit.</summary>
        public object GetUserUnit(int type) => type == 1 ? UserUnit.Angle : new UserUnit(1 / UserUnit.MetresPerUnit[Extension.GetUserPreferenceInteger(47, 0)]);
        #endregion

        #region Save and open
        public bool GetSaveFlag() => !Saved;
        public void SetSaveFlag() => Saved = false;

        public bool Save3(int options, ref int errors, ref int warnings)
        {
            if (string.IsNullOrEmpty(PathName))
            {
                errors = (int)swFileSaveError_e.swGenericSaveError;
                return false;
            }
            return SaveTo(PathName, ref errors);
        }

        /// <summary>
        /// Writes the document as the stand-in's XML file, or for a foreign extension a text file naming what
        /// was exported; the document takes the new path only for its own extensions.
        /// </summary>
        internal bool SaveTo(string path, ref int errors, bool copy = false)
        {
            try
            {
                FileSaveAsNotify2?.Invoke(path);
                FileSaveNotify?.Invoke(path);
                var dir = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir))
                    Directory.CreateDirectory(dir);
                var ext = Path.GetExtension(path).ToLowerInvariant();
                if (ext == ".sldprt" || ext == ".sldasm" || ext == ".slddrw")
                {
                    ToXml().Save(path);
                    if (!copy)
                    {
                        PathName = path;
                        Title = null;
                        Saved = true;
                    }
                }
                else
                    File.WriteAllText(path, $"Exported {GetTitle()} ({ActiveConfiguration?.Name}) as {ext.TrimStart('.').ToUpperInvariant()}{Environment.NewLine}");
                FileSavePostNotify?.Invoke((int)DocType, path);
                return true;
            }
            catch (IOException)
            {
                errors = (int)swFileSaveError_e.swGenericSaveError;
                FileSavePostCancelNotify?.Invoke();
                return false;
            }
        }

        static string N(double d) => d.ToString("R", CultureInfo.InvariantCulture);
        static double D(XElement e, string name) => double.Parse((string)e.Attribute(name) ?? "0", CultureInfo.InvariantCulture);

        internal virtual XElement ToXml()
        {
            var x = new XElement("Document", new XAttribute("Type", (int)DocType), new XAttribute("Active", ActiveConfiguration?.Name ?? ""));
            x.Add(FileProperties.ToXml());
            foreach (var c in Configurations)
                x.Add(new XElement("Configuration", new XAttribute("Name", c.Name), new XAttribute("Parent", c.Parent?.Name ?? ""), new XAttribute("Description", c.Description ?? ""), c.CustomPropertyManager.ToXml()));
            foreach (var f in Features)
                x.Add(f.ToXml());
            x.Add(DesignTable?.ToXml());
            return x;
        }

        internal virtual void FromXml(XElement x)
        {
            Configurations.Clear();
            FileProperties.FromXml(x.Element("Properties"));
            foreach (var c in x.Elements("Configuration"))
            {
                var config = ConfigurationManager.AddConfiguration((string)c.Attribute("Name"), "", "", 0, (string)c.Attribute("Parent"), (string)c.Attribute("Description"));
                config.CustomPropertyManager.FromXml(c.Element("Properties"));
            }
            ShowConfiguration2((string)x.Attribute("Active"));
            foreach (var f in x.Elements("Feature"))
                AddFeature(Feature.FromXml(f));
            if (x.Element("DesignTable") != null)
                DesignTable = DesignTable.FromXml(x.Element("DesignTable"));
        }

        /// <summary>Reads the stand-in's XML file of a document.</summary>
        internal static ModelDoc2 Load(string path)
        {
            var x = XElement.Load(path);
            var type = (swDocumentTypes_e)(int)x.Attribute("Type");
            ModelDoc2 doc = type == swDocumentTypes_e.swDocASSEMBLY ? new AssemblyDoc(path) : type == swDocumentTypes_e.swDocDRAWING ? new DrawingDoc(path) : (ModelDoc2)new PartDoc(path);
            doc.FromXml(x);
            doc.Saved = true;
            return doc;
        }

        internal static XElement BoxXml(string name, double[] box) => new XElement(name, string.Join(" ", (box ?? new double[6]).Select(N)));
        internal static double[] BoxFromXml(XElement e) => e == null ? null : ((string)e).Split(' ').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        internal static double Number(XElement e, string name) => D(e, name);
        internal static string Text(double d) => N(d);
        #endregion
    }

    /// <summary>A part: its bodies and their materials.</summary>
    public partial class PartDoc
    {
        readonly Dictionary<string, (string Name, string Database)> _materials = new Dictionary<string, (string, string)>();

        public PartDoc(string pathName = "") : base(pathName) { }
        internal override swDocumentTypes_e DocType => swDocumentTypes_e.swDocPART;

        public List<Body2> Bodies { get; } = new List<Body2>();

        /// <summary>Adds a body; box is x, y, z of the low corner then of the high corner.</summary>
        public Body2 AddBody(string name, double[] box, bool solid = true, bool visible = true)
        {
            var body = new Body2 { Name = name, Box = box, IsSolid = solid, Visible = visible, Document = this };
            Bodies.Add(body);
            return body;
        }

        /// <summary>
        /// Adds a cut-list folder of the bodies at the end of the tree: a feature whose definition is a body folder
        /// of the given folder and cut-list types, with the cut-list properties as the feature's custom properties.
        /// </summary>
        public Feature AddCutListFolder(string name, int folderType, int cutListType, params Body2[] bodies)
        {
            var folder = new BodyFolder { Type = folderType, CutListType = cutListType };
            folder.Bodies.AddRange(bodies);
            folder.Feature = AddFeature(new Feature { Name = name, TypeName = "CutListFolder", Definition = folder, CustomPropertyManager = new CustomPropertyManager() });
            return folder.Feature;
        }

        public object GetBodies2(int type, bool visibleOnly)
        {
            return Bodies.Where(b => type == (int)swBodyType_e.swAllBodies || b.GetType() == type).Where(b => !visibleOnly || b.Visible).Cast<object>().ToArray();
        }

        public string GetMaterialPropertyName2(string configuration, out string database)
        {
            _materials.TryGetValue(configuration ?? "", out var m);
            if (m.Name == null && !string.IsNullOrEmpty(configuration))
                _materials.TryGetValue("", out m);
            database = m.Database ?? "";
            return m.Name ?? "";
        }

        /// <summary>An empty configuration name sets the material of every configuration.</summary>
        public void SetMaterialPropertyName2(string configuration, string database, string name)
        {
            _materials[configuration ?? ""] = (name, database);
        }

        public void Highlight(bool enable) { }

        /// <summary>Exports a flat pattern: writes a text file naming it.</summary>
        public bool ExportFlatPattern(string filePath, string flatPatternName, int flags)
        {
            int errors = 0;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
            // Writes a one-line text note naming the flat pattern, configuration and flags instead
            // of a DXF as SolidWorks does. errors is never changed from 0, so the result is always
            // true unless the write throws.
            File.WriteAllText(filePath, $"Exported flat pattern {flatPatternName} of {GetTitle()} ({ActiveConfiguration?.Name}) as DXF, options {flags}{Environment.NewLine}");
            return errors == 0;
        }

        /// <summary>Saves the selected bodies as a part file of their own.</summary>
        public bool SaveToFile3(string path, int options, int cutListOptions, bool preserveGeometry, string templatePath, out int errors, out int warnings)
        {
            errors = 0;
            warnings = 0;
            var bodies = SelectionManager.Items.Select(i => i.Object).OfType<Body2>().ToList();
            if (bodies.Count == 0)
            {
                errors = (int)swFileSaveError_e.swGenericSaveError;
                return false;
            }
            // The new part gets only the selected bodies' names, boxes and solid flags, the file
            // properties (copied only when cutListOptions is non-zero) and the all-configuration
            // material. options, preserveGeometry and templatePath are ignored, whereas SolidWorks
            // writes real body geometry into a part made from the template.
            var part = new PartDoc();
            foreach (var b in bodies)
                part.AddBody(b.Name, b.Box, b.IsSolid, true);
            if (cutListOptions != 0)
                foreach (var name in FileProperties.Names)
                    part.FileProperties.Add3(name, FileProperties.GetType2(name), FileProperties.Value(name), (int)swCustomPropertyAddOption_e.swCustomPropertyDeleteAndAdd);
            part.SetMaterialPropertyName2("", _materials.TryGetValue("", out var m) ? m.Database : "", m.Name);
            return part.SaveTo(path, ref errors);
        }

        internal override XElement ToXml()
        {
            var x = base.ToXml();
            foreach (var m in _materials)
                x.Add(new XElement("Material", new XAttribute("Configuration", m.Key), new XAttribute("Name", m.Value.Name ?? ""), new XAttribute("Database", m.Value.Database ?? "")));
            foreach (var b in Bodies)
                x.Add(new XElement("Body", new XAttribute("Name", b.Name ?? ""), new XAttribute("Solid", b.IsSolid), new XAttribute("Visible", b.Visible), BoxXml("Box", b.Box)));
            return x;
        }

        internal override void FromXml(XElement x)
        {
            base.FromXml(x);
            foreach (var m in x.Elements("Material"))
                _materials[(string)m.Attribute("Configuration")] = ((string)m.Attribute("Name"), (string)m.Attribute("Database"));
            foreach (var b in x.Elements("Body"))
                AddBody((string)b.Attribute("Name"), BoxFromXml(b.Element("Box")), (bool)b.Attribute("Solid"), (bool)b.Attribute("Visible"));
        }
    }

    /// <summary>An assembly: its components, each a document in a referenced configuration.</summary>
    public partial class AssemblyDoc
    {
        public AssemblyDoc(string pathName = "") : base(pathName) { }
        internal override swDocumentTypes_e DocType => swDocumentTypes_e.swDocASSEMBLY;

        /// <summary>The top-level components.</summary>
        public List<Component2> Components { get; } = new List<Component2>();

        public event Func<object, short, short, int> ComponentStateChangeNotify;
        public event Func<object, string, short, short, int> ComponentStateChangeNotify2;
        public event Func<object, int> ComponentVisualPropertiesChangeNotify;
        public event Func<object, int> ComponentDisplayStateChangeNotify;

        /// <summary>Adds a component of a document in the given configuration (under a parent component).</summary>
        public Component2 AddComponent(ModelDoc2 doc, string configuration, Component2 parent = null)
        {
            var siblings = parent?.Children ?? Components;
            var baseName = Path.GetFileNameWithoutExtension(doc?.GetPathName() ?? "") ?? "";
            var name = baseName + "-" + (siblings.Count(c => c.BaseName == baseName) + 1);
            var comp = new Component2 { Name2 = name, BaseName = baseName, Document = this, ModelDoc = doc, Path = doc?.GetPathName() ?? "", ReferencedConfiguration = configuration, Parent = parent };
            siblings.Add(comp);
            return comp;
        }

        /// <summary>The top-level components, or all of them (sub-assemblies' ones after their owner).</summary>
        public object GetComponents(bool topLevelOnly)
        {
            IEnumerable<Component2> All(IEnumerable<Component2> list) => list.SelectMany(c => new[] { c }.Concat(All(c.Children)));
            return (topLevelOnly ? Components : All(Components)).Cast<object>().ToArray();
        }

        public int GetComponentCount(bool topLevelOnly) => ((object[])GetComponents(topLevelOnly)).Length;

        internal bool RemoveComponent(Component2 comp) => comp.Parent != null ? comp.Parent.Children.Remove(comp) : Components.Remove(comp);

        /// <summary>Fixes the selected components in place.</summary>
        public void FixComponent()
        {
            foreach (var c in SelectionManager.Items.Select(i => i.Object).OfType<Component2>())
                c.Fixed = true;
        }

        public void UnfixComponent()
        {
            foreach (var c in SelectionManager.Items.Select(i => i.Object).OfType<Component2>())
                c.Fixed = false;
        }

        /// <summary>The box around the bodies of the component parts (their placement is not modelled).</summary>
        public object GetBox(int options)
        {
            var boxes = ((object[])GetComponents(false)).Cast<Component2>().Where(c => !c.Suppressed).Select(c => c.ModelDoc).OfType<PartDoc>()
                .SelectMany(p => p.Bodies.Where(b => b.Visible && b.Box != null).Select(b => b.Box)).ToList();
            if (boxes.Count == 0)
                return new double[6];
            return new[] { boxes.Min(b => b[0]), boxes.Min(b => b[1]), boxes.Min(b => b[2]), boxes.Max(b => b[3]), boxes.Max(b => b[4]), boxes.Max(b => b[5]) };
        }

        /// <summary>Gives the selected component a copy of its document saved at the new path.</summary>
        public bool MakeIndependent(string newPath)
        {
            var comp = SelectionManager.Items.Select(i => i.Object).OfType<Component2>().FirstOrDefault();
            if (comp?.ModelDoc == null)
                return false;
            int errors = 0;
            if (!comp.ModelDoc.SaveTo(newPath, ref errors, true))
                return false;
            comp.ModelDoc = Load(newPath);
            comp.Path = newPath;
            return true;
        }

        internal override XElement ToXml()
        {
            XElement C(Component2 c) => new XElement("Component", new XAttribute("Name", c.Name2), new XAttribute("Path", c.Path ?? ""), new XAttribute("Configuration", c.ReferencedConfiguration ?? ""),
                new XAttribute("Fixed", c.Fixed), new XAttribute("Suppressed", c.Suppressed), new XAttribute("Visible", c.Visible), c.Children.Select(C));
            var x = base.ToXml();
            x.Add(Components.Select(C));
            return x;
        }

        internal override void FromXml(XElement x)
        {
            base.FromXml(x);
            void Read(XElement e, Component2 parent)
            {
                var path = (string)e.Attribute("Path");
                var doc = App?.Find(path) ?? (File.Exists(path) ? Load(path) : null);
                var c = AddComponent(doc, (string)e.Attribute("Configuration"), parent);
                c.Name2 = (string)e.Attribute("Name");
                c.Path = path;
                c.Fixed = (bool)e.Attribute("Fixed");
                c.Suppressed = (bool)e.Attribute("Suppressed");
                c.Visible = (int)e.Attribute("Visible");
                foreach (var child in e.Elements("Component"))
                    Read(child, c);
            }
            foreach (var e in x.Elements("Component"))
                Read(e, null);
        }
    }

    /// <summary>A drawing: its sheets.</summary>
    public partial class DrawingDoc
    {
        public DrawingDoc(string pathName = "") : base(pathName)
        {
            Sheets.Add(new Sheet { Name = "Sheet1" });
        }
        internal override swDocumentTypes_e DocType => swDocumentTypes_e.swDocDRAWING;

        public List<Sheet> Sheets { get; } = new List<Sheet>();
        Sheet _current;

        public object GetSheetNames() => Sheets.Select(s => s.Name).ToArray();
        public dynamic GetCurrentSheet() => _current ?? Sheets.FirstOrDefault();
        public bool ActivateSheet(string name)
        {
            var sheet = Sheets.FirstOrDefault(s => s.Name == name);
            if (sheet != null)
                _current = sheet;
            return sheet != null;
        }

        internal override XElement ToXml()
        {
            var x = base.ToXml();
            x.Add(Sheets.Select(s => new XElement("Sheet", new XAttribute("Name", s.Name))));
            return x;
        }

        internal override void FromXml(XElement x)
        {
            base.FromXml(x);
            Sheets.Clear();
            foreach (var s in x.Elements("Sheet"))
                Sheets.Add(new Sheet { Name = (string)s.Attribute("Name") });
        }
    }

    public partial class Sheet
    {
        public string Name { get; set; }
        public string GetName() => Name;
        public bool SetName(string name) { Name = name; return true; }
    }

    /// <summary>A configuration: its name, parent and own custom properties.</summary>
    public partial class Configuration
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Comment { get; set; }
        public Configuration Parent { get; internal set; }
        public CustomPropertyManager CustomPropertyManager { get; } = new CustomPropertyManager();
        public bool IsDerived() => Parent != null;
        public object GetParent() => Parent;
    }

    public partial class ConfigurationManager
    {
        readonly ModelDoc2 _doc;
        internal ConfigurationManager(ModelDoc2 doc) { _doc = doc; }

        public Configuration ActiveConfiguration => _doc.ActiveConfiguration;

        /// <summary>Adds a configuration (derived from the parent named) and makes it the active one.</summary>
        public Configuration AddConfiguration(string name, string comment, string alternateName, int options, string parentConfigName, string description)
        {
            if (string.IsNullOrEmpty(name) || _doc.GetConfigurationByName(name) != null)
                return null;
            var config = new Configuration { Name = name, Comment = comment, Description = description, Parent = _doc.GetConfigurationByName(parentConfigName) as Configuration };
            _doc.Configurations.Add(config);
            _doc.ShowConfiguration2(name);
            return config;
        }
    }

    /// <summary>Custom properties: name, type and value (text), kept in the order they were added.</summary>
    public partial class CustomPropertyManager
    {
        readonly List<(string Name, int Type, string Value)> _properties = new List<(string, int, string)>();

        int IndexOf(string name) => _properties.FindIndex(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        internal IEnumerable<string> Names => _properties.Select(p => p.Name);
        internal string Value(string name) => IndexOf(name) is int i && i >= 0 ? _properties[i].Value : null;

        public int Count => _properties.Count;
        public bool LinkAll { get; set; }

        /// <summary>
        /// OnlyIfNew keeps an existing value (result 2), ReplaceValue keeps the existing type, DeleteAndAdd replaces both.
        /// </summary>
        public int Add3(string name, int type, string value, int option)
        {
            if (string.IsNullOrEmpty(name))
                return (int)swCustomInfoAddResult_e.swCustomInfoAddResult_GenericFail;
            int i = IndexOf(name);
            if (i < 0)
                _properties.Add((name, type, value ?? ""));
            else if (option == (int)swCustomPropertyAddOption_e.swCustomPropertyOnlyIfNew)
                return (int)swCustomInfoAddResult_e.swCustomInfoAddResult_ExistingKept;
            else
                _properties[i] = (_properties[i].Name, option == (int)swCustomPropertyAddOption_e.swCustomPropertyReplaceValue ? _properties[i].Type : type, value ?? "");
            return (int)swCustomInfoAddResult_e.swCustomInfoAddResult_AddedOrChanged;
        }

        public int Set2(string name, string value)
        {
            int i = IndexOf(name);
            if (i < 0)
                return (int)swCustomInfoSetResult_e.swCustomInfoSetResult_NotPresent;
            _properties[i] = (_properties[i].Name, _properties[i].Type, value ?? "");
            return (int)swCustomInfoSetResult_e.swCustomInfoSetResult_OK;
        }

        public int Delete2(string name)
        {
            int i = IndexOf(name);
            if (i < 0)
                return (int)swCustomInfoDeleteResult_e.swCustomInfoDeleteResult_NotPresent;
            _properties.RemoveAt(i);
            return (int)swCustomInfoDeleteResult_e.swCustomInfoDeleteResult_OK;
        }

        public int GetType2(string name) => IndexOf(name) is int i && i >= 0 ? _properties[i].Type : (int)swCustomInfoType_e.swCustomInfoUnknown;

        /// <summary>The value as written, and evaluated: $PRP:"name" gives the value of that property.</summary>
        public int Get5(string name, bool useCached, out string value, out string evaluatedValue, out bool wasResolved)
        {
            value = Value(name);
            wasResolved = value != null;
            // Only a value that is wholly $PRP:"name" is resolved, against this same manager and
            // through at most nine links. References inside longer text, SW- properties and
            // equations come back as written, unlike SolidWorks, and useCached is ignored.
            // Example: with A = $PRP:"B" and B = 12, A gives value $PRP:"B" and evaluated value
            // 12.
            evaluatedValue = Evaluate(value);
            if (value == null)
            {
                value = evaluatedValue = "";
                return (int)swCustomInfoGetResult_e.swCustomInfoGetResult_NotPresent;
            }
            return (int)swCustomInfoGetResult_e.swCustomInfoGetResult_ResolvedValue;
        }

        string Evaluate(string value, int depth = 0)
        {
            if (value == null || depth > 8)
                return value ?? "";
            const string prefix = "$PRP:\"";
            if (value.StartsWith(prefix) && value.EndsWith("\""))
                return Evaluate(Value(value.Substring(prefix.Length, value.Length - prefix.Length - 1)), depth + 1);
            return value;
        }

        public object GetNames() => _properties.Count == 0 ? null : _properties.Select(p => p.Name).ToArray();

        public int GetAll2(ref object names, ref object types, ref object values, ref object resolved)
        {
            names = _properties.Select(p => p.Name).ToArray();
            types = _properties.Select(p => p.Type).ToArray();
            values = _properties.Select(p => p.Value).ToArray();
            resolved = _properties.Select(p => Evaluate(p.Value)).ToArray();
            return _properties.Count;
        }

        public int GetAll3(ref object names, ref object types, ref object values, ref object status, ref object links)
        {
            object resolved = null;
            GetAll2(ref names, ref types, ref values, ref resolved);
            // Every property is reported as resolved and unlinked, whatever its value, whereas
            // SolidWorks reports each property's own status and link flag.
            status = _properties.Select(p => (int)swCustomInfoGetResult_e.swCustomInfoGetResult_ResolvedValue).ToArray();
            links = _properties.Select(p => 0).ToArray();
            return _properties.Count;
        }

        internal XElement ToXml() => new XElement("Properties", _properties.Select(p => new XElement("Property", new XAttribute("Name", p.Name), new XAttribute("Type", p.Type), new XAttribute("Value", p.Value))));

        internal void FromXml(XElement x)
        {
            _properties.Clear();
            foreach (var p in x?.Elements("Property") ?? Enumerable.Empty<XElement>())
                _properties.Add(((string)p.Attribute("Name"), (int)p.Attribute("Type"), (string)p.Attribute("Value")));
        }
    }

    /// <summary>The selection: objects in the order selected, each with its mark (indexes start at 1).</summary>
    public partial class SelectionMgr
    {
        internal readonly List<(object Object, int Mark)> Items = new List<(object, int)>();
        internal event Action Changed;

        internal void Clear() => Items.Clear();

        internal bool Add(object obj, bool append, int mark)
        {
            if (!append)
                Items.Clear();
            if (!Items.Any(i => ReferenceEquals(i.Object, obj)))
                Items.Add((obj, mark));
            Changed?.Invoke();
            return true;
        }

        internal bool Remove(object obj) => Items.RemoveAll(i => ReferenceEquals(i.Object, obj)) > 0;

        IEnumerable<(object Object, int Mark)> Marked(int mark) => Items.Where(i => mark == -1 || i.Mark == mark);
        object At(int index, int mark) => Marked(mark).Skip(index - 1).Select(i => i.Object).FirstOrDefault();

        public SelectData CreateSelectData() => new SelectData();
        public int GetSelectedObjectCount2(int mark) => Marked(mark).Count();
        public dynamic GetSelectedObject6(int index, int mark) => index < 1 ? null : At(index, mark);
        public int GetSelectedObjectType3(int index, int mark) => At(index, mark) is Entity e ? e.GetType() : (int)swSelectType_e.swSelNOTHING;
        public int GetSelectedObjectMark(int index) => Items.Skip(index - 1).Select(i => i.Mark).FirstOrDefault();
        public dynamic GetSelectedObjectsComponent4(int index, int mark) => At(index, mark) is Entity e ? e.GetComponent() : null;
    }

    public partial class SelectData
    {
        public int Mark { get; set; }
    }

    /// <summary>A unit of a document: converts metres (or radians) to it; the text holds the number only.</summary>
    /// <summary>The per-document functions: selection by name, custom properties, preferences and SaveAs.</summary>
    public partial class ModelDocExtension
    {
        readonly ModelDoc2 _doc;
        internal ModelDocExtension(ModelDoc2 doc) { _doc = doc; }

        /// <summary>The custom properties of a configuration; "" gives the file's own.</summary>
        public CustomPropertyManager this[string configuration] => string.IsNullOrEmpty(configuration) ? _doc.FileProperties : (_doc.GetConfigurationByName(configuration) as Configuration)?.CustomPropertyManager;

        public object GetModelViews() => _doc.Views.Cast<object>().ToArray();

        /// <summary>Selects a feature, body, component, sheet or configuration by name.</summary>
        public bool SelectByID2(string name, string type, double x, double y, double z, bool append, int mark, object callout, int option)
        {
            object found = null;
            // Only the name picks the object: the coordinates, callout and option are ignored, and
            // picking by point with an empty name, which SolidWorks supports, is not modelled. Any
            // type not listed is looked up as a feature name, so for example a "PLANE" selection
            // finds a feature of that name.
            switch (type)
            {
                case "SOLIDBODY": case "SURFACEBODY": case "BODYFEATURE" when _doc is PartDoc:
                    found = (_doc as PartDoc)?.Bodies.FirstOrDefault(b => b.Name == name) ?? (object)_doc.FeatureByName(name);
                    break;
                case "COMPONENT":
                    found = (_doc as AssemblyDoc) == null ? null : ((object[])((AssemblyDoc)_doc).GetComponents(false)).Cast<Component2>().FirstOrDefault(c => c.Name2 == name || c.Name2 + "@" + Path.GetFileNameWithoutExtension(_doc.GetPathName()) == name);
                    break;
                case "SHEET":
                    found = (_doc as DrawingDoc)?.Sheets.FirstOrDefault(s => s.Name == name);
                    break;
                case "CONFIGURATIONS":
                    found = _doc.GetConfigurationByName(name);
                    break;
                default:
                    found = _doc.FeatureByName(name);
                    break;
            }
            if (found == null)
                return false;
            _doc.SelectionManager.Add(found, append, mark);
            _doc.RaiseNewSelection();
            return true;
        }

        public bool SelectByID(string name, string type, double x, double y, double z, bool append, int mark, object callout) => SelectByID2(name, type, x, y, z, append, mark, callout, 0);

        public int MultiSelect2(object objects, bool append, object selectData)
        {
            if (!append)
                _doc.SelectionManager.Clear();
            int n = 0;
            foreach (var o in objects as object[] ?? new object[0])
                if (o != null && _doc.SelectionManager.Add(o, true, (selectData as SelectData)?.Mark ?? 0)) n++;
            return n;
        }

        public bool DeleteSelection2(int options) => _doc.DeleteSelection();

        public object GetLastFeatureAdded() => _doc.AllFeatures().LastOrDefault();

        public bool SaveAs(string path, int version, int options, object exportData, ref int errors, ref int warnings) => _doc.SaveTo(path, ref errors, (options & (int)swSaveAsOptions_e.swSaveAsOptions_Copy) != 0);

        public bool SaveAs3(string path, int version, int options, object exportData, object referencesData, ref int errors, ref int warnings) => SaveAs(path, version, options, exportData, ref errors, ref warnings);

        /// <summary>
        /// An unset preference reads as false, 0, 0.0 or "" here, where SolidWorks gives the
        /// document's own setting. The option argument is ignored, and values are keyed by value
        /// type and id, so an integer and a toggle with the same id are kept apart.
        /// </summary>
        public bool GetUserPreferenceToggle(int id, int option) => _doc.Preference(id, false);
        public bool SetUserPreferenceToggle(int id, int option, bool value) => _doc.SetPreference(id, value);
        public int GetUserPreferenceInteger(int id, int option) => _doc.Preference(id, 0);
        public bool SetUserPreferenceInteger(int id, int option, int value) => _doc.SetPreference(id, value);
        public double GetUserPreferenceDouble(int id, int option) => _doc.Preference(id, 0.0);
        public bool SetUserPreferenceDouble(int id, int option, double value) => _doc.SetPreference(id, value);
        public string GetUserPreferenceString(int id, int option) => _doc.Preference(id, "");
        public bool SetUserPreferenceString(int id, int option, string value) => _doc.SetPreference(id, value);

        public bool ForceRebuildAll() => _doc.EditRebuild3();
        public bool Rebuild(int options) => _doc.EditRebuild3();

        readonly List<object> _referenced = new List<object>();

        /// <summary>A persistent reference is the object's number among the objects the document was asked about.</summary>
        public object GetPersistReference3(object obj)
        {
            if (!_referenced.Contains(obj))
                _referenced.Add(obj);
            // The reference is the four bytes of the object's position in a list held by this
            // extension object. It works only for the same document object in the same run and is
            // not saved with the file, unlike SolidWorks persistent references. Example: the first
            // object asked about gets the bytes of 0, which GetObjectByPersistReference3 maps back
            // to it.
            return BitConverter.GetBytes(_referenced.IndexOf(obj));
        }

        public object GetObjectByPersistReference3(object id, out int errorCode)
        {
            int i = id is byte[] b && b.Length == 4 ? BitConverter.ToInt32(b, 0) : -1;
            errorCode = i >= 0 && i < _referenced.Count ? 0 : 1;
            return errorCode == 0 ? _referenced[i] : null;
        }

        /// <summary>
        /// Renames the document of the selected component of an assembly: its file, if there is one, and every
        /// component placing it take the new name. 0 when done.
        /// </summary>
        public int RenameDocument(string newName)
        {
            var comp = _doc.SelectionManager.Items.Select(i => i.Object).OfType<Component2>().FirstOrDefault();
            if (comp == null || string.IsNullOrEmpty(comp.Path))
                return 1;
            string oldPath = comp.Path, newPath = Path.Combine(Path.GetDirectoryName(oldPath), newName + Path.GetExtension(oldPath));
            if (File.Exists(oldPath))
                File.Move(oldPath, newPath);
            if (comp.ModelDoc != null)
                comp.ModelDoc.PathName = newPath;
            foreach (var c in ((object[])((AssemblyDoc)_doc).GetComponents(false)).Cast<Component2>().Where(c => c.Path == oldPath))
            {
                c.Name2 = newName + c.Name2.Substring(c.Name2.LastIndexOf('-'));
                c.BaseName = newName;
                c.Path = newPath;
            }
            return 0;
        }
    }

    /// <summary>
    /// A design table. Its sheet, a worksheet of the Excel replacement, has row 1 free, the parameter names in row 2
    /// from column B and one configuration a row from row 3 (its name in column A). EditTable2 hands the sheet out
    /// for editing; UpdateTable applies it to the document: the entries (0, 0 is cell A2) that GetEntryValue reads
    /// and Save writes.
    /// </summary>
    public partial class DesignTable
    {
        object[,] _entries = new object[0, 0];

        /// <summary>A table of rows of cells from A2 on: "" and the parameter names, then each configuration's name and values.</summary>
        public DesignTable(params object[][] rows)
        {
            // The table is an in-memory NPOI workbook rather than an embedded Excel sheet, and
            // nothing links it to the configurations. UpdateTable ignores its arguments and only
            // copies cells, so unlike SolidWorks no configuration is created or changed.
            var book = new XSSFWorkbook();
            book.CreateSheet("Sheet1");
            Sheet = (Excel.Worksheet)new Excel.Workbook(book).Sheets[1];
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++)
                    Sheet.Cells[r + 2, c + 1].Value = rows[r][c];
            UpdateTable(0, true);
        }

        public Excel.Worksheet Sheet { get; }

        public dynamic EditTable2(bool newWindow) => Sheet;

        /// <summary>Applies the sheet's cells from A2 to its last used row and column.</summary>
        public dynamic UpdateTable(int forceUpdate, bool p1)
        {
            var used = Sheet.UsedRange;
            _entries = Sheet.Range[Sheet.Cells[2, 1], Sheet.Cells[used.Row + used.Rows.Count - 1, used.Column + used.Columns.Count - 1]].Value as object[,] ?? new object[0, 0];
            return true;
        }

        public object GetEntryValue(int row, int col) => row < _entries.GetLength(0) && col < _entries.GetLength(1) ? _entries[row + 1, col + 1] : null;
        public string GetEntryText(int row, int col) => Convert.ToString(GetEntryValue(row, col));

        internal XElement ToXml()
        {
            var x = new XElement("DesignTable");
            for (int r = 0; r < _entries.GetLength(0); r++)
                x.Add(new XElement("Row", Enumerable.Range(0, _entries.GetLength(1)).Select(c => GetEntryValue(r, c))
                    .Select(v => new XElement("Cell", v is double d ? new XAttribute("Number", ModelDoc2.Text(d)) : (object)Convert.ToString(v)))));
            return x;
        }

        internal static DesignTable FromXml(XElement x) => new DesignTable(x.Elements("Row")
            .Select(r => r.Elements("Cell").Select(c => c.Attribute("Number") != null ? ModelDoc2.Number(c, "Number") : (object)c.Value).ToArray()).ToArray());
    }
}

// Members the tree calls whose results no job reads: they do nothing and return the default.
namespace SolidWorks.Interop.sldworks
{
    public partial class AssemblyDoc : ModelDoc2
    {
        /// <summary>
        /// AddComponents3 places nothing and always gives null, whereas SolidWorks adds the named
        /// files as components. Components enter an assembly here only through AddComponent or by
        /// loading a saved file.
        /// </summary>
        public object[] AddComponents3(string[] names, double[] transforms, string[] coordSystemNames) => default;
    }
    public partial class Attribute
    {
        public bool Delete(bool buildTree) => default;
        public dynamic GetBody() => default;
        public dynamic GetEntity2() => default;
        public string GetName() => default;
        public object GetParameter(string nameIn) => default;
        public Component2 IGetComponent2() => default;
    }
    public partial class AttributeDef
    {
        public bool AddParameter(string nameIn, int type1, double defaultValue, int p3) => default;
        public object CreateInstance5(ModelDoc2 _modelDoc, object p1, string nameIn, int options, int configurationOption) => default;
        public bool Register() => default;
    }
    public partial class Configuration
    {
        public bool AddRebuildSaveMark { get; set; }
        public bool ApplyDisplayState(string name) => default;
        public int ChildComponentDisplayInBOM { get; set; }
        public bool CreateDisplayState(string name) => default;
        public bool DeleteDisplayState(string name) => default;
        public double[] GetDisplayStateProperties(string dsName) => default;
        public object GetDisplayStates() => default;
        public void GetParameters(out object keys, out object values) { keys = default; values = default; }
        public dynamic GetRootComponent3(bool p0) => default;
        public dynamic GetScene() => default;
        public bool LargeDesignReviewMark { get; set; }
        public bool RenameDisplayState(string oldDS, string newDS) => default;
        public void SetParameters(ref object k, ref object v) { }
    }
    public partial class ConfigurationManager
    {
        public bool GetConfigurationParams(string confName, out object o1, out object o2) { o1 = default; o2 = default; return default; }
        public int GetConfigurationParamsCount(string confName) => default;
        public bool SetConfigurationParams(string confName, ref object keys, ref object values) => default;
    }
    public partial class CustomPropertyManager
    {
    }
    public partial class DesignTable
    {
        /// <summary>
        /// Attach, SaveAsExcelFile and the other members here do nothing and give defaults;
        /// SaveAsExcelFile writes no file, unlike SolidWorks.
        /// </summary>
        public bool Attach() => default;
        public bool AutoAddNewConfigs { get; set; }
        public bool AutoAddNewParams { get; set; }
        public void Detach() { }
        public string GetTitle() => default;
        public int GetTotalColumnCount() => default;
        public int GetTotalRowCount() => default;
        public bool IsActive() => default;
        public bool SaveAsExcelFile(string outputPath) => default;
    }
    public partial class EquationMgr
    {
        public void Delete(int i) { }
        public void EvaluateAll() { }
        public bool get_Disabled(int i) => default;
        public string get_Equation(int i) => default;
        public bool get_GlobalVariable(int i) => default;
        public int GetConfigurationOption(int i) => default;
        public int GetCount() => default;
        public void set_Equation(int index, string fullEquation) { }
        public int SetEquationAndConfigurationOption(int index, string fullEquation, int configurationOption, string[] configurationNames) => default;
        public int Status { get; set; }
        public dynamic Value { get; set; }
    }
    public partial class IModelDoc2
    {
    }
    public partial class IParameter
    {
        public object GetDoubleValue() => default;
        public string GetName() => default;
        public object GetStringValue() => default;
        public void GetVector(out double x, out double y, out double z) { x = default; y = default; z = default; }
        public void SetDoubleValue(double val) { }
        public void SetStringValue(string value) { }
        public void SetVector(double x, double y, double z) { }
    }
    public partial class Mate2
    {
    }
    public partial class MateInPlace
    {
    }
    public partial class ModelDoc2 : IModelDoc2
    {
        /// <summary>
        /// AddConfiguration3 adds nothing and gives null, unlike SolidWorks;
        /// ConfigurationManager.AddConfiguration is the member that adds a configuration here.
        /// </summary>
        public dynamic AddConfiguration3(string configurationName, string p1, string p2, int p3) => default;
        public dynamic AddDiameterDimension2(double x, double y, double z) => default;
        public dynamic AddDimension2(double x, double y, double z) => default;
        public dynamic AddHorizontalDimension2(double x, double y, double z) => default;
        public dynamic AddVerticalDimension2(double x, double y, double z) => default;
        public void BlankSketch() { }
        public void CloseFamilyTable() { }
        public void DeleteLightSource(int iD) { }
        public void EditCopy() { }
        /// <summary>
        /// EditDelete does nothing here, whereas SolidWorks deletes the selection with it. Only
        /// Extension.DeleteSelection2 removes selected features, bodies and components.
        /// </summary>
        public void EditDelete() { }
        public void EditSketch() { }
        public bool EditSuppress2() => default;
        public void EditUndo2(int steps) { }
        public bool EditUnsuppress2() => default;
        public object FeatureByPositionReverse(int p0) => default;
        public dynamic get_LightSourcePropertyValues(int iD) => default;
        public int GetBendState() => default;
        public string GetEntityName(Entity p0) => default;
        /// <summary>
        /// GetEquationMgr gives null instead of the document's equation manager, so calling a
        /// member on its result throws NullReferenceException.
        /// </summary>
        public EquationMgr GetEquationMgr() => default;
        public dynamic GetLayerManager() => default;
        public void GetLightSourceExtProperty(int id, int propertyId) { }
        public string GetLightSourceName(int iD) => default;
        public int GetTessellationQuality() => default;
        public dynamic GetUserPreferenceTextFormat(int p0) => default;
        public void HideComponent2() { }
        public dynamic IGet3rdPartyStorage(string stringIn, bool isStoring) => default;
        public object InsertNote(string text) => default;
        public void IRelease3rdPartyStorage(string stringIn) { }
        public bool IsTessellationValid() => default;
        public void Lock() { }
        public string MaterialIdName { get; set; }
        public dynamic MaterialPropertyValues { get; set; }
        public string MaterialUserName { get; set; }
        public ModelViewManager ModelViewManager { get; set; }
        public void NameView(string viewName) { }
        public dynamic Parameter(string key) => default;
        public void Paste() { }
        /// <summary>
        /// SaveBMP writes no image and reports false, unlike SolidWorks, which saves a bitmap of
        /// the view.
        /// </summary>
        public bool SaveBMP(string fileNameIn, int widthIn, int heightIn) => default;
        public string SceneName { get; set; }
        public string SceneUserName { get; set; }
        public void set_LightSourcePropertyValues(int iD, double[] dis) { }
        public int SetBendState(int p0) => default;
        public int SetFeatureManagerWidth(int width) => default;
        public void SetSaveAsFileName(string fileName) { }
        public void SetTessellationQuality(int qualityNum) { }
        public void ShowNamedView2(string modelViewName, int viewId) { }
        public void UnLock() { }
        public void ViewDisplayHiddengreyed() { }
        public void ViewDisplayHiddenremoved() { }
        public void ViewDisplayShaded() { }
        public void ViewDisplayWireframe() { }
        public void ViewOglShading() { }
        public void ViewRwShading() { }
        public void ViewZoomtofit2() { }
        public void WindowRedraw() { }
    }
    public partial class ModelDocExtension
    {
        public dynamic AddComment(string comment) => default;
        public bool AddDecal(Decal rawDecal, out int pw1) { pw1 = default; return default; }
        public bool AddDisplayStateSpecificRenderMaterial(RenderMaterial _rm, int displayStateOpts, string[] dss, out int pw1, out int pw2) { pw1 = default; pw2 = default; return default; }
        public bool AlignDimensions(int p0, double spaceValue) => default;
        public Decal CreateDecal() => default;
        public dynamic CreateMassProperty() => default;
        /// <summary>
        /// CreateRenderMaterial, CreateDecal and GetAppearanceSetting give null, and AddDecal
        /// reports false, unlike SolidWorks, which creates or returns these appearance objects. No
        /// appearance ever reaches the document here.
        /// </summary>
        public RenderMaterial CreateRenderMaterial(string p2mPath) => default;
        public dynamic CreateTexture(string fileName, double scale, double angle, bool blend) => default;
        public bool DeleteAllDecals() => default;
        public bool DeleteDecal(int decalId, bool reassignIdsAndInvalidate) => default;
        public bool DeleteDisplayStateSpecificRenderMaterial(object pw1, object pw2) => default;
        public void DeleteScene() { }
        public void FinishRecordingUndoObject2(string undoObjectName, bool makeHidden) { }
        public dynamic get_DisplayStateSpecMaterialPropertyValues(DisplayStateSetting _dss) => default;
        public object GetActivePropertyManagerPage() => default;
        public object GetAdvancedSaveAsOptions(int saveWithReferencesOptions) => default;
        public AppearanceSetting GetAppearanceSetting() => default;
        public object GetCorresponding(object p0) => default;
        public object GetCorrespondingEntity(object p0) => default;
        public Decal GetDecal(int decalId, string p1) => default;
        public object GetDecals() => default;
        public DisplayStateSetting GetDisplayStateSetting(int p0) => default;
        public int GetLicenseType() => default;
        public RenderMaterial GetMaterial(int p0, string name) => default;
        public dynamic GetMotionStudyManager() => default;
        /// <summary>
        /// GetPackAndGo gives null and SavePackAndGo copies nothing, where SolidWorks returns a
        /// Pack and Go object and copies the document together with its references.
        /// </summary>
        public PackAndGo GetPackAndGo() => default;
        public object GetRenderCustomReferences() => default;
        public dynamic GetRenderMaterials2(int namedView, string[] arr) => default;
        public int GetRenderMaterialsCount2(int namedView, string[] arr) => default;
        public object GetRenderStockReferences() => default;
        public void GetSunLightAdvancedPropertyValues(out double haze, out double sunDiameter, out int groundAlbedo, out double skyGamma) { haze = default; sunDiameter = default; groundAlbedo = default; skyGamma = default; }
        public void GetSunLightSourcePropertyValues(out MathVector nd, out double northLatitude, out double eastLongitude, out double timeZone, out string dateTime) { nd = default; northLatitude = default; eastLongitude = default; timeZone = default; dateTime = default; }
        public int GetUserPreferenceDoubleValueRange(int p0, ref double defaultValue, ref double min, ref double max) => default;
        public bool GetVisibleBox(out MathPoint ul, out MathPoint lr) { ul = default; lr = default; return default; }
        public bool GetWhatsWrong(out object featuresWithErrors, out object errorCodes, out object warningFlags) { featuresWithErrors = default; errorCodes = default; warningFlags = default; return default; }
        public bool HasMaterialPropertyValues() => default;
        public bool HideFeatureManager(bool hide) => default;
        public BomTableAnnotation InsertBomTable3(string templateName, int posX, int posY, int p3, string configurationName, bool hidden, int p6, bool detailedCutList) => default;
        public bool InsertDeleteFace(int p0) => default;
        public TableAnnotation InsertGeneralTableAnnotation(bool useAnchorPoint, double x, double y, int p3, string tableTemplate, int rows, int columns) => default;
        public int IsSamePersistentID(object entityId1, object entityId2) => default;
        public int NeedsRebuild2 { get; set; }
        public void Refresh3DViews() { }
        public bool SaveDeFeaturedFile(string file0) => default;
        public object SavePackAndGo(PackAndGo _packAndGo) => default;
        public void SelectAll() { }
        public void set_DisplayStateSpecMaterialPropertyValues(DisplayStateSetting _dss, AppearanceSetting[] values) { }
        public void SetSunLightAdvancedPropertyValues(double haze, double sunDiameter, int groundAlbedo, double skyGamma) { }
        public void SetSunLightSourcePropertyValues(MathVector _mathVector, double northLatitude, double eastLongitude, double timeZone, string dateTime) { }
        public bool SetUserPreferenceTextFormat(int p0, int p1, TextFormat _textFormat) => default;
        public void SetVisibleBox(MathPoint _mathPoint, MathPoint _mathPoint1) { }
        public void StartRecordingUndoObject() { }
        public void UpdateRenderMaterialsInSceneGraph(bool p0) { }
        public void ViewZoomToSheet() { }
    }
    public partial class PackAndGo
    {
        public string AddPrefix { get; set; }
        public string AddSuffix { get; set; }
        public bool FlattenToSingleFolder { get; set; }
        public void GetDocumentNames(out object names) { names = default; }
        public bool IncludeDrawings { get; set; }
        public bool IncludeSimulationResults { get; set; }
        public bool IncludeSuppressed { get; set; }
        public bool IncludeToolboxComponents { get; set; }
        public void SetSaveToName(bool overrideNames, string saveToPath) { }
    }
    public partial class Parameter : IParameter
    {
    }
    public partial class PartDoc : ModelDoc2
    {
    }
    public partial class SelectData
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }
    public partial class SelectionMgr
    {
        public bool EnableContourSelection { get; set; }
        public dynamic GetSelectByIdSpecification(object p0, out string selectionString, out string objectType, out int type3) { selectionString = default; objectType = default; type3 = default; return default; }
        public object GetSelectionPoint2(int index, int mark) => default;
        public void ResumeSelectionList() { }
        public void SuspendSelectionList() { }
    }
}
