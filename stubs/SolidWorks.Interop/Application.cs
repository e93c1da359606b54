// Stands in for the CAD application (SolidWorks.Interop.sldworks): an in-memory host with its open documents
// and the active one, user preferences, the progress bar, the math utility, the application events, and the add-ins'
// command groups and tabs, whose buttons call the add-in's callback methods by name.
// It is no CAD system: documents hold plain data (see Documents.cs) and nothing is computed from geometry.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using SolidWorks.Interop.swconst;

namespace SolidWorks.Interop.sldworks
{
    public partial class SldWorks
    {
        readonly Dictionary<(Type, int), object> _preferences = new Dictionary<(Type, int), object>();
        readonly MathUtility _mathUtility = new MathUtility();
        readonly Frame _frame = new Frame();
        int _newDocuments;

        /// <summary>The open documents, in the order they were opened.</summary>
        public List<ModelDoc2> Documents { get; } = new List<ModelDoc2>();

        /// <summary>Loaded add-ins by name; none is loaded unless a caller adds one.</summary>
        public Dictionary<string, object> AddIns { get; } = new Dictionary<string, object>();

        /// <summary>The status bar's progress bar, which keeps what was last shown on it.</summary>
        public UserProgressBar ProgressBar { get; } = new UserProgressBar();

        public ModelDoc2 ActiveDoc { get; private set; }
        public bool CommandInProgress { get; set; }
        public bool Visible { get; set; } = true;

        public event Func<int> ActiveDocChangeNotify;
        public event Func<int> ActiveModelDocChangeNotify;
        public event Func<int> DestroyNotify;
        public event Func<int> OnIdleNotify;
        public event Func<string, string, int> DocumentLoadNotify2;
        public event Func<object, int, string, int> FileNewNotify2;
        public event Func<string, int> FileOpenPostNotify;

        /// <summary>Opens a document built in memory and makes it the active one.</summary>
        public T AddDocument<T>(T doc) where T : ModelDoc2
        {
            doc.App = this;
            if (!Documents.Contains(doc))
                Documents.Add(doc);
            Activate(doc);
            return doc;
        }

        void Activate(ModelDoc2 doc)
        {
            if (ActiveDoc == doc)
                return;
            ActiveDoc = doc;
            ActiveDocChangeNotify?.Invoke();
            ActiveModelDocChangeNotify?.Invoke();
        }

        /// <summary>An open document by path, title, or title without extension.</summary>
        internal ModelDoc2 Find(string name) => Find(name, Documents);

        ModelDoc2 Find(string name, IEnumerable<ModelDoc2> documents)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            bool Same(string a) => string.Equals(a, name, StringComparison.OrdinalIgnoreCase);
            return documents.FirstOrDefault(d => Same(d.GetPathName())) ?? documents.FirstOrDefault(d => Same(d.GetTitle()) || Same(Path.GetFileNameWithoutExtension(d.GetTitle())));
        }

        public object GetFirstDocument() => Documents.FirstOrDefault();

        internal ModelDoc2 NextDocument(ModelDoc2 doc)
        {
            int i = Documents.IndexOf(doc);
            return i >= 0 && i + 1 < Documents.Count ? Documents[i + 1] : null;
        }

        /// <summary>
        /// Opens the stand-in's XML file of a document; an open document is activated and flagged as already open.
        /// </summary>
        public ModelDoc2 OpenDoc6(string path, int docType, int options, string configurationName, ref int errors, ref int warnings)
        {
            var doc = Find(path);
            if (doc != null)
                warnings |= (int)swFileLoadWarning_e.swFileLoadWarning_AlreadyOpen;
            else if (!File.Exists(path))
            {
                errors = (int)swFileLoadError_e.swFileNotFoundError;
                return null;
            }
            else
            {
                doc = ModelDoc2.Load(path);
                if ((options & (int)swOpenDocOptions_e.swOpenDocOptions_ReadOnly) != 0)
                    warnings |= (int)swFileLoadWarning_e.swFileLoadWarning_ReadOnly;
            }
            if (!string.IsNullOrEmpty(configurationName))
                doc.ShowConfiguration2(configurationName);
            bool opened = !Documents.Contains(doc);
            AddDocument(doc);
            if (opened)
            {
                DocumentLoadNotify2?.Invoke(doc.GetTitle(), path);
                FileOpenPostNotify?.Invoke(path);
            }
            return doc;
        }

        /// <summary>
        /// Activates an open document, or opens again one that stays loaded as a component of an open assembly.
        /// </summary>
        public object ActivateDoc3(string name, bool silent, int options, ref int errors)
        {
            var doc = Find(name);
            if (doc == null && (doc = Find(name, Documents.OfType<AssemblyDoc>().SelectMany(a => ((object[])a.GetComponents(false)).Cast<Component2>())
                .Select(c => c.ModelDoc).Where(d => d != null).ToList())) != null)
            {
                // It opens in a new window: the closed one's view is gone.
                doc.Views.Clear();
                doc.Views.Add(new ModelView());
            }
            if (doc == null)
                errors = (int)swFileLoadError_e.swFileNotFoundError;
            else
                AddDocument(doc);
            return doc;
        }

        public bool CloseDoc(string name)
        {
            var doc = Find(name);
            if (doc == null)
                return false;
            Documents.Remove(doc);
            doc.RaiseDestroy();
            if (ActiveDoc == doc)
            {
                ActiveDoc = null;
                Activate(Documents.LastOrDefault());
            }
            return true;
        }

        public void QuitDoc(string name) => CloseDoc(name);

        /// <summary>
        /// A new, untitled document. A template is a document file of the stand-in: the new document is a copy of
        /// it. Without such a file the type is the one whose default template preference names the template, else a part.
        /// </summary>
        public object NewDocument(string templateName, int paperSize, double width, double height)
        {
            bool Names(swUserPreferenceStringValue_e pref) => !string.IsNullOrEmpty(templateName) && GetUserPreferenceStringValue((int)pref) == templateName;
            ModelDoc2 doc = File.Exists(templateName) ? ModelDoc2.Load(templateName)
                : Names(swUserPreferenceStringValue_e.swDefaultTemplateDrawing) ? new DrawingDoc()
                : Names(swUserPreferenceStringValue_e.swDefaultTemplateAssembly) ? new AssemblyDoc() : (ModelDoc2)new PartDoc();
            if (!File.Exists(templateName) && !(doc is DrawingDoc))
                doc.AddDefaultPlanes();
            doc.PathName = "";
            doc.Title = (doc is DrawingDoc ? "Draw" : doc is AssemblyDoc ? "Assem" : "Part") + (++_newDocuments);
            AddDocument(doc);
            FileNewNotify2?.Invoke(doc, doc.GetType(), templateName);
            return doc;
        }

        T Preference<T>(int id, T byDefault) => _preferences.TryGetValue((typeof(T), id), out var v) ? (T)v : byDefault;
        bool SetPreference<T>(int id, T value) { _preferences[(typeof(T), id)] = value; return true; }

        public bool GetUserPreferenceToggle(int id) => Preference(id, false);
        public bool SetUserPreferenceToggle(int id, bool value) => SetPreference(id, value);
        public int GetUserPreferenceIntegerValue(int id) => Preference(id, 0);
        public bool SetUserPreferenceIntegerValue(int id, int value) => SetPreference(id, value);
        public string GetUserPreferenceStringValue(int id) => Preference(id, "");
        public bool SetUserPreferenceStringValue(int id, string value) => SetPreference(id, value);
        public double GetUserPreferenceDoubleValue(int id) => Preference(id, 0.0);
        public bool SetUserPreferenceDoubleValue(int id, double value) => SetPreference(id, value);

        public bool GetUserProgressBar(out UserProgressBar progressBar)
        {
            progressBar = ProgressBar;
            return true;
        }

        public MathUtility GetMathUtility() => _mathUtility;
        public Modeler GetModeler() => new Modeler();
        public Frame Frame() => _frame;
        public int IsSame(object a, object b) => (int)(ReferenceEquals(a, b) ? swObjectEquality.swObjectSame : swObjectEquality.swObjectNotSame);
        public object GetAddInObject(string name) => AddIns.TryGetValue(name, out var addin) ? addin : null;
        public object GetExportFileData(int type) => new ExportPdfData();
        public object GetImportFileData(string fileName) => new ImportDxfDwgData();
        public int GetLatestSupportedFileVersion() => 20000;

        /// <summary>The host's data folder (a folder under the temp folder here).</summary>
        public string GetDataFolder(bool create)
        {
            var path = Path.Combine(Path.GetTempPath(), "CADHost", "data");
            if (create)
                Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Tells the idle listeners the host has nothing to do.</summary>
        public void RaiseIdle() => OnIdleNotify?.Invoke();

        readonly Dictionary<int, object> _addinCallbacks = new Dictionary<int, object>();
        readonly Dictionary<int, CommandManager> _commandManagers = new Dictionary<int, CommandManager>();
        int _commandIDs;

        /// <summary>Keeps the object on which the host calls the add-in's command callbacks by name.</summary>
        public bool SetAddinCallbackInfo2(int instance, object addin, int cookie)
        {
            _addinCallbacks[cookie] = addin;
            return true;
        }

        /// <summary>The command groups and tabs of the add-in with this cookie.</summary>
        public CommandManager GetCommandManager(int cookie)
        {
            if (!_commandManagers.TryGetValue(cookie, out var manager))
                _commandManagers[cookie] = manager = new CommandManager { App = this, Cookie = cookie };
            return manager;
        }

        internal int NextCommandID() => ++_commandIDs;

        /// <summary>
        /// Calls "Method(argument)" on the add-in's callback object: the method takes the argument as its one string.
        /// </summary>
        internal object CallAddin(int cookie, string function)
        {
            int open = function.IndexOf('(');
            var target = _addinCallbacks[cookie];
            var method = target.GetType().GetMethod(function.Substring(0, open), new[] { typeof(string) });
            return method.Invoke(target, new object[] { function.Substring(open + 1, function.Length - open - 2) });
        }
    }

    /// <summary>The command groups and the command tabs (one per document type and title) of one add-in.</summary>
    public partial class CommandManager
    {
        internal SldWorks App;
        internal int Cookie;
        public List<CommandGroup> Groups { get; } = new List<CommandGroup>();
        public List<CommandTab> Tabs { get; } = new List<CommandTab>();

        /// <summary>A new group; a group with the same user ID is replaced.</summary>
        public CommandGroup CreateCommandGroup(int userID, string title, string toolTip, string hint)
        {
            RemoveCommandGroup(userID);
            var group = new CommandGroup { Manager = this, UserID = userID, Name = title, ToolTip = toolTip, HintString = hint };
            Groups.Add(group);
            return group;
        }

        public bool RemoveCommandGroup(int userID) => Groups.RemoveAll(g => g.UserID == userID) > 0;

        public CommandTab AddCommandTab(int docType, string title)
        {
            var tab = new CommandTab { DocumentType = docType, Name = title };
            Tabs.Add(tab);
            return tab;
        }

        public CommandTab GetCommandTab(int docType, string title) => Tabs.FirstOrDefault(t => t.DocumentType == docType && t.Name == title);
        public bool RemoveCommandTab(CommandTab tab) => Tabs.Remove(tab);
    }

    /// <summary>A group of commands with the image strip their image indexes point into.</summary>
    public partial class CommandGroup
    {
        internal CommandManager Manager;
        public int UserID { get; set; }
        public string Name { get; set; }
        public string ToolTip { get; set; }
        public string HintString { get; set; }
        public string IconList { get; set; }
        public bool ShowInContextMenu { get; set; }
        public bool Activated { get; private set; }
        public List<Command> Commands { get; } = new List<Command>();

        /// <summary>Adds a command whose click and enable state the host asks of the add-in by the method names given; returns its index.</summary>
        public int AddCommandItem(string name, string hint, string toolTip, int imageIndex, string callbackFunction, string enableMethod)
        {
            Commands.Add(new Command { Group = this, ID = Manager.App.NextCommandID(), Name = name, Hint = hint, ToolTip = toolTip, ImageIndex = imageIndex, CallbackFunction = callbackFunction, EnableMethod = enableMethod });
            return Commands.Count - 1;
        }

        public int get_CommandID(int index) => Commands[index].ID;
        public bool Activate() => Activated = true;
    }

    /// <summary>A button of a command group.</summary>
    public class Command
    {
        internal CommandGroup Group;
        public int ID { get; internal set; }
        public string Name { get; internal set; }
        public string Hint { get; internal set; }
        public string ToolTip { get; internal set; }
        public int ImageIndex { get; internal set; }
        public string CallbackFunction { get; internal set; }
        public string EnableMethod { get; internal set; }

        /// <summary>The user clicks the button: the host calls the add-in's callback.</summary>
        public void Click() => Group.Manager.App.CallAddin(Group.Manager.Cookie, CallbackFunction);

        /// <summary>What the add-in's enable method answers for the button now (0: disabled).</summary>
        public int EnableState() => (int)Group.Manager.App.CallAddin(Group.Manager.Cookie, EnableMethod);
    }

    /// <summary>A tab of the command bar shown for one document type; each box holds command IDs.</summary>
    public partial class CommandTab
    {
        public int DocumentType { get; set; }
        public string Name { get; set; }
        public List<CommandTabBox> Boxes { get; } = new List<CommandTabBox>();

        public CommandTabBox AddCommandTabBox()
        {
            var box = new CommandTabBox();
            Boxes.Add(box);
            return box;
        }

        public object CommandTabBoxes() => Boxes.ToArray();
        public int GetCommandTabBoxCount() => Boxes.Count;
        public void RemoveCommandTabBox(CommandTabBox box) => Boxes.Remove(box);
    }

    public partial class CommandTabBox
    {
        public List<int> CommandIDs { get; } = new List<int>();

        public bool AddCommands(int[] commandIDs, int[] textDisplayStyles)
        {
            CommandIDs.AddRange(commandIDs);
            return true;
        }
    }

    /// <summary>The main window; there is none here, so its handle is 0.</summary>
    public partial class Frame
    {
        public long GetHWndx64() => 0;
    }

    /// <summary>A document's units: lengths in its linear unit, angles in degrees, written as plain invariant numbers.</summary>
    public partial class UserUnit
    {
        internal static readonly UserUnit Angle = new UserUnit(180 / Math.PI);
        /// <summary>Metres per unit, in the order of the linear-units preference (47): mm, cm, m, in, ft, ft-in, Å, nm, µm, mil, µin.</summary>
        internal static readonly double[] MetresPerUnit = { 0.001, 0.01, 1, 0.0254, 0.3048, 0.3048, 1e-10, 1e-9, 1e-6, 2.54e-5, 2.54e-8 };
        readonly double _perMetreOrRadian;

        internal UserUnit(double perMetreOrRadian) { _perMetreOrRadian = perMetreOrRadian; }

        /// <summary>Rounded to 8 decimals, as a document shows a value.</summary>
        public string ConvertToUserUnit(double value, bool p1, bool p2) => Math.Round(value * _perMetreOrRadian, 8).ToString(CultureInfo.InvariantCulture);
        /// <summary>The exact text of a value, as the camera page's boxes keep it.</summary>
        internal string Format(double value) => (value * _perMetreOrRadian).ToString("R", CultureInfo.InvariantCulture);
        internal double Parse(string text) => double.Parse(text, CultureInfo.InvariantCulture) / _perMetreOrRadian;
    }

    /// <summary>Keeps the range, position and title last shown.</summary>
    public partial class UserProgressBar
    {
        public int Minimum { get; private set; }
        public int Maximum { get; private set; }
        public int Position { get; private set; }
        public string Title { get; private set; }
        public bool Running { get; private set; }

        public bool Start(int min, int max, string title) { Minimum = min; Maximum = max; Position = min; Title = title; Running = true; return true; }
        public int UpdateProgress(int position) { Position = position; return 0; }
        public bool UpdateTitle(string title) { Title = title; return true; }
        public bool End() { Running = false; return true; }
    }
}

// Members the tree calls whose results no job reads: they do nothing and return the default.
namespace SolidWorks.Interop.sldworks
{
    public partial class CommandTab
    {
        public bool Active { get; set; }
        public CommandTabBox AddSeparator(CommandTabBox _commandTabBox, int commandID) => default;
        public bool Visible { get; set; }
    }
    public partial class ExportPdfData
    {
        public bool ExportAs3D { get; set; }
        public object GetSheets() => default;
        public int GetWhichSheets() => default;
        public bool SetSheets(int p0, string[] p1) => default;
        public bool ViewPdfAfterSaving { get; set; }
    }
    public partial class Frame
    {
        public bool AddMenuPopupIcon3(int docType, int selectType, string hintString, int identifier, string callbackFunction, string callbackUpdateFunction, string customNames, object imageList) => default;
    }
    public partial class ImportDxfDwgData
    {
        public bool get_AddSketchConstraints(string activeSheetName) => default;
        public int get_LengthUnit(string activeSheetName) => default;
        public bool set_AddSketchConstraints(string activeSheetName, bool value) => default;
        public object set_LengthUnit(string activeSheetName, int p1) => default;
        public bool SetPosition(string activeSheetName, int positioning, double x, double y) => default;
    }
    public partial class Modeler
    {
        public Body2 CreateBodyFromBox3(double[] arrayData) => default;
        public object CreateSphericalSurface2(double[] p0, double[] p1, double[] p2, double radius) => default;
        public double FindTwoEdgeMaxDeviation(Edge _edge, Edge _edge1) => default;
        public dynamic Restore(System.Runtime.InteropServices.ComTypes.IStream stream) => default;
    }
    public partial class SldWorks
    {
        public void Command(int p0, string[] p1) { }
    }
    public partial class UserProgressBar
    {
    }
    public partial class UserUnit
    {
    }
}
