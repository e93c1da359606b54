// Stands in for ExcelDataReader.DataSet (not served here): AsDataSet and its two configuration classes.
// Reads every sheet of the reader into a DataTable; with UseHeaderRow the first row gives the column names.
using System;
using System.Data;

namespace ExcelDataReader
{
    public class ExcelDataSetConfiguration
    {
        public Func<IExcelDataReader, ExcelDataTableConfiguration> ConfigureDataTable { get; set; }
    }

    public class ExcelDataTableConfiguration
    {
        public bool UseHeaderRow { get; set; }
    }

    public static class ExcelDataReaderExtensions
    {
        public static DataSet AsDataSet(this IExcelDataReader reader, ExcelDataSetConfiguration configuration = null)
        {
            var result = new DataSet();
            reader.Reset();
            do
            {
                var tableConfig = configuration?.ConfigureDataTable?.Invoke(reader) ?? new ExcelDataTableConfiguration();
                var table = new DataTable(reader.Name);
                bool first = true;
                while (reader.Read())
                {
                    while (table.Columns.Count < reader.FieldCount)
                        table.Columns.Add(null, typeof(object));
                    if (first && tableConfig.UseHeaderRow)
                    {
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            var name = Convert.ToString(reader.GetValue(i));
                            // Empty or duplicate header names keep the default column name here;
                            // ExcelDataReader gives them a prefix or numbered suffix.
                            if (!string.IsNullOrEmpty(name) && !table.Columns.Contains(name))
                                table.Columns[i].ColumnName = name;
                        }
                    }
                    else
                    {
                        var values = new object[table.Columns.Count];
                        for (int i = 0; i < reader.FieldCount; i++)
                            values[i] = reader.GetValue(i) ?? DBNull.Value;
                        table.Rows.Add(values);
                    }
                    first = false;
                }
                result.Tables.Add(table);
            } while (reader.NextResult());
            return result;
        }
    }
}
