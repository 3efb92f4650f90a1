/*
 * Looks up NPOI built-in data format indexes by their format string, so callers can set a cell
 * style's DataFormat without repeating the strings; Workbook_Extensions uses the text format for
 * every data cell style.
 */
namespace selrotra
{
    using NPOI.HSSF.UserModel;

    public class DataFormatFactory
    {
        public static short GetGeneralDataFormat()
        {
            return HSSFDataFormat.GetBuiltinFormat("General");
        }

        public static short GetIntDataFormat()
        {
            return HSSFDataFormat.GetBuiltinFormat("0");
        }

        public static short GetDecimalDataFormat()
        {
            return HSSFDataFormat.GetBuiltinFormat("0.00");
        }

        public static short GetTextDataFormat()
        {
            return HSSFDataFormat.GetBuiltinFormat("text");
        }
    }
}
