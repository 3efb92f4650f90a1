/*
 * A small modeless status window. OpenSSM2 shows it owned by a host form and returns it; the
 * caller then changes its caption and text with UpdateLog and ends it with CloseSSM. No message
 * loop runs while the caller works, so each change calls Application.DoEvents to make the window
 * paint at once.
 */
namespace dalmetia
{
    using System.Drawing;
    using System.Windows.Forms;

    public class SSM : Form
    {
        private readonly Label _lblCaption = new Label { Dock = DockStyle.Top, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        private readonly Label _lblDescription = new Label { Dock = DockStyle.Fill };

        private SSM(string strCaption, string strDescription)
        {
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(260, 60);
            this.Controls.Add(this._lblDescription);
            // Windows Forms docks controls in reverse order of adding. The caption, added last,
            // therefore claims the top first, and the description fills what is left; reversed,
            // Fill would take the whole window.
            this.Controls.Add(this._lblCaption);
            this.UpdateLog(strCaption, strDescription);
        }

        public static SSM OpenSSM2(Form formHost, string strCaption, string strDescription)
        {
            SSM ssm = new SSM(strCaption, strDescription);
            ssm.Show(formHost);
            Application.DoEvents();
            return ssm;
        }

        public void UpdateLog(string strCaption, string strText)
        {
            this._lblCaption.Text = strCaption;
            this._lblDescription.Text = strText;
            Application.DoEvents();
        }

        public void CloseSSM()
        {
            // Closing a modeless form disposes it, so this check makes a second CloseSSM do
            // nothing.
            if (!this.IsDisposed)
            {
                this.Close();
            }
        }
    }
}
