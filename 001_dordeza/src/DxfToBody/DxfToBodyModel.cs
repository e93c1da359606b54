/*
 * Turns DXF drawings into extruded solid parts. RunExtrudeDxf reads a path from the form: a folder
 * yields each DXF in its top level, and a file is processed alone. For each file,
 * CreateExtrudedDxf makes a new part, imports the drawing as a sketch on the chosen plane,
 * extrudes it by the form's thickness and saves a .SLDPRT beside the source. Problems are written
 * to the form's progress log and recorded in ErrorOccured, which triggers a summary message at the
 * end of the run.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dordeza;

namespace dordeza.DxfToBody
{
    public class DxfToBodyModel
    {
        DordeZa UserAddin;
        DxfToBodyForm DxfToBodyForm;
        /// <summary>
        /// This flag is reset at the start of each run and set by any file that fails, so one
        /// failure does not stop the rest of a folder.
        /// </summary>
        bool ErrorOccured;

        public DxfToBodyModel(DordeZa userAddin, DxfToBodyForm dtbForm)
        {
            UserAddin = userAddin;
            this.DxfToBodyForm = dtbForm;
        }

        public void RunExtrudeDxf()
        {
            ErrorOccured = false;
            string path = this.DxfToBodyForm.inputDxfPathTb.Text;
            FileAttributes attr;

            try
            {
                // GetAttributes throws for a missing or malformed path, which is reported as an
                // invalid path.
                attr = System.IO.File.GetAttributes(path);
            }
            catch
            {
                this.DxfToBodyForm.AddProgressText("ERROR: Invalid DXF path!", true);
                return;
            }


            //detect whether its a directory or file
            if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
            {
                var files = Directory.GetFiles(path, "*.dxf", SearchOption.TopDirectoryOnly);
                if(files.Count() == 0)
                {
                    this.DxfToBodyForm.AddProgressText("WARNING: Directory does not contain any DXF files.", true);
                    return;
                }
                foreach(var file in files)
                {
                    CreateExtrudedDxf(file);
                }
            }
            else
            {
                // A single path is used as given; its extension is not checked here.
                CreateExtrudedDxf(path);
            }

            if (ErrorOccured)
            {
                MessageBox.Show("Process completed with errors. Review log and opened parts.");
            }
        }

        private void CreateExtrudedDxf(string dxfFile)
        {
            try
            {
                // The form value is in millimetres and is scaled to metres, so 5 becomes 0.005.
                double depth = ((double)this.DxfToBodyForm.thicknessNumTb.Value) * 0.001; //thickness is in mm
                string sketchPlane = this.DxfToBodyForm.sketchPlaneTb.SelectedItem.ToString();

                var dxfData = UserAddin.SWInstance.GetImportFileData(dxfFile);
                dxfData.ImportMethod = SW_API.ImportDxfDwgImportMethod.BestImportMethod;

                this.DxfToBodyForm.AddProgressText("Creating DXF/DWG extrude...", true);
                string partPath = System.IO.Path.ChangeExtension(dxfFile, "SLDPRT");
                var partDoc = UserAddin.SWInstance.NewPart(null, 3);

                SW_API.RefPlane plane = null;
                // The selected text must match one of these three names exactly; anything else
                // leaves plane null, and the file is logged as failed.
                switch(sketchPlane)
                {
                    case "Front Plane": plane = partDoc.FrontPlane; break;
                    case "Top Plane": plane = partDoc.TopPlane; break;
                    case "Right Plane": plane = partDoc.RightPlane; break;
                }
                if (plane == null)
                {
                    throw new Exception("Failed to determine sketch plane.");
                }

                var sketch = partDoc.FeatureManager.InsertSketchFromDwgOrDxfFile(dxfFile, plane, dxfData);

                var feature = partDoc.FeatureManager.CreateBlindExtrusion(sketch, null, plane.Normal * depth, null);
                // When no extrusion results, the part stays open and unsaved, and the run is
                // flagged so the user can inspect it.
                if(feature == null)
                {
                    ErrorOccured = true;
                    this.DxfToBodyForm.AddProgressText($"WARNING: Unable to determine extrude region. File {System.IO.Path.GetFileName(dxfFile)} needs review.", true);
                    return;
                }

                partPath = System.IO.Path.ChangeExtension(dxfFile, "SLDPRT");
                this.DxfToBodyForm.AddProgressText($"Saving to {partPath}", true);
                partDoc.SaveAs(partPath, 3);
                partDoc.Close();
            }
            catch (Exception e)
            {
                ErrorOccured = true;
                this.DxfToBodyForm.AddProgressText($"ERROR: Converting {System.IO.Path.GetFileName(dxfFile)} failed! {e.Message}", true);
            }
        }

    }
}
