/*
 * Converts between DataTable and UTF-8 CSV files. Writing quotes a field only when it holds a
 * comma, quote or line break, doubling inner quotes; reading goes through _ReadCsvLine, which
 * undoes that quoting and joins physical lines while a quoted field is open. Rows are either
 * loaded into a new table whose columns come from the first line, or appended by position to a
 * table the caller supplies.
 */
namespace selrotra
{
    using ixnotia.Util;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Text;

    public static class CsvHelper
    {
        /// <summary>
        /// Writes a header line and then the rows, returning false on any exception. Per column the
        /// caption is the jsnCaptionConf value for the column name (with "" passed as fallback) or
        /// else the column's Caption; bUseCaption false writes ColumnName instead. nMaxLines 0
        /// means every row.
        /// </summary>
        public static bool Datable2Csv(DataTable dataTable1, string strCsvFileName, JObject jsnCaptionConf, Action<int, int> actProg, bool bUseCaption = true, int nMaxLines = 0)
        {
            try
            {
                StreamWriter writer = new StreamWriter(strCsvFileName, false, Encoding.UTF8);
                List<string> values = new List<string>();
                List<string> list2 = new List<string>();
                foreach (DataColumn column in dataTable1.Columns)
                {
                    values.Add(column.ColumnName);
                    if (jsnCaptionConf != null)
                    {
                        list2.Add(jsnCaptionConf.GetStringValue(column.ColumnName, ""));
                    }
                    else
                    {
                        list2.Add(column.Caption);
                    }
                }
                if (bUseCaption.IsTrue())
                {
                    writer.WriteLine(string.Join(",", list2.Select(_ToCsvField)));
                }
                else
                {
                    writer.WriteLine(string.Join(",", values.Select(_ToCsvField)));
                }
                if (nMaxLines == 0)
                {
                    nMaxLines = dataTable1.Rows.Count;
                }
                // num is the total passed to actProg, which must not be null; e.g. 500 rows with
                // nMaxLines 100 report (0,100) up to (99,100).
                int num = Math.Min(dataTable1.Rows.Count, nMaxLines);
                for (int i = 0; i < dataTable1.Rows.Count; i++)
                {
                    if (i >= nMaxLines)
                    {
                        break;
                    }
                    actProg(i, num);
                    string str = "";
                    for (int j = 0; j < dataTable1.Columns.Count; j++)
                    {
                        if (j > 0)
                        {
                            str = str + ",";
                        }
                        // Cells go through ToString, so DBNull becomes an empty field and numbers
                        // or dates use the current culture's format.
                        str = str + _ToCsvField(dataTable1.Rows[i][j].ToString());
                    }
                    writer.WriteLine(str);
                }
                writer.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// With bHasTblHead the first line supplies column names via DataTableCreateHelper and is
        /// not stored as a row; otherwise columns are created by count from the first line and that
        /// line is kept as data. nMaxLines 0 means no limit. nLine counts the header too, so with a
        /// header and nMaxLines 3 only records 1 and 2 are kept.
        /// </summary>
        public static DataTable Csv2DateTable(string strCsvFileName, bool bHasTblHead = false, int nMaxLines = 0)
        {
            DataTable dt = new DataTable();
            if (nMaxLines == 0)
            {
                nMaxLines = int.MaxValue;
            }
            using (StreamReader reader = new StreamReader(strCsvFileName, Encoding.UTF8, false))
            {
                int nLine = -1;
                // Peek returns -1 at end of file, which ends the loop before ReadLine could return
                // null.
                while (reader.Peek() > 0)
                {
                    nLine++;
                    string[] strArray = _ReadCsvLine(reader);
                    if (nLine == 0)
                    {
                        if (bHasTblHead)
                        {
                            dt = DataTableCreateHelper.CreateDataTable(strArray.ToList());
                            continue;
                        }
                        dt = DataTableCreateHelper.CreateDataTable(strArray.Length, null);
                    }
                    if (nLine < nMaxLines)
                    {
                        DataRow row = dt.NewRow();
                        for (int i = 0; i < strArray.Length; i++)
                        {
                            row[i] = strArray[i];
                        }
                        dt.Rows.Add(row);
                        continue;
                    }
                    break;
                }
            }
            return dt;
        }

        /// <summary>
        /// Same reading loop as Csv2DateTable, but rows are appended to the caller's table, which
        /// must already have at least as many columns as the widest record. A header line, if any,
        /// is skipped and gives no names, yet still counts toward nMaxLines.
        /// </summary>
        public static DataTable Csv2DateTableEx(string strCsvFileName, bool bHasTblHead, int nMaxLines, DataTable dataTable1)
        {
            if (nMaxLines == 0)
            {
                nMaxLines = int.MaxValue;
            }
            using (StreamReader reader = new StreamReader(strCsvFileName, Encoding.UTF8, false))
            {
                int nLine = -1;
                while (reader.Peek() > 0)
                {
                    nLine++;
                    string[] strArray = _ReadCsvLine(reader);
                    if ((nLine != 0) || !bHasTblHead)
                    {
                        if (nLine >= nMaxLines)
                        {
                            break;
                        }
                        DataRow row = dataTable1.NewRow();
                        for (int i = 0; i < strArray.Length; i++)
                        {
                            row[i] = strArray[i];
                        }
                        dataTable1.Rows.Add(row);
                    }
                }
            }
            return dataTable1;
        }

        /// <summary>
        /// Only the first record is parsed, though a quoted field spanning several lines is still
        /// joined.
        /// </summary>
        public static List<string> GetFirstLineData(string strCsvFileName)
        {
            using (StreamReader reader = new StreamReader(strCsvFileName, Encoding.UTF8, false))
            {
                return _ReadCsvLine(reader).ToList();
            }
        }

        /// <summary>
        /// For example the value a,b"c is written as "a,b""c"; a value with none of these
        /// characters is returned unchanged.
        /// </summary>
        private static string _ToCsvField(string strValue)
        {
            if (strValue.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
            {
                return strValue;
            }
            return "\"" + strValue.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Scans a physical line a character at a time, with i running one past the end so the last
        /// field is flushed. If a quoted field is still open at the end and more input remains, a
        /// newline is added to the field, the next line is read, and i restarts at 0 (-1 plus the
        /// loop increment).
        /// </summary>
        private static string[] _ReadCsvLine(StreamReader reader)
        {
            List<string> list = new List<string>();
            StringBuilder sbField = new StringBuilder();
            string strLine = reader.ReadLine();
            bool bQuoted = false;
            for (int i = 0; i <= strLine.Length; i++)
            {
                if (bQuoted && (i == strLine.Length) && (reader.Peek() >= 0))
                {
                    sbField.Append('\n');
                    strLine = reader.ReadLine();
                    i = -1;
                }
                else if ((i == strLine.Length) || (!bQuoted && (strLine[i] == ',')))
                {
                    list.Add(sbField.ToString());
                    sbField.Clear();
                }
                else if (bQuoted && (strLine[i] == '"'))
                {
                    // Inside quotes a doubled quote is a literal quote and both characters are
                    // consumed; a single quote closes the quoting, after which further characters
                    // are appended as plain text up to the next comma.
                    bQuoted = (i + 1 < strLine.Length) && (strLine[i + 1] == '"');
                    if (bQuoted)
                    {
                        sbField.Append('"');
                        i++;
                    }
                }
                else if ((strLine[i] == '"') && ((i == 0) || (strLine[i - 1] == ',')))
                {
                    bQuoted = true;
                }
                else
                {
                    sbField.Append(strLine[i]);
                }
            }
            return list.ToArray();
        }
    }
}
