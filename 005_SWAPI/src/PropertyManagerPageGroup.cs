using SolidWorks.Interop.sldworks;
using System.Collections.Generic;
using System.Linq;
using _PropertyManagerPageGroup = SolidWorks.Interop.sldworks.PropertyManagerPageGroup;

namespace SW_API
{
    /// <summary>
    /// Wraps one group on a PropertyManager page and keeps a typed wrapper for each control added
    /// through it, so callers work with the SW_API wrappers rather than raw interop objects.
    /// </summary>
    public class PropertyManagerPageGroup : SWComObject
    {
        public bool Checked
        {
            get
            {
                return _pmpGroup.Checked;
            }
            set
            {
                _pmpGroup.Checked = value;
            }
        }

        public bool Expanded
        {
            get
            {
                return _pmpGroup.Expanded;
            }
            set
            {
                _pmpGroup.Expanded = value;
            }
        }

        /// <summary>
        /// Reads and writes the same COM reference that the base class releases, so the group and
        /// the base always share one underlying object.
        /// </summary>
        internal _PropertyManagerPageGroup _pmpGroup
        {
            get { return this.ComObject as _PropertyManagerPageGroup; }
            set { this.ComObject = value; }
        }

        /// <summary>
        /// A list of ID and control pairs rather than a dictionary, so adding the same ID twice
        /// keeps both entries instead of throwing.
        /// </summary>
        internal List<KeyValuePair<int, IPropertyManagerPageControl>> Controls = new List<KeyValuePair<int, IPropertyManagerPageControl>>();

        /// <summary>
        /// The group's COM object is released by the base class under ReleaseMode.RM_RELEASE.
        /// </summary>
        internal PropertyManagerPageGroup(_PropertyManagerPageGroup pmpGroup) : base(pmpGroup, ReleaseMode.RM_RELEASE)
        {
            _pmpGroup = pmpGroup;
        }

        /// <summary>
        /// Adds a control to this group.
        /// </summary>
        /// <param name="ID">The ID of the control.</param>
        /// <param name="ControlType">The control type for this control.</param>
        /// <param name="Caption">The text that should be displayed with the control.</param>
        /// <param name="LeftAlign">Indicates how the label and control should appear.</param>
        /// <param name="Options">The options for the control.</param>
        /// <param name="Tip">Text that should appear in the tool tip when the control is moused over.</param>
        /// <returns></returns>
        public IPropertyManagerPageControl AddControl(int ID, PropertyManagerPageControlType ControlType, string Caption, short LeftAlign, int Options, string Tip)
        {
            // Casts the enum to short and forwards to the overload that does the work, so both
            // overloads behave the same way.
            return AddControl(ID, (short)ControlType, Caption, LeftAlign, Options, Tip);
        }

        /// <summary>
        /// Adds a control to this group.
        /// </summary>
        /// <param name="ID">The ID of the control.</param>
        /// <param name="ControlType">The control type for this control.</param>
        /// <param name="Caption">The text that should be displayed with the control.</param>
        /// <param name="LeftAlign">Indicates how the label and control should appear.</param>
        /// <param name="Options">The options for the control.</param>
        /// <param name="Tip">Text that should appear in the tool tip when the control is moused over.</param>
        /// <returns></returns>
        public IPropertyManagerPageControl AddControl(int ID, short ControlType, string Caption, short LeftAlign, int Options, string Tip)
        {
            // The control is created on the page before its type is checked, so a slider or an
            // unknown type still adds a control to the group even though null is returned.
            var control = _pmpGroup.AddControl2(ID, ControlType, Caption, LeftAlign, Options, Tip);
            // A null from AddControl2 is passed on as null and nothing is recorded in Controls.
            if (control == null)
            {
                return null;
            }
            switch ((PropertyManagerPageControlType)ControlType)
            {
                case PropertyManagerPageControlType.ControlType_Label:
                    Controls.Add(new KeyValuePair<int, IPropertyManagerPageControl>(ID, new PropertyManagerPageLabel(control)));
                    // Returns the wrapper that was just appended, which is the same instance kept
                    // in Controls.
                    return Controls.Last().Value;
                case PropertyManagerPageControlType.ControlType_Checkbox:
                    Controls.Add(new KeyValuePair<int, IPropertyManagerPageControl>(ID, new PropertyManagerPageCheckbox(control)));
                    return Controls.Last().Value;
                case PropertyManagerPageControlType.ControlType_Button:
                    Controls.Add(new KeyValuePair<int, IPropertyManagerPageControl>(ID, new PropertyManagerPageButton(control)));
                    return Controls.Last().Value;
                case PropertyManagerPageControlType.ControlType_Textbox:
                    Controls.Add(new KeyValuePair<int, IPropertyManagerPageControl>(ID, new PropertyManagerPageTextbox(control)));
                    return Controls.Last().Value;
                case PropertyManagerPageControlType.ControlType_Listbox:
                    Controls.Add(new KeyValuePair<int, IPropertyManagerPageControl>(ID, new PropertyManagerPageListbox(control)));
                    return Controls.Last().Value;
                case PropertyManagerPageControlType.ControlType_Combobox:
                    Controls.Add(new KeyValuePair<int, IPropertyManagerPageControl>(ID, new PropertyManagerPageCombobox(control)));
                    return Controls.Last().Value;
                case PropertyManagerPageControlType.ControlType_Numberbox:
                    Controls.Add(new KeyValuePair<int, IPropertyManagerPageControl>(ID, new PropertyManagerPageNumberbox(control)));
                    return Controls.Last().Value;
                case PropertyManagerPageControlType.ControlType_Bitmap:
                    Controls.Add(new KeyValuePair<int, IPropertyManagerPageControl>(ID, new PropertyManagerPageBitmap(control)));
                    return Controls.Last().Value;
                case PropertyManagerPageControlType.ControlType_Selectionbox:
                    Controls.Add(new KeyValuePair<int, IPropertyManagerPageControl>(ID, new PropertyManagerPageSelectionBox(control)));
                    return Controls.Last().Value;
                // Sliders have no wrapper type here, so they fall through to the default case and
                // return null, the same as any type that isn't listed.
                case PropertyManagerPageControlType.ControlType_Slider:
                default:
                    return null;

            }
        }


    }
}
