// Stand-in for the package ExcelDataReader.DataSet (not served here): its AsDataSet extension,
// as 004's ImportReviewForm calls it. One DataTable per sheet, named after the sheet, columns
// Column0..ColumnN, no header row, each cell as the reader gives it (DBNull when empty).
using System;
using System.Data;

namespace ExcelDataReader
{
    public static class ExcelDataReaderExtensions
    {
        public static DataSet AsDataSet(this IExcelDataReader self)
        {
            var result = new DataSet();
            do
            {
                var table = new DataTable(self.Name);
                while (self.Read())
                {
                    while (table.Columns.Count < self.FieldCount)
                    {
                        table.Columns.Add("Column" + table.Columns.Count, typeof(object));
                    }
                    var row = table.NewRow();
                    for (int i = 0; i < self.FieldCount; i++)
                    {
                        row[i] = self.GetValue(i) ?? DBNull.Value;
                    }
                    table.Rows.Add(row);
                }
                result.Tables.Add(table);
            }
            while (self.NextResult());
            return result;
        }
    }
}
