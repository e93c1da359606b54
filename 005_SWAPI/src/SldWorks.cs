/*
 * Wraps the running application object and hands out wrappers for its documents, add-ins and
 * helpers. Each document call goes through Wrap, which passes this instance into the new
 * ModelDocument so the wrapper can reach the application, and turns a null interop document into
 * null. MathUtility and CommandManager are built on first read and then kept in fields. The event
 * methods subscribe the caller's delegate to an interop event and return that delegate as the
 * token the matching unregister method expects.
 */
using System;
using SolidWorks.Interop.swconst;
using SW_API.CosmosWorks;
using SW_API.Data;

namespace SW_API
{
	/// <summary>
	/// Wraps the CAD application: its documents, preferences, progress bar and application events.
	/// </summary>
	public class SldWorks
	{
		internal SolidWorks.Interop.sldworks.SldWorks _sldWorks;
		private MathUtility _mathUtility;

		public int Cookie { get; }

		public SldWorks(SolidWorks.Interop.sldworks.SldWorks app, int cookie)
		{
			_sldWorks = app;
			Cookie = cookie;
		}

		/// <summary>
		/// A null interop document gives null rather than a wrapper around null, so callers test
		/// the result for no document.
		/// </summary>
		private ModelDocument Wrap(SolidWorks.Interop.sldworks.ModelDoc2 doc) => doc == null ? null : ModelDocument.FromSldWorksInterop(doc, this);

		/// <summary>
		/// ActiveDoc is cast with as, so no active document, or an object that is not a ModelDoc2,
		/// gives null.
		/// </summary>
		public ModelDocument GetActiveDocument() => Wrap(_sldWorks.ActiveDoc as SolidWorks.Interop.sldworks.ModelDoc2);

		/// <summary>
		/// Not cached: each read asks the application again, so it follows activation changes.
		/// </summary>
		public ModelDocument ActiveDocument => GetActiveDocument();

		public ModelDocument GetFirstDocument() => Wrap(_sldWorks.GetFirstDocument() as SolidWorks.Interop.sldworks.ModelDoc2);

		public ModelDocument ActivateDoc(string name) => ActivateDoc(name, true);

		public ModelDocument ActivateDoc(string name, bool silent, int options = 0)
		{
			int errors = 0;
			// The error code that ActivateDoc3 fills in is dropped; a failed activation shows only
			// as a null result.
			return Wrap(_sldWorks.ActivateDoc3(name, silent, options, ref errors) as SolidWorks.Interop.sldworks.ModelDoc2);
		}

		/// <summary>
		/// Opens a part, assembly or drawing (the type comes from the extension); an open document is activated.
		/// </summary>
		public ModelDocument OpenDoc(string path, string configuration, bool silent, bool readOnly = false)
		{
			// Builds the option bits: silent and readOnly both true give Silent | ReadOnly, and
			// both false give 0.
			int options = (silent ? (int)swOpenDocOptions_e.swOpenDocOptions_Silent : 0) | (readOnly ? (int)swOpenDocOptions_e.swOpenDocOptions_ReadOnly : 0);
			return Wrap(_sldWorks.SW_OpenSWDoc(path, configuration, options));
		}

		/// <summary>
		/// Opens a document of the given type (1 part, 2 assembly, 3 drawing) silently.
		/// </summary>
		public ModelDocument OpenDoc2(string path, string configuration, int docType)
		{
			int errors = 0, warnings = 0;
			// The errors and warnings OpenDoc6 reports are dropped, so null is the only sign of
			// failure.
			return Wrap(_sldWorks.OpenDoc6(path, docType, (int)swOpenDocOptions_e.swOpenDocOptions_Silent, configuration, ref errors, ref warnings));
		}

		/// <summary>
		/// A new part from the template given, or from the default part template.
		/// </summary>
		public ModelDocument NewPart(string template = null, int paperSize = 0)
		{
			// Only null falls back to the default part template preference; an empty string is
			// passed on as given.
			template = template ?? _sldWorks.GetUserPreferenceStringValue((int)swUserPreferenceStringValue_e.swDefaultTemplatePart);
			return Wrap(_sldWorks.NewDocument(template, paperSize, 0, 0) as SolidWorks.Interop.sldworks.ModelDoc2);
		}

		public DrawingDocument NewDrawing(string template = null)
		{
			template = template ?? _sldWorks.GetUserPreferenceStringValue((int)swUserPreferenceStringValue_e.swDefaultTemplateDrawing);
			// The as cast gives null whenever the wrapper made for the new document is not a
			// DrawingDocument.
			return Wrap(_sldWorks.NewDocument(template, 0, 0, 0) as SolidWorks.Interop.sldworks.ModelDoc2) as DrawingDocument;
		}

		public void CloseDoc(string title) => _sldWorks.CloseDoc(title);

		/// <summary>
		/// GetUserProgressBar reports through its bool result whether the out bar is usable; false
		/// gives null.
		/// </summary>
		public UserProgressBar GetProgressBar() => _sldWorks.GetUserProgressBar(out var bar) ? new UserProgressBar(bar) : null;

		/// <summary>
		/// Null when the Simulation add-in is not loaded.
		/// </summary>
		public CosWorks GetCosWorks()
		{
			// The as cast gives null when no add-in of that name is loaded or it has another type;
			// the ?. below then covers both a null add-in and a null CosmosWorks.
			var addin = _sldWorks.GetAddInObject("Simulation") as SolidWorks.Interop.cosworks.CwAddincallback;
			return addin?.CosmosWorks == null ? null : new CosWorks(addin.CosmosWorks);
		}

		public ExportPdf GetExportPdfData() => new ExportPdf(_sldWorks.GetExportFileData((int)swExportDataFileType_e.swExportPdfData) as SolidWorks.Interop.sldworks.ExportPdfData);

		public ImportDxfDwg GetImportFileData(string fileName) => new ImportDxfDwg(_sldWorks.GetImportFileData(fileName) as SolidWorks.Interop.sldworks.ImportDxfDwgData);

		public string GetDataFolder() => _sldWorks.GetDataFolder(true);

		public int GetLatestSupportedFileVersion() => _sldWorks.GetLatestSupportedFileVersion();

		/// <summary>
		/// Frame().GetHWndx64 returns the window handle as a number; wrapping it in IntPtr suits
		/// callers such as FolderSelectDialog.ShowDialog that take an owner handle.
		/// </summary>
		public IntPtr GetMainHWnd() => new IntPtr(_sldWorks.Frame().GetHWndx64());

		public Modeler GetModeler() => new Modeler(_sldWorks.GetModeler(), this);

		/// <summary>
		/// Built on the first read and kept, so every later read returns the same MathUtility.
		/// </summary>
		public MathUtility MathUtility => _mathUtility ?? (_mathUtility = new MathUtility(_sldWorks.GetMathUtility(), this));

		/// <summary>
		/// IsSame returns an equality code; only swObjectSame maps to true, every other code to
		/// false.
		/// </summary>
		public bool IsSame(object a, object b) => _sldWorks.IsSame(a, b) == (int)swObjectEquality.swObjectSame;

		/// <summary>
		/// The preference methods cast their enum to int, so UserPreferenceToggle,
		/// UserPreferenceIntegerValue and UserPreferenceStringValue must carry the application's
		/// own preference numbers.
		/// </summary>
		public bool GetUserPreferenceToggle(UserPreferenceToggle pref) => _sldWorks.GetUserPreferenceToggle((int)pref);

		public void SetUserPreferenceToggle(UserPreferenceToggle pref, bool value) => _sldWorks.SetUserPreferenceToggle((int)pref, value);

		public int GetUserPreferenceIntegerValue(UserPreferenceIntegerValue pref) => _sldWorks.GetUserPreferenceIntegerValue((int)pref);

		public void SetUserPreferenceIntegerValue(UserPreferenceIntegerValue pref, int value) => _sldWorks.SetUserPreferenceIntegerValue((int)pref, value);

		public string GetUserPreferenceStringValue(UserPreferenceStringValue pref) => _sldWorks.GetUserPreferenceStringValue((int)pref);

		public bool CommandInProgress { get => _sldWorks.CommandInProgress; set => _sldWorks.CommandInProgress = value; }

		public bool Visible { get => _sldWorks.Visible; set => _sldWorks.Visible = value; }

		/// <summary>The add-in's commands, kept under the cookie it was connected with.</summary>
		public Addin.CommandManager CommandManager => _commandManager ?? (_commandManager = new Addin.CommandManager(this, Cookie));
		/// <summary>
		/// Backing field of CommandManager; null until the property is first read.
		/// </summary>
		private Addin.CommandManager _commandManager;

		#region Application events
		// Each register returns the handler as the token that its unregister takes back.

		public object registerActiveDocChangedNotifyHandler(Func<int> handler) { _sldWorks.ActiveDocChangeNotify += handler; return handler; }
		/// <summary>
		/// Pass the token returned by the matching register; an object that is not a
		/// Func&lt;int&gt; makes the cast throw InvalidCastException.
		/// </summary>
		public void unregisterActiveDocChangedNotifyHandler(object handler) => _sldWorks.ActiveDocChangeNotify -= (Func<int>)handler;

		public object registerDocumentLoadNotify(Func<string, string, int> handler) { _sldWorks.DocumentLoadNotify2 += handler; return handler; }
		public void unregisterDocumentLoadNotify(object handler) => _sldWorks.DocumentLoadNotify2 -= (Func<string, string, int>)handler;

		public object registerFileNewNotifyEventHandler(Func<object, int, string, int> handler) { _sldWorks.FileNewNotify2 += handler; return handler; }
		public void unregisterFileNewNotifyEventHandler(object handler) => _sldWorks.FileNewNotify2 -= (Func<object, int, string, int>)handler;

		public object registerActiveModelDocChangeNotifyEventHandler(Func<int> handler) { _sldWorks.ActiveModelDocChangeNotify += handler; return handler; }
		public void unregisterActiveModelDocChangeNotifyEventHandler(object handler) => _sldWorks.ActiveModelDocChangeNotify -= (Func<int>)handler;

		public object registerFileOpenPostNotify(Func<string, int> handler) { _sldWorks.FileOpenPostNotify += handler; return handler; }
		public void unregisterFileOpenPostNotify(object handler) => _sldWorks.FileOpenPostNotify -= (Func<string, int>)handler;

		public object registerDestroyNotifyEventHandler(Func<int> handler) { _sldWorks.DestroyNotify += handler; return handler; }
		public void unregisterDestroyNotifyEventHandler(object handler) => _sldWorks.DestroyNotify -= (Func<int>)handler;

		public object registerIdleNotifyEventHandler(Func<int> handler) { _sldWorks.OnIdleNotify += handler; return handler; }
		#endregion
	}
}
