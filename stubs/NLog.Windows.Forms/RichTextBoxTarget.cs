// Stands in for NLog.Windows.Forms (not served here): the RichTextBoxTarget members SW_API's SWLogger sets.
// Each log line is appended to the given RichTextBox, or to one on a form of its own when none is given.
using System;
using System.Drawing;
using System.Windows.Forms;
using NLog.Targets;

namespace NLog.Windows.Forms
{
    [Target("RichTextBox")]
    public class RichTextBoxTarget : TargetWithLayout
    {
        public string FormName { get; set; }
        public string ControlName { get; set; }
        public Form TargetForm { get; set; }
        public RichTextBox TargetRichTextBox { get; set; }
        public bool AllowAccessoryFormCreation { get; set; } = true;
        public bool AutoScroll { get; set; }
        public bool UseDefaultRowColoringRules { get; set; }
        public bool ToolWindow { get; set; }
        public int Width { get; set; } = 500;
        public int Height { get; set; } = 500;
        public bool ShowMinimized { get; set; }

        protected override void Write(LogEventInfo logEvent)
        {
            var box = TargetRichTextBox ?? CreateBox();
            if (box == null || box.IsDisposed)
                return;
            string line = RenderLogEvent(Layout, logEvent) + Environment.NewLine;
            Action append = () =>
            {
                int start = box.TextLength;
                box.AppendText(line);
                if (UseDefaultRowColoringRules)
                {
                    box.Select(start, line.Length);
                    box.SelectionColor = RowColor(logEvent.Level);
                    box.Select(box.TextLength, 0);
                }
                if (AutoScroll)
                    box.ScrollToCaret();
            };
            if (box.InvokeRequired)
                box.BeginInvoke(append);
            else
                append();
        }

        // Errors red, warnings orange, debug and trace grey, the rest black.
        static Color RowColor(LogLevel level)
        {
            if (level >= LogLevel.Error) return Color.Red;
            if (level == LogLevel.Warn) return Color.Orange;
            if (level <= LogLevel.Debug) return Color.Gray;
            return Color.Black;
        }

        // A form of its own holding the box, when the target was given none and may make one.
        RichTextBox CreateBox()
        {
            if (!AllowAccessoryFormCreation)
                return null;
            var form = new Form
            {
                Name = FormName,
                Text = Name,
                Width = Width,
                Height = Height,
                FormBorderStyle = ToolWindow ? FormBorderStyle.SizableToolWindow : FormBorderStyle.Sizable,
                WindowState = ShowMinimized ? FormWindowState.Minimized : FormWindowState.Normal
            };
            TargetRichTextBox = new RichTextBox { Name = ControlName, Dock = DockStyle.Fill, ReadOnly = true };
            form.Controls.Add(TargetRichTextBox);
            if (TargetForm != null)
                form.Owner = TargetForm;
            form.Show();
            return TargetRichTextBox;
        }
    }
}
