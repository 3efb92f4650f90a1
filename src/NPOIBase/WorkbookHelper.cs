/*
 * Opens or creates NPOI workbooks. OpenWorkBook lets WorkbookFactory tell xls from xlsx by the
 * file's content, and the stream is closed once Create returns. CreateWorkBook gives an HSSF
 * workbook only for EXTTYPE_XLS and an XSSF workbook for every other value.
 */
namespace selrotra
{
    using NPOI.HSSF.UserModel;
    using NPOI.SS.UserModel;
    using NPOI.XSSF.UserModel;
    using System.IO;

    public static class WorkbookHelper
    {
        public static IWorkbook OpenWorkBook(string strFileName)
        {
            using (FileStream stream = new FileStream(strFileName, FileMode.Open, FileAccess.Read))
            {
                return WorkbookFactory.Create(stream);
            }
        }

        public static IWorkbook CreateWorkBook(EExtType extType)
        {
            if (extType == EExtType.EXTTYPE_XLS)
            {
                return new HSSFWorkbook();
            }
            return new XSSFWorkbook();
        }
    }
}
