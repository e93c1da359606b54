using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

// The answerer sees every open window of the process, so the job tests run one at a time.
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

        /// <summary>The text of a message box (kept in a private field of Mono's MessageBoxForm).</summary>
        public static string MessageText(Form form)
        {
            return form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string;
        }
    }
}
