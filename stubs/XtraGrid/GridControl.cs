// A stand-in for DevExpress.XtraGrid.GridControl, which no registry here serves: it holds the list that its view shows.
namespace DevExpress.XtraGrid
{
    using DevExpress.XtraGrid.Views.Grid;
    using System.Windows.Forms;

    public class GridControl : Control
    {
        private object _dataSource;

        public GridView MainView { get; set; }

        public object DataSource
        {
            get { return this._dataSource; }
            set
            {
                this._dataSource = value;
                this.MainView?.PopulateColumns();
            }
        }

        public void ForceInitialize()
        {
            // The stand-in has nothing to initialize late: its columns are made when DataSource is set.
        }
    }
}
