/*
 * Keeps an assembly's events hooked while it is open and starts tracking component documents as
 * they become resolved. Attaching registers six document events and connects model views.
 * Detaching undoes both and removes the assembly from the add-in's map, and a destroy notification
 * triggers that detach. State-change notifications look up the component's model document and ask
 * the add-in to attach a handler if it is not yet tracked.
 */
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SW_API.Addin
{
    #region AssemblyEvtHandler
    /// <summary>
    /// Handler for inserting component and suppress component events
    /// </summary>
    class AssemblyEvtHandler : EvtHandler
    {
        /// <summary>
        /// Views the base document as an assembly; the result is null for any other document type.
        /// </summary>
        public AssemblyDocument Imp => _modDoc as AssemblyDocument;
        public AssemblyEvtHandler(AssemblyDocument doc, AddIn addin) : base(doc, addin) { }

        public override bool AttachEventHandlers()
        {
            Imp.registerDestroyNotifyEventHandler(this.OnDestroy);
            Imp.registerNewSelectionNotifyEventHandler(this.OnNewSelection);
            Imp.registerComponentStateChangeNotifyEventHandler(this.ComponentStateChangeNotify);
            Imp.registerComponentStateChangeNotify2EventHandler(this.ComponentStateChangeNotify2);
            Imp.registerComponentVisualPropertiesChangeNotifyEventHandler(this.ComponentVisualPropertiesChangeNotify);
            Imp.registerComponentDisplayStateChangeNotifyEventHandler(this.ComponentDisplayStateChangeNotify);
            ConnectModelViews();
            return true;
        }
        public override bool DetachEventHandlers()
        {
            Imp.unregisterDestroyNotifyEventHandler(this.OnDestroy);
            Imp.unregisterNewSelectionNotifyEventHandler(this.OnNewSelection);
            Imp.unregisterComponentStateChangeNotifyEventHandler(this.ComponentStateChangeNotify);
            Imp.unregisterComponentStateChangeNotify2EventHandler(this.ComponentStateChangeNotify2);
            Imp.unregisterComponentVisualPropertiesChangeNotifyEventHandler(this.ComponentVisualPropertiesChangeNotify);
            Imp.unregisterComponentDisplayStateChangeNotifyEventHandler(this.ComponentDisplayStateChangeNotify);
            DisconnectModelViews();
            // Removes this assembly from _openDocs, so a later scan can attach a fresh handler.
            _addin.DetachModelEventHandler(_modDoc);
            return true;
        }

        public int OnDestroy(int dummy)
        {
            DetachEventHandlers();
            return 0;
        }

        public int OnNewSelection()
        {
            return 0;
        }

        protected int ComponentStateChange(ModelDocument modDoc, short newCompState)
        {
            // Only the resolved and fully resolved states attach a handler, skipping a null
            // document or one already in _openDocs; any other state is ignored, and 0 is returned
            // in every case.
            switch ((swComponentSuppressionState_e)newCompState)
            {
                case swComponentSuppressionState_e.swComponentResolved:
                    {
                        if (modDoc != null && !_addin._openDocs.ContainsKey(modDoc)) { _addin.AttachModelDocEventHandler(modDoc); }
                        break;
                    }
                case swComponentSuppressionState_e.swComponentFullyResolved:
                    {
                        if (modDoc != null && !_addin._openDocs.ContainsKey(modDoc)) { _addin.AttachModelDocEventHandler(modDoc); }
                        break;
                    }
            }
            return 0;
        }

        /// <summary>
        /// Used by notifications that carry no state; it sends a fixed code of 3 through the same
        /// switch.
        /// </summary>
        protected int ComponentStateChange(ModelDocument modDoc) { ComponentStateChange(modDoc, (short)3); return 0; }

        /// <summary>
        /// The old state is not used, and a null component model is ignored before any wrapping.
        /// </summary>
        public int ComponentStateChangeNotify2(object componentModel, string CompName, short oldCompState, short newCompState)
        {
            if (componentModel == null) { return 0; }
            ModelDocument modDoc = ModelDocument.FromSldWorksInterop(componentModel as ModelDoc2, _addin.SWInstance);
            return ComponentStateChange(modDoc, newCompState);
        }

        int ComponentStateChangeNotify(object componentModel, short oldCompState, short newCompState)
        {
            if (componentModel == null) { return 0; }
            ModelDocument modDoc = ModelDocument.FromSldWorksInterop(componentModel as ModelDoc2, _addin.SWInstance); 
            return ComponentStateChange(modDoc, newCompState);
        }

        int ComponentDisplayStateChangeNotify(object swObject)
        {
            // If comp.ModelDocument is null, ComponentStateChange skips it.
            Component comp = new Component(swObject as Component2, Imp);
            return ComponentStateChange(comp.ModelDocument);
        }

        int ComponentVisualPropertiesChangeNotify(object swObject)
        {
            Component comp = new Component(swObject as Component2, Imp);
            return ComponentStateChange(comp.ModelDocument);
        }
    }
    #endregion
}
