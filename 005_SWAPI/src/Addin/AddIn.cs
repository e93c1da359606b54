/*
 * Base class for an add-in that wraps the host application object, registers itself in the Windows
 * registry, and keeps document event handlers in step with the documents the host has open.
 * initAddin must run first: it stores the cookie, wraps the interop object in SWInstance and
 * caches its CommandManager, and every later call depends on these. AttachEventHandlers then hooks
 * application events and walks the open documents. For each part, assembly or drawing it creates
 * one handler and records it in _openDocs. New-file and file-open notifications run that walk
 * again, and DetachEventHandlers unhooks everything and empties the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using SolidWorksTools;

namespace SW_API.Addin
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public abstract class AddIn : IDisposable
    {
        #region Помощники
        /// <summary>
        /// Connection cookie passed to initAddin; it stays zero until initAddin runs.
        /// </summary>
        int _addinID;

        public SldWorks SWInstance { get; set; }
        
        /// <summary>
        /// Tokens returned by the register calls in AttachSwEvents, kept so DetachSwEvents can hand
        /// each one back to the matching unregister call.
        /// </summary>
        object ActiveDocChangedNotifyHandler, DocumentLoadNotify, 
               FileNewNotifyEventHandler, ActiveModelDocChangeNotifyEventHandler,
               FileOpenPostNotifyEventHandler, DestroyNotifyEventHandler;

        public List<EvtHandler> _handlers = new List<EvtHandler>();
        /// <summary>
        /// Maps each tracked document to its handler, so no document gets a second handler;
        /// AssemblyEvtHandler removes its own entry through DetachModelEventHandler when it
        /// detaches.
        /// </summary>
        public Dictionary<ModelDocument, EvtHandler> _openDocs = new Dictionary<ModelDocument, EvtHandler>();

        #endregion

        #region Конструкторы и деструкторы

        public AddIn()
        {
            _addinID = 0;
        }

        #endregion

        #region Инициализация Addin и внутренностей при Connect
        /// <summary>
        /// Must be called before any event or progress-bar method, because those dereference
        /// SWInstance; CmdMgr is read from the new wrapper, so it belongs to the same connection.
        /// </summary>
        protected void initAddin(object swInstance, int cookie)
        {
            _addinID = cookie;
            this.SWInstance = new SldWorks((SolidWorks.Interop.sldworks.SldWorks)swInstance, cookie);
            this.CmdMgr = SWInstance.CommandManager;
        }
        #endregion

        #region Настройка прогресс бара
        public UserProgressBar GetUserProgressBar()
        {
            SolidWorks.Interop.sldworks.UserProgressBar progressBar;
            // A false return from the host becomes an SWAPIException, so callers never receive a
            // null bar.
            if (!SWInstance._sldWorks.GetUserProgressBar(out progressBar))
            {
                throw new SWAPIException("User progress bar retrieval failed!");
            }
            return new UserProgressBar(progressBar);
        }
        #endregion

        #region Хранилище команд
        public CommandManager CmdMgr { get; private set; }
        #endregion

        #region IDisposable Support
        /// <summary>
        /// Only drops the references; events are not unhooked here, which is left to
        /// DetachEventHandlers.
        /// </summary>
        public virtual void Dispose()
        {
            SWInstance = null;
            CmdMgr = null;
        }
        #endregion
        #region Регистрация в COM

        /// <summary>
        /// register a function as a com visible to be called from our API
        /// </summary>
        /// <param name="t">The this object (i.e. ds in your case) the GUID is produced from this object</param>
        /// <param name="addinType"> the entry class should be provided, for example typeof(SWAPIEntryPoint)</param>
        public static void RegisterFunctionBase(Type t, Type addinType)
        {
            // If addinType carries no SwAddinAttribute, SWattr stays null, and the first SetValue
            // that reads it raises NullReferenceException, which the handler below logs.
            SwAddinAttribute SWattr = null;
            Type type = addinType;
            foreach (object attr in type.GetCustomAttributes(false))
            {
                if (attr is SwAddinAttribute)
                {
                    SWattr = attr as SwAddinAttribute;
                    break;
                }
            }
            try
            {
                // Writing under HKLM normally needs elevated rights; any failure in this block is
                // written to the console and not rethrown.
                Microsoft.Win32.RegistryKey hklm = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey hkcu = Microsoft.Win32.Registry.CurrentUser;

                // The class GUID in braces names both keys: the HKLM entry holds title and
                // description, and the HKCU AddInsStartup entry holds LoadAtStartup as a DWORD of
                // 1 or 0.
                string keyname = "SOFTWARE\\SolidWorks\\Addins\\{" + t.GUID.ToString() + "}";
                var addinkey = hklm.CreateSubKey(keyname);
                addinkey.SetValue(null, 0);
                addinkey.SetValue("Description", SWattr.Description);
                addinkey.SetValue("Title", SWattr.Title);

                keyname = "Software\\SolidWorks\\AddInsStartup\\{" + t.GUID.ToString() + "}";
                var addinkey2 = hkcu.CreateSubKey(keyname);
                addinkey2.SetValue(null, Convert.ToInt32(SWattr.LoadAtStartup), Microsoft.Win32.RegistryValueKind.DWord);
            }
            catch (System.NullReferenceException ex)
            {
                Console.WriteLine("There was a problem registering this dll: SWattr is null. \n\"" + ex.Message + "\"");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// unregister a function as a com visible
        /// </summary>
        /// <param name="t">The class with the <see cref="COMVisibleAttribute"/> to be unregistered</param>

        public static void UnregisterFunctionBase(Type t)
        {
            try
            {
                Microsoft.Win32.RegistryKey hklm = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey hkcu = Microsoft.Win32.Registry.CurrentUser;

                string keyname = "SOFTWARE\\SolidWorks\\Addins\\{" + t.GUID.ToString() + "}";
                // DeleteSubKey throws if the key is absent, and both deletions share one try, so a
                // missing HKLM key also leaves the HKCU key in place.
                hklm.DeleteSubKey(keyname);

                keyname = "Software\\SolidWorks\\AddInsStartup\\{" + t.GUID.ToString() + "}";
                hkcu.DeleteSubKey(keyname);

            }
            catch (System.NullReferenceException nl)
            {
                System.Console.WriteLine("There was a problem unregistering this dll: " + nl.Message);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("There was a problem unregistering this dll: " + e.Message);
            }
        }

        #endregion

        #region Настройка событий

        #region Подключение событий к существующим документам ремарка: 
        /// <summary>
        /// Hooks application events, then attaches handlers to the documents already open; it
        /// returns true whatever AttachSwEvents reports.
        /// </summary>
        public bool AttachEventHandlers()
        {
            AttachSwEvents();
            AttachEventsToAllDocuments();
            return true;
        }

        /// <summary>
        /// Returns false for a null document or one that is neither part, assembly nor drawing;
        /// returns true both when a handler is newly attached and when the document is already
        /// tracked.
        /// </summary>
        internal virtual bool AttachModelDocEventHandler(ModelDocument modDoc)
        {
            if (modDoc == null) { return false; }
            EvtHandler docHandler = null;
            if (!_openDocs.ContainsKey(modDoc))
            {
                if (modDoc.IsPart)
                {
                    docHandler = new PartEvtHandler(modDoc as PartDocument, this);
                }
                else if (modDoc.IsAssembly)
                {
                    docHandler = new AssemblyEvtHandler(modDoc as AssemblyDocument, this);

                }
                else if (modDoc.IsDrawing)
                {
                    docHandler = new DrwEvtHandler(modDoc as DrawingDocument, this);
                }
                else { return false; }

                // The handler hooks its events before the document is recorded, so if attaching
                // throws, the document stays untracked and a later scan tries it again.
                docHandler.AttachEventHandlers();
                _openDocs.Add(modDoc, docHandler);
            }
            return true;
        }

        public void AttachEventsToAllDocuments()
        {
            // Walks the host's document chain until GetNext yields null or something that is not a
            // ModelDocument.
            for (ModelDocument modDoc = SWInstance.GetFirstDocument(); modDoc != null; modDoc = modDoc.GetNext() as ModelDocument)
            {
                if (!_openDocs.ContainsKey(modDoc))
                {
                    AttachModelDocEventHandler(modDoc);
                }
                else
                {
                    // reconnect views in case we've switched from edit to ME or similar
                    EvtHandler docHandler;
                    // A tracked document is not attached again; only its model views are
                    // reconnected.
                    if (_openDocs.ContainsKey(modDoc) && _openDocs.TryGetValue(modDoc, out docHandler)) { docHandler.ConnectModelViews(); }
                }
            }
        }
        #endregion
        #region события SW как функции (на ремарке как функции и как события для подключения в SW API)

        /// <summary>
        /// Hooked in AttachSwEvents; it does nothing and returns 0.
        /// </summary>
        public int OnDocChange()
        {
            return 0;
        }

        public int OnDocLoad(string docTitle, string docPath)
        {
            return 0;
        }

        /// <summary>
        /// Scans all open documents again, so files opened since the last scan get handlers while
        /// tracked ones only reconnect views.
        /// </summary>
        int FileOpenPostNotify(string FileName)
        {
            AttachEventsToAllDocuments();
            return 0;
        }

        /// <summary>
        /// Runs the same scan as FileOpenPostNotify, for newly created documents.
        /// </summary>
        public int OnFileNew(object newDoc, int docType, string templateName)
        {
            AttachEventsToAllDocuments();
            return 0;
        }

        public int OnModelChange()
        {
            return 0;
        }

        public int OnDestroy()
        {
            return 0;
        }

        public int OnFileSave()
        {
            return 0;
        }
        #endregion

        #region Присоединение/отсоединение событий SW
        /// <summary>
        /// Registrations run in sequence; if one throws, those before it stay registered, the
        /// message is logged and false is returned.
        /// </summary>
        protected virtual bool AttachSwEvents()
        {
            try
            {
                ActiveDocChangedNotifyHandler = SWInstance.registerActiveDocChangedNotifyHandler(this.OnDocChange);
                DocumentLoadNotify = SWInstance.registerDocumentLoadNotify(this.OnDocLoad);
                FileNewNotifyEventHandler = SWInstance.registerFileNewNotifyEventHandler(this.OnFileNew);
                ActiveModelDocChangeNotifyEventHandler = SWInstance.registerActiveModelDocChangeNotifyEventHandler(this.OnModelChange);
                FileOpenPostNotifyEventHandler = SWInstance.registerFileOpenPostNotify(this.FileOpenPostNotify);
                DestroyNotifyEventHandler = SWInstance.registerDestroyNotifyEventHandler(this.OnDestroy);
                return true;
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Passes back the stored tokens in the same order they were obtained.
        /// </summary>
        protected virtual bool DetachSwEvents()
        {
            try
            {
                SWInstance.unregisterActiveDocChangedNotifyHandler(ActiveDocChangedNotifyHandler);
                SWInstance.unregisterDocumentLoadNotify(DocumentLoadNotify);
                SWInstance.unregisterFileNewNotifyEventHandler(FileNewNotifyEventHandler);
                SWInstance.unregisterActiveModelDocChangeNotifyEventHandler(ActiveModelDocChangeNotifyEventHandler);
                SWInstance.unregisterFileOpenPostNotify(FileOpenPostNotifyEventHandler);
                SWInstance.unregisterDestroyNotifyEventHandler(DestroyNotifyEventHandler);
                return true;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                return false;
            }
        }
        #endregion

        #region Отключение событий открытого документа
        /// <summary>
        /// Only forgets the document; its events are unhooked by the handler itself, as
        /// AssemblyEvtHandler does before calling this.
        /// </summary>
        public virtual bool DetachModelEventHandler(ModelDocument modDoc)
        {
            if (_openDocs.ContainsKey(modDoc))
            {
                _openDocs.Remove(modDoc);
            }
            return true;
        }

        public virtual bool DetachEventHandlers()
        {
            // The result is ignored, so document handlers are detached even if application events
            // could not be.
            DetachSwEvents();
            //Close out docs
            while (_openDocs.Any())
            {
                // The map is emptied with First and Remove rather than foreach because a handler's
                // DetachEventHandlers may remove its own entry through DetachModelEventHandler;
                // the second Remove then just returns false.
                var modDoc = _openDocs.First();
                modDoc.Value.DetachEventHandlers();
                _openDocs.Remove(modDoc.Key);
            }

            return true;
        }
        #endregion
        #endregion

    }
}
