/*
 * Exports a list of objects by binding it to a temporary DevExpress grid placed on the host form
 * and calling the grid view's export methods. Captions from jsnCaptions and visibility from
 * showFieldList are set on the columns before export, and the output format follows the file name,
 * falling back to xlsx. The SSM opened at the start is closed before the file is written and again
 * in finally, where the grid is also taken off the form. Returns true only when export and the
 * optional open prompt finish without an exception.
 */
namespace selrotra
{
    using ixnotia.Util;
    using dalmetia;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    public class ExportHelperEx
    {
        public static bool ExportData<T>(Form formHost, string strSaveName, List<T> dataList, List<string> showFieldList, JObject jsnCaptions = null, bool bPopup = true)
        {
            bool flag = false;
            SSM ssm = SSM.OpenSSM2(formHost, "请等待", "导出进行中...");
            GridControl control = null;
            GridView view = null;
            try
            {
                control = new GridControl();
                control.BindingContext = new BindingContext();
                view = new GridView(control);
                control.MainView = view;
                control.ForceInitialize();
                control.Location = new Point(3, 3);
                control.Size = new Size(1, formHost.Width - 5);
                formHost.Controls.Add(control);
                // Setting DataSource makes the grid view generate columns from the list item's
                // public properties, which the caption and visibility loops below then adjust.
                control.DataSource = dataList;
                view.OptionsView.BestFitMaxRowCount = 20;
                view.BestShow();
                if (jsnCaptions != null)
                {
                    if (view.Columns.Count > 0)
                    {
                        foreach (GridColumn column in view.Columns)
                        {
                            // A field missing from jsnCaptions keeps its field name as caption.
                            column.Caption = jsnCaptions.GetStringValue(column.FieldName, column.FieldName);
                        }
                    }
                }
                // An empty showFieldList leaves every column visible; otherwise only columns whose
                // field names are listed stay visible.
                if (showFieldList.Count > 0)
                {
                    foreach (GridColumn column2 in view.Columns)
                    {
                        column2.Visible = showFieldList.Contains(column2.FieldName);
                    }
                }
                ssm.CloseSSM();
                if (SaveFileType.IsXLSX(strSaveName))
                {
                    view.ExportToXlsx(strSaveName);
                }
                else if (SaveFileType.IsXLS(strSaveName))
                {
                    view.ExportToXls(strSaveName);
                }
                else if (SaveFileType.IsCSV(strSaveName))
                {
                    view.ExportToCsv(strSaveName);
                }
                else if (SaveFileType.IsTXT(strSaveName))
                {
                    view.ExportToText(strSaveName);
                }
                else
                {
                    // A name matching none of the known types gets .xlsx appended, e.g. report
                    // becomes report.xlsx, and is written as xlsx.
                    if (strSaveName.EndsWith(".xlsx").IsFalse())
                    {
                        strSaveName = strSaveName + ".xlsx";
                    }
                    view.ExportToXlsx(strSaveName);
                }
                // With bPopup true the user is asked whether to open the file, and Yes opens it
                // with its associated program through Process.Start.
                if (bPopup.IsTrue() && (DialogResult.Yes == XtraMessageBox.Show("导出成功，是否打开文件？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk)))
                {
                    Process.Start(strSaveName);
                }
                flag = true;
            }
            catch (Exception exception)
            {
                DebugInfo.TracePrint(exception);
            }
            finally
            {
                // Runs after success and failure alike, so the temporary grid is removed from the
                // host form either way.
                if (formHost.Controls.Contains(control).IsTrue())
                {
                    formHost.Controls.Remove(control);
                }
                ssm.CloseSSM();
                GC.Collect();
            }
            return flag;
        }
    }
}
