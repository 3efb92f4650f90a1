// A stand-in for DevExpress.XtraGrid.Columns.GridColumn, which no registry here serves: one public property of the list's items.
namespace DevExpress.XtraGrid.Columns
{
    using System;
    using System.ComponentModel;

    public class GridColumn
    {
        private readonly PropertyDescriptor _property;

        internal GridColumn(PropertyDescriptor property)
        {
            this._property = property;
            this.Caption = property.Name;
        }

        public string FieldName
        {
            get { return this._property.Name; }
        }

        public string Caption { get; set; }

        public bool Visible { get; set; } = true;

        public int Width { get; set; }

        internal string GetText(object objRow)
        {
            return Convert.ToString(this._property.GetValue(objRow));
        }
    }
}
