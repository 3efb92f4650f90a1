/*
 * Workbook helpers for creating or opening a sheet and for building the two cell styles the
 * exporters use: a text-format style for data cells and a bold, centred style for header cells.
 */
namespace selrotra
{
    using NPOI.SS.UserModel;

    public static class Workbook_Extensions_Utility
    {
        public static ISheet CreateSheetEx(this IWorkbook workbook, string strSheetName)
        {
            return workbook.CreateSheet(strSheetName);
        }

        /// <summary>
        /// Opens the file through WorkbookHelper and returns one sheet; the workbook itself is not
        /// returned, so the caller holds only the sheet.
        /// </summary>
        public static ISheet GetSheetEx(string strExcelFile, int nSheetIndex = 0)
        {
            IWorkbook workbook = WorkbookHelper.OpenWorkBook(strExcelFile);
            return workbook.GetSheetAt(nSheetIndex);
        }
    }

    public static class Workbook_Extensions
    {
        public static ICellStyle GetDataCellStyle(this IWorkbook workbook)
        {
            // Each call adds a new style to the workbook; the exporters call it before their loops
            // and reuse the result for every cell.
            ICellStyle style = workbook.CreateCellStyle();
            style.DataFormat = DataFormatFactory.GetTextDataFormat();
            return style;
        }

        public static ICellStyle GetHeadCellStyle(this IWorkbook workbook, bool bWrapText)
        {
            IFont font = workbook.CreateFont();
            font.IsBold = true;
            ICellStyle style = workbook.CreateCellStyle();
            style.SetFont(font);
            style.Alignment = HorizontalAlignment.Center;
            style.WrapText = bWrapText;
            return style;
        }
    }
}
