/*
 * Reads the header line of a CSV, XLS or XLSX file as a list of strings, picking the reader from
 * ExtTypeHelper's type for the file name; any other type gives an empty list.
 */
namespace selrotra
{
    using ixnotia.Util;
    using NPOI.HSSF.UserModel;
    using NPOI.SS.UserModel;
    using System;
    using System.Collections.Generic;
    using System.Resources;
    using System.Windows.Forms;

    public class ExcelHelper
    {
        public static List<string> GetFirstLineData(string strFileName)
        {
            switch (ExtTypeHelper.GetExtType(strFileName))
            {
                case EExtType.EXTTYPE_CSV:
                    return CsvHelper.GetFirstLineData(strFileName);

                case EExtType.EXTTYPE_XLS:
                case EExtType.EXTTYPE_XLSX:
                    {
                        // Only row 0 of the first sheet is read. Cells are forced to string type
                        // so numbers come back as text, and missing cells inside the range give
                        // empty strings so positions stay aligned; the list starts at
                        // FirstCellNum, so leading empty columns are not included.
                        IWorkbook workbook = WorkbookHelper.OpenWorkBook(strFileName);
                        ISheet sheetAt = workbook.GetSheetAt(0);
                        IRow row = sheetAt.GetRow(0);
                        List<string> list = new List<string>();
                        for (int i = row.FirstCellNum; i < row.LastCellNum; i++)
                        {
                            ICell cell = row.GetCell(i);
                            cell?.SetCellType(CellType.String);
                            list.Add(cell?.StringCellValue ?? "");
                        }
                        return list;
                    }
            }
            return new List<string>();
        }
    }
}
