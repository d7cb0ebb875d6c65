using System;
using System.Drawing;
using System.Windows.Forms;

namespace DI5_Notes
{
    /// <summary>
    /// Adds or edits one note of a uctNotes1 control: its text, type and approval.
    /// </summary>
    public class frmNotes : System.Windows.Forms.Form
    {
        private uctNotes1 moNotes;
        private string msType = "";
        private string msWarning = "Please enter the note text.";

        private Label lblComments;
        private TextBox txtNotes;
        private Label lblCommentType;
        private ComboBox cmbType;
        private CheckBox chkApproved;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// sLanguageStrings holds Comments,CommentType,Approved,OK,Cancel,Warning; an empty part
        /// keeps the built-in text.
        /// </summary>
        public frmNotes(uctNotes1 oNotes, string sNote, string sType, bool bApproved, string sLanguageStrings)
        {
            InitializeComponent();
            moNotes = oNotes;
            msType = sType;
            txtNotes.Text = sNote;
            chkApproved.Checked = bApproved;
            // Only an administrator may change the approval.
            chkApproved.Enabled = oNotes.di_prp_UserIsAdmin;
            string[] aCaptions = sLanguageStrings.Split(',');
            Control[] aControls = { lblComments, lblCommentType, chkApproved, btnOK, btnCancel };
            for (int i = 0; i < aControls.Length && i < aCaptions.Length; i++)
            {
                if (aCaptions[i] != "")
                {
                    aControls[i].Text = aCaptions[i];
                }
            }
            if (aCaptions.Length > 5 && aCaptions[5] != "")
            {
                msWarning = aCaptions[5];
            }
        }

        private void InitializeComponent()
        {
            this.lblComments = new System.Windows.Forms.Label();
            this.txtNotes = new System.Windows.Forms.TextBox();
            this.lblCommentType = new System.Windows.Forms.Label();
            this.cmbType = new System.Windows.Forms.ComboBox();
            this.chkApproved = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblComments
            // 
            this.lblComments.AutoSize = true;
            this.lblComments.Location = new System.Drawing.Point(12, 9);
            this.lblComments.Name = "lblComments";
            this.lblComments.Text = "Comments";
            // 
            // txtNotes
            // 
            this.txtNotes.Location = new System.Drawing.Point(12, 28);
            this.txtNotes.Multiline = true;
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtNotes.Size = new System.Drawing.Size(400, 120);
            this.txtNotes.TabIndex = 0;
            // 
            // lblCommentType
            // 
            this.lblCommentType.AutoSize = true;
            this.lblCommentType.Location = new System.Drawing.Point(12, 160);
            this.lblCommentType.Name = "lblCommentType";
            this.lblCommentType.Text = "Comment Type";
            // 
            // cmbType
            // 
            this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbType.Location = new System.Drawing.Point(120, 157);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(200, 21);
            this.cmbType.TabIndex = 1;
            // 
            // chkApproved
            // 
            this.chkApproved.AutoSize = true;
            this.chkApproved.Location = new System.Drawing.Point(12, 190);
            this.chkApproved.Name = "chkApproved";
            this.chkApproved.TabIndex = 2;
            this.chkApproved.Text = "Approved";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(256, 220);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(337, 220);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmNotes
            // 
            this.ClientSize = new System.Drawing.Size(424, 255);
            this.Controls.Add(this.lblComments);
            this.Controls.Add(this.txtNotes);
            this.Controls.Add(this.lblCommentType);
            this.Controls.Add(this.cmbType);
            this.Controls.Add(this.chkApproved);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNotes";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Notes";
            this.Load += new System.EventHandler(this.frmNotes_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmNotes_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void frmNotes_Load(object sender, EventArgs e)
        {
            // The control lists the real types, without '--All--', for any combo but its own.
            moNotes.FillFilter(cmbType);
            if (msType != "")
            {
                cmbType.SelectedIndex = cmbType.FindStringExact(msType);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtNotes.Text.Trim() == "")
            {
                moNotes.showMsg(msWarning, DI5_MessageBox.frmMessage.Msg_IconType.Warning, DI5_MessageBox.frmMessage.Msg_ButtonType.OK);
                return;
            }
            moNotes.UpdateNote(Convert.ToString(cmbType.SelectedValue), txtNotes.Text, chkApproved.Checked);
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmNotes_FormClosed(object sender, FormClosedEventArgs e)
        {
            moNotes.frmDispose();
        }
    }
}
