/*
 * Maps a file name to one of the five EExtType values by its last extension, compared without
 * regard to case, so "a.XLSX" and "b.tar.xlsx" both give EXTTYPE_XLSX. Any other extension, or
 * none at all, gives EXTTYPE_OTHER.
 */
namespace selrotra
{
    using System.IO;

    public enum EExtType
    {
        EXTTYPE_OTHER,
        EXTTYPE_CSV,
        EXTTYPE_XLS,
        EXTTYPE_XLSX,
        EXTTYPE_TXT
    }

    public static class ExtTypeHelper
    {
        public static EExtType GetExtType(string strFileName)
        {
            switch (Path.GetExtension(strFileName).ToLowerInvariant())
            {
                case ".csv":
                    return EExtType.EXTTYPE_CSV;

                case ".xls":
                    return EExtType.EXTTYPE_XLS;

                case ".xlsx":
                    return EExtType.EXTTYPE_XLSX;

                case ".txt":
                    return EExtType.EXTTYPE_TXT;
            }
            return EExtType.EXTTYPE_OTHER;
        }
    }
}
