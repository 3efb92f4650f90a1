namespace selrotra
{
    using NPOI.SS.UserModel;

    public static class Workbook_Extensions_Utility
    {
        public static ISheet CreateSheetEx(this IWorkbook workbook, string strSheetName)
        {
            return workbook.CreateSheet(strSheetName);
        }

        public static ISheet GetSheetEx(string strExcelFile, int nSheetIndex = 0)
        {
            IWorkbook workbook = WorkbookHelper.OpenWorkBook(strExcelFile);
            return workbook.GetSheetAt(nSheetIndex);
        }
    }
}
