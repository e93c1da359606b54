/*
 * Copies camera definitions between the active model document and an XML file. FromDocToXml
 * converts each camera checked in the form's list to CameraSerializable, reports progress through
 * the form, and serializes the whole list. FromXmlToDoc deserializes that list and, for each
 * entry, either reuses a same-named camera after a Yes/No prompt or inserts a new one, then
 * applies the stored settings. Both methods work on the document that is active when they are
 * called.
 */
using SW_API;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace dordeza.XmlCamera
{
    class XmlCameraModel
    {
        DordeZa UserAddin;
        XmlCameraForm XmlCameraForm;

        internal XmlCameraModel(DordeZa userAddin, XmlCameraForm form)
        {
            UserAddin = userAddin;
            XmlCameraForm = form;
        }

        internal void FromDocToXml(string filePath)
        {
            List<CameraSerializable> cameraSerializables = new List<CameraSerializable>();
            ModelDocument sWModelDocument = UserAddin.SWInstance.GetActiveDocument();
            var cameraNames = XmlCameraForm.cameraNamesClb.CheckedItems.OfType<string>().ToArray();
            // With nothing checked, the method returns before any file is opened, so no XML file
            // is created or overwritten.
            if (cameraNames.Count() == 0)
            {
                MessageBox.Show("Please select one or more camera."); return;
            }
            for (int i = 0; i < cameraNames.Length; i++)
            {
                Camera swCamera = sWModelDocument.GetCameraByName(cameraNames[i]);
                CameraSerializable cameraSerializable = new CameraSerializable();
                cameraSerializable.PopulateFromCamera(swCamera);
                cameraSerializables.Add(cameraSerializable);
                // The display name is read through the camera object's Feature interface.
                XmlCameraForm.AddProgressText(((Feature)swCamera).Name + " camera data retrieved.");
            }
            XmlCameraForm.AddProgressText("Writing xml...");
            var xmlSerializer = new XmlSerializer(typeof(List<CameraSerializable>));
            // StreamWriter with a path overwrites any existing file there.
            using (var writer = new StreamWriter(filePath))
            using (var xmlWriter = XmlWriter.Create(writer))
            { xmlSerializer.Serialize(xmlWriter, cameraSerializables); }
        }

        internal void FromXmlToDoc(string filePath)
        {
            ModelDocument sWModelDocument = UserAddin.SWInstance.GetActiveDocument();
            List<CameraSerializable> cameraSerializables = new List<CameraSerializable>();
            var xmlSerializer = new XmlSerializer(typeof(List<CameraSerializable>));
            using (var reader = new StreamReader(filePath))
            using (var xmlReader = XmlReader.Create(reader))
            {
                cameraSerializables = xmlSerializer.Deserialize(xmlReader) as List<CameraSerializable>;
            }

            foreach (CameraSerializable cameraSerializable in cameraSerializables)
            {
                Camera swCamera = sWModelDocument.GetCameraByName(cameraSerializable.Name);
                if (swCamera != null)
                {
                    // Answering No skips this entry and leaves the existing camera untouched; a
                    // missing camera is inserted without asking.
                    if (!MessageBox.Show(cameraSerializable.Name + " camera already exists. Overwrite properties?",
                        $"SELDETOR Tools", MessageBoxButtons.YesNo).Equals(DialogResult.Yes)) continue;
                }
                else
                {
                    swCamera = sWModelDocument.InsertCamera();
                }
                // The camera becomes the active view's camera and is redrawn before any settings
                // are written. The property-manager step runs first, then PopulateToCamera twice,
                // with Application.DoEvents processing pending window messages between the steps.
                sWModelDocument.ActiveView.Camera = swCamera;
                sWModelDocument.ActiveView.GraphicsRedraw();
                cameraSerializable.PopulateToCameraPMP(ref swCamera);
                Application.DoEvents();
                cameraSerializable.PopulateToCamera(ref swCamera);
                Application.DoEvents();
                cameraSerializable.PopulateToCamera(ref swCamera);
            }
        }
    }
}
