using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using EPDM.Interop.epdm;
using System.Xml.Serialization;
using System.Globalization;

namespace PDM_API
{
    public class PdmBomView
    {
        private IEdmBomView _bomView;
        private PdmFile _file;
        public List<PdmBomColumn> Columns = new List<PdmBomColumn>();
        public List<PdmBomRow> Rows = new List<PdmBomRow>();
        private string _configurationName;
        private string _layoutName;
        public PdmBomView(IEdmBomView bomView, PdmFile file, string configurationName, string layoutName)
        {
            _file = file;
            _configurationName = configurationName;
            _layoutName = layoutName;
            _bomView = bomView;
            EdmBomColumn[] bomCols;
            bomView.GetColumns(out bomCols);

            foreach (var col in bomCols)
            {
                Columns.Add(new PdmBomColumn(col));
            }

            object[] bomRows;
            bomView.GetRows(out bomRows);

            foreach (var row in bomRows)
            {
                Rows.Add(new PdmBomRow((IEdmBomCell)row,_file, Columns));
            }
        }

        public PdmBomXml CreatePdmBomXml()
        {

            var configPos = 
                Columns.Where((col) =>
                {
                    return col.ColumnType == PdmBomColumn.ConfigurationNameColumnType;
                });


            if (configPos.Count() == 0)
            {                
                SW_API.SWLogger.Warn(_layoutName + " layout does not include <Configuration> variable.");                
            }

            PdmBomXml bomXml = new PdmBomXml();
                      
            bomXml.transactions = new transactions();
            bomXml.transactions.transaction = new transaction()
            {
               date = (int)DateTime.Now.Ticks,
               vaultname = _file.Vault.Name
            };

            int rowIx = 0;

            bomXml.transactions.transaction.document = this.AddDocumentsToXml(configPos.FirstOrDefault(), 0, ref rowIx);

            return bomXml;
        }

        private document AddDocumentsToXml(PdmBomColumn configNameCol, int currentTreeLevel, ref int rowIx)
        {
            var fileId = Rows[rowIx].FileId;
            var config = (configNameCol == null) ? _configurationName : Rows[rowIx].Configuration;


            document doc = new document()
            {
                pdmweid = fileId ?? -1
            };

            doc.configuration = new configuration()
            {
                name = config
            };

            List<attribute> attributes = new List<attribute>();;
            foreach (var col in Columns)
            {
                attribute att = new attribute();
                att.name = col.Caption;
                att.value = Rows[rowIx].GetValue(col).ToString();
                attributes.Add(att);
            }

            doc.configuration.attributes = attributes;

            rowIx++;
            if ( rowIx < Rows.Count )
            {
                if (Rows[rowIx - 1].TreeLevel < Rows[rowIx].TreeLevel)
                {
                    //We found first child
                    doc.configuration.references = new references();

                    while (rowIx < Rows.Count &&
                        Rows[rowIx - 1].TreeLevel <= Rows[rowIx].TreeLevel)
                    {
                        doc.configuration.references.documents.Add(
                            this.AddDocumentsToXml(configNameCol, Rows[rowIx].TreeLevel, ref rowIx));
                    }
                }

                while ( rowIx < Rows.Count && Rows[rowIx].TreeLevel > currentTreeLevel)
                {
                    doc.configuration.references.documents.Add(
                        this.AddDocumentsToXml(configNameCol, Rows[rowIx].TreeLevel, ref rowIx));
                }
            }

            return doc;
        }

        public void ExportToFlatCSVWithLevel(string outputFile)
        {
            var xml = this.CreatePdmBomXml();
            xml.MultQty("Qty");
            string separator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;

            using (StreamWriter sw = new StreamWriter(outputFile, append: false, encoding: Encoding.Unicode))
            {
                // append the header row
                sw.Write("Level" + separator);

                for (int ix = 0; ix < Columns.Count; ++ix)                
                {
                    sw.Write(Columns[ix].Caption);
                    if (ix < Columns.Count - 1)
                        sw.Write(separator);
                }
                sw.WriteLine();
                var root = xml.getRootDocument();
                this.add2CSV(sw, root, String.Empty, level: 1, delim:separator);
            }
        }

        private void add2CSV(StreamWriter sw, document doc, string levelStr, int level, string delim)
        {
            if (doc.configuration?.references?.documents != null)
            {
                int curIx = 1;
                foreach (var child in doc.configuration.references.documents)
                {
                    string thisLevelStr = string.Empty;
                    if (levelStr == string.Empty)
                    {
                        thisLevelStr = (curIx++).ToString();
                    }
                    else
                    {
                        thisLevelStr = String.Format("{0}.{1}", levelStr, curIx++);
                    }
                    sw.Write(thisLevelStr + delim);
                    for (int ix = 0; ix < child.configuration.attributes.Count; ++ix)
                    {
                        var attribute = child.configuration.attributes[ix];

                        if (attribute.name == "File Name")
                        {
                            for (int levelIx = 1; levelIx < level; levelIx++ )                            
                                sw.Write("  ");
                        }
                        
                        sw.Write(attribute.value);
                        if (ix < child.configuration.attributes.Count - 1)
                            sw.Write(delim);
                    }
                    sw.WriteLine();

                    add2CSV(sw, child, thisLevelStr, level + 1, delim);
                }
            }
        }

        internal Type MapDotNetType(int varType)
        {
            switch (varType)
            {
                case (int)EdmVariableType.EdmVar_Boolean:
                    return typeof(bool);
                case (int)EdmVariableType.EdmVar_Date:
                    return typeof(DateTime);
                case (int)EdmVariableType.EdmVar_Float:
                    return typeof(double);
                case (int)EdmVariableType.EdmVar_Integer:
                    return typeof(int);                
                case (int)EdmVariableType.EdmVar_Text:
                default:
                    return typeof(string); 
            }
        }

    }

    [Serializable]
    [XmlRoot(ElementName = "xml")]
    public class PdmBomXml
    {
         public List<document> getAllDocuments()
        {
            List<document> documents = new List<document>();
            this.findDocumentsByAttribute_rec(transactions.transaction.document, null, null, ref documents, filters: false);
            return documents;
        }


        public List<document> findDocumentsByAttribute(string whereAttrName, string whereAttrValue)
        {
            List<document> documents = new List<document>();
            this.findDocumentsByAttribute_rec(transactions.transaction.document, whereAttrName, whereAttrValue, ref documents);

            return documents;
        }

        private void findDocumentsByAttribute_rec(document doc, string whereAttrName, string whereAttrValue, ref
            List<document> outDocuments, bool filters = true)
        {
            if (filters)
            {
                if (doc.configuration.attributes.Exists((a) => { return a.name == whereAttrName && a.value == whereAttrValue; }))
                {
                    outDocuments.Add(doc);
                }
            }
            else
            {
                outDocuments.Add(doc);
            }

            if ( doc == null ||
                 doc.configuration == null || 
                 doc.configuration.references == null || 
                 doc.configuration.references.documents == null)
            {
                return;
            }

            foreach (var d in doc.configuration.references.documents)
            {
                findDocumentsByAttribute_rec(d, whereAttrName, whereAttrValue, ref outDocuments, filters);
            }

        }

        public document getRootDocument()
        {
            return transactions.transaction.document;
        }

        public void WriteToCSV()
        {

        }

        public void MultQty(string qtyAttr)
        {
            var doc = this.getRootDocument();
            doc.SumFlatQuantities(1, qtyAttr);
        }


        public void WriteToXml(string filePath)
        {
            var outFile = System.IO.Path.GetTempFileName();

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(PdmBomXml));
            using (StreamWriter wr = new StreamWriter(outFile))
            {
                xmlSerializer.Serialize(wr, this);
            }

            System.IO.File.Copy(outFile, filePath, overwrite: true);

        }

        public transactions transactions
        {
            get;
            set;
        }

    }

    public class transactions
    {
        public transaction transaction { get; set; }
    }

    public class transaction
    {
        [System.Xml.Serialization.XmlAttribute()]
        public int date { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string type { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string vaultname { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string aliasset { get; set; }

        public document document { get; set; }
    }
}
