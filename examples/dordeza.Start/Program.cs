using System;
using System.Linq;
using System.Windows.Forms;

namespace dordeza.Start
{
    /// <summary>
    /// Does the host's part of loading the add-in: creates the stand-in CAD application and the add-in's COM class,
    /// connects them, prints the answer and disconnects.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // Under Xvfb nobody can press OK, so a window the add-in opens is named and closed after a second.
            var timer = new Timer { Interval = 1000 };
            timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().ToList().ForEach(f =>
            {
                Console.WriteLine("The add-in showed \"" + f.Text + "\"");
                f.Close();
            });
            timer.Start();

            var app = new SolidWorks.Interop.sldworks.SldWorks();
            var addin = new DordeZaProxy();
            bool connected = addin.ConnectToSW(app, 1);
            Console.WriteLine("ConnectToSW: " + connected);
            addin.DisconnectFromSW();
        }
    }
}
