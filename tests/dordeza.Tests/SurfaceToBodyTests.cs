using System.Linq;
using System.Windows.Forms;
using dordeza.SurfaceToBody;
using Xunit;
using Host = SolidWorks.Interop.sldworks;

namespace dordeza.Tests
{
    /// <summary>Surface To Body on a part of the stand-in host, as the command tab runs it.</summary>
    public class SurfaceToBodyTests
    {
        [Fact]
        public void SelectedFacesBecomeBodiesAndAnsweringNoRestoresTheHostSettings()
        {
            var host = new Host.SldWorks();
            var part = host.AddDocument(new Host.PartDoc());
            var addin = new DordeZa { SWInstance = new SW_API.SldWorks(host, -1) };
            Assert.Equal(new[] { "SELDETOR Tools - Error: Please select one or more surfaces." }, FormAnswerer.Run(addin.SurfaceToBody));

            // A 100 x 50 x 10 mm block whose top face shares each edge with a side face, and a ball whose face has no edge.
            var block = part.AddBody("Block", new[] { 0, 0, 0, 0.1, 0.05, 0.01 });
            var top = new Host.Face2 { Body = block, Document = part, Normal = new double[] { 0, 0, 1 } };
            block.Faces.Add(top);
            var corners = new[] { new[] { 0, 0, 0.01 }, new[] { 0.1, 0, 0.01 }, new[] { 0.1, 0.05, 0.01 }, new[] { 0, 0.05, 0.01 } }.Select(p => new Host.Vertex { Document = part, Point = p }).ToArray();
            var sideNormals = new[] { new double[] { 0, -1, 0 }, new double[] { 1, 0, 0 }, new double[] { 0, 1, 0 }, new double[] { -1, 0, 0 } };
            for (int i = 0; i < 4; i++)
            {
                var edge = new Host.Edge { Document = part, Start = corners[i], End = corners[(i + 1) % 4] };
                top.Edges.Add(edge);
                var side = new Host.Face2 { Body = block, Document = part, Normal = sideNormals[i] };
                side.Edges.Add(edge);
                block.Faces.Add(side);
            }
            var ball = part.AddBody("Ball", new[] { 0.2, 0, 0, 0.3, 0.1, 0.1 });
            var sphere = new Host.Face2 { Body = ball, Document = part, Normal = new double[] { 0, 0, 1 } };
            ball.Faces.Add(sphere);
            top.Select4(false, null);
            sphere.Select4(true, null);

            bool ran = false;
            var windows = FormAnswerer.Run(addin.SurfaceToBody, f =>
            {
                if (f is SurfaceToBodyForm form)
                {
                    if (ran) return;
                    ran = true;
                    form.extendByNum.Value = 10;
                    form.thickenByNum.Value = 2;
                    // Posted to the window, so the timer can answer the questions the run asks.
                    form.BeginInvoke((System.Action)form.runBtn.PerformClick);
                }
                else if (FormAnswerer.MessageText(f).Contains("Continue"))
                    f.DialogResult = DialogResult.No;
                else
                    f.Close();
            });

            // The ball's face has no edge to split at, so it fails, and the user stops there.
            Assert.Contains("IB -CADDY Tools - Error: An error occured! Continue to next face?", windows);
            Assert.Contains(windows, w => w.StartsWith(": Error message: PreSplitBody2 did not produce any results"));
            Assert.False(host.CommandInProgress);
            Assert.False(host.GetUserPreferenceToggle((int)SW_API.UserPreferenceToggle.swLowResourceDrawingLoading));
            // The top face: a plane at each edge, knit, extend, thicken and split; of the thickened body the piece
            // over the face is kept.
            Assert.Equal(new[] { "Plane1", "Plane2", "Plane3", "Plane4", "Surface-Knit1", "Surface-Extend1", "Thicken1", "Split1" },
                part.Features.Select(f => f.Name).Take(8));
            var kept = Assert.Single(part.Bodies, b => b.Name == "Thicken1");
            Assert.Equal(new[] { 0, 0, 0.01, 0.1, 0.05, 0.012 }, kept.Box.Select(x => System.Math.Round(x, 6)));
        }
    }
}
