using System;
using System.Diagnostics;
using System.Linq;

using Microsoft.Win32;

namespace SW_API.Addin
{
    public abstract partial class Proxy : SolidWorks.Interop.swpublished.ISwAddin
    {
        public Integration AddinIntegration { get; private set; }
        public bool DisconnectFromSW()
        {
            if(AddinIntegration != null) AddinIntegration.Dispose();
            return true;
        }
        public abstract Integration CreateAddinIntegration();

        public bool ConnectToSW(object thisSW, int cookie)
        {
            AddinIntegration = CreateAddinIntegration();
            if (AddinIntegration.ConnectToSW(thisSW, cookie)) return true;
            // A refused start keeps no add-in wired to the host.
            AddinIntegration.Dispose();
            AddinIntegration = null;
            return false;
        }

        #region COM Registration
        /// <summary>
        /// Register an instance of type t as a COM server and SolidWorks comaddin and expose it to SolidWorks.
        /// </summary>
        /// <param name="t">The Singleton instance of a class that implements the <see cref="Proxy"/> interface in this assembly.</param>
        /// <param name="solidWorksVersion">The SolidWorks API version. (=Release Year)</param>
        protected static void ComRegister(Type t, string addInTitle, string addInDescription, int solidWorksVersion = 0, string addinIconPath = "", int camWorksVersion = 0)
        {
            try
            {
                string path = t.Assembly.Location;

                Console.WriteLine("Registering " + path);

                string addinKey = "";
                // Version 0 writes the version-independent key, read by any installed SolidWorks
                // release; a release year writes the key for that release only.
                if (solidWorksVersion == 0)
                {
                    // The "b" format puts braces around the GUID, which is the form the AddIns key
                    // name takes.
                    addinKey = string.Format(@"SOFTWARE\SolidWorks\AddIns\{0:b}", t.GUID);
                }
                else
                {
                    addinKey = string.Format(@"SOFTWARE\SolidWorks\SolidWorks {0}\AddIns\{1:b}", solidWorksVersion, t.GUID);
                }

                // CreateSubKey under LocalMachine needs administrative rights; without them it
                // throws, and the catch below logs and rethrows.
                using (RegistryKey rk = Registry.LocalMachine.CreateSubKey(addinKey))
                {
                    Debug.Assert(rk != null, "CreateSubKey returned null");
                    
                    // Set 1 to automatically load addin at SolidWorks startup. 0 to stop the addin from loading when SolidWorks is being launched.
                    rk.SetValue(null, 1);
                    rk.SetValue("Title", addInTitle);
                    rk.SetValue("Description", addInDescription);
                    if (!string.IsNullOrEmpty(addinIconPath))
                    {
                        // The icon value is written only when a path is given, so no empty icon
                        // entry is left in the key.
                        rk.SetValue("Icon Path", addinIconPath);
                    }
                    
                    Console.WriteLine("COM Registration successful. '" + addInTitle + "' : '" + addInDescription + "'");
                }

                //seems required for apps that load after SolidWorks/are launched via the AddIns manager.
                if (camWorksVersion > 0)
                {
                    // The add-on year fills both placeholders, so the add-on key and the
                    // SOLIDWORKS key under it always carry the same year.
                    addinKey = string.Format(@"SOFTWARE\CAMWorksSolids{0}\SOLIDWORKS {0}\AddIns\{1:b}", camWorksVersion, t.GUID); ;
                    using (RegistryKey rk = Registry.LocalMachine.CreateSubKey(addinKey))
                    {
                        Debug.Assert(rk != null, "CreateSubKey returned null");

                        // Set 1 to automatically load addin at SolidWorks startup. 0 to stop the addin from loading when SolidWorks is being launched.
                        rk.SetValue(null, 1);
                        rk.SetValue("Title", addInTitle);
                        rk.SetValue("Description", addInDescription);
                        if (!string.IsNullOrEmpty(addinIconPath))
                        {
                            rk.SetValue("Icon Path", addinIconPath);
                        }

                        Console.WriteLine("CAMWorks Solids COM Registration successful. '" + addInTitle + "' : '" + addInDescription + "'");
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("COM Registration error. {0}", ex));
                // Rethrowing with "throw ex" resets the stack trace to this line; the full
                // exception text is still written to the console above.
                throw ex;
            }
        }

        /// <summary>
        /// Must be called with the same version values used at registration, or the keys removed
        /// will not match the keys written.
        /// </summary>
        protected static void ComUnregister(Type t, int solidWorksVersion = 0, int camWorksVersion = 0)
        {
            string addinKey = "";
            if (solidWorksVersion == 0)
            {
                addinKey = string.Format(@"SOFTWARE\SolidWorks\AddIns\{0:b}", t.GUID);
            }
            else
            {
                addinKey = string.Format(@"SOFTWARE\SolidWorks\SolidWorks {0}\AddIns\{1:b}", solidWorksVersion, t.GUID);
            }

            // DeleteSubKeyTree throws if the key does not exist, so unregistering twice fails here
            // before the add-on key is reached.
            Registry.LocalMachine.DeleteSubKeyTree(addinKey);

            //seems required for apps that load after SolidWorks/are launched via the AddIns manager.
            if (camWorksVersion > 0)
            {
                addinKey = string.Format(@"SOFTWARE\CAMWorksSolids{0}\SOLIDWORKS {0}\AddIns\{1:b}", camWorksVersion, t.GUID);
                Registry.LocalMachine.DeleteSubKeyTree(addinKey);
            }
        }
        #endregion
    }
}
