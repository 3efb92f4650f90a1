/*
 * Checks for each of the four known file types through ExtTypeHelper.GetExtType. The extension's
 * case does not matter, and a name with another extension, or none, gives false for all four.
 */
namespace ixnotia.Util
{
    using selrotra;

    public static class SaveFileType
    {
        public static bool IsXLSX(string strFileName)
        {
            return ExtTypeHelper.GetExtType(strFileName) == EExtType.EXTTYPE_XLSX;
        }

        public static bool IsXLS(string strFileName)
        {
            return ExtTypeHelper.GetExtType(strFileName) == EExtType.EXTTYPE_XLS;
        }

        public static bool IsCSV(string strFileName)
        {
            return ExtTypeHelper.GetExtType(strFileName) == EExtType.EXTTYPE_CSV;
        }

        public static bool IsTXT(string strFileName)
        {
            return ExtTypeHelper.GetExtType(strFileName) == EExtType.EXTTYPE_TXT;
        }
    }
}
