/*
 * Sizes each column of a grid view to fit its texts by calling BestFitColumns.
 */
namespace dalmetia
{
    using DevExpress.XtraGrid.Views.Grid;

    public static class GridView_Extensions
    {
        public static void BestShow(this GridView view)
        {
            view.BestFitColumns();
        }
    }
}
