/*
 * Runs the export and import helpers end to end as a console program. It builds the same two goods
 * twice, once as a typed list and once as a DataTable, and writes them to an xlsx file, an xls
 * file and two csv files in the output folder. It then reads those files back and prints them. The
 * writes must come first because every read opens a file made above. formHost is never shown here;
 * it is only passed as the host form to the two list exports.
 */
namespace selrotra.Example
{
    using NPOI.SS.UserModel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Item type for the list exports. The Description on Name is what
    /// AttributeHelper.GetFieldRemark returns for that field.
    /// </summary>
    public class Goods
    {
        [Description("名称")]
        public string Name { get; set; }

        public int Count { get; set; }

        public decimal Price { get; set; }
    }

    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // The output folder is the first argument, or "out" under the working directory.
            // CreateDirectory also succeeds when the folder already exists, and FullName makes
            // every path below absolute.
            string strOutDir = Directory.CreateDirectory(args.Length > 0 ? args[0] : "out").FullName;
            Form formHost = new Form();
            List<Goods> goodsList = new List<Goods>
            {
                new Goods { Name = "apple", Count = 3, Price = 1.5m },
                new Goods { Name = "pear", Count = 7, Price = 2.25m }
            };
            // These names serve both as the DataTable's column names and as the field choice for
            // the exports that take one.
            List<string> fieldList = new List<string> { "Name", "Count", "Price" };
            DataTable dtGoods = new DataTable();
            // Columns added by name alone are string columns, so Count and Price are stored as
            // text, such as "3" and "1.5".
            fieldList.ForEach(x => dtGoods.Columns.Add(x));
            goodsList.ForEach(x => dtGoods.Rows.Add(x.Name, x.Count, x.Price));

            string strList = Path.Combine(strOutDir, "list.xlsx");
            string strTable = Path.Combine(strOutDir, "table.xls");
            string strGrid = Path.Combine(strOutDir, "grid.csv");
            string strCsv = Path.Combine(strOutDir, "table.csv");
            NPOIExportHelpEx.ExportData(formHost, strList, goodsList, fieldList, "数据", null, false);
            NPOIExportHelpEx.ExportDataByDataTable(strTable, dtGoods, fieldList);
            ExportHelperEx.ExportData(formHost, strGrid, goodsList, fieldList, null, false);
            // The last argument is a progress callback given two numbers, i and n; here it only
            // prints them.
            CsvHelper.Datable2Csv(dtGoods, strCsv, null, (i, n) => Console.WriteLine("csv row {0}/{1}", i + 1, n));

            Console.WriteLine("head line of list.xlsx: " + string.Join(" | ", ExcelHelper.GetFirstLineData(strList)));
            // With true, the head line of grid.csv names the columns, so each printed row is one
            // good.
            foreach (DataRow row in CsvHelper.Csv2DateTable(strGrid, true).Rows)
            {
                Console.WriteLine("grid.csv: " + string.Join(" | ", row.ItemArray));
            }
            UtilReadMulti readMulti = new UtilReadMulti();
            readMulti.CrossPageData = new UtilReadMulti.SCrossPageData { FileList = new List<string> { strList, strTable, strCsv }, bHasHeadLine = true };
            // OutDataTable must exist before ReadAllFile, which adds rows to it. Here its columns
            // come from table.csv's head line, and the limit of 1 caps how many lines of that file
            // are read.
            readMulti.CrossPageData.OutDataTable = CsvHelper.Csv2DateTable(strCsv, true, 1);
            readMulti.ReadAllFile();
            foreach (DataRow row in readMulti.CrossPageData.OutDataTable.Rows)
            {
                Console.WriteLine("all files: " + string.Join(" | ", row.ItemArray));
            }
            ISheet sheet = Workbook_Extensions_Utility.GetSheetEx(strTable);
            // The loop reads rows 0 up to GetRealRowCount() - 1 and calls Cells on each one, so
            // each of those rows must exist in table.xls.
            for (int i = 0; i < sheet.GetRealRowCount(); i++)
            {
                Console.WriteLine("table.xls: " + string.Join(" | ", sheet.GetRow(i).Cells.Select(x => x.GetValueEx())));
            }
        }
    }
}
