/*
 * Registers a COM-visible add-in with the host CAD application and exposes its tools as a command
 * group; every command handler lives in this one class. Startup runs through AddinSetup (global
 * exception hooks), ConfigureServices (file logging) and ConnectToSolidWorks, which checks the
 * stored version and serial, fetches update info, builds the command group and registers an idle
 * handler. The warning flags set at startup are shared with the command builder, which picks the
 * About icon, and with the idle handler, which shows the warnings. Each command reads the host's
 * active document through SWInstance, checks its type, and then opens a form or edits the model
 * directly.
 */
using dordeza.Barcode;
using dordeza.DxfToBody;
using dordeza.ExcelMaterials;
using dordeza.Properties;
using dordeza.SheetMetalToDxf;
using dordeza.SimulationsExport;
using dordeza.SurfaceToBody;
using dordeza.WeldmentToStep;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using dordeza.XmlCamera;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SW_API;
using SW_API.Addin;
using SW_API.FeatureData;
using SW_API.Options;
using EXCEL_API;
using SWToolsUI;
using dordeza.Resources.Icons;
using System.Configuration;
using SW_API.CosmosWorks;

namespace dordeza
{
    /// <summary>
    /// The add-in entry class. The fixed Guid and ComVisible attribute let COM find it, so changing
    /// the Guid registers it as a different add-in. Dispose undoes what AddinSetup and
    /// ConnectToSolidWorks registered.
    /// </summary>
    [Guid("E0D75F65-BFF3-4777-ABE3-76C4E1E84EC2"), ComVisible(true)]
    public class DordeZa : SW_API.Addin.Integration
    {
        /// <summary>
        /// Filled only when the update check in ConnectToSolidWorks succeeds; it stays null
        /// otherwise. OnIdleNotify reads it only when HasUpdateWarning is true, and that flag is
        /// set only after a successful fetch.
        /// </summary>
        internal nordaTra.ApplicationUpdate AppUpdateInfo;
        /// <summary>
        /// Taken from the assembly version, not the file version that the static Version property
        /// returns, so the two can differ.
        /// </summary>
        internal Version CurrentAssemblyVersion;

        /// <summary>
        /// The OR of the expire and update flags, computed once during connect before the command
        /// group is built; the About button's icon is chosen from it.
        /// </summary>
        internal bool HasWarning;
        internal bool HasExpireWarning;
        internal bool HasUpdateWarning;

        /// <summary>
        /// Stays at MinValue until the SoonExpireEvent handler stores the date that is reported.
        /// </summary>
        internal DateTime SubscriptionExpireDate = DateTime.MinValue;

        /// <summary>
        /// The Shown flags make each warning appear at most once per session, although OnIdleNotify
        /// runs on every idle call.
        /// </summary>
        internal bool ShownExpireWarning;
        internal bool ShownUpdateWarning;
        /// <summary>
        /// Created in PrepareCommandManager and disposed and cleared in Dispose; it is null if
        /// connecting failed before the commands were built.
        /// </summary>
        internal SW_API.Addin.CommandGroup MainCommandGroup = null;
        /// <summary>
        /// Reads the product attribute from the executing assembly; it returns an empty string, not
        /// null, when the attribute is missing. CompanyShort and Version below follow the same
        /// pattern.
        /// </summary>
        public static string Product
        {
            get
            {
                var t = System.Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyProductAttribute), false) as AssemblyProductAttribute;
                if (t == null)
                {
                    return "";
                }

                return t.Product;
            }
        }

        public static string CompanyShort
        {
            get
            {
                var t = System.Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCompanyShortAttribute), false) as AssemblyCompanyShortAttribute;
                if (t == null)
                {
                    return "";
                }

                return t.Value;
            }
        }

        /// <summary>
        /// Returns the AssemblyFileVersion string, or "" if it is absent, which differs from
        /// CurrentAssemblyVersion.
        /// </summary>
        public static string Version
        {
            get
            {
                var t = System.Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyFileVersionAttribute), false) as AssemblyFileVersionAttribute;
                if (t == null)
                {
                    return "";
                }

                return t.Version;
            }
        }
        public DordeZa() : base()
        {

        }
        /// <summary>
        /// Hooks both AppDomain exception events for logging; Dispose removes the same handlers, so
        /// the two methods must stay paired.
        /// </summary>
        public override void AddinSetup()
        {
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
            AppDomain.CurrentDomain.FirstChanceException += OnFirstChanceException;
        }
        /// <summary>
        /// Sets up a file logger in the application data directory, creating the directory if
        /// needed.
        /// </summary>
        public override void ConfigureServices(Integration Integration)
        {
            var logDir = Helpers.GetDordeZaApplicationDataDirectory();
            if (!Directory.Exists(logDir))
            {
                try
                {
                    Directory.CreateDirectory(logDir);
                }
                catch (Exception)
                {
                    // If the directory cannot be created, no file logger is added and startup goes
                    // on without one.
                    return;
                }
            }
            var logFile = System.IO.Path.Combine(logDir, "log.txt");
            // deleteIfExists means each session starts with an empty log, so earlier sessions'
            // entries are lost.
            Integration.AddFileLogger(logFile, deleteIfExists: true);
        }
        /// <summary>
        /// First-chance events fire for every thrown exception, including those caught later, such
        /// as a failed update check or a per-component rename failure, so the log lists handled
        /// errors as well as real faults.
        /// </summary>
        public static void OnFirstChanceException(object source, FirstChanceExceptionEventArgs e)
        {
            Logger.LogErrorSource(e.Exception.Message ?? string.Empty);
        }
        /// <summary>
        /// ExceptionObject is cast to Exception without a check; a thrown object that is not an
        /// Exception would make this cast fail.
        /// </summary>
        public static void OnUnhandledException(object source, UnhandledExceptionEventArgs args)
        {
            var e = (Exception)args.ExceptionObject;
            Logger.LogCriticalSource(e.Message ?? string.Empty);
        }

        /// <summary>
        /// Gives forms the host's progress bar so they can report progress the same way
        /// UpdateDesignTables does.
        /// </summary>
        public UserProgressBar GetUserProgressBar()
        {
            return SWInstance.GetProgressBar();
        }
        /// <summary>
        /// Idle callback registered at the end of connect. It constructs an update or expire
        /// warning window once each, and only when that warning is pending and its user setting
        /// allows it. It returns 0 to the host each time.
        /// </summary>
        int OnIdleNotify()
        {
            if (!ShownUpdateWarning && HasUpdateWarning && dordeza.Properties.Settings.Default.ShowUpdateWarning)
            {
                var wnd = new UpdateWarning(AppUpdateInfo.WebsiteUrl);
                ShownUpdateWarning = true;
            }

            if (!ShownExpireWarning && HasExpireWarning && dordeza.Properties.Settings.Default.ShowExpireWarning)
            {
                var wnd = new ExpireWarning(SubscriptionExpireDate);
                ShownExpireWarning = true;
            }

            return 0;
        }
        /// <summary>
        /// Builds the command list and asks the host to create the command group and tabs.
        /// </summary>
        public void PrepareCommandManager()
        {
            using (ResourceIconsHelper icons = new ResourceIconsHelper())
            {
                // Resource icons are extracted to a path containing a {0} size placeholder; each
                // ImageIndex below selects an image from that strip, and several commands share
                // index 0.
                string iconsPath = icons.ExtractWithParameterSpecifier("dordeza.Resources.Icons.dordeza{0}.png", null);
                
                // Visibility flags decide the document types that show each button: FixComponents
                // and MakeIndependentPlus appear only for assemblies, while DxfToBody,
                // AnalyzeReferences and About also appear for drawings. Sort numbers run 0 to 13,
                // then 15 for About.
                List<CommandItem> cg = new List<CommandItem>
                {
                    new CommandItem
                    {
                        Name = "SheetMetalExport",
                        Tooltip = "Sheet Metal Export",
                        Hint = "Export flattened sheet metal drawings",
                        ImageIndex = 0,
                        CommandTabSortNumber = 0,
                        VisibleForDrawings = false,
                        VisibleForParts = true,
                        VisibleForAssemblies = true,
                        OnClick = () => { PrepareSheetMetalExport(); }
                    },
                    new CommandItem
                    {
                        Name = "BoundingBox",
                        Tooltip = "Bounding Box",
                        Hint = "Draw 3D sketch of bounding box and save dimensions",
                        ImageIndex = 1,
                        CommandTabSortNumber = 1,
                        VisibleForDrawings = false,
                        VisibleForParts = true,
                        VisibleForAssemblies = true,
                        OnClick = () => { CalculateBoundingBox(); }
                    },
                    new CommandItem
                    {
                        Name = "BarcodeEncode",
                        Tooltip = "Barcode Encode",
                        Hint = "Calculates barcode for current document based on rules defined by user.",
                        ImageIndex = 2,
                        CommandTabSortNumber = 2,
                        VisibleForDrawings = false,
                        VisibleForParts = true,
                        VisibleForAssemblies = true,
                        OnClick = () => { OpenBarcodeForm(); }
                    },
                    new CommandItem
                    {
                        Name = "ExcelMaterials",
                        Tooltip = "Add/Change Materials",
                        ImageIndex = 4,
                        Hint = "Export to selected format",
                        CommandTabSortNumber = 3,
                        VisibleForDrawings = false,
                        VisibleForParts = true,
                        VisibleForAssemblies = true,
                        OnClick = () => { PrepareExcelMaterials(); }
                    },
                    new CommandItem
                    {
                        Name = "UpdateDesignTables",
                        Tooltip = "Update Design Tables",
                        ImageIndex = 5,
                        Hint = "Update design tables in whole assembly",
                        CommandTabSortNumber = 4,
                        VisibleForDrawings = false,
                        VisibleForParts = true,
                        VisibleForAssemblies = true,
                        OnClick = () =>
                        {
                            UpdateDesignTables();
                        }
                    },
                    new CommandItem
                    {
                        Name = "XmlCameras",
                        Tooltip = "Export/Import Cameras",
                        ImageIndex = 6,
                        Hint = "Export/Import Cameras through the use of XML data",
                        CommandTabSortNumber = 5,
                        VisibleForDrawings = false,
                        VisibleForParts = true,
                        VisibleForAssemblies = true,
                        OnClick = () => { XmlCameras(); }
                    },
                    new CommandItem
                    {
                        Name = "SurfaceToBody",
                        Tooltip = "Surface To Body",
                        ImageIndex = 7,
                        CommandTabSortNumber = 6,
                        Hint = "Specify thickness and create a body from a selected surface",
                        VisibleForDrawings = false,
                        VisibleForParts = true,
                        VisibleForAssemblies = true,
                        OnClick = () =>
                        {
                            SurfaceToBody();
                        }
                    },
                    new CommandItem
                    {
                        Name = "DxfToBody",
                        Tooltip = "DXF To Body",
                        ImageIndex = 8,
                        CommandTabSortNumber = 7,
                        Hint = "Extrude a sketch imported from a DXF",
                        VisibleForDrawings = true,
                        VisibleForParts = true,
                        VisibleForAssemblies = true,
                        OnClick = () =>
                        {
                            DxfToBody();
                        }
                    },
                    new CommandItem
                    {
                        Name = "WeldmentExport",
                        Tooltip = "Weldment Export",
                        ImageIndex = 0,
                        CommandTabSortNumber = 8,
                        Hint = "Export weldment bodies to STEP files",
                        VisibleForDrawings = false,
                        VisibleForParts = true,
                        VisibleForAssemblies = true,
                        OnClick = () =>
                        {
                            PrepareWeldmentExport();
                        }
                    },
                    new CommandItem
                    {
                        Name = "AnalyzeReferences",
                        Tooltip = "Analyze References",
                        ImageIndex = 10,
                        CommandTabSortNumber = 9,
                        Hint = "Analyze references of current document",
                        VisibleForDrawings = true,
                        VisibleForParts = true,
                        VisibleForAssemblies = true,
                        OnClick = () =>
                        {
                            AnalyzeReferences();
                        }
                    },
                    new CommandItem
                    {
                        Name = "FixComponents",
                        Tooltip = "Fix components",
                        ImageIndex = 11,
                        CommandTabSortNumber = 10,
                        Hint = "Fix all components in assembly",
                        VisibleForDrawings = false,
                        VisibleForParts = false,
                        VisibleForAssemblies = true,
                        OnClick = () => { FixComponents(); }
                    },
                    new CommandItem
                    {
                        Name = "ForceRebuild",
                        Tooltip = "Force Rebuild",
                        ImageIndex = 12,
                        CommandTabSortNumber = 11,
                        Hint = "Force Rebuild document and references.",
                        VisibleForDrawings = false,
                        VisibleForParts = true,
                        VisibleForAssemblies = true,
                        OnClick = () => { ForceRebuild(); }
                    },
                    new CommandItem
                    {
                        Name = "MakeIndependentPlus",
                        Tooltip = "Make Independent Plus",
                        ImageIndex = 13,
                        CommandTabSortNumber = 12,
                        Hint = "Make Independent and more",
                        VisibleForDrawings = false,
                        VisibleForParts = false,
                        VisibleForAssemblies = true,
                        OnClick = () => { MakeIndependentPlus(); }
                    },
                    new CommandItem
                    {
                        Name = "AdvancedExport",
                        Tooltip = "Advanced Export",
                        ImageIndex = 14,
                        CommandTabSortNumber = 13,
                        Hint = "Export assembly components to various formats",
                        VisibleForDrawings = false,
                        VisibleForParts = true,
                        VisibleForAssemblies = true,
                        OnClick = () => { AdvancedExport(); }
                    },
                    new CommandItem
                    {
                        Name = "About",
                        Tooltip = "About DORDEZA",
                        ImageIndex = HasWarning ? 9 : 3,
                        CommandTabSortNumber = 15,
                        Hint = "Addin information and changelog",
                        VisibleForDrawings = true,
                        VisibleForParts = true,
                        VisibleForAssemblies = true,
                        OnClick = () =>
                        {
                            ShowAboutForm();
                        }
                    }
                };

                // Runs inside the using block, so the group is created before the icon helper is
                // disposed. ignorePreviousVersion and showInContextMenu are passed explicitly.
                MainCommandGroup = SWInstance.CommandManager.CreateCommandGroupAndTabs(title: "DORDEZA", subTitle: "DORDEZA productivity tools", description: "DORDEZA productivity tools", imagesPath: iconsPath, commands: cg, ignorePreviousVersion: true, showInContextMenu: false);
            }
        }

        /// <summary>
        /// Returns false, after showing and logging the message, if anything throws, including a
        /// failed serial check. In that case no commands or idle handler are registered. Order
        /// matters: the version and settings reset come first, then the expire subscription, serial
        /// check and update check, and only then the command group, whose About icon depends on the
        /// warning flags.
        /// </summary>
        public override bool ConnectToSolidWorks()
        {
            try
            {
                var oldVersion = new Version(string.IsNullOrEmpty(dordeza.Properties.Settings.Default.CurrVersion) ? "0.0.0.0" : dordeza.Properties.Settings.Default.CurrVersion);

                CurrentAssemblyVersion = typeof(DordeZa).Assembly.GetName().Version;

                // restore settings to defaults
                if (CurrentAssemblyVersion.CompareTo(oldVersion) > 0)
                {
                    // BarcodeSettings is saved before Reset and put back afterwards, so user
                    // barcode rules survive an upgrade while every other setting returns to its
                    // default.
                    var b = Settings.Default.BarcodeSettings;
                    Settings.Default.Reset();
                    Settings.Default.CurrVersion = CurrentAssemblyVersion.ToString();
                    Settings.Default.BarcodeSettings = b;
                    Settings.Default.Save();
                }


                // Subscribe before methods that produce expire warnigns
                nordaTra.SWLC.SoonExpireEvent += expireDate =>
                {
                    HasExpireWarning = true;
                    this.SubscriptionExpireDate = expireDate;
                };

                // IsCAMWorksSolids picks which check runs. Either one returns the serial to store,
                // or throws, which ends the connect through the outer catch.
                if (this.IsCAMWorksSolids)
                    Settings.Default.SWSerial = nordaTra.SWLC.checkValidCPDOrThrow(Settings.Default.SWSerial);
                else
                    Settings.Default.SWSerial = nordaTra.SWLC.checkValidSolidworksSerialOrThrow(Settings.Default.SWSerial);

                Settings.Default.Save();

                // Any failure to fetch or parse the update info is swallowed, leaving
                // HasUpdateWarning false; the add-in still connects.
                try
                {
                    AppUpdateInfo = nordaTra.UpdateManager.GetApplicationUpdateInfo("https://www.seldetor.example/downloads/dordeza/dordeZa_Publisher.xml");
                    if (new Version(AppUpdateInfo.LatestVersion) > CurrentAssemblyVersion)
                        HasUpdateWarning = true;
                }
                catch { }

                // Non-short-circuit OR of the two booleans; the result is the same as ||, since
                // both sides are plain fields.
                HasWarning = HasExpireWarning | HasUpdateWarning;

                // Must come after HasWarning is set, because the About command's ImageIndex is
                // read while the list is built.
                PrepareCommandManager();

                // Registered last, so idle warnings only start once connecting has succeeded.
                SWInstance.registerIdleNotifyEventHandler(OnIdleNotify);
            }
            catch (Exception ex)
            {
                // Shown to the user and logged with the exception attached before the method
                // reports failure.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.LogErrorSource(ex.Message, default(Microsoft.Extensions.Logging.EventId), ex);
                return false;
            }
            return true;

        }

        /// <summary>
        /// Disposes the command group and clears the field so a repeat call is harmless, removes
        /// the exception hooks added in AddinSetup, then lets the base class clean up.
        /// </summary>
        public override void Dispose()
        {
            MainCommandGroup?.Dispose();
            MainCommandGroup = null;

            AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
            AppDomain.CurrentDomain.FirstChanceException -= OnFirstChanceException;
            base.Dispose();
        }
        
        public void ShowAboutForm()
        {
            About about = new About(this);
            about.ShowDialog();
        }
        
        /// <summary>
        /// Rebuilds the active document twice, once with each flag value. FixComponents calls this
        /// after fixing components.
        /// </summary>
        public void ForceRebuild()
        {
            ModelDocument model = SWInstance.GetActiveDocument();
            model.ForceRebuild(true);
            model.ForceRebuild(false);
        }

        /// <summary>
        /// Needs at least one selected face in a part or assembly. The face list is handed to the
        /// form, which does the work.
        /// </summary>
        public void SurfaceToBody()
        {
            var doc = SWInstance.GetActiveDocument();

            if (doc.IsPart || doc.IsAssembly)
            {
                var selectedFaces = doc.GetSelectedFaces();
                // An empty selection shows a warning and stops before any form opens.
                if (selectedFaces.Count == 0)
                {
                    MessageBox.Show("Please select one or more surfaces.", "SELDETOR Tools - Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                SurfaceToBodyForm f = new SurfaceToBodyForm(doc, selectedFaces);
                f.ShowDialog();
            }
            else
            {
                MessageBox.Show("Opened document is not a part or assembly!", "SELDETOR Tools - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
  
        /// <summary>
        /// Only checks the document type. The form receives the add-in itself and finds its own
        /// document.
        /// </summary>
        public void DxfToBody()
        {
            var doc = SWInstance.GetActiveDocument();

            if (doc.IsPart || doc.IsAssembly)
            {
                DxfToBodyForm f = new DxfToBodyForm(this);
                f.ShowDialog();
            }
            else
            {
                MessageBox.Show("Opened document is not a part or assembly!", "SELDETOR Tools - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Unlike the other tools, this form is modeless and owned by the host's main window.
        /// </summary>
        public void XmlCameras()
        {
            var doc = SWInstance.GetActiveDocument();

            if (doc.IsPart || doc.IsAssembly)
            {
                XmlCameraForm f = new XmlCameraForm(this);
                // The new form is not yet shown, so it is not in OpenForms; only earlier camera
                // windows are closed, leaving one open at a time.
                System.Windows.Forms.Application.OpenForms.OfType<XmlCameraForm>().ToList().ForEach(of => { of.Close(); });
                // Wraps the host's main window handle as the owner so the form stays above the
                // host.
                f.Show(Control.FromHandle((IntPtr)SWInstance.GetMainHWnd()));
            }
            else
            {
                MessageBox.Show("Opened document is not a part or assembly!", "SELDETOR Tools - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same pattern as the other form commands: a part or assembly opens a modal form bound to
        /// the add-in, and anything else shows an error.
        /// </summary>
        public void PrepareExcelMaterials()
        {
            var doc = SWInstance.GetActiveDocument();

            if (doc.IsPart || doc.IsAssembly)
            {
                ExcelMaterialForm f = new ExcelMaterialForm(this);
                f.ShowDialog();
            }
            else
            {
                MessageBox.Show("Opened document is not a part or assembly!", "SELDETOR Tools - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Modal sheet-metal export form for parts and assemblies.
        /// </summary>
        public void PrepareSheetMetalExport()
        {
            var doc = SWInstance.GetActiveDocument();

            if (doc.IsPart || doc.IsAssembly)
            {
                SheetMetalExportForm f = new SheetMetalExportForm(this);
                f.ShowDialog();
            }
            else
            {
                MessageBox.Show("Opened document is not a part or assembly!", "SELDETOR Tools - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Modal weldment export form for parts and assemblies.
        /// </summary>
        public void PrepareWeldmentExport()
        {
            var doc = SWInstance.GetActiveDocument();

            if (doc.IsPart || doc.IsAssembly)
            {
                WeldmentExportForm f = new WeldmentExportForm(this);
                f.ShowDialog();
            }
            else
            {
                MessageBox.Show("Opened document is not a part or assembly!", "SELDETOR Tools - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Draws a 3D sketch box and writes X, Y and Z lengths as custom properties. An assembly
        /// gets a single box around everything and unprefixed property names. A part gets one box
        /// and one set of properties per visible body, named after the body. Any failure shows one
        /// error message and skips the success message.
        /// </summary>
        public void CalculateBoundingBox()
        {
            var swDoc = SWInstance.GetActiveDocument();
            
            try
            {
                if (swDoc.IsAssembly)
                {
                    // With one configuration the name is empty, which targets the document-level
                    // custom properties; otherwise the active configuration's properties are used.
                    var configName = swDoc.GetConfigurationCount() > 1 ? swDoc.ConfigurationManager.ActiveConfiguration.Name : "";
                    var boundingBoxCoords = (swDoc as AssemblyDocument).GetBox(false, false);

                    // The document title becomes the sketch suffix, so reruns replace the same
                    // 3DBoundingBox(title) sketch.
                    string[] sizeNames = DrawBoundingBox(swDoc, boundingBoxCoords, swDoc.Title);
                    if(sizeNames != null)
                    {
                        var customProps = swDoc.GetCustomPropertyManager(configName);
                        customProps.AddOrUpdate("3D Bounding Box X length", sizeNames[0]);
                        customProps.AddOrUpdate("3D Bounding Box Y length", sizeNames[1]);
                        customProps.AddOrUpdate("3D Bounding Box Z length", sizeNames[2]);
                        customProps.AddOrUpdate("3D Bounding Box XxYxZ length", sizeNames[0] + "x" + sizeNames[1] + "x" + sizeNames[2]);
                    }
                }

                if (swDoc.IsPart)
                {
                    // Only visible bodies are measured; hidden bodies get neither a sketch nor
                    // properties.
                    var bodies = (swDoc as PartDocument).GetAllVisibleBodies();
                    var configName = swDoc.GetConfigurationCount() > 1 ? swDoc.ConfigurationManager.ActiveConfiguration.Name : "";

                    for (int i = 0; i < bodies.Count; i++)
                    {
                        var body = bodies[i];
                        var boundingBoxCoords = body.BodyBox;

                        string[] sizeNames = DrawBoundingBox(swDoc, boundingBoxCoords, body.Name);
                        if (sizeNames != null)
                        {
                            var customProps = swDoc.GetCustomPropertyManager(configName);
                            // Both branches write the same keys, each including the body name, so
                            // even a single body's properties carry its name.
                            if (bodies.Count != 1)
                            {
                                customProps.AddOrUpdate("3D Bounding Box (" + body.Name + ") X length", sizeNames[0]);
                                customProps.AddOrUpdate("3D Bounding Box (" + body.Name + ") Y length", sizeNames[1]);
                                customProps.AddOrUpdate("3D Bounding Box (" + body.Name + ") Z length", sizeNames[2]);
                                customProps.AddOrUpdate("3D Bounding Box (" + body.Name + ") XxYxZ length", sizeNames[0] + "x" + sizeNames[1] + "x" + sizeNames[2]);
                            }
                            else
                            {
                                customProps.AddOrUpdate("3D Bounding Box (" + body.Name + ") X length", sizeNames[0]);
                                customProps.AddOrUpdate("3D Bounding Box (" + body.Name + ") Y length", sizeNames[1]);
                                customProps.AddOrUpdate("3D Bounding Box (" + body.Name + ") Z length", sizeNames[2]);
                                customProps.AddOrUpdate("3D Bounding Box (" + body.Name + ") XxYxZ length", sizeNames[0] + "x" + sizeNames[1] + "x" + sizeNames[2]);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches exceptions from the drawing step, which DrawBoundingBox rethrows with
                // its own prefix.
                MessageBox.Show("An error has occured: " + ex.Message, "DORDEZA", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            MessageBox.Show("Bounding Box calculated. X, Y and Z lengths saved to custom properties.", "DORDEZA", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Draws a twelve-edge wireframe box in a new 3D sketch and returns its side lengths as
        /// user-unit strings. Coordinates are used in pairs: indexes 0 and 3 bound the first axis,
        /// 1 and 4 the second, 2 and 5 the third.
        /// </summary>
        private string[] DrawBoundingBox(ModelDocument swModel, double[] boundingBoxCoords, string bodyName = null)
        {
            try
            {
                var boundingBoxString = "3DBoundingBox" + (bodyName != null ? "(" + bodyName + ")" : "");
                // An earlier sketch with the same name is selected and deleted first, so running
                // the command again replaces the box instead of adding a duplicate.
                var deleteFeature = swModel.FeatureByName(boundingBoxString);

                if (deleteFeature != null)
                {
                    deleteFeature.Select(false, 0);
                    swModel.DeleteSelection(true, true);
                }

                var skctchMgr = swModel.SketchManager;

                var skt = skctchMgr.Create3DSketch();
                swModel.BeginEditSketch(skt);

                // Adding entities straight to the database with display off keeps the new points
                // from snapping to existing geometry. Both settings are restored after the last
                // line.
                skctchMgr.AddToDB = true;
                skctchMgr.DisplayWhenAdded = false;

                // Corners 0 to 3 lie on the low second-axis coordinate (index 1) and corners 4 to
                // 7 on the high one (index 4), in matching order. This lets edges 0 to 3 form the
                // bottom rectangle, 4 to 7 the verticals and 8 to 11 the top rectangle.
                SketchPoint[] sketchPoints = new SketchPoint[8];

                sketchPoints[0] = skctchMgr.CreatePoint(boundingBoxCoords[3], boundingBoxCoords[1], boundingBoxCoords[5]);
                sketchPoints[1] = skctchMgr.CreatePoint(boundingBoxCoords[0], boundingBoxCoords[1], boundingBoxCoords[5]);
                sketchPoints[2] = skctchMgr.CreatePoint(boundingBoxCoords[0], boundingBoxCoords[1], boundingBoxCoords[2]);
                sketchPoints[3] = skctchMgr.CreatePoint(boundingBoxCoords[3], boundingBoxCoords[1], boundingBoxCoords[2]);
                sketchPoints[4] = skctchMgr.CreatePoint(boundingBoxCoords[3], boundingBoxCoords[4], boundingBoxCoords[5]);
                sketchPoints[5] = skctchMgr.CreatePoint(boundingBoxCoords[0], boundingBoxCoords[4], boundingBoxCoords[5]);
                sketchPoints[6] = skctchMgr.CreatePoint(boundingBoxCoords[0], boundingBoxCoords[4], boundingBoxCoords[2]);
                sketchPoints[7] = skctchMgr.CreatePoint(boundingBoxCoords[3], boundingBoxCoords[4], boundingBoxCoords[2]);

                // Edge 0 joins corners that differ only in the first coordinate, edge 4 only in
                // the second and edge 1 only in the third. For a box of [0,0,0, 0.2,0.1,0.05]
                // those lengths are 0.2, 0.1 and 0.05.
                SketchSegment[] sketchSegments = new SketchSegment[12];

                sketchSegments[0] = skctchMgr.CreateLine(sketchPoints[0].X, sketchPoints[0].Y, sketchPoints[0].Z, sketchPoints[1].X, sketchPoints[1].Y, sketchPoints[1].Z, false);
                sketchSegments[1] = skctchMgr.CreateLine(sketchPoints[1].X, sketchPoints[1].Y, sketchPoints[1].Z, sketchPoints[2].X, sketchPoints[2].Y, sketchPoints[2].Z, false);
                sketchSegments[2] = skctchMgr.CreateLine(sketchPoints[2].X, sketchPoints[2].Y, sketchPoints[2].Z, sketchPoints[3].X, sketchPoints[3].Y, sketchPoints[3].Z, false);
                sketchSegments[3] = skctchMgr.CreateLine(sketchPoints[3].X, sketchPoints[3].Y, sketchPoints[3].Z, sketchPoints[0].X, sketchPoints[0].Y, sketchPoints[0].Z, false);
                sketchSegments[4] = skctchMgr.CreateLine(sketchPoints[0].X, sketchPoints[0].Y, sketchPoints[0].Z, sketchPoints[4].X, sketchPoints[4].Y, sketchPoints[4].Z, false);
                sketchSegments[5] = skctchMgr.CreateLine(sketchPoints[1].X, sketchPoints[1].Y, sketchPoints[1].Z, sketchPoints[5].X, sketchPoints[5].Y, sketchPoints[5].Z, false);
                sketchSegments[6] = skctchMgr.CreateLine(sketchPoints[2].X, sketchPoints[2].Y, sketchPoints[2].Z, sketchPoints[6].X, sketchPoints[6].Y, sketchPoints[6].Z, false);
                sketchSegments[7] = skctchMgr.CreateLine(sketchPoints[3].X, sketchPoints[3].Y, sketchPoints[3].Z, sketchPoints[7].X, sketchPoints[7].Y, sketchPoints[7].Z, false);
                sketchSegments[8] = skctchMgr.CreateLine(sketchPoints[4].X, sketchPoints[4].Y, sketchPoints[4].Z, sketchPoints[5].X, sketchPoints[5].Y, sketchPoints[5].Z, false);
                sketchSegments[9] = skctchMgr.CreateLine(sketchPoints[5].X, sketchPoints[5].Y, sketchPoints[5].Z, sketchPoints[6].X, sketchPoints[6].Y, sketchPoints[6].Z, false);
                sketchSegments[10] = skctchMgr.CreateLine(sketchPoints[6].X, sketchPoints[6].Y, sketchPoints[6].Z, sketchPoints[7].X, sketchPoints[7].Y, sketchPoints[7].Z, false);
                sketchSegments[11] = skctchMgr.CreateLine(sketchPoints[7].X, sketchPoints[7].Y, sketchPoints[7].Z, sketchPoints[4].X, sketchPoints[4].Y, sketchPoints[4].Z, false);

                // Naming the sketch before EndEditSketch is what lets FeatureByName find it on the
                // next run.
                skt.Name = boundingBoxString;
                // Restores the sketch manager to normal so later interactive sketching is not
                // affected.
                skctchMgr.DisplayWhenAdded = true;
                skctchMgr.AddToDB = false;

                swModel.EndEditSketch(skt);
                swModel.ClearSelection();


                // Lengths are read from the created segments and converted to strings in the
                // document's length unit. The return order is X, Y, Z, matching the property names
                // the caller writes.
                var xSide = swModel.GetUserLengthUnit(sketchSegments[0].Length);
                var ySide = swModel.GetUserLengthUnit(sketchSegments[4].Length);
                var zSide = swModel.GetUserLengthUnit(sketchSegments[1].Length);

                return new string[] { xSide, ySide, zSide };

            }
            catch(Exception ex)
            {
                // Rewrapped with a prefix; only the message text is kept, not the inner exception.
                throw new Exception("Error drawing bounding box sketch: " + ex.Message);
            }
        }

        /// <summary>
        /// Modal barcode rule editor bound to the add-in.
        /// </summary>
        public void OpenBarcodeForm()
        {
            BarcodeSettingsForm barcodeForm = new BarcodeSettingsForm(this);
            barcodeForm.ShowDialog();
        }

        /// <summary>
        /// Reads name/value pairs from a chosen Excel sheet and pushes them into the design tables
        /// of every unique component and then of the active document, saving each. Cancelling the
        /// file dialog or any check failure returns without changes. An exception shows the message
        /// and ends the progress bar.
        /// </summary>
        public void UpdateDesignTables()
        {
            try
            {

                var doc = SWInstance.GetActiveDocument();
                // A null document or a drawing stops before the file dialog opens.
                if(doc == null || doc.IsDrawing) 
                {
                    MessageBox.Show("Open part or assembly.");
                    return;
                }

                var fd = new OpenFileDialog();
                fd.Filter = "Excel Files (*.xls, *.xlsx)|*.xls;*.xlsx";
                string excelFilePath;

                if (fd.ShowDialog() == DialogResult.OK)
                    excelFilePath = fd.FileName;
                else
                    return;

                // Filled from the workbook before any model is touched. Excel is opened hidden and
                // closed by the using blocks before the design tables are edited.
                Dictionary<string, object> paramValueMap = new Dictionary<string, object>();
                using (var excel = new EXCEL_API.Application(false))
                {
                    excel.Visible = false;
                    using (var wb = excel.OpenWorkbook(excelFilePath))
                    {
                        Worksheet ws = wb.ActiveSheet;
                        // Column positions are found by header text in row 1, so the columns may
                        // be in any order, but both headers must be spelled exactly.
                        var varNameColumn = ws.GetRow(1).FindFirst("Parameter");
                        var varValueColumn = ws.GetRow(1).FindFirst("Vrednost");

                        if (varNameColumn == null || varValueColumn == null)
                        {
                            MessageBox.Show("Failed to find columns 'Parameter' and 'Vrednost' when reading excel file");
                            return;
                        }


                        var varNames = ws.GetColumn(varNameColumn.ColumnIx);
                        var varValues = ws.GetColumn(varValueColumn.ColumnIx);

                        // Both columns must span the same number of rows, so that index i in each
                        // refers to the same spreadsheet row.
                        if (varNames.RowCount != varValues.RowCount)
                        {
                            MessageBox.Show("'Parameter' and 'Vrednost' columns should match in size");
                            return;
                        }

                        String[] varNamesData = varNames.GetStringValues();
                        Object[] varValuesData = varValues.GetValues();
                        // Starts at 1 to skip the header cell in element 0.
                        for (int i = 1; i < varNamesData.Length; i++)
                        {
                            var varName = varNamesData[i];
                            var varValue = varValuesData[i];
                            // Null names are skipped, and on duplicate names the first row wins.
                            // For example, a second Width row is ignored if Width already
                            // appeared.
                            if (varName != null && !paramValueMap.ContainsKey(varName))
                                paramValueMap.Add(varName, varValue);
                        }
                        
                    }
                }
                // A part has no component list. Its total is 0 and only the final document update
                // runs.
                var compList = doc.IsAssembly ? (doc as AssemblyDocument).GetUniqueComponents(false, false) : null;
                int total = doc.IsAssembly ? compList.Count + 1 : 0;

                UserProgressBar progress = SWInstance.GetProgressBar();
                var progressMsg = "{0}/{1} Updating design table for {2}";
                progress.Start(0, total, "");
                // Step 1 is the active document itself. Components take steps 2 to Count+1, so
                // three components give a total of 4.
                progress.UpdateProgress(1);
                progress.UpdateTitle(string.Format(progressMsg, 1, total, doc.FileName));
                // First parts
                if (compList != null)
                {
                    for (int i = 0; i < compList.Count; i++)
                    {
                        var comp = compList[i];
                        if (comp.ModelDocument == null)
                            continue;

                        // Offset by two, because step 1 is the top document and i starts at 0.
                        // Components without a loaded model are skipped, but their step numbers
                        // are still used up.
                        int position = i + 2;
                        progress.UpdateProgress(position);
                        progress.UpdateTitle(string.Format(progressMsg, position, total, comp.ModelDocument.FileName));

                        // Each component is activated, updated, saved and closed in turn. The
                        // using block disposes the handle after the close.
                        using (var file = SWInstance.ActivateDoc(comp.ModelDocument.PathName, true))
                        {
                            UpdateDesignTableExcelReferences(file, paramValueMap);
                            file.Save(1);
                            SWInstance.CloseDoc(file.Title);
                        }
                    }
                }

                // Then for assembly
                SWInstance.ActivateDoc(doc.PathName);
                // The active document was reactivated on the line above, because activating and
                // closing the components changed which document is active.
                UpdateDesignTableExcelReferences(doc, paramValueMap);
                doc.Save(1);
                progress.End();
                
                MessageBox.Show("Design tables updated.");
            }
            catch (Exception ex)
            {
                // Ends the progress bar so a failure partway through does not leave it running.
                MessageBox.Show("Unknow error: " + ex.Message);
                SWInstance.GetProgressBar().End();
            }
        }

        /// <summary>
        /// Writes mapped values into the model's design table sheet. Row 1 of the used range holds
        /// the parameter names, and values go to row 3 of the same column. Models without a design
        /// table, or whose table cannot be opened for editing, are left untouched.
        /// </summary>
        void UpdateDesignTableExcelReferences(ModelDocument modelDoc, Dictionary<string, object> parameterMap)
        {
            var designTable = modelDoc.GetDesignTable();
            if (designTable == null) return;
            object es = designTable.EditTable(false);
            if (es == null)
                return;

            // EditTable returns the Excel worksheet that is being edited. It is wrapped so the
            // same worksheet helpers as in UpdateDesignTables can be used.
            var ws = new EXCEL_API.Worksheet(es as Microsoft.Office.Interop.Excel.Worksheet);
            ws.Application.Visible = false;
            var headerRow = ws.GetUsedRange().GetRow(1);
            var valueRow = ws.GetRow(3);
            // Column 1 is skipped and only header names found in the map are written. Example: if
            // B1 is Width and the map has Width → 50, then B3 becomes 50.
            for (int i = 2; i <= headerRow.ColumnCount; i++)
            {
                var paramName = headerRow.GetValue<string>(i);
                if (string.IsNullOrEmpty(paramName)) continue;
                // The lookup is case-sensitive, so a header must match the Excel name exactly.
                if (parameterMap.ContainsKey(paramName))
                    valueRow.SetValue(i, (dynamic)parameterMap[paramName]);
            }

            // Applies the edited sheet back to the model; without it the edits stay in the open
            // table.
            designTable.UpdateTable();
        }

        /// <summary>
        /// Works only when the active document is a drawing. It saves the first weldment cut list
        /// table it finds as an .xlsx next to the drawing, named after the drawing's PartName, and
        /// stops at that first match.
        /// </summary>
        public void SketchToGarmelio()
        {
            var doc = SWInstance.GetActiveDocument();
            var dwg = doc as DrawingDocument;

            foreach (Feature feature in dwg.FeatureManager.GetFeatures(true))
            {
                if (feature.TypeName.Equals("WeldmentTableFeat"))
                {
                    // First() throws if the feature has no table annotations.
                    var table = SW_API.FeatureData.WeldmentCutListFeature.FromFeature(feature).GetTableAnnotations().First();
                    var outputPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(doc.PathName), dwg.PartName + ".xlsx");
                    table.SaveAsText(outputPath, "", false);
                    return;
                }
            }
        }

        /// <summary>
        /// Opens the reference analysis window for the active document's path. The window is shown
        /// modeless first and then parented to the host's main window.
        /// </summary>
        public void AnalyzeReferences()
        {
            var root = new MainWindow(SWInstance.GetActiveDocument().PathName);
            if (root != null)
            {
                root.Show();
                Helpers.SetWpfParentWindowHandle(root, SWInstance.GetMainHWnd());
            }
        }

        /// <summary>
        /// Fixes every component of the active assembly and force-rebuilds it, with a wait cursor
        /// meanwhile. A non-assembly returns quietly, and any exception becomes a single error
        /// message.
        /// </summary>
        public void FixComponents()
        {
            // The previous cursor is kept and restored in finally, including on the early return
            // for non-assemblies.
            var cursor = System.Windows.Input.Mouse.OverrideCursor;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            try
            {
                var model = SWInstance.GetActiveDocument();
                var asm = model as AssemblyDocument;
                if (asm == null) { return; }

                // The helper wraps the fix and rebuild and is disposed right after them, even on
                // failure.
                using (new AddinExecutionHelper(SWInstance, model, true, true, true))
                {
                    asm.FixAllComponent();
                    ForceRebuild();
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Failed to fix components.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                System.Windows.Input.Mouse.OverrideCursor = cursor;
            }
        }

        /// <summary>
        /// Only constructs the model with the host instance. Nothing else happens here, and the
        /// object is not kept.
        /// </summary>
        public void MakeIndependentPlus()
        {
            MakeIndependentPlus.MakeIndependentPlusModel model = new MakeIndependentPlus.MakeIndependentPlusModel(SWInstance);
        }

        /// <summary>
        /// Constructs the exporter with the host instance and does not keep it.
        /// </summary>
        public void AdvancedExport()
        {
            AdvancedExport.AdvancedExporter exporter = new AdvancedExport.AdvancedExporter(SWInstance);
        }

        /// <summary>
        /// Constructs the tool object with the host instance; no button in the command list calls
        /// this.
        /// </summary>
        public void BatchTabAndSlot()
        {
            BatchTabAndSlot batchTabAndSlot = new BatchTabAndSlot(SWInstance);
        }

        /// <summary>
        /// Renames each unique component file of the active assembly to Poz-1, Poz-2 and so on,
        /// then saves the assembly.
        /// </summary>
        public void RenameParts()
        {
            var doc = SWInstance.GetActiveDocument();
            // One component a file: a part used in several configurations is renamed once.
            var comps = (doc as AssemblyDocument).GetUniqueComponents(false, true).GroupBy(c => c.PathName.ToLowerInvariant()).Select(g => g.First());
            var fails = 0;
            var n = 1;
            foreach (var comp in comps)
            {
                try
                {
                    // A rename that throws is counted and skipped. The remaining components still
                    // get their numbers.
                    doc.RenameComponent(comp, "Poz-" + n.ToString());
                }
                catch (Exception)
                {
                    fails++;
                }
                // Incremented even after a failed rename, so numbers follow the component order
                // and a failure leaves a gap.
                n++;
            }
            doc.Save(5);
        }

        /// <summary>
        /// Splits the active part along a feature named SPLIT-PLANE and saves each visible solid
        /// body as its own part in a sub-folder named after the body. It then renders a .jpg of
        /// each saved part and names the split feature Save bodiesN. Every failed check throws a
        /// message that is shown in the catch.
        /// </summary>
        public void SaveBodies()
        {
            try
            {
                var doc = SWInstance.GetActiveDocument();

                // Bodies can only be saved from a part, and a saved file is needed because the
                // output folders are created beside it.
                if (!doc.IsPart)
                    throw new Exception("Cannot save bodies. Bodies can be saved only in part document!");

                var path = doc.PathName;

                if (string.IsNullOrEmpty(path))
                    throw new Exception("Please save document first!");

                var swPart = doc as PartDocument;

                var root = Path.GetDirectoryName(path);
                // Nothing happens, not even a message, when the part has no solid bodies.
                var bodies = swPart.GetAllSolidBodies();

                if (bodies.Any())
                {
                    var paths = new List<string>();
                    foreach (var body in bodies)
                    {
                        // A hidden body gets no save path, so the paths stay in step with the split bodies.
                        if (!body.Visible) { paths.Add(""); continue; }

                        var name = body.Name;
                        name = Helpers.RemoveIlegalFileNameChars(name);

                        var fileName =  name + ".SLDPRT";
                        var dirName = Path.Combine(root, name);

                        if (!Directory.Exists(dirName))
                            Directory.CreateDirectory(dirName);

                        paths.Add(Path.Combine(dirName, fileName));
                    }

                    // The split tool must be a feature named exactly SPLIT-PLANE; without it
                    // nothing is split.
                    var splitPlanne = doc.FeatureByName("SPLIT-PLANE");
                    if (splitPlanne == null)
                        throw new Exception("Failed to select \"SPLIT-PLANE\"");

                    // The split must yield as many bodies as were listed above, or the save paths
                    // would be matched to the wrong bodies.
                    var preSplitBodies = doc.FeatureManager.PreSplitBody(new[] { splitPlanne.AsEntity() });

                    if (!preSplitBodies.Any())
                        throw new Exception("PreSplitBody failed!");

                    if (preSplitBodies.Count() != bodies.Count)
                        throw new Exception("PreSplitBody count mismatch!");

                    var bodyList = new SW_API.Body[preSplitBodies.Count()];
                    var origins = new SW_API.Vertex[preSplitBodies.Count()];
                    var arraySplitPaths = new string[preSplitBodies.Count()];

                    for (int i = 0; i < preSplitBodies.Count(); i++)
                    {
                        bodyList[i] = preSplitBodies.ElementAt(i);
                        // A null origin per body leaves the origin choice for the new parts to the
                        // split.
                        origins[i] = null;
                        arraySplitPaths[i] = paths[i];
                    }

                    PostSplitBodyOptions options = new PostSplitBodyOptions
                    {
                        BodiesToMark = bodyList,
                        Origins = origins,
                        SavePaths = arraySplitPaths,
                        ConsumeCut = false
                    };


                    // A null result means the split failed and no part files should be assumed
                    // written.
                    var postSplitResult = doc.FeatureManager.PostSplitBody(options);

                    if (postSplitResult == null)
                        throw new Exception("PostSplitBody failed!");

                    // Scans the whole folder tree under the part's directory, so parts that were
                    // already there are processed too.
                    ProcessBodiesModelDoc(root);

                    // Finds the first unused number. If Save bodies1 and Save bodies2 exist, the
                    // new feature becomes Save bodies3.
                    var set = "Save bodies";
                    int idx = 1;
                    var featInTree = swPart.FeatureByName(set + idx.ToString());
                    while (featInTree != null)
                    {
                        idx++;
                        featInTree = swPart.FeatureByName(set + idx.ToString());
                    }

                    postSplitResult.Name = set + idx.ToString();

                    MessageBox.Show("Active document exported successfully!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens each .SLDPRT found in leaf folders under the directory, zooms to fit, saves a .jpg
        /// beside it with the same base name and saves the part. A failed image save only warns and
        /// goes on to the next part.
        /// </summary>
        public void ProcessBodiesModelDoc(string workingDirectory)
        {
            List<string> splitOriginalPathList = new List<string>();
            // Collects paths first, so files written while processing do not change the list.
            TraverseDirectoryPath(workingDirectory, "*.SLDPRT", splitOriginalPathList);

            foreach (var path in splitOriginalPathList)
            {
                using (var modelDoc = SWInstance.OpenDoc(path, "", true))
                {
                    modelDoc.ZoomToFit();
                    var success = modelDoc.SaveAs(Path.ChangeExtension(path, ".jpg"), 1);
                    if (!success)
                        MessageBox.Show("Failed to save body image!\r\nPart: \"" + path + "\"\r\n", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    modelDoc.Save(1);
                }
            }
        }

        /// <summary>
        /// Recursively collects files that match the filter, but only from leaf folders. A folder
        /// that has sub-folders contributes only through them, so root/a.SLDPRT is skipped while
        /// root/A/a.SLDPRT is collected.
        /// </summary>
        private void TraverseDirectoryPath(string rootDir, string filter, List<string> splitModelDocPathList)
        {
            if (Directory.Exists(rootDir))
            {
                var dirInfo = new DirectoryInfo(rootDir);
                var subdirectories = dirInfo.GetDirectories();
                // A missing directory adds nothing.
                if (subdirectories.Length == 0)
                {
                    var files = dirInfo.GetFileSystemInfos(filter);
                    for (int i = 0; i < files.Length; i++)
                    {
                        // Skips names starting with "~$", such as temporary lock files, by
                        // comparing the first two characters.
                        if (string.Compare((files[i].Name[0].ToString() + files[i].Name[1].ToString()), "~$") != 0)
                        {
                            var fileFullName = files[i].FullName;
                            // Duplicate full paths are added only once.
                            if (!splitModelDocPathList.Contains(fileFullName))
                            {
                                splitModelDocPathList.Add(fileFullName);
                            }
                        }
                    }

                    return;
                }
                // Each sub-folder is searched the same way; files directly in this folder are
                // ignored.
                foreach (var subdirectory in subdirectories)
                {
                    TraverseDirectoryPath(subdirectory.FullName, filter, splitModelDocPathList);
                }
            }
        }

        /// <summary>
        /// Checks step by step for an active document, the simulation add-in, its active document,
        /// its study manager and at least one study, showing a message and returning at the first
        /// missing piece. Otherwise it opens the export form with every study name listed.
        /// </summary>
        public void ExportSimulations()
        {
            try
            {
                var model = this.SWInstance.GetActiveDocument();

                if (model == null)
                {
                    MessageBox.Show("No opened documents.");
                    return;
                }
                
                // Returns null when the simulation add-in is not available.
                var cosmosWorks = this.SWInstance.GetCosWorks();
                if (cosmosWorks == null)
                {
                    MessageBox.Show("SW Simulation not found.");
                    return;
                }

                var cwModel = cosmosWorks.ActiveDoc;
                if (cwModel == null)
                {
                    MessageBox.Show("Error exporting simulations.");
                    return;
                }

                var studyMan = cwModel.StudyManager;

                if (studyMan == null)
                {
                    MessageBox.Show("Error exporting simulations.");
                    return;
                }

                if (studyMan.StudyCount == 0)
                {
                    MessageBox.Show("No studies to export.");
                    return;
                }

                var cwDoc = model.PathName;
                var cwDocDir = Path.GetDirectoryName(cwDoc);

                // The form gets the study manager and the model's folder, which it receives as the
                // base directory for export.
                var simulationForm = new SimulationForm(studyMan, cwDocDir);

                // Study names are added in index order, so list box position i matches
                // GetStudy(i).
                for (int i = 0; i < studyMan.StudyCount; i++)
                {
                    var study = studyMan.GetStudy(i);
                    simulationForm.simulationListBox.Items.Add(study.Name);
                }

                simulationForm.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            
        }
    }
}
