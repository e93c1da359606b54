/*
 * Wraps a SolidWorks PropertyManagerPage2 COM object, forwards page calls to it, and keeps its own
 * lists of the group boxes and tabs it creates, each paired with its ID. Show opens the page and
 * then builds a listener, and Close drops that listener, so Close follows Show.
 * SetNextOrPreviousControlFocus walks the recorded groups and their controls to move keyboard
 * focus forward or back, wrapping at the ends. Dispose empties both lists and clears the handler
 * before the base release.
 */
using System;
using System.Collections.Generic;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System.Linq;

namespace SW_API
{
    public class PropertyManagerPage : SWComObject
    {
        internal PropertyManagerPage2 _pmp => ComObject as PropertyManagerPage2;
        /// <summary>
        /// Kept in creation order, and this is the order focus moves in. Duplicate IDs are not
        /// rejected.
        /// </summary>
        private List<KeyValuePair<int, PropertyManagerPageGroup>> Groups = new List<KeyValuePair<int, PropertyManagerPageGroup>>();
        private List<KeyValuePair<int, PropertyManagerPageTab>> Tabs = new List<KeyValuePair<int, PropertyManagerPageTab>>();
        internal PropertyManagerPageHandler _pmpHandler;
        private PropertyManagerPageListener _pmpListener;
        /// <summary>
        /// Set while a focus move runs, so a nested call (for instance one reached through
        /// SetFocus) returns false instead of recursing.
        /// </summary>
        private bool _processingFocus;

        internal PropertyManagerPage(PropertyManagerPage2 pmp, PropertyManagerPageHandler pmpHandler) : base(pmp, SWComObject.ReleaseMode.RM_RELEASE)
        {
            _pmpHandler = pmpHandler;
        }
        public bool EnableButton(int WhichOne, bool Enable)
        {
            return _pmp.EnableButton(WhichOne, Enable);
        }
        public int Show(int options, IntPtr mainWindowHandle = default)
        {
            var result = _pmp.Show2(options);
            // Created only after Show2 returns, and it replaces any earlier listener.
            _pmpListener = new PropertyManagerPageListener(this, mainWindowHandle);
            return result;
        }
        public void Close(bool Okay)
        {
            _pmp?.Close(Okay);
            _pmpListener = null;
        }
        public PropertyManagerPageGroup AddGroupBox(int ID, string Caption, int Options)
        {
            dynamic group = _pmp.AddGroupBox(ID, Caption, Options);
            // If the page returns no group, nothing is recorded, so IsGroupId will not find this
            // ID later.
            if (group == null) return null;
            Groups.Add(new KeyValuePair<int, PropertyManagerPageGroup>(ID, new PropertyManagerPageGroup(group)));
            return Groups.Last().Value;
        }
        public PropertyManagerPageTab AddTab(int id, string caption, string bitmap, int options)
        {
            var tab = _pmp.AddTab(id, caption, bitmap, options);
            if (tab == null) return null;
            Tabs.Add(new KeyValuePair<int, PropertyManagerPageTab>(id, new PropertyManagerPageTab(tab)));
            return Tabs.Last().Value;
        }
        public int GetFocus()
        {
            return _pmp.GetFocus();
        }
        public bool IsGroupId(int id)
        {
            foreach (var kvp in Groups) if (kvp.Key == id) return true;
            return false;
        }
        public bool SetNextOrPreviousControlFocus(int id, bool next)
        {
            if (_processingFocus) return false;
            _processingFocus = true;
            try
            {
                int focusIndex = -1;
                // A flat list of (id, focusable) pairs in page order. Each group's own ID comes
                // first and is marked not focusable, so a group can be the starting point but is
                // never chosen. Its controls follow, and each is focusable only when both
                // CanHaveFocus and IsVisible are true.
                var controls = new List<KeyValuePair<int, bool>>();
                for (int i = 0; i < Groups.Count; i++)
                {
                    controls.Add(new KeyValuePair<int, bool>(Groups[i].Key, false));
                    if (controls.Last().Key == id) focusIndex = controls.Count - 1;
                    for (int j = 0; j < Groups[i].Value.Controls.Count; j++)
                    {
                        controls.Add(new KeyValuePair<int, bool>(Groups[i].Value.Controls[j].Key,
                            Groups[i].Value.Controls[j].Value.CanHaveFocus() && Groups[i].Value.Controls[j].Value.IsVisible()));
                        if (controls.Last().Key == id) focusIndex = controls.Count - 1;
                    }
                }
                // An ID that is neither a recorded group nor one of its controls moves nothing.
                if (focusIndex == -1) return false;
                // Example: group 1 holds control 2 (focusable) and control 3 (hidden), and group 4
                // holds control 5 (focusable), giving [1,2,3,4,5]. Moving next from 5 finds
                // nothing after it and wraps to 2. Moving previous from 2 passes 1 and wraps to 5.
                if (next)
                {
                    for (int i = focusIndex + 1; i < controls.Count; i++)
                        if (controls[i].Value)
                            return _pmp.SetFocus(controls[i].Key);
                    for (int i = 0; i < focusIndex; i++)
                        if (controls[i].Value)
                            return _pmp.SetFocus(controls[i].Key);
                }
                else
                {
                    for (int i = focusIndex - 1; i >= 0; i--)
                        if (controls[i].Value)
                            return _pmp.SetFocus(controls[i].Key);
                    for (int i = controls.Count - 1; i > focusIndex; i--)
                        if (controls[i].Value)
                            return _pmp.SetFocus(controls[i].Key);
                }
                // Reached when no other entry is focusable, so focus stays where it is.
                return false;
            }
            finally { _processingFocus = false; }
        }
        public override void Dispose()
        {
            Groups.Clear();
            Tabs.Clear();
            _pmpHandler = null;
            base.Dispose();
        }
        private enum GroupKind
        {
            Group,
            Tab
        }
    }
}
