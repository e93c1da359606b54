/*
 * Exercises the XmlCameras command end to end. It builds two cameras in a source part and writes
 * them to XML through the camera window. It then opens a second part that uses other length units
 * and already holds a camera, imports that XML into it, and checks that each camera's properties
 * match across the two documents. Click performs a button press and answers whatever dialogs it
 * raises. Properties flattens a camera into one comparable string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dordeza.XmlCamera;
using Xunit;
using Host = SolidWorks.Interop.sldworks;

namespace dordeza.Tests
{
    /// <summary>XmlCameras: cameras written to XML from one document and imported into another.</summary>
    public class XmlCamerasTests
    {
        /// <summary>Clicks a control of the camera window and answers the windows it opens with the named button.</summary>
        static List<string> Click(Form form, string control, string button, string fileName = null)
        {
            // The callback receives each window involved in the click. The returned list is what
            // the test later searches for the completion message.
            return FormAnswerer.Run(() => form.Controls.OfType<Button>().Single(b => b.Text == control).PerformClick(), f =>
            {
                // The camera window itself is left alone so it stays open for the next click.
                if (f == form)
                    return;
                // When a file name is given, a window titled "Open" gets that path instead of a
                // button press.
                if (fileName != null && f.Text == "Open")
                {
                    FormAnswerer.AnswerFileDialog(f, fileName);
                    return;
                }
                // A window without the named button is closed rather than left waiting.
                var answer = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == button);
                if (answer != null)
                    answer.PerformClick();
                else
                    f.Close();
            });
        }

        /// <summary>
        /// Joins the camera's settings, cartesian position and target point into one string.
        /// Doubles are fixed to nine decimals, so 0.1 becomes "0.100000000" and noise beyond that
        /// digit cannot break equality.
        /// </summary>
        static string Properties(Host.ModelDoc2 doc, string name)
        {
            var c = (Host.Camera)doc.FeatureByName(name);
            c.GetPositionCartesian(out var x, out var y, out var z);
            var values = new object[] { c.Type, c.PositionType, c.LockCameraPosition, c.RotationRollAngle, c.RotationRollFlipDirection, c.Yaw, c.Pitch, x, y, z,
                c.Perspective, c.FieldOfViewAngle, c.FieldOfViewDepth, c.FieldOfViewHeight, c.AspectRatio }.Concat(((double[])c.TargetPointPosition.ArrayData).Cast<object>());
            return string.Join(" ", values.Select(v => v is double d ? d.ToString("F9") : v.ToString()));
        }

        [Fact]
        public void CamerasWrittenFromOneDocumentArriveInAnotherWithTheirProperties()
        {
            // A unique temporary folder keeps runs apart. The XML is written beside the part as
            // Bracket.xml.
            var dir = Path.Combine(Path.GetTempPath(), "XmlCameras" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var host = new Host.SldWorks();
            var source = host.AddDocument(new Host.PartDoc(Path.Combine(dir, "Bracket.SLDPRT")));
            var front = source.Extension.InsertCamera();
            front.Name = "Front";
            // The chained assignment sets all three flags to true.
            front.LockCameraPosition = front.RotationRollFlipDirection = front.Perspective = true;
            front.RotationRollAngle = 0.1;
            front.SetPositionCartesian(0.5, 0.25, -1);
            front.TargetPointPosition.ArrayData = new[] { 0.01, 0.02, 0.03 };
            front.FieldOfViewAngle = 0.6;
            front.FieldOfViewHeight = 0.25;
            front.AspectRatio = 0.75;
            var top = source.Extension.InsertCamera();
            top.Name = "Top";
            // Top differs from Front in type, position type, yaw, pitch and depth, so both sets of
            // values are checked.
            top.Type = 2;
            top.PositionType = 2;
            top.Yaw = 0.4;
            top.Pitch = -0.3;
            top.FieldOfViewDepth = 0.125;
            top.FieldOfViewHeight = 0.5;
            top.AspectRatio = 0.5625;
            var addin = new DordeZa { SWInstance = new SW_API.SldWorks(host, -1) };

            addin.XmlCameras();
            var form = Application.OpenForms.OfType<XmlCameraForm>().Single();
            ((CheckBox)form.Controls["selectAllCb"]).Checked = true;
            Click(form, "Write to XML", "OK");
            var xml = Path.Combine(dir, "Bracket.xml");
            Assert.True(File.Exists(xml));

            // The other document has a camera of its own; the file is chosen for import, then a write is cancelled.
            var target = host.AddDocument(new Host.PartDoc(Path.Combine(dir, "Housing.SLDPRT")));
            // In centimetres, while the cameras were written from millimetres.
            target.Extension.SetUserPreferenceInteger(47, 0, 1);
            target.Extension.InsertCamera().Name = "Side";
            addin.XmlCameras();
            form = Application.OpenForms.OfType<XmlCameraForm>().Single();
            Click(form, "Browse...", "Open", xml);
            // A name is checked before the cancelled write, so the import runs afterwards with a
            // list that already has a selection.
            form.cameraNamesClb.SetItemChecked(0, true);
            Click(form, "Write to XML", "Cancel");
            Assert.Contains("CadSuite Tools: Done. See log for details.", Click(form, "Import XML Cameras", "OK"));
            form.Close();

            // The strings must be equal even though the target uses different units, so the stored
            // values cannot depend on the unit setting.
            Assert.Equal(Properties(source, "Front"), Properties(target, "Front"));
            Assert.Equal(Properties(source, "Top"), Properties(target, "Top"));
            // The recursive delete also removes the written XML.
            Directory.Delete(dir, true);
        }
    }
}
