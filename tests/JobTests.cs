/*
 * xUnit tests for the export and import helpers. Each test writes files into a fresh temporary
 * folder, reads them back with NPOI or File, and compares headings, cells, progress calls and
 * return values. xUnit makes a new JobTests for every test, so _strDir, _formHost and _goodsList
 * are never shared, and a test may change _goodsList freely. This Goods has a string Note that is
 * null on the second item, which shows how empty values come out.
 */
namespace selrotra.Tests
{
    using ixnotia.Util;
    using Newtonsoft.Json.Linq;
    using NPOI.SS.UserModel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using Xunit;

    public class Goods
    {
        [Description("名称")]
        public string Name { get; set; }

        public int Count { get; set; }

        public string Note { get; set; }
    }

    public class JobTests
    {
        /// <summary>
        /// A new Guid-named folder under the temp path for each instance keeps the files of
        /// different tests apart.
        /// </summary>
        private readonly string _strDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        /// <summary>
        /// Never shown; it is only handed to the exports as their host form.
        /// </summary>
        private readonly Form _formHost = new Form();
        private readonly List<Goods> _goodsList = new List<Goods>
        {
            new Goods { Name = "apple", Count = 3, Note = "red" },
            new Goods { Name = "pear", Count = 7 }
        };

        private string _File(string strName)
        {
            return Path.Combine(this._strDir, strName);
        }

        /// <summary>
        /// Returns rows 0 to LastRowNum of the first sheet as lists of cell texts. Cells holds only
        /// the cells that exist, so a cell that was never created is left out rather than read as
        /// "", and a missing row would throw.
        /// </summary>
        private static List<List<string>> _ReadSheet(string strFileName)
        {
            using (FileStream stream = File.OpenRead(strFileName))
            {
                ISheet sheet = WorkbookFactory.Create(stream).GetSheetAt(0);
                return Enumerable.Range(0, sheet.LastRowNum + 1)
                    .Select(i => sheet.GetRow(i).Cells.Select(x => x.ToString()).ToList()).ToList();
            }
        }

        /// <summary>
        /// Untyped, hence string, columns, so the values read back as the same text.
        /// </summary>
        private static DataTable _GoodsTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Name");
            dt.Columns.Add("Count");
            dt.Rows.Add("apple", "3");
            dt.Rows.Add("pear", "7");
            return dt;
        }

        [Fact]
        public void ExportData_WritesCaptionsRemarksAndNames_AndRejectsUnknownField()
        {
            string strFile = this._File("list.xlsx");
            JObject jsnCaptions = new JObject { ["Count"] = "数量" };
            Assert.True(NPOIExportHelpEx.ExportData(this._formHost, strFile, this._goodsList, new List<string> { "Name", "Count", "Note" }, "数据", jsnCaptions, false));
            // Name has a Description but no JSON caption, Count has a JSON caption, and Note has
            // neither, so the three headings check all three sources.
            Assert.Equal(new[] { "名称", "数量", "Note" }, _ReadSheet(strFile)[0]);
            // Row 0 is the heading, so row 2 is pear; its null Note is expected as an empty cell.
            Assert.Equal(new[] { "pear", "7", "" }, _ReadSheet(strFile)[2]);
            // An unknown field is expected to make ExportData return false rather than throw,
            // unlike ExportDataByDataTable below.
            Assert.False(NPOIExportHelpEx.ExportData(this._formHost, this._File("bad.xls"), this._goodsList, new List<string> { "Weight" }, "数据", null, false));
        }

        [Fact]
        public void ExportDataByDataTable_WritesChosenColumnsUnderTheirHeads_AndRaisesOnFailure()
        {
            string strFile = this._File("table.xls");
            List<int> progList = new List<int>();
            // The columns are asked for as Count and then Name, the reverse of the table's order,
            // and only Name has a JSON caption.
            NPOIExportHelpEx.ExportDataByDataTable(strFile, _GoodsTable(), new List<string> { "Count", "Name" }, "数据", new JObject { ["Name"] = "名称" }, (i, n) => progList.Add(i));
            // The heading follows the field list's order, and Count, having no caption, keeps its
            // column name.
            Assert.Equal(new[] { "Count", "名称" }, _ReadSheet(strFile)[0]);
            Assert.Equal(new[] { "7", "pear" }, _ReadSheet(strFile)[2]);
            // Progress is expected once per data row, counting from 1.
            Assert.Equal(new[] { 1, 2 }, progList);
            // For an unknown column this export is expected to throw ThrowFieldObject instead of
            // returning false.
            Assert.Throws<ThrowFieldObject>(() => NPOIExportHelpEx.ExportDataByDataTable(this._File("bad.xlsx"), _GoodsTable(), new List<string> { "Weight" }));
        }

        [Fact]
        public void GridExport_WritesVisibleCaptionedColumns_AndAddsXlsxToOtherNames()
        {
            string strFile = this._File("grid.csv");
            // The new name holds a comma and quotes, so the CSV must enclose it in quotes and
            // double each inner quote: pear, "green" becomes "pear, ""green""".
            this._goodsList[1].Name = "pear, \"green\"";
            Assert.True(ExportHelperEx.ExportData(this._formHost, strFile, this._goodsList, new List<string> { "Name", "Count" }, new JObject { ["Name"] = "名称" }, false));
            // Note is not in the field list, so only Name and Count are expected.
            Assert.Equal(new[] { "名称,Count", "apple,3", "\"pear, \"\"green\"\"\",7" }, File.ReadAllLines(strFile));
            Assert.True(ExportHelperEx.ExportData(this._formHost, this._File("grid.dat"), this._goodsList, new List<string>(), null, false));
            // With an empty field list and the unknown extension .dat, all three properties are
            // expected under their names, in a file named with .xlsx appended.
            Assert.Equal(new[] { "Name", "Count", "Note" }, _ReadSheet(this._File("grid.dat.xlsx"))[0]);
        }

        [Fact]
        public void Datable2Csv_WritesJsonCaptionsAndAtMostMaxLines()
        {
            string strFile = this._File("table.csv");
            int nProgCount = 0;
            // With true and 1, only one data row is expected after the head, along with one
            // progress call. The expected head "名称," shows that a column without a JSON caption
            // gets an empty heading once captions are given.
            Assert.True(CsvHelper.Datable2Csv(_GoodsTable(), strFile, new JObject { ["Name"] = "名称" }, (i, n) => nProgCount++, true, 1));
            Assert.Equal(new[] { "名称,", "apple,3" }, File.ReadAllLines(strFile));
            Assert.Equal(1, nProgCount);
            CsvHelper.Datable2Csv(_GoodsTable(), strFile, null, (i, n) => { }, false);
            // With null captions, the column names form the head and both rows follow.
            Assert.Equal(new[] { "Name,Count", "apple,3", "pear,7" }, File.ReadAllLines(strFile));
            DataTable dt = _GoodsTable();
            dt.Rows.Add("fig, \"dried\"\nnew", "1");
            CsvHelper.Datable2Csv(dt, strFile, null, (i, n) => { }, false);
            // A value with a comma, quotes and a line break must survive the round trip through
            // Csv2DateTable unchanged, so quoting must also cover embedded newlines.
            Assert.Equal(dt.Rows[2].ItemArray, CsvHelper.Csv2DateTable(strFile, true).Rows[2].ItemArray);
        }

        [Fact]
        public void Csv2DateTable_NamesColumnsFromHeadLineOrDefaults_AndStopsAtMaxLines()
        {
            string strFile = this._File("in.csv");
            File.WriteAllLines(strFile, new[] { "Name,Count", "apple,", "pear,7" });
            DataTable dt = CsvHelper.Csv2DateTable(strFile, true);
            Assert.Equal(new[] { "Name", "Count" }, dt.Columns.Cast<DataColumn>().Select(x => x.ColumnName));
            // apple's empty Count is expected to read back as "" rather than be dropped.
            Assert.Equal(new object[] { "apple", "" }, dt.Rows[0].ItemArray);
            // With the head line on, the first line names the columns and is not counted as a row,
            // leaving two rows.
            Assert.Equal(2, dt.Rows.Count);
            File.AppendAllLines(strFile, new[] { "fig,1" });
            // With the head line off, "Name,Count" becomes the first row, and the limit of 2 stops
            // before pear and fig.
            dt = CsvHelper.Csv2DateTable(strFile, false, 2);
            Assert.Equal(new object[] { "Name", "Count" }, dt.Rows[0].ItemArray);
            Assert.Equal(2, dt.Rows.Count);
        }

        [Fact]
        public void GetFirstLineData_ReadsCsvXlsAndXlsx_AndNothingElse()
        {
            CsvHelper.Datable2Csv(_GoodsTable(), this._File("t.csv"), null, (i, n) => { }, false);
            NPOIExportHelpEx.ExportDataByDataTable(this._File("t.xls"), _GoodsTable(), new List<string> { "Name", "Count" });
            // The upper-case .XLSX checks that the file type is found without regard to case.
            NPOIExportHelpEx.ExportDataByDataTable(this._File("t.XLSX"), _GoodsTable(), new List<string> { "Count" });
            File.WriteAllText(this._File("t.txt"), "Name,Count");
            Assert.Equal(new[] { "Name", "Count" }, ExcelHelper.GetFirstLineData(this._File("t.csv")));
            // Rewriting t.csv right after reading it is expected to succeed, which needs the read
            // to have left the file writable.
            Assert.True(CsvHelper.Datable2Csv(_GoodsTable(), this._File("t.csv"), null, (i, n) => { }, true));
            Assert.Equal(new[] { "Name", "Count" }, ExcelHelper.GetFirstLineData(this._File("t.xls")));
            Assert.Equal(new[] { "Count" }, ExcelHelper.GetFirstLineData(this._File("t.XLSX")));
            // A .txt file is not read by this method, so an empty result is expected even though
            // the text looks like a head line.
            Assert.Empty(ExcelHelper.GetFirstLineData(this._File("t.txt")));
        }

        [Fact]
        public void ReadAllFile_ReadsEveryKnownFileIntoOneTable_SkippingHeadLinesAndOtherFiles()
        {
            CsvHelper.Datable2Csv(_GoodsTable(), this._File("a.csv"), null, (i, n) => { }, false);
            NPOIExportHelpEx.ExportDataByDataTable(this._File("b.xls"), _GoodsTable(), new List<string> { "Name", "Count" });
            NPOIExportHelpEx.ExportDataByDataTable(this._File("c.xlsx"), _GoodsTable(), new List<string> { "Name", "Count" });
            File.WriteAllLines(this._File("d.txt"), new[] { "Name;Count", "plum;1", "fig;2" });
            File.WriteAllText(this._File("e.doc"), "x");
            UtilReadMulti readMulti = new UtilReadMulti();
            readMulti.CrossPageData = new UtilReadMulti.SCrossPageData
            {
                FileList = new[] { "a.csv", "b.xls", "c.xlsx", "d.txt", "e.doc" }.Select(this._File).ToList(),
                OutDataTable = DataTableCreateHelper.CreateDataTable(new List<string> { "Name", "Count" }),
                bHasHeadLine = true,
                nMaxLines = 2,
                sSEP = ";"
            };
            Assert.True(readMulti.ReadAllFile());
            // Tracing the first column file by file: a.csv gives only apple, because its head line
            // and one row fill nMaxLines 2, and it is still split on commas. b.xls and c.xlsx each
            // give apple and pear. d.txt gives plum after its head line, split on sSEP. e.doc adds
            // nothing.
            Assert.Equal(new[] { "apple", "apple", "pear", "apple", "pear", "plum" },
                readMulti.CrossPageData.OutDataTable.Rows.Cast<DataRow>().Select(x => x[0]));
            File.AppendAllLines(this._File("a.csv"), new[] { "fig,1" });
            File.AppendAllLines(this._File("d.txt"), new[] { "kiwi;3" });
        }

        [Fact]
        public void GetSheetEx_OpensTheSheetAndReadsTypedCells()
        {
            string strFile = this._File("cells.xlsx");
            IWorkbook workbook = WorkbookHelper.CreateWorkBook(EExtType.EXTTYPE_XLSX);
            // The only row is created at index 1, so row 0 is missing. GetRealRowCount is expected
            // to return 1 even though LastRowNum is 1, so it is not LastRowNum + 1.
            IRow row = workbook.CreateSheetEx("数据").CreateRow(1);
            row.CreateCell(0).SetCellValue(2.5);
            row.CreateCell(1).SetCellValue("a");
            row.CreateCell(2).SetCellValue(true);
            row.CreateCell(3).SetCellFormula("A2*2");
            row.CreateCell(4);
            using (FileStream stream = File.Create(strFile))
            {
                workbook.Write(stream);
            }
            ISheet sheet = Workbook_Extensions_Utility.GetSheetEx(strFile);
            // Opened by path alone, the file is expected to yield its only sheet, named 数据.
            Assert.Equal("数据", sheet.SheetName);
            Assert.Equal(1, sheet.GetRealRowCount());
            // It is called both before and after adding a row 0 with one empty cell and an empty
            // row 3, so it is expected not to throw on rows that are missing, empty or of
            // different lengths.
            sheet.SetAutoSizeColumnEx();
            sheet.CreateRow(0).CreateCell(1);
            sheet.CreateRow(3);
            sheet.SetAutoSizeColumnEx();
            // GetValueEx is expected to give each cell's typed value: a double, the string, a
            // bool, the formula text rather than its result, and null for a blank cell.
            Assert.Equal(new object[] { 2.5, "a", true, "A2*2", null }, sheet.GetRow(1).Cells.Select(x => x.GetValueEx()));
            // These are NPOI's built-in format indexes: 0 is General, 1 is "0", 2 is "0.00" and
            // 0x31 is the text format "@".
            Assert.Equal(new short[] { 0, 1, 2, 0x31 }, new[] { DataFormatFactory.GetGeneralDataFormat(), DataFormatFactory.GetIntDataFormat(), DataFormatFactory.GetDecimalDataFormat(), DataFormatFactory.GetTextDataFormat() });
        }
    }
}
