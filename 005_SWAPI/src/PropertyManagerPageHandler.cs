/*
 * Supplies a base PropertyManager page handler in which every callback is an overridable method
 * that does nothing or returns a fixed default, so a subclass overrides only the events it needs.
 * OnSubmitSelection is the only callback with logic: it wraps the raw COM selection in a type
 * chosen from the selection type code and forwards it to a typed overload, falling back to a
 * generic Entity wrapper. Each wrapper it creates is built with the SldWorks instance given at
 * construction, which is the only state the class keeps.
 */
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SolidWorks.Interop.swpublished;
using System;
using _PropertyManagerPage2Handler9 = SolidWorks.Interop.swpublished.PropertyManagerPage2Handler9;
using _Vertex = SolidWorks.Interop.sldworks.Vertex;
using _Edge = SolidWorks.Interop.sldworks.Edge;
using _SketchPoint = SolidWorks.Interop.sldworks.SketchPoint;
using _Feature = SolidWorks.Interop.sldworks.Feature;
using _Face2 = SolidWorks.Interop.sldworks.Face2;

namespace SW_API
{
    public class PropertyManagerPageHandler : _PropertyManagerPage2Handler9
    {
        /// <summary>
        /// This instance is passed to every wrapper that OnSubmitSelection creates. It is null when
        /// the constructor's default is used, and the sketch-point branch reads MathUtility from
        /// it, so that branch needs a non-null instance.
        /// </summary>
        protected SldWorks _swInstance;
        public PropertyManagerPageHandler(SldWorks swInstance = null)
        {
            _swInstance = swInstance;
        }
        public virtual void OnNextDlgCtl(IntPtr handle, bool nextControl)
        {
            
        }

        public virtual void OnKeyUp(System.Windows.Forms.Keys keyData)
        {
            
        }

        public virtual void OnKeyDown(System.Windows.Forms.Keys keyData)
        {
            
        }

        public virtual void AfterActivation()
        {
            
        }

        public virtual void OnClose(int Reason)
        {
            
        }

        public virtual void AfterClose()
        {
            
        }

        /// <summary>
        /// Each bool-returning callback in this class returns false unless a subclass overrides it.
        /// </summary>
        public virtual bool OnHelp()
        {
            return false;
        }

        public virtual bool OnPreviousPage()
        {
            return false;
        }

        public virtual bool OnNextPage()
        {
            return false;
        }

        public virtual bool OnPreview()
        {
            return false;
        }

        public virtual void OnWhatsNew()
        {
            
        }

        public virtual void OnUndo()
        {
            
        }

        public virtual void OnRedo()
        {
            
        }

        public virtual bool OnTabClicked(int Id)
        {
            return false;
        }

        public virtual void OnGroupExpand(int Id, bool Expanded)
        {
            
        }

        public virtual void OnGroupCheck(int Id, bool Checked)
        {
            
        }

        public virtual void OnCheckboxCheck(int Id, bool Checked)
        {
            
        }

        public virtual void OnOptionCheck(int Id)
        {
            
        }

        public virtual void OnButtonPress(int Id)
        {
            
        }

        public virtual void OnTextboxChanged(int Id, string Text)
        {
            
        }

        public virtual void OnNumberboxChanged(int Id, double Value)
        {
            
        }

        public virtual void OnComboboxEditChanged(int Id, string Text)
        {
            
        }

        public virtual void OnComboboxSelectionChanged(int Id, int Item)
        {
            
        }

        public virtual void OnListboxSelectionChanged(int Id, int Item)
        {
            
        }

        public virtual void OnSelectionboxFocusChanged(int Id)
        {
            
        }

        public virtual void OnSelectionboxListChanged(int Id, int Count)
        {
            
        }

        public virtual void OnSelectionboxCalloutCreated(int Id)
        {
            
        }

        public virtual void OnSelectionboxCalloutDestroyed(int Id)
        {
            
        }

        /// <summary>
        /// These typed hooks are reached only through OnSubmitSelection, and their return value
        /// becomes its return value. itemText is passed by reference, so any change an override
        /// makes to it reaches the original caller.
        /// </summary>
        public virtual bool OnSubmitVertexSelection(int id, Vertex vertex, double x, double y, double z, ref string itemText)
        {
            return false;
        }

        public virtual bool OnSubmitEdgeSelection(int id, Edge edge, ref string itemText)
        {
            return false;
        }

        public virtual bool OnSubmitFeatureSelection(int id, Feature feature, ref string itemText)
        {
            return false;
        }

        public virtual bool OnSubmitFaceSelection(int id, Face face, ref string itemText)
        {
            return false;
        }

        public virtual bool OnSubmitEntitySelection(int id, Entity entity, ref string itemText)
        {
            return false;
        }

        /// <summary>
        /// This hook receives only the coordinates of the point, not the sketch point object
        /// itself.
        /// </summary>
        public virtual bool OnSubmitSketchPointSelection(int id, double x, double y, double z, ref string itemText)
        {
            return false;
        }

        /// <summary>
        /// The wrapper is chosen by selType, and each case also checks the object's interface. If
        /// that check fails, the case breaks out to the Entity fallback below; for example, selType
        /// swSelEDGES with an object that is not an Edge ends on the Entity path.
        /// </summary>
        public virtual bool OnSubmitSelection(int id, object selection, int selType, ref string itemText)
        {
            double x;
            double y;
            double z;
            switch(selType)
            {
                case (int)swSelectType_e.swSelVERTICES:
                    if (selection is _Vertex)
                    {
                        Vertex vertex = new Vertex(selection as _Vertex, _swInstance);
                        // A failed read is reported to the hook as 0, 0, 0, so the out values are
                        // assigned on every path.
                        if (!vertex.GetPoint(out x, out y, out z))
                        {
                            x = y = z = 0;
                        }
                        return OnSubmitVertexSelection(id, new Vertex(selection as _Vertex, _swInstance), x, y, z, ref itemText);
                    }
                    break;
                case (int)swSelectType_e.swSelEDGES:
                    if (selection is _Edge)
                    {
                        return OnSubmitEdgeSelection(id, new Edge(selection as _Edge, _swInstance), ref itemText);
                    }
                    break;
                case (int)swSelectType_e.swSelEXTSKETCHPOINTS:
                    if(selection is _SketchPoint)
                    {
                        var sketchPoint = selection as _SketchPoint;
                        // Only the X, Y and Z of the point returned by ToGlobalPoint on the
                        // instance's MathUtility are forwarded to the hook.
                        var point = _swInstance.MathUtility.ToGlobalPoint(sketchPoint);
                        return OnSubmitSketchPointSelection(id, point.X, point.Y, point.Z, ref itemText);
                    }
                    break;
                case (int)swSelectType_e.swSelBODYFEATURES:
                    if (selection is _Feature)
                    {
                        // The feature wrapper is the only one here that passes a release mode
                        // explicitly.
                        return OnSubmitFeatureSelection(id, new Feature(selection as _Feature, _swInstance, SWComObject.ReleaseMode.RM_RELEASE), ref itemText);
                    }
                    break;
                case (int)swSelectType_e.swSelFACES:
                    if (selection is _Face2)
                    {
                        return OnSubmitFaceSelection(id, new Face(selection as _Face2, _swInstance), ref itemText);
                    }
                    break;
            }
            // This path is reached for selection types not listed above and for listed types whose
            // object failed the interface check. The hook runs only when the Entity wrapper
            // reports itself valid; otherwise the method returns false.
            var entity = new Entity(selection, _swInstance, null);
            if (entity.IsValid())
            {
                return OnSubmitEntitySelection(id, entity, ref itemText);
            }
            return false;
        }

        /// <summary>
        /// Returns 0 unless overridden, as OnWindowFromHandleControlCreated also does.
        /// </summary>
        public virtual int OnActiveXControlCreated(int Id, bool Status)
        {
            return 0;
        }

        public virtual void OnSliderPositionChanged(int Id, double Value)
        {
            
        }

        public virtual void OnSliderTrackingCompleted(int Id, double Value)
        {
            
        }

        public virtual bool OnKeystroke(int Wparam, int Message, int Lparam, int Id)
        {
            return false;
        }

        public virtual void OnPopupMenuItem(int Id)
        {
            
        }

        /// <summary>
        /// retval is left unchanged unless an override assigns it.
        /// </summary>
        public virtual void OnPopupMenuItemUpdate(int Id, ref int retval)
        {
            
        }

        public virtual void OnGainedFocus(int Id)
        {
            
        }

        public virtual void OnLostFocus(int Id)
        {
            
        }

        public virtual int OnWindowFromHandleControlCreated(int Id, bool Status)
        {
            return 0;
        }

        public virtual void OnListboxRMBUp(int Id, int PosX, int PosY)
        {
            
        }

        public virtual void OnNumberBoxTrackingCompleted(int Id, double Value)
        {
            
        }
    }
}
