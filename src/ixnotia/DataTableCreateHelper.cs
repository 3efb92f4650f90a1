/*
 * Builds an empty DataTable with nColumnCount string columns, named in order from lstColumnNames,
 * or Column1, Column2 and so on when the list is null. The list overload takes its count from the
 * list, so it cannot accept null. A list shorter than nColumnCount throws, and so does a repeated
 * name.
 */
namespace ixnotia.Util
{
    using System.Collections.Generic;
    using System.Data;

    public static class DataTableCreateHelper
    {
        public static DataTable CreateDataTable(List<string> lstColumnNames)
        {
            return CreateDataTable(lstColumnNames.Count, lstColumnNames);
        }

        public static DataTable CreateDataTable(int nColumnCount, List<string> lstColumnNames)
        {
            DataTable dt = new DataTable();
            for (int i = 0; i < nColumnCount; i++)
            {
                if (lstColumnNames == null)
                {
                    dt.Columns.Add();
                }
                else
                {
                    dt.Columns.Add(lstColumnNames[i]);
                }
            }
            return dt;
        }
    }
}
