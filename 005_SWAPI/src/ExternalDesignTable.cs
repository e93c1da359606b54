/*
 * Loads an Excel workbook into a DataSet by copying it to a temporary file, reading that copy with
 * the OpenXml reader using each sheet's first row as column headers, and deleting the copy.
 * Reading the copy keeps the original file from being opened by the reader. Parameter keys are
 * then read from the first data row of the sheet named "List1".
 */
using ExcelDataReader;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using static SystemEx.Extensions;

namespace SW_API
{
    public class ExternalDesignTable : IDisposable
    {
        string _path;
        string _tempPath;
        /// <summary>
        /// Replaced by the workbook's contents once the constructor finishes.
        /// </summary>
        DataSet _dataSet = new DataSet("DesignTable");

        public ExternalDesignTable(string path)
        {
            this._path = path;

            if (!System.IO.File.Exists(_path))
                throw new FileNotFoundException(_path);

            _tempPath = Path.GetTempFileName();
            
            this._path.SafeCopyTo(_tempPath, true);
            
            // Resets attributes carried over from the source, such as read-only, so the copy can
            // be deleted afterwards.
            System.IO.File.SetAttributes(_tempPath, FileAttributes.Normal);

            using (var stream = System.IO.File.Open(_tempPath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (var reader = ExcelReaderFactory.CreateOpenXmlReader(stream))
                {
                    _dataSet = reader.AsDataSet(new ExcelDataSetConfiguration() {
                        ConfigureDataTable = _ => new ExcelDataTableConfiguration() {
                            UseHeaderRow = true
                        }
                    });
                }
            }

            System.IO.File.Delete(_tempPath);
        }

        public void Dispose()
        {

        }

        public IEnumerable<string> GetParameterKeys()
        {
            // Because the header row is consumed as column names, Rows[0] is the second row of the
            // sheet; blank cells turn into empty strings and are filtered out.
            return _dataSet.Tables["List1"].Rows[0].ItemArray.AsEnumerable()
                .Where(i => !string.IsNullOrEmpty(i.ToString()))
                .Select(i => i.ToString());
        }
    }
}
