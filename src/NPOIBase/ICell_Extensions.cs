/*
 * Turns an NPOI cell into a plain object according to its CellType: numbers as double, text as
 * string, booleans as bool, and formulas as their formula text rather than a computed result.
 */
namespace selrotra
{
    using ixnotia.Util;
    using NPOI.SS.UserModel;
    using System;

    public static class ICell_Extensions
    {
        public static object GetValueEx(this ICell cell)
        {
            switch (cell.CellType)
            {
                case CellType.Numeric:
                    return cell.NumericCellValue;

                case CellType.String:
                    return cell.StringCellValue;

                case CellType.Boolean:
                    return cell.BooleanCellValue;

                case CellType.Formula:
                    return cell.CellFormula;
            }
            // Blank, error and any other cell types reach here; they are logged and give null.
            DebugInfo.WriteRed("不能识别的CellType: " + cell.CellType);
            return null;
        }
    }
}
