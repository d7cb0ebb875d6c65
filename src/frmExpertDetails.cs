using System;
using System.Drawing;
using System.Windows.Forms;

namespace DI5_Notes
{
    /// <summary>
    /// Shows the profile of a note's author: name, country, organisation, organisation type and
    /// e-mail.
    /// </summary>
    public class frmExpertDetails : System.Windows.Forms.Form
    {
        private uctNotes1 moNotes;

        private Label lblUserName;
        private TextBox txtUserName;
        private Label lblCountry;
        private TextBox txtCountry;
        private Label lblOrganization;
        private TextBox txtOrganization;
        private Label lblOrganizationType;
        private TextBox txtOrganizationType;
        private Label lblEMailAddress;
        private TextBox txtEMailAddress;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// sDetails is the Notes_Profile row joined with commas, its id first. sLanguageStrings
        /// holds ProfileDetails,UserName,Country,Organization,OrganizationType,EMailAddress,OK,
        /// Cancel; an empty part keeps the built-in text.
        /// </summary>
        public frmExpertDetails(string sDetails, uctNotes1 oNotes, string sLanguageStrings)
        {
            InitializeComponent();
            moNotes = oNotes;
            string[] aDetails = sDetails.Split(',');
            TextBox[] aFields = { txtUserName, txtCountry, txtOrganization, txtOrganizationType, txtEMailAddress };
            for (int i = 0; i < aFields.Length && i + 1 < aDetails.Length; i++)
            {
                aFields[i].Text = aDetails[i + 1];
            }
            string[] aCaptions = sLanguageStrings.Split(',');
            Control[] aControls = { this, lblUserName, lblCountry, lblOrganization, lblOrganizationType, lblEMailAddress, btnOK, btnCancel };
            for (int i = 0; i < aControls.Length && i < aCaptions.Length; i++)
            {
                if (aCaptions[i] != "")
                {
                    aControls[i].Text = aCaptions[i];
                }
            }
        }

        private void InitializeComponent()
        {
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblCountry = new System.Windows.Forms.Label();
            this.txtCountry = new System.Windows.Forms.TextBox();
            this.lblOrganization = new System.Windows.Forms.Label();
            this.txtOrganization = new System.Windows.Forms.TextBox();
            this.lblOrganizationType = new System.Windows.Forms.Label();
            this.txtOrganizationType = new System.Windows.Forms.TextBox();
            this.lblEMailAddress = new System.Windows.Forms.Label();
            this.txtEMailAddress = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            Label[] aLabels = { lblUserName, lblCountry, lblOrganization, lblOrganizationType, lblEMailAddress };
            TextBox[] aFields = { txtUserName, txtCountry, txtOrganization, txtOrganizationType, txtEMailAddress };
            string[] aNames = { "UserName", "Country", "Organization", "OrganizationType", "EMailAddress" };
            string[] aTexts = { "User Name", "Country", "Organization", "Organization Type", "E-mail Address" };
            for (int i = 0; i < aLabels.Length; i++)
            {
                // 
                // lbl and txt of each field, the caption above its value
                // 
                aLabels[i].AutoSize = true;
                aLabels[i].Location = new System.Drawing.Point(12, 9 + i * 46);
                aLabels[i].Name = "lbl" + aNames[i];
                aLabels[i].Text = aTexts[i];
                aFields[i].Location = new System.Drawing.Point(12, 26 + i * 46);
                aFields[i].Name = "txt" + aNames[i];
                aFields[i].ReadOnly = true;
                aFields[i].Size = new System.Drawing.Size(300, 20);
                this.Controls.Add(aLabels[i]);
                this.Controls.Add(aFields[i]);
            }
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(156, 240);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(237, 240);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmExpertDetails
            // 
            this.ClientSize = new System.Drawing.Size(324, 275);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExpertDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Profile Details";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmExpertDetails_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmExpertDetails_FormClosed(object sender, FormClosedEventArgs e)
        {
            moNotes.frmDisposeExpert();
        }
    }
}
