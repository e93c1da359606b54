// Stands in for the CAD host's published interfaces (the ones the add-in implements) and its add-in tools:
// SolidWorks.Interop.swpublished, SolidWorksTools and SolidWorksTools.File.
using System;
using System.IO;
using System.Reflection;

namespace SolidWorks.Interop.swpublished
{
    /// <summary>What the host calls on an add-in it loads.</summary>
    public interface ISwAddin
    {
        bool ConnectToSW(object ThisSW, int Cookie);
        bool DisconnectFromSW();
    }

    /// <summary>What the host calls on the handler of a PropertyManager page.</summary>
    public interface PropertyManagerPage2Handler9
    {
        void AfterActivation();
        void OnClose(int Reason);
        void AfterClose();
        bool OnHelp();
        bool OnPreviousPage();
        bool OnNextPage();
        bool OnPreview();
        void OnWhatsNew();
        void OnUndo();
        void OnRedo();
        bool OnTabClicked(int Id);
        void OnGroupExpand(int Id, bool Expanded);
        void OnGroupCheck(int Id, bool Checked);
        void OnCheckboxCheck(int Id, bool Checked);
        void OnOptionCheck(int Id);
        void OnButtonPress(int Id);
        void OnTextboxChanged(int Id, string Text);
        void OnNumberboxChanged(int Id, double Value);
        void OnComboboxEditChanged(int Id, string Text);
        void OnComboboxSelectionChanged(int Id, int Item);
        void OnListboxSelectionChanged(int Id, int Item);
        void OnSelectionboxFocusChanged(int Id);
        void OnSelectionboxListChanged(int Id, int Count);
        void OnSelectionboxCalloutCreated(int Id);
        void OnSelectionboxCalloutDestroyed(int Id);
        bool OnSubmitSelection(int Id, object Selection, int SelType, ref string ItemText);
        int OnActiveXControlCreated(int Id, bool Status);
        void OnSliderPositionChanged(int Id, double Value);
        void OnSliderTrackingCompleted(int Id, double Value);
        bool OnKeystroke(int Wparam, int Message, int Lparam, int Id);
        void OnPopupMenuItem(int Id);
        void OnPopupMenuItemUpdate(int Id, ref int retval);
        void OnGainedFocus(int Id);
        void OnLostFocus(int Id);
        int OnWindowFromHandleControlCreated(int Id, bool Status);
        void OnListboxRMBUp(int Id, int PosX, int PosY);
        void OnNumberBoxTrackingCompleted(int Id, double Value);
    }
}

namespace SolidWorksTools
{
    /// <summary>Marks an add-in class with the title and description the host lists.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SwAddinAttribute : Attribute
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public bool LoadAtStartup { get; set; }
    }
}

namespace SolidWorksTools.File
{
    /// <summary>Writes bitmaps held as assembly resources to temporary files the host can load.</summary>
    public class BitmapHandler : IDisposable
    {
        readonly System.Collections.Generic.List<string> _files = new System.Collections.Generic.List<string>();

        public string CreateFileFromResourceBitmap(string fileName, Assembly assembly)
        {
            using (var stream = assembly.GetManifestResourceStream(fileName))
            {
                if (stream == null)
                    return "";
                var path = Path.Combine(Path.GetTempPath(), fileName);
                using (var file = System.IO.File.Create(path))
                    stream.CopyTo(file);
                _files.Add(path);
                return path;
            }
        }

        public void Dispose()
        {
            foreach (var f in _files)
                if (System.IO.File.Exists(f)) System.IO.File.Delete(f);
            _files.Clear();
        }
    }
}

