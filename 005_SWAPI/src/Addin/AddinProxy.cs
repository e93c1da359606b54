/*
 * Base for the COM object the host loads: it writes and removes the registry keys that make the
 * add-in known, and passes connection and command callbacks on to an Integration object.
 * ConnectToSW first registers this object as the host's callback target, then lets
 * AddinIntegration finish connecting. The four callback methods forward their string argument to
 * that object, and DisconnectFromSW disposes it and clears the field. AddinIntegration is never
 * assigned in this class, so a derived class has to set it before ConnectToSW runs.
 */
using Microsoft.Win32;
using System;

namespace SW_API.Addin
{
    public abstract class AddinProxy : SolidWorks.Interop.swpublished.ISwAddin, IDisposable
    {
        #region Регистрация в COM

        /// <summary>
        /// Registers the addin in COM registry
        /// </summary>
        protected static void ComRegister(Type t, AddinInfo addinInfo)
        {
            try
            {
                // The assembly path is only logged; it is not written to the registry.
                var dllLocation = t.Assembly.Location;

                Console.WriteLine("Registering " + dllLocation);

                string subkey;
                // Version 0 registers under the unversioned AddIns key, and any other number goes
                // under "SolidWorks <n>\AddIns"; the "b" format wraps the GUID in braces.
                if (addinInfo.SolidWorksVersion == 0)
                {
                    subkey = string.Format(
                        "SOFTWARE\\SolidWorks\\AddIns\\{0:b}",
                        t.GUID);
                }
                else
                {
                    subkey = string.Format(
                        "SOFTWARE\\SolidWorks\\SolidWorks {0}\\AddIns\\{1:b}",
                        addinInfo.SolidWorksVersion,
                        t.GUID);
                }

                using (var rk = Registry.LocalMachine.CreateSubKey(subkey))
                {
                    rk.SetValue(null, 0);

                    rk.SetValue("Title", addinInfo.Title);
                    rk.SetValue("Description", addinInfo.Description);

                    if (!string.IsNullOrEmpty(addinInfo.IconsPath))
                    {
                        rk.SetValue("Icon Path", addinInfo.IconsPath);
                    }
                }

                subkey = string.Format(
                    "Software\\SolidWorks\\AddInsStartup\\{0:b}",
                    t.GUID);

                using (var rk = Registry.CurrentUser.CreateSubKey(subkey))
                {
                    // LoadAtStartup is stored as a DWORD of 1 or 0 under the per-user startup key.
                    rk.SetValue(
                        null,
                        Convert.ToInt32(addinInfo.LoadAtStartup),
                        RegistryValueKind.DWord);
                }

                Console.WriteLine("COM Registration successful. '" + addinInfo.Title + "' : '" + addinInfo.Description + "'");

                // The CAMWorks Solids key is written only for a positive version; that version
                // fills both placeholders in the path, and this key's default value is 1 rather
                // than the 0 used above.
                if (addinInfo.CAMWorksSolidsVersion > 0)
                {
                    subkey = string.Format(
                        "SOFTWARE\\CAMWorksSolids{0}\\SOLIDWORKS {0}\\AddIns\\{1:b}",
                        addinInfo.CAMWorksSolidsVersion,
                        t.GUID);

                    using (var rk = Registry.LocalMachine.CreateSubKey(subkey))
                    {
                        rk.SetValue(null, 1);
                        rk.SetValue("Title", addinInfo.Title);
                        rk.SetValue("Description", addinInfo.Description);

                        if (!string.IsNullOrEmpty(addinInfo.IconsPath))
                        {
                            rk.SetValue("Icon Path", addinInfo.IconsPath);
                        }

                        Console.WriteLine("CAMWorks Solids COM Registration successful. '" + addinInfo.Title + " ' : ' " + addinInfo.Description + "'");
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("COM Registration error. {0}", ex));
                // The exception is logged, then rethrown, so the caller sees the registration
                // fail.
                throw ex;
            }
        }

        /// <summary>
        /// Unregister the addin in COM
        /// </summary>
        protected static void ComUnregister(Type t, int solidWorksVersion = 0, int camWorksVersion = 0)
        {
            // Versions must match those used at registration or other keys are targeted;
            // DeleteSubKeyTree throws on a missing key and nothing here catches it, so a failure
            // skips the remaining deletions.
            string subkey;
            if (solidWorksVersion == 0)
            {
                subkey = string.Format(
                    "SOFTWARE\\SolidWorks\\AddIns\\{0:b}",
                    t.GUID);
            }
            else
            {
                subkey = string.Format(
                    "SOFTWARE\\SolidWorks\\SolidWorks {0}\\AddIns\\{1:b}",
                    solidWorksVersion,
                    t.GUID);
            }

            Registry.LocalMachine.DeleteSubKeyTree(subkey);

            subkey = string.Format(
                "Software\\SolidWorks\\AddInsStartup\\{0:b}",
                t.GUID);
            Registry.CurrentUser.DeleteSubKeyTree(subkey);

            if (camWorksVersion > 0)
            {
                subkey = string.Format(
                    "SOFTWARE\\CAMWorksSolids{0}\\SOLIDWORKS {0}\\AddIns\\{1:b}",
                    camWorksVersion,
                    t.GUID);
                Registry.LocalMachine.DeleteSubKeyTree(subkey);
            }
        }
        #endregion

        #region Интеграция с SW

        /// <summary>
        /// Must be assigned by a derived class; each method below dereferences it, except
        /// DisconnectFromSW, which accepts null.
        /// </summary>
        protected Integration AddinIntegration;

        public virtual bool ConnectToSW(object thisSW, int cookie)
        {
            // If the host rejects the callback registration, false is returned and
            // AddinIntegration is not connected.
            if (!((SolidWorks.Interop.sldworks.SldWorks)thisSW).SetAddinCallbackInfo2(0, this, cookie)) return false;
            return AddinIntegration.ConnectToSW(thisSW, cookie);
        }

        public virtual bool DisconnectFromSW()
        {
            // After this the forwarding callbacks have no target until AddinIntegration is set
            // again.
            AddinIntegration?.Dispose();
            AddinIntegration = null;
            this.Dispose();
            return true;
        }
        #endregion

        #region Обработчики событий

        /// <summary>
        /// Forwards the command string unchanged; the Update and Enable variants return the
        /// integration's int result to the host.
        /// </summary>
        public virtual void Callback(string arg)
        {
            AddinIntegration.Callback(arg);
        }

        public virtual void FlyoutCallback(string arg)
        {
            AddinIntegration.FlyoutCallback(arg);
        }

        public virtual int UpdateCallback(string arg)
        {
            return AddinIntegration.UpdateCallback(arg);
        }

        public virtual int EnableCallback(string arg)
        {
            return AddinIntegration.EnableCallback(arg);
        }
        #endregion

        #region IDisposable Support
        /// <summary>
        /// Empty here; DisconnectFromSW calls it last, after the integration is disposed.
        /// </summary>
        public virtual void Dispose()
        {
        }
        #endregion
    }
}
