/*
 * Writes spreadsheets with NPOI from either a typed list or a DataTable, emitting only the fields
 * named in showFieldList, in that order. Both build a workbook whose format follows the file's
 * extension, a bold header row at row 0, then one row per record with every value stored as text
 * in a text-formatted style, apply the sheet extensions' auto-filter and column sizing, and write
 * the file. The list version reads values by reflection and reports progress through SSM; the
 * DataTable version reports through actProg and rethrows failures as ThrowFieldObject instead of
 * returning false.
 */
namespace selrotra
{
    using ixnotia.Util;
    using dalmetia;
    using DevExpress.XtraEditors;
    using NPOI.HSSF.UserModel;
    using NPOI.SS.UserModel;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;

    public class NPOIExportHelpEx
    {
        /// <summary>
        /// Returns true once the file is written and the optional open prompt is done, and false if
        /// anything throws, including a field name that T does not have.
        /// </summary>
        public static bool ExportData<T>(Form formHost, string strSaveName, List<T> dataList, List<string> showFieldList, string strSheetName = "数据", JObject jsnCaptions = null, bool bPopup = true)
        {
            bool flag = true;
            SSM ssm = SSM.OpenSSM2(formHost, "请等待", "导出进行中...");
            try
            {
                IWorkbook workbook = WorkbookHelper.CreateWorkBook(ExtTypeHelper.GetExtType(strSaveName));
                ISheet sheet = workbook.CreateSheet(strSheetName);
                ICellStyle dataCellStyle = workbook.GetDataCellStyle();
                int index = 0;
                // The text style becomes the default for the first showFieldList.Count columns, so
                // their cells outside the written rows are text-formatted as well.
                while (index < showFieldList.Count)
                {
                    sheet.SetDefaultColumnStyle(index, dataCellStyle);
                    index++;
                }
                int nStartRow = 0;
                ICellStyle headCellStyle = workbook.GetHeadCellStyle(false);
                IRow row = sheet.CreateRow(0);
                for (int i = 0; i < showFieldList.Count; i++)
                {
                    string propertyName = showFieldList[i];
                    // Each field is checked against T while the header is built; an unknown name
                    // throws ThrowFieldObject, which the catch below turns into a false result
                    // before any file is written.
                    if (PropertyHelper.GetPropertyByFieldName<T>(propertyName) == null)
                    {
                        string strMessage = "字段名" + propertyName + "不存在!";
                        DebugInfo.WriteRed(strMessage);
                        throw new ThrowFieldObject(strMessage);
                    }
                    string str = "";
                    // Caption order: the jsnCaptions entry when the key exists (even if its value
                    // is empty), else the remark AttributeHelper gives for the field, else the
                    // field name itself.
                    if ((jsnCaptions != null) && jsnCaptions.ExistAttr(propertyName).IsTrue())
                    {
                        str = jsnCaptions.GetStringValue(propertyName, "");
                    }
                    else
                    {
                        str = AttributeHelper.GetFieldRemark<T>(propertyName);
                        if (str.IsFalse())
                        {
                            str = propertyName;
                        }
                    }
                    ICell cell = row.CreateCell(i);
                    cell.CellStyle = headCellStyle;
                    cell.SetCellValue(str);
                    // nStartRow becomes 1 only when there is at least one field; with an empty
                    // showFieldList the data rows start at row 0.
                    nStartRow = 1;
                }
                Type type = typeof(T);
                // A second text style, separate from the column default, set on every data cell.
                ICellStyle style2 = workbook.GetDataCellStyle();
                for (int j = 0; j < dataList.Count; j++)
                {
                    ssm.UpdateLog("导出进度", string.Format("{0}/{1}", j + 1, dataList.Count));
                    IRow row3 = sheet.CreateRow(nStartRow);
                    for (int k = 0; k < showFieldList.Count; k++)
                    {
                        // GetProperty looks up the public property by exact name; null values
                        // become empty strings and every value goes through ToString, so numbers
                        // and dates are stored as text.
                        object objValue = type.GetProperty(showFieldList[k]).GetValue(dataList[j], null);
                        if (objValue == null)
                        {
                            objValue = "";
                        }
                        ICell cell2 = row3.CreateCell(k);
                        cell2.CellStyle = style2;
                        cell2.SetCellValue(objValue.ToString());
                    }
                    nStartRow++;
                }
                // Filter and widths are applied after all rows exist, so sizing samples the header
                // and the first 9 data rows.
                sheet.SetAutoFilterEx();
                sheet.SetAutoSizeColumnEx();
                // FileMode.Create replaces an existing file of the same name.
                using (FileStream stream = new FileStream(strSaveName, FileMode.Create, FileAccess.ReadWrite))
                {
                    workbook.Write(stream);
                }
                sheet = null;
                workbook = null;
                GC.Collect();
                // Closed here and again in finally, so it is also closed when an exception skips
                // this line.
                ssm.CloseSSM();
                if (bPopup.IsTrue() && (DialogResult.Yes == XtraMessageBox.Show("导出成功，是否打开文件？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk)))
                {
                    Process.Start(strSaveName);
                }
                return true;
            }
            catch (Exception exception)
            {
                flag = false;
                DebugInfo.TracePrint(exception);
            }
            finally
            {
                ssm.CloseSSM();
                GC.Collect();
            }
            return flag;
        }

        /// <summary>
        /// Unlike ExportData there is no host form or SSM, fields are looked up as DataTable column
        /// names without a prior check, headers fall back to the column name, and failures are
        /// rethrown as ThrowFieldObject with a message, out-of-memory getting its own message.
        /// </summary>
        public static bool ExportDataByDataTable(string strSaveName, DataTable dtTable, List<string> showFieldList, string strSheetName = "数据", JObject jsnCaptions = null, Action<int, int> actProg = null, Action<string> actLog = null)
        {
            try
            {
                IWorkbook workbook = WorkbookHelper.CreateWorkBook(ExtTypeHelper.GetExtType(strSaveName));
                ISheet sheet = workbook.CreateSheet(strSheetName);
                ICellStyle dataCellStyle = workbook.GetDataCellStyle();
                int index = 0;
                while (index < showFieldList.Count)
                {
                    sheet.SetDefaultColumnStyle(index, dataCellStyle);
                    index++;
                }
                int nStartRow = 0;
                ICellStyle headCellStyle = workbook.GetHeadCellStyle(false);
                IRow row = sheet.CreateRow(0);
                for (int i = 0; i < showFieldList.Count; i++)
                {
                    string propertyName = showFieldList[i];
                    string str = "";
                    if ((jsnCaptions != null) && jsnCaptions.ExistAttr(propertyName).IsTrue())
                    {
                        str = jsnCaptions.GetStringValue(propertyName, "");
                    }
                    else
                    {
                        str = propertyName;
                    }
                    ICell cell = row.CreateCell(i);
                    cell.CellStyle = headCellStyle;
                    cell.SetCellValue(str);
                    nStartRow = 1;
                }
                ICellStyle style2 = workbook.GetDataCellStyle();
                for (int j = 0; j < dtTable.Rows.Count; j++)
                {
                    if (actProg != null)
                    {
                        actProg(j + 1, dtTable.Rows.Count);
                    }
                    IRow row3 = sheet.CreateRow(nStartRow);
                    for (int k = 0; k < showFieldList.Count; k++)
                    {
                        // A name that is not a column throws and surfaces as the general failure;
                        // a database null arrives as DBNull, whose ToString gives an empty string.
                        object objValue = dtTable.Rows[j][showFieldList[k]];
                        if (objValue == null)
                        {
                            objValue = "";
                        }
                        ICell cell2 = row3.CreateCell(k);
                        cell2.CellStyle = style2;
                        cell2.SetCellValue(objValue.ToString());
                    }
                    // Filter and widths are set once, just after the 21st data row (j = 20), so
                    // tables of 20 rows or fewer get neither and rows added afterwards do not
                    // change the widths.
                    if (j == 20)
                    {
                        sheet.SetAutoFilterEx();
                        sheet.SetAutoSizeColumnEx();
                    }
                    nStartRow++;
                }
                using (FileStream stream = new FileStream(strSaveName, FileMode.Create, FileAccess.ReadWrite))
                {
                    workbook.Write(stream);
                    // The workbook is closed after writing and before the stream is disposed.
                    workbook.Close();
                }
                sheet = null;
                workbook = null;
                GC.Collect();
                return true;
            }
            catch (OutOfMemoryException exception)
            {
                ReleaseInfo.TracePrint(exception);
                throw new ThrowFieldObject("内存溢出，导出失败。您可以偿试导出csv样式!");
            }
            catch (Exception exception2)
            {
                ReleaseInfo.TracePrint(exception2);
                throw new ThrowFieldObject("导出失败!");
            }
            finally
            {
                GC.Collect();
            }
        }
    }
}
