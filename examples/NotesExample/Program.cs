using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DI5_DB;
using DI5_Notes;
using MySql.Data.MySqlClient;

namespace NotesExample
{
    /// <summary>
    /// The shortest host of the notes control: it connects, writes its dataview's ids to an XML
    /// file, sets the control going and answers its events.
    /// </summary>
    public class frmMain : Form
    {
        private DataBase goDE_DB;
        private string msDataIds;
        private uctNotes1 moNotes = new uctNotes1();
        private ToolStripStatusLabel lblStatus = new ToolStripStatusLabel();

        public frmMain(DataBase oDB, string sDataIds)
        {
            goDE_DB = oDB;
            msDataIds = sDataIds;
            Text = "Notes example";
            Size = new System.Drawing.Size(1100, 420);
            ToolStrip oTools = new ToolStrip();
            oTools.Items.Add("Edit", null, delegate { moNotes.di_prp_Action = 1; });
            oTools.Items.Add("Add", null, delegate { moNotes.di_prp_Action = 2; });
            oTools.Items.Add("Delete", null, delegate { moNotes.di_prp_Action = 3; });
            StatusStrip oStatus = new StatusStrip();
            oStatus.Items.Add(lblStatus);
            moNotes.Dock = DockStyle.Fill;
            Controls.Add(moNotes);
            Controls.Add(oTools);
            Controls.Add(oStatus);

            Setup(moNotes, goDE_DB, msDataIds);
            moNotes.uctNotes1_btnApply_Click += delegate
            {
                moNotes.di_prp_NIds = moNotes.di_prp_IsDataview ? msDataIds : AllDataIds();
            };
            moNotes.uctNotes1_btnReset_Click += delegate
            {
                moNotes.di_prp_ProfileNId = "-1";
                moNotes.di_prp_ClassificationNId = "-1";
                moNotes.di_prp_NIds = msDataIds;
            };
            moNotes.uctNotes1_ShwRelatedDetails += delegate
            {
                lblStatus.Text = "Note " + moNotes.di_prp_NoteNId + " is linked to data ids " + LinkedDataIds(moNotes.di_prp_NoteNId);
            };
            moNotes.uctNotes1_UpdateNote += delegate { lblStatus.Text = "Note saved"; };
            moNotes.uctNotes1_DeleteNote += delegate { lblStatus.Text = "Notes deleted"; };
        }

        /// <summary>
        /// Sets the control up as a host does, in the order its setters need.
        /// </summary>
        public static void Setup(uctNotes1 oNotes, DataBase oDB, string sDataIds)
        {
            uctNotes1.LanguageStrings oCaptions = new uctNotes1.LanguageStrings();
            oCaptions.All = "All";
            oCaptions.Dataview = "Dataview";
            oCaptions.Database = "Database";
            oCaptions.WithComments = "With comments";
            oCaptions.Apply = "Apply the filter";
            oCaptions.Reset = "Reset the view";
            oCaptions.Author = "Author";
            oCaptions.Created = "Created";
            oCaptions.CommentType = "Type";
            oCaptions.Commnets = "Note";
            oCaptions.Approved = "Approved";
            oCaptions.ShowRelatedDetails = "Show related details";
            oCaptions.UserName = "Name";
            oCaptions.Organization = "Organisation";
            oCaptions.OrganizationType = "Organisation type";
            oCaptions.Country = "Country";
            oCaptions.EMailAddress = "E-mail";
            oCaptions.ProfileDetails = "Author profile";
            oCaptions.OK = "OK";
            oCaptions.Cancel = "Cancel";
            oCaptions.ConfirmToDelete = "Delete the selected notes?";
            oCaptions.Warning = "Type the note first.";
            oNotes.di_prp_Captions = oCaptions;
            oNotes.di_prp_gsAppFontName = "DejaVu Sans";
            oNotes.di_prp_giAppFontSize = 9;
            oNotes.di_prp_giAppFontStyle = 0;
            oNotes.di_prp_giButtonFontSize = 9;
            oNotes.di_prp_giButtonFontStyle = 1;
            oNotes.di_prp_gsButtonFont = "DejaVu Sans";
            oNotes.di_prp_Mode = uctNotes1.Mode.DXN;
            oNotes.di_prp_UserIsAdmin = true;
            oNotes.di_prp_LastProfileNId = "1";
            oNotes.di_prp_Connection = oDB;
            oNotes.di_prp_TablePrefix = "UT_";
            oNotes.di_prp_Language = "en";
            // The dataview's ids as the control reads them: table 'Table', column data_nid.
            DataSet oIds = new DataSet();
            DataTable oTable = oIds.Tables.Add("Table");
            oTable.Columns.Add("data_nid", typeof(int));
            foreach (string sId in sDataIds.Split(','))
            {
                oTable.Rows.Add(int.Parse(sId));
            }
            string sPath = Path.Combine(Path.GetTempPath(), "NotesExample_DataIds.xml");
            oIds.WriteXml(sPath, XmlWriteMode.WriteSchema);
            oNotes.di_prp_DVNIdspath = sPath;
            oNotes.di_prp_NIds = sDataIds;
        }

        private string AllDataIds()
        {
            DataTable oTable = goDE_DB.ExecuteDataset("SELECT DISTINCT Data_NId FROM UT_Notes_Data").Tables[0];
            string[] aIds = new string[oTable.Rows.Count];
            for (int i = 0; i < aIds.Length; i++)
            {
                aIds[i] = oTable.Rows[i][0].ToString();
            }
            return string.Join(",", aIds);
        }

        private string LinkedDataIds(string sNoteNId)
        {
            MySqlCommand oCommand = new MySqlCommand("SELECT Data_NId FROM UT_Notes_Data WHERE Notes_NId = ?id ORDER BY Data_NId", (MySqlConnection)goDE_DB.GetConnection);
            oCommand.Parameters.AddWithValue("?id", sNoteNId);
            string sIds = "";
            using (MySqlDataReader oReader = oCommand.ExecuteReader())
            {
                while (oReader.Read())
                {
                    sIds += (sIds == "" ? "" : ",") + oReader.GetValue(0);
                }
            }
            return sIds;
        }

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            DataBase oDB = new DataBase(DBServerType.DXSERVER_MYSQL, ConfigurationManager.AppSettings["ConnectionString"]);
            Application.Run(new frmMain(oDB, ConfigurationManager.AppSettings["DataIds"]));
        }
    }
}
