// A stand-in for DevExpress.XtraEditors.XtraMessageBox, which no registry here serves: it hands the message on to Windows Forms.
namespace DevExpress.XtraEditors
{
    using System.Windows.Forms;

    public static class XtraMessageBox
    {
        public static DialogResult Show(string strText, string strCaption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(strText, strCaption, buttons, icon);
        }
    }
}
