/*
 * COM-visible add-in entry point for the SolidWorks host. Static register and unregister hooks
 * write or delete the registry keys that let the host list the add-in and start it automatically.
 * Each instance forwards the host's connect, disconnect and command callbacks to a DordeZa object
 * held in AddinIntegration. The constructor installs an assembly resolver that loads dependent
 * DLLs from the add-in's own folder, and Dispose removes it. ConnectToSW must succeed before any
 * Callback method is called, since AddinIntegration stays null until then and again after
 * DisconnectFromSW.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SolidWorks.Interop.swpublished;
using SolidWorksTools;
using SolidWorksTools.File;

namespace dordeza
{
    /// <summary>
    /// This GUID, in braces form, is the final key name in every registry path written and deleted
    /// below.
    /// </summary>
    [Guid("157a1753-71b3-3db8-8b5b-3f4dd77a6a64"), ComVisible(true)]
    [SwAddinAttribute(Description = AddInDescription, LoadAtStartup = true, Title = AddInTitle)]
    public class DordeZaProxy : ISwAddin, IDisposable
    {
        /// <summary>
        /// Both constants feed the SwAddinAttribute above, and registration copies them into the
        /// Title and Description registry values.
        /// </summary>
        public const string AddInDescription = "SOLIDWORKS Tools by SELDETOR d.o.o.";
        public const string AddInTitle = "DORDEZA";

        /// <summary>
        /// Runs during COM registration of the assembly. It registers for all SolidWorks versions
        /// (0) and also writes the camWorksVersion key for 2025; an assembly named Foo gives the
        /// icon path Resources\Foo.png, relative to the DLL.
        /// </summary>
        [ComRegisterFunction]
        protected static void ComRegister(Type t)
        {
            // relative path from the dll location to the users addin icon
            string addinIconPath = @"Resources\" + Assembly.GetExecutingAssembly().GetName().Name + ".png";

            ComRegister(t, 0, addinIconPath, 2025);
        }

        /// <summary>
        /// Provides COM Registration of the class with an option for solidworks version
        /// a custom addin icon located at the path provided
        /// Use this function in place of the ComRegisterAttribute if you want to ensure
        /// that your addin will load against a specific version of solidworks or on a system
        /// with multiple versions of solidworks installed
        /// </summary>
        /// <param name="t">Type of the class to register</param>
        /// <param name="solidWorksVersion">(Optional) Version of SolidWorks to register the class for. 0 = All versions (default)</param>
        protected static void ComRegister(Type t, int solidWorksVersion = 0, string addinIconPath = "", int camWorksVersion = 0)
        {

            // Takes the first SwAddinAttribute found on the type; Title, Description and
            // LoadAtStartup are all read from it.
            SwAddinAttribute attrib = null;

            foreach (System.Attribute att in t.GetCustomAttributes(false))
            {
                if (att is SwAddinAttribute)
                {
                    attrib = att as SwAddinAttribute;
                    break;
                }
            }

            try
            {
                string keyPrefix = t.Assembly.Location;
                Console.WriteLine("Registering " + keyPrefix);

                string keyname;
                // A value of 0 writes the version-independent AddIns key; any other value targets
                // that version's subtree, e.g. 2024 gives SOFTWARE\SolidWorks\SolidWorks
                // 2024\AddIns\{guid}.
                if (solidWorksVersion == 0)
                {
                    keyname = $@"SOFTWARE\SolidWorks\AddIns\{t.GUID:b}";
                }
                else
                {
                    keyname = $@"SOFTWARE\SolidWorks\SolidWorks {solidWorksVersion}\AddIns\{t.GUID:b}";
                }

                using (var addinkey = Registry.LocalMachine.CreateSubKey(keyname))
                {
                    addinkey.SetValue(null, 0);
                    addinkey.SetValue("Title", attrib.Title);
                    addinkey.SetValue("Description", attrib.Description);
                    if (!string.IsNullOrEmpty(addinIconPath))
                    {
                        addinkey.SetValue("Icon Path", addinIconPath);
                    }
                }

                keyname = $@"Software\SolidWorks\AddInsStartup\{t.GUID:b}";
                using (var addinkey = Registry.CurrentUser.CreateSubKey(keyname))
                {
                    // LoadAtStartup true is stored as DWord 1 and false as 0, under
                    // HKEY_CURRENT_USER, so this start-up setting applies only to the user who
                    // runs registration.
                    addinkey.SetValue(null, Convert.ToInt32(attrib.LoadAtStartup), RegistryValueKind.DWord);
                }
                Console.WriteLine("COM Registration successful. '" + attrib.Title + "' : '" + attrib.Description + "'");

                // CAMWorks registration
                if (camWorksVersion > 0)
                {
                    // This key is written only for a positive camWorksVersion; the number appears
                    // twice in the path, and the key's default value is 1 rather than the 0 used
                    // above.
                    keyname = $@"SOFTWARE\CAMWorksSolids{camWorksVersion}\SOLIDWORKS {camWorksVersion}\AddIns\{t.GUID:b}";
                    using (var addinkeyCAMWorks = Registry.LocalMachine.CreateSubKey(keyname))
                    {
                        addinkeyCAMWorks.SetValue(null, 1);
                        addinkeyCAMWorks.SetValue("Title", attrib.Title);
                        addinkeyCAMWorks.SetValue("Description", attrib.Description);
                        if (!string.IsNullOrEmpty(addinIconPath))
                        {
                            addinkeyCAMWorks.SetValue("Icon Path", addinIconPath);
                        }
                        Console.WriteLine("CAMWorks Solids COM Registration successful. '" + attrib.Title + "' : '" + attrib.Description + "'");
                    }
                }
                
            }
            catch (Exception ex)
            {
                // The error is logged and then rethrown, so the registration itself fails.
                Console.WriteLine(string.Format("COM Registration error. {0}", ex));
                throw ex;
            }
        }

        [ComUnregisterFunction]
        protected static void ComUnregister(Type t)
        {
            // Uses the same arguments as ComRegister (version 0 and 2025), so exactly the keys it
            // wrote are targeted.
            ComUnregister(t, 0, 2025);
        }

        /// <summary>
        /// Provides COM Unregistration of the class with an option for solidworks version for CAMWorks integration
        /// Use this function in addition to the ComUnregisterAttribute 
        /// </summary>
        /// <param name="t">Type of the class to register</param>
        /// <param name="solidWorksVersion">(Optional) Version of SolidWorks to register the class for. 0 = All versions (default)</param>
        protected static void ComUnregister(Type t, int solidWorksVersion = 0, int camWorksVersion = 0)
        {
            string keyname;
            if (solidWorksVersion == 0)
            {
                keyname = $@"SOFTWARE\SolidWorks\AddIns\{t.GUID:b}";
            }
            else
            {
                keyname = $@"SOFTWARE\SolidWorks\SolidWorks {solidWorksVersion}\AddIns\{t.GUID:b}";
            }

            // DeleteSubKeyTree throws when the key is absent, and in that case the deletes after
            // it do not run.
            Registry.LocalMachine.DeleteSubKeyTree(keyname);
            keyname = $@"Software\SolidWorks\AddInsStartup\{t.GUID:b}";
            Registry.CurrentUser.DeleteSubKeyTree(keyname);

            // CAMWorks unregistration
            if (camWorksVersion > 0)
            {
                keyname = $@"SOFTWARE\CAMWorksSolids{camWorksVersion}\SOLIDWORKS {camWorksVersion}\AddIns\{t.GUID:b}";
                Registry.LocalMachine.DeleteSubKeyTree(keyname);
            }
        }

        //INTEGRACIJA U SW
        // Public Properties
        public DordeZa AddinIntegration
        {
            get; private set;
        }

        // Public Methods
        public DordeZaProxy()
        {
            // The folder of this DLL is where OnAssemblyResolve looks for dependencies.
            _addinPath = Assembly.GetExecutingAssembly().Location;
            _addinDir = Path.GetDirectoryName(_addinPath);
            // The handler is hooked per instance and unhooked in Dispose, while the handler and
            // the folder it reads are static.
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
        }

        private static string _addinDir;
        private static string _addinPath;

        public static Assembly OnAssemblyResolve(Object sender, ResolveEventArgs args)
        {
            string[] arguments = args.Name.Split(",".ToCharArray());
            string possibleAssemblyPath = System.IO.Path.Combine(new string[] { _addinDir, (arguments[0] + ".dll") });
            AssemblyName requestedAssemblyName = new AssemblyName(args.Name);
            string requestedAssemblyString = requestedAssemblyName.Name;
            // For names containing .resources or .XmlSerializers, a missing file returns null
            // without trying LoadFile. Other names go straight to LoadFile, and any exception
            // there also returns null, leaving the assembly unresolved.
            if (requestedAssemblyString.Contains(".resources") || requestedAssemblyString.Contains(".XmlSerializers"))
            {
                if (!File.Exists(possibleAssemblyPath))
                    return null;
            }
            try { return Assembly.LoadFile(possibleAssemblyPath); }
            catch { return null; }
        }

        /// <summary>
        /// Order-insensitive comparison that also counts duplicates: both arrays are copied into
        /// lists, sorted, and compared by count and then by position. {3,1,2} against {1,2,3} gives
        /// true, while {1,1,2} against {1,2,2} fails at index 1. The caller's arrays are not
        /// reordered, and a null array throws from the List constructor.
        /// </summary>
        public bool CompareIDs(int[] storedIDs, int[] addinIDs)
        {
            List<int> storedList = new List<int>(storedIDs);
            List<int> addinList = new List<int>(addinIDs);

            addinList.Sort();
            storedList.Sort();

            if (addinList.Count != storedList.Count)
            {
                return false;
            }
            else
            {
                for (int i = 0; i < addinList.Count; i++)
                {
                    if (addinList[i] != storedList[i])
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public bool ConnectToSW(object thisSW, int cookie)
        {
            // Because of the &&, DordeZa.ConnectToSW runs only if the host accepted this callback
            // object; a false from either call leads to the cleanup below.
            AddinIntegration = new DordeZa();
            // The host calls this object's Callback methods by name, so it is registered before the commands exist.
            if (((SldWorks)thisSW).SetAddinCallbackInfo2(0, this, cookie) && AddinIntegration.ConnectToSW(thisSW, cookie)) return true;
            // A refused start keeps no add-in wired to the host.
            AddinIntegration.Dispose();
            AddinIntegration = null;
            return false;
        }

        public bool DisconnectFromSW()
        {
            // The null-conditional call lets a disconnect after a failed connect pass without
            // error. Dispose then removes the assembly resolver, and the host is always told true.
            AddinIntegration?.Dispose();
            AddinIntegration = null;
            Dispose();

            return true;
        }

        /// <summary>
        /// All four callbacks pass the host's string argument through unchanged. They require
        /// AddinIntegration to be set, meaning ConnectToSW succeeded and DisconnectFromSW has not
        /// run since.
        /// </summary>
        public void Callback(string arg)
        {
            AddinIntegration.Callback(arg);
        }

        public void FlyoutCallback(string arg)
        {
            AddinIntegration.FlyoutCallback(arg);
        }

        public int UpdateCallback(string arg)
        {
            return AddinIntegration.UpdateCallback(arg);
        }

        public int EnableCallback(string arg)
        {
            return AddinIntegration.EnableCallback(arg);
        }

        public void Dispose()
        {
            // This only unhooks the resolver; the DordeZa object is disposed in DisconnectFromSW,
            // not here.
            AppDomain.CurrentDomain.AssemblyResolve -= OnAssemblyResolve;
        }
    }
}
