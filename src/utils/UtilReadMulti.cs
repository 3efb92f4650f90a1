/*
 * Loads several CSV, TXT, XLS or XLSX files into one shared DataTable held by CrossPageData.
 * ReadAllFile walks FileList in order and each reader appends that file's rows to OutDataTable, so
 * rows from all files end up together. OutDataTable must already have its columns, since every
 * reader fills cells by position and none adds columns. The header flag, line limit and separator
 * in CrossPageData apply to every file.
 */
namespace selrotra
{
    using ixnotia.Util;
    using NPOI.HSSF.UserModel;
    using NPOI.SS.UserModel;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Resources;
    using System.Text;

    public class UtilReadMulti
    {
        public UtilReadMulti.SCrossPageData CrossPageData { get; set; }

        /// <summary>
        /// CrossPageData and its FileList must be set first. A file that fails is only logged by
        /// _ReadFromFile, and this method still returns true.
        /// </summary>
        public bool ReadAllFile()
        {
            foreach (string str in this.CrossPageData.FileList)
            {
                this._ReadFromFile(str);
            }
            return true;
        }

        private bool _ReadFromFile(string strFileName)
        {
            bool flag = true;
            try
            {
                // The reader is chosen from the file name's type; unrecognised types are logged
                // and skipped.
                switch (ExtTypeHelper.GetExtType(strFileName))
                {
                    case EExtType.EXTTYPE_CSV:
                        this._ReadCsvFile(strFileName, this.CrossPageData.bHasHeadLine, this.CrossPageData.nMaxLines);
                        break;

                    case EExtType.EXTTYPE_XLS:
                    case EExtType.EXTTYPE_XLSX:
                        this._ReadXlsxFile(strFileName);
                        break;

                    case EExtType.EXTTYPE_TXT:
                        this._ReadTxtFile(strFileName);
                        break;

                    default:
                        DebugInfo.WriteRed("不能识别的文件: " + strFileName);
                        break;
                }
            }
            catch (Exception exception)
            {
                DebugInfo.Print(exception);
                flag = false;
            }
            return flag;
        }

        private void _ReadCsvFile(string strFileName, bool bHasHeadLine = false, int nMaxLines = 0)
        {
            CsvHelper.Csv2DateTableEx(strFileName, bHasHeadLine, nMaxLines, this.CrossPageData.OutDataTable);
        }

        /// <summary>
        /// Splits each line with CutBy on sSEP, with no quote handling; as in CsvHelper, a header
        /// line is skipped but counts toward nMaxLines, and 0 means no limit.
        /// </summary>
        private void _ReadTxtFile(string strFileName)
        {
            int nMaxLines = this.CrossPageData.nMaxLines;
            if (this.CrossPageData.nMaxLines == 0)
            {
                nMaxLines = int.MaxValue;
            }
            using (StreamReader reader = new StreamReader(strFileName, Encoding.UTF8, false))
            {
                int nLine = -1;
                while (reader.Peek() > 0)
                {
                    nLine++;
                    string[] strArray = reader.ReadLine().CutBy(this.CrossPageData.sSEP);
                    if ((nLine != 0) || !this.CrossPageData.bHasHeadLine.IsTrue())
                    {
                        if (nLine >= nMaxLines)
                        {
                            break;
                        }
                        DataRow row = this.CrossPageData.OutDataTable.NewRow();
                        for (int i = 0; i < strArray.Length; i++)
                        {
                            row[i] = strArray[i];
                        }
                        this.CrossPageData.OutDataTable.Rows.Add(row);
                    }
                }
            }
        }

        private void _ReadXlsxFile(string strFileName)
        {
            try
            {
                // Reads only the first sheet; with bHasHeadLine, row 0 is read as text and data
                // starts at row 1.
                ISheet sheetAt = WorkbookHelper.OpenWorkBook(strFileName).GetSheetAt(0);
                int nStartRow;
                if (this.CrossPageData.bHasHeadLine)
                {
                    IRow row = sheetAt.GetRow(0);
                    List<string> list = new List<string>();
                    for (int j = row.FirstCellNum; j < row.LastCellNum; j++)
                    {
                        ICell cell = row.GetCell(j);
                        cell?.SetCellType(CellType.String);
                        list.Add(cell?.StringCellValue ?? "");
                    }
                    nStartRow = 1;
                }
                else
                {
                    // Without a header the first row's LastCellNum plus one is only logged; data
                    // starts at row 0.
                    int nColumnCount = sheetAt.GetRow(sheetAt.FirstRowNum).LastCellNum + 1;
                    DebugInfo.Write(string.Format("表格列数: {0}, 最后一页的序号: {1}", nColumnCount, nColumnCount), "white");
                    nStartRow = 0;
                }
                int nRowCount = 0;
                // Null rows (gaps in the sheet) are skipped, and nMaxLines is not applied here.
                for (int i = nStartRow; i <= sheetAt.LastRowNum; i++)
                {
                    IRow row2 = sheetAt.GetRow(i);
                    if (row2 != null)
                    {
                        DataRow row3 = this.CrossPageData.OutDataTable.NewRow();
                        // Cells beyond the table's column count are dropped and missing cells
                        // become empty strings; each cell is forced to string type first so
                        // numbers come back as text.
                        for (int k = 0; k < Math.Min(row2.LastCellNum, this.CrossPageData.OutDataTable.Columns.Count); k++)
                        {
                            ICell cell2 = row2.GetCell(k);
                            cell2?.SetCellType(CellType.String);
                            row3[k] = cell2?.StringCellValue ?? "";
                        }
                        this.CrossPageData.OutDataTable.Rows.Add(row3);
                        nRowCount++;
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are traced here and not rethrown, so _ReadFromFile returns true for
                // spreadsheet files even when reading fails.
                DebugInfo.TracePrint(exception);
            }
        }

        /// <summary>
        /// Settings and output shared by the caller and the readers; sSEP defaults to a comma and
        /// OutDataTable starts as an empty table with no columns.
        /// </summary>
        public class SCrossPageData
        {
            public Action RefreshPageAction { get; set; }

            public Action<string, Color> actLog { get; set; }

            public List<string> FileList { get; set; }

            public DataTable OutDataTable { get; set; } = new DataTable();

            public bool bHasHeadLine { get; set; }

            public int nMaxLines { get; set; }

            public string sSEP { get; set; } = ",";
        }
    }
}
