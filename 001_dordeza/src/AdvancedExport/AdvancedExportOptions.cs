/*
 * Holds the user's export choices for parts, assemblies and drawings as three option classes. Each
 * class can round-trip itself as XML text through XmlSerializer. The part and assembly classes
 * inherit the shared model formats and each adds its own formats. Every format has a bool flag and
 * a matching subfolder string, and the exporter joins that subfolder to RootExportDir when it
 * saves. HasAnyExport checks only the flags, and DeserializeOptions returns null instead of
 * throwing.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace dordeza.AdvancedExport
{
    /// <summary>
    /// Formats shared by part and assembly options; each Dir string is read by the exporter only
    /// when its flag is set.
    /// </summary>
    [Serializable()]
    public class AdvancedExportOptions_ModelDoc
    {
        /// <summary>
        /// Base export folder joined with each format subfolder through Path.Combine, so an
        /// absolute subfolder path replaces it entirely.
        /// </summary>
        public string RootExportDir { get; set; }
        /// <summary>
        /// Read during gathering: when set, drawings referencing the model are looked up and later
        /// exported with the drawing options.
        /// </summary>
        public bool ExportReferencedDrawings { get; set; }
        /// <summary>
        /// When set, a model is gathered only if it has custom property Export with value Yes,
        /// checked on its configuration first and then on the document.
        /// </summary>
        public bool ExportByCustomPropertyOnly { get; set; }

        public bool Parasolid { get; set; }
        public string ParasolidDir { get; set; }
        public bool Step203 { get; set; }
        public string Step203Dir { get; set; }
        public bool Step214 { get; set; }
        public string Step214Dir { get; set; }
        public bool IGES { get; set; }
        public string IGESDir { get; set; }
        public bool ACIS { get; set; }
        public string ACISDir { get; set; }
        public bool STL { get; set; }
        public string STLDir { get; set; }
        public bool MF3 { get; set; }
        public string MF3Dir { get; set; }
        public bool PDF3D { get; set; }
        public string PDF3DDir { get; set; }
    }

    [Serializable()]
    public class AdvancedExportOptions_PartDoc : AdvancedExportOptions_ModelDoc
    {
        public bool EPRT { get; set; }
        public string EPRTDir { get; set; }

        /// <summary>
        /// Looks only at the flags, so a format with a set flag but an empty directory still counts
        /// as an export.
        /// </summary>
        public bool HasAnyExport()
        {
            return Parasolid || Step203 || Step214 || IGES || ACIS || STL || MF3 || PDF3D || EPRT;
        }

        /// <summary>
        /// Writes every public read/write property, inherited ones included; going through a
        /// StringWriter makes the XML declaration name UTF-16.
        /// </summary>
        public string SerializeOptions()
        {
            var serializer = new XmlSerializer(typeof(AdvancedExportOptions_PartDoc));
            var xmlString = String.Empty;

            using (var sw = new StringWriter())
            {
                serializer.Serialize(sw, this);
                xmlString = sw.ToString();
            }

            return xmlString;
        }

        /// <summary>
        /// Null input, empty input or XML that does not match the type all end in the catch and
        /// give null, so callers must test the result.
        /// </summary>
        public static AdvancedExportOptions_PartDoc DeserializeOptions(string xmlString)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(AdvancedExportOptions_PartDoc));
                using (var sw = new StringReader(xmlString))
                {
                    var myOptions = (AdvancedExportOptions_PartDoc)serializer.Deserialize(sw);
                    return myOptions;
                }
            }
            catch { return null; }
        }
    }

    [Serializable()]
    public class AdvancedExportOptions_AssemDoc : AdvancedExportOptions_ModelDoc
    {
        /// <summary>
        /// Saves the assembly as a single part file named after the assembly.
        /// </summary>
        public bool SLDPRT { get; set; }
        public string SLDPRTDir { get; set; }
        public bool EASM { get; set; }
        public string EASMDir { get; set; }

        public bool HasAnyExport()
        {
            // Same rule as the part version, with the eDrawings assembly and single-part flags in
            // place of the eDrawings part flag.
            return Parasolid || Step203 || Step214 || IGES || ACIS || STL || MF3 || PDF3D || EASM || SLDPRT;
        }

        public string SerializeOptions()
        {
            var serializer = new XmlSerializer(typeof(AdvancedExportOptions_AssemDoc));
            var xmlString = String.Empty;

            using (var sw = new StringWriter())
            {
                serializer.Serialize(sw, this);
                xmlString = sw.ToString();
            }

            return xmlString;
        }

        public static AdvancedExportOptions_AssemDoc DeserializeOptions(string xmlString)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(AdvancedExportOptions_AssemDoc));
                using (var sw = new StringReader(xmlString))
                {
                    var myOptions = (AdvancedExportOptions_AssemDoc)serializer.Deserialize(sw);
                    return myOptions;
                }
            }
            catch { return null; }
        }
    }

    /// <summary>
    /// Drawing options stand alone and do not inherit the model formats; their saves use the
    /// drawing's base name, optionally with a sheet suffix.
    /// </summary>
    [Serializable()]
    public class AdvancedExportOptions_DrawingDoc
    {
        public string RootExportDir { get; set; }
        public bool ExportSheetAsSingleFile { get; set; }
        /// <summary>
        /// Also read when gathering model drawings: it adds the host's file search path folders to
        /// the drawing lookup.
        /// </summary>
        public bool SearchReferencedDocuments { get; set; }

        public bool PDF { get; set; }
        public string PDFDir { get; set; }
        public bool DWG { get; set; }
        public string DWGDir { get; set; }
        public bool DXF { get; set; }
        public string DXFDir { get; set; }
        public bool JPEG { get; set; }
        public string JPEGDir { get; set; }
        public bool TIF { get; set; }
        public string TIFDir { get; set; }
        public bool PNG { get; set; }
        public string PNGDir { get; set; }
        public bool EDRW { get; set; }
        public string EDRWDir { get; set; }

        public bool HasAnyExport()
        {
            return PDF || DWG || DXF || JPEG || TIF || PNG || EDRW;
        }

        public string SerializeOptions()
        {
            var serializer = new XmlSerializer(typeof(AdvancedExportOptions_DrawingDoc));
            var xmlString = String.Empty;

            using (var sw = new StringWriter())
            {
                serializer.Serialize(sw, this);
                xmlString = sw.ToString();
            }

            return xmlString;
        }

        /// <summary>
        /// As for the model classes, any failure while reading returns null rather than throwing.
        /// </summary>
        public static AdvancedExportOptions_DrawingDoc DeserializeOptions(string xmlString)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(AdvancedExportOptions_DrawingDoc));
                using (var sw = new StringReader(xmlString))
                {
                    var myOptions = (AdvancedExportOptions_DrawingDoc)serializer.Deserialize(sw);
                    return myOptions;
                }
            }
            catch { return null; }
        }
    }
}
