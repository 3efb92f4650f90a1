/*
 * Sheet helpers that treat row 0 as the header row: counting the used rows, putting an auto-filter
 * over the header cells, and widening columns to fit their text. The filter and sizing helpers
 * read row 0's LastCellNum to learn how many columns there are. Column widths are measured from
 * the UTF-8 byte length of the sampled cells' text, so a character outside ASCII counts as two or
 * three units.
 */
namespace selrotra
{
    using ixnotia.Util;
    using NPOI.SS.UserModel;
    using NPOI.SS.Util;
    using System;
    using System.Text;

    public static class Sheet_Extensions
    {
        /// <summary>
        /// LastCellNum is one past the last cell index, so num is the last column index; with a
        /// single header cell num is 0 and nothing is sized. A missing row 0 throws, and any
        /// exception is only traced, not rethrown.
        /// </summary>
        private static void _SetAutoSizeColumnEx(this ISheet sheet)
        {
            try
            {
                int num = sheet.GetRow(0).LastCellNum - 1;
                DebugInfo.WriteYellow(string.Format("nlastCellId={0}", num));
                if (num > 0)
                {
                    for (int i = 0; i <= num; i++)
                    {
                        sheet.AutoSizeColumn(i);
                    }
                }
            }
            catch (Exception exception)
            {
                DebugInfo.TracePrint(exception);
            }
        }

        /// <summary>
        /// LastRowNum is 0 both for an empty sheet and for one holding only row 0, so that case is
        /// settled by checking whether row 0 exists. Otherwise the span from first to last row is
        /// counted, null rows in between included; e.g. rows 2 to 5 give 4.
        /// </summary>
        public static int GetRealRowCount(this ISheet sheet)
        {
            int firstRowNum = sheet.FirstRowNum;
            int lastRowNum = sheet.LastRowNum;
            if ((firstRowNum == 0) && (lastRowNum == 0))
            {
                if (sheet.GetRow(0) != null)
                {
                    return 1;
                }
                return 0;
            }
            return (lastRowNum - firstRowNum) + 1;
        }

        /// <summary>
        /// Filters row 0 from column 0 to its last cell; as in the sizing helper, a header with
        /// only one cell (num 0) gets no filter, and exceptions are only traced.
        /// </summary>
        public static void SetAutoFilterEx(this ISheet sheet)
        {
            try
            {
                IRow row = sheet.GetRow(0);
                if (row == null)
                {
                    return;
                }
                int num = row.LastCellNum - 1;
                DebugInfo.WriteYellow(string.Format("nlastCellId={0}", num));
                if (num > 0)
                {
                    CellRangeAddress region = new CellRangeAddress(0, 0, 0, num);
                    sheet.SetAutoFilter(region);
                }
            }
            catch (Exception exception)
            {
                DebugInfo.TracePrint(exception);
            }
        }

        /// <summary>
        /// Works in characters: GetColumnWidth and SetColumnWidth use 1/256ths of a character,
        /// hence the divisions and multiplications by 0x100. Only the first 10 rows are sampled.
        /// </summary>
        public static void SetAutoSizeColumnEx(this ISheet sheet1)
        {
            if ((sheet1.LastRowNum != 0) || (sheet1.GetRow(0) != null))
            {
                IRow row = sheet1.GetRow(0);
                int rowCount = sheet1.GetRealRowCount();
                int lastCellNum = row?.LastCellNum ?? 0;
                if (rowCount > 10)
                {
                    rowCount = 10;
                }
                for (int i = 0; i < lastCellNum; i++)
                {
                    // Starts from the column's current width, so a column only grows.
                    int columnWidth = sheet1.GetColumnWidth(i) / 0x100;
                    for (int j = 0; j < rowCount; j++)
                    {
                        IRow row2 = sheet1.GetRow(j);
                        if (row2?.GetCell(i) != null)
                        {
                            ICell cell = row2.GetCell(i);
                            int length = Encoding.UTF8.GetBytes(cell.ToString()).Length;
                            if (columnWidth < length)
                            {
                                columnWidth = length;
                            }
                            // The 2 is added for every non-null sampled cell, not once per column;
                            // e.g. a column 8 wide whose three sampled cells each take 5 bytes
                            // goes 10, 12, 14.
                            columnWidth += 2;
                            // 255 characters is the widest column Excel allows, which also keeps
                            // width * 256 within SetColumnWidth's range.
                            if (columnWidth > 0xff)
                            {
                                columnWidth = 0xff;
                            }
                        }
                    }
                    sheet1.SetColumnWidth(i, columnWidth * 0x100);
                }
            }
        }
    }
}
