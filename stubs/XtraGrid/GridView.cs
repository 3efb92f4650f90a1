// A stand-in for DevExpress.XtraGrid.Views.Grid.GridView, which no registry here serves:
// its columns come from the list's item properties, and it exports the visible columns with NPOI or as text.
namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Columns;
    using NPOI.HSSF.UserModel;
    using NPOI.SS.UserModel;
    using NPOI.XSSF.UserModel;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    public class GridOptionsView
    {
        public int BestFitMaxRowCount { get; set; }
    }

    public class GridView
    {
        private readonly GridControl _gridControl;

        public GridView(GridControl gridControl)
        {
            this._gridControl = gridControl;
        }

        public List<GridColumn> Columns { get; } = new List<GridColumn>();

        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        private IList Rows
        {
            get { return ListBindingHelper.GetList(this._gridControl.DataSource) as IList; }
        }

        internal void PopulateColumns()
        {
            this.Columns.Clear();
            foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(this._gridControl.DataSource))
            {
                this.Columns.Add(new GridColumn(property));
            }
        }

        public void BestFitColumns()
        {
            // Take returns no rows for a count of 0 or below, so here only the caption sets the
            // width; in DevExpress a negative BestFitMaxRowCount measures every row.
            List<object> rows = this.Rows.Cast<object>().Take(this.OptionsView.BestFitMaxRowCount).ToList();
            foreach (GridColumn column in this.Columns)
            {
                column.Width = rows.Select(x => column.GetText(x)).Concat(new[] { column.Caption })
                    .Max(x => TextRenderer.MeasureText(x, this._gridControl.Font).Width);
            }
        }

        private List<List<string>> _GetVisibleLines()
        {
            List<GridColumn> columns = this.Columns.Where(x => x.Visible).ToList();
            List<List<string>> lines = new List<List<string>> { columns.Select(x => x.Caption).ToList() };
            foreach (object objRow in this.Rows)
            {
                lines.Add(columns.Select(x => x.GetText(objRow)).ToList());
            }
            return lines;
        }

        private void _ExportToWorkbook(IWorkbook workbook, string strFileName)
        {
            ISheet sheet = workbook.CreateSheet();
            List<List<string>> lines = this._GetVisibleLines();
            for (int i = 0; i < lines.Count; i++)
            {
                IRow row = sheet.CreateRow(i);
                for (int j = 0; j < lines[i].Count; j++)
                {
                    // Every value is written as a string cell, so numbers come out as text,
                    // whereas DevExpress exports keep numeric values typed.
                    row.CreateCell(j).SetCellValue(lines[i][j]);
                }
            }
            using (FileStream stream = new FileStream(strFileName, FileMode.Create, FileAccess.ReadWrite))
            {
                workbook.Write(stream);
            }
        }

        private void _ExportToText(string strFileName, string strSep, Func<string, string> funcField)
        {
            File.WriteAllLines(strFileName, this._GetVisibleLines().Select(x => string.Join(strSep, x.Select(funcField))));
        }

        public void ExportToXlsx(string strFileName)
        {
            this._ExportToWorkbook(new XSSFWorkbook(), strFileName);
        }

        public void ExportToXls(string strFileName)
        {
            this._ExportToWorkbook(new HSSFWorkbook(), strFileName);
        }

        public void ExportToCsv(string strFileName)
        {
            this._ExportToText(strFileName, ",", x => (x.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0) ? x : ("\"" + x.Replace("\"", "\"\"") + "\""));
        }

        public void ExportToText(string strFileName)
        {
            this._ExportToText(strFileName, "\t", x => x);
        }
    }
}
