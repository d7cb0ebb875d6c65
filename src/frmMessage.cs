using System;
using System.Drawing;
using System.Windows.Forms;

namespace DI5_MessageBox
{
    /// <summary>
    /// The project's modal message box: a message in a given font, an icon and labelled buttons.
    /// </summary>
    public class frmMessage : System.Windows.Forms.Form
    {
        public enum Msg_IconType : int
        {
            Confirm = 0,
            Warning = 1
        }

        public enum Msg_ButtonType : int
        {
            OK = 0,
            OK_CANCEL = 1
        }

        public enum Msg_Buttons : int
        {
            OK = 0,
            Cancel = 1
        }

        private PictureBox picIcon;
        private Label lblMessage;
        private Button btnOK;
        private Button btnCancel;

        public frmMessage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // picIcon
            // 
            this.picIcon.Location = new System.Drawing.Point(12, 12);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(32, 32);
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(56, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(260, 48);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(160, 70);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(241, 70);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            // 
            // frmMessage
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(328, 105);
            this.Controls.Add(this.picIcon);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMessage";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shows the message modally with the buttons of eButtonType, labelled with the texts
        /// passed in, and returns the button clicked. Closing the window counts as Cancel. Only
        /// OK and Cancel are buttons of the types here, so the other labels go unused.
        /// </summary>
        public Msg_Buttons dimet_ShowMessageBox(string sMessage, Msg_IconType eIconType, Msg_ButtonType eButtonType, string sFontName, int iFontSize, FontStyle eFontStyle, bool bRightToLeft,
            string sOK, string sCancel, string sApply, string sDone, string sYes, string sNo, string sRetry, string sButton6, string sYesToAll, bool bShowYesToAll)
        {
            lblMessage.Text = sMessage;
            lblMessage.Font = new System.Drawing.Font(sFontName, iFontSize, eFontStyle);
            if (bRightToLeft)
            {
                this.RightToLeft = RightToLeft.Yes;
            }
            if (eIconType == Msg_IconType.Confirm)
            {
                picIcon.Image = SystemIcons.Question.ToBitmap();
            }
            else
            {
                picIcon.Image = SystemIcons.Warning.ToBitmap();
            }
            btnOK.Text = sOK;
            btnCancel.Text = sCancel;
            if (eButtonType == Msg_ButtonType.OK)
            {
                btnCancel.Visible = false;
                btnOK.Location = btnCancel.Location;
                this.CancelButton = this.btnOK;
            }
            else
            {
                this.CancelButton = this.btnCancel;
            }
            if (this.ShowDialog() == DialogResult.OK)
            {
                return Msg_Buttons.OK;
            }
            return Msg_Buttons.Cancel;
        }
    }
}
