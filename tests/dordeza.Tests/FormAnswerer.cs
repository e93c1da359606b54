using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

// The windows a job opens are found among all open forms, so the test classes run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace dordeza.Tests
{
    /// <summary>
    /// Runs a job and answers the windows it opens, as a user would: a Windows Forms timer on the job's thread
    /// hands each open form (a message box is Mono's MessageBoxForm, a file dialog a DialogForm) to the answer,
    /// which closes it by default. Returns what each window said: its title and, for a message box, its text.
    /// </summary>
    public static class FormAnswerer
    {
        public static List<string> Run(Action job, Action<Form> answer = null)
        {
            var seen = new List<string>();
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        seen.Add(form.Text + ": " + MessageText(form));
                        (answer ?? (f => f.Close()))(form);
                    }
                };
                timer.Start();
                job();
            }
            return seen;
        }

        /// <summary>
        /// Fills Mono's file dialog (a DialogForm) with the path and accepts it. The dialog is shown the path's folder
        /// first: it refuses any name while the folder it remembers from an earlier run is gone.
        /// </summary>
        public static void AnswerFileDialog(Form dialog, string path)
        {
            var view = dialog.Controls.Cast<Control>().Single(c => c.GetType().Name == "MWFFileView");
            view.GetType().GetMethod("ChangeDirectory", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(object), typeof(string), typeof(string) }, null)
                .Invoke(view, new object[] { null, Path.GetDirectoryName(path), null });
            dialog.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            dialog.BeginInvoke((Action)dialog.AcceptButton.PerformClick);
        }

        /// <summary>The text of a message box (kept in a private field of Mono's MessageBoxForm).</summary>
        public static string MessageText(Form form)
        {
            return form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string;
        }
    }
}
