/*
 * Shows, in an Infragistics grid, the notes linked to a set of data ids, lets the user filter them
 * by author profile and classification, and opens forms to edit, add or delete notes and to view
 * an author profile. The host sets the connection, then the table prefix and language (the second
 * of these fills the two filter combos), then the data ids, which loads the grid through GetNotes.
 * Filter state lives in fields that FetchCondition fills from the combos and that GetNotes,
 * BoldRows and the InitializeRow handler read. Setting di_prp_Action opens the edit or add form or
 * deletes, and the notes form later calls UpdateNote, which branches on that same stored action.
 * The parameterless events let the host react to Apply, Reset, a new note, a deletion or a
 * related-details request; the host then reads the state it needs through the di_prp_ properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DI5_DB;
using DI5_DAQuery;
using Infragistics.Win.UltraWinGrid;
using MySql.Data.MySqlClient;
using System.Data.OleDb;
using Infragistics.Shared;
using Infragistics.Win;


namespace DI5_Notes
{
    /// <summary>
    /// Notes user control
    /// </summary>
	public class uctNotes1 : System.Windows.Forms.UserControl
	{
        #region "Global Variables"
        /// <summary>
        /// The events carry no arguments, so a handler that needs the current author,
        /// classification or note id must read it back through the di_prp_ properties.
        /// </summary>
        public delegate void uctNotes1_EventHandler();
        /// <summary>
        /// Raised by btnApply_Click after FetchCondition has stored the new filter and before
        /// GetNotes reloads the grid, so a handler sees the new filter values but the old rows.
        /// </summary>
        public event uctNotes1_EventHandler uctNotes1_btnApply_Click;
        public event uctNotes1_EventHandler uctNotes1_btnReset_Click;
        /// <summary>
        /// Raised only after a note has been added (action 2) and the grid has been reloaded; edits
        /// do not raise it.
        /// </summary>
        public event uctNotes1_EventHandler uctNotes1_UpdateNote;
        /// <summary>
        /// Raised only when the delete statement run on the last language table reports at least
        /// one removed row.
        /// </summary>
        public event uctNotes1_EventHandler uctNotes1_DeleteNote;
        /// <summary>
        /// Raised after msNoteNId holds the clicked note's id and miFilterCondition is 2.
        /// </summary>
        public event uctNotes1_EventHandler uctNotes1_ShwRelatedDetails;


        /// <summary>
        /// Holds the result of the last notes query; GetNotes binds the grid to an empty clone of
        /// its table and copies values row by row, so changing this set does not change the grid.
        /// </summary>
        private DataSet ds;
        /// <summary>
        /// At most one notes form is open at a time: while this is set, edit and add only activate
        /// it, and frmDispose clears it so the next request creates a new one.
        /// </summary>
        private frmNotes frm = null;
        /// <summary>
        /// Same single-instance rule for the author profile form, cleared by frmDisposeExpert.
        /// </summary>
        private frmExpertDetails frmExpert = null;
        
        private System.ComponentModel.IContainer components;

        public enum AccessRights : int
        {
            All = 0,
            Time = 1,
            Data = 3
        }

        private Panel pnlTop;
        private ComboBox cmbAuthors;
        private ComboBox cmbFilter;
        private RadioButton rbDatabase;
        private RadioButton rbDataview;
        private CheckBox chkWithComments;
        private Button btnApply;
        private Button btnReset;
        public UltraGrid dgNotes;

        private CellWidths _CellWidth = new CellWidths(true);
        private Mode _Mode;
        private bool _UserIsAdmin = true;
        private ImageList imageList1;
        private string language = "en";

        private struct CellWidths
        {
            private int Author;
            private int Created;
            private int Type;
            private int Comment;
            private int Approved;
            private int ShowRelated;

            public CellWidths(bool bDefaultWidth)
            {
                this.Author = 40;
                this.Created = 40;
                this.Type = 40;
                this.Comment = Convert.ToInt32(CellWidth.Comments);
                this.Approved = Convert.ToInt32(CellWidth.Approved);
                this.ShowRelated = Convert.ToInt32(CellWidth.ShowRelated);      
            }
        }
        /// <summary>
        /// Column widths used by GetNotes and dgNotes_Resize; in DI mode the Approved column is
        /// hidden and its width is added to Comments, giving 610 + 65 = 675.
        /// </summary>
        private enum CellWidth : int
        {
            ShowRelated = 25,
            Approved = 65,
            Comments = 610
        }

        
        /// <summary>
        /// Comma-separated data ids; setting them through di_prp_NIds reloads the grid, and each
        /// piece must parse as a whole number for the query to run.
        /// </summary>
        private string NIds = "";
        /// <summary>
        /// Path of an XML file whose schema and rows list the data ids (data_nid column) that a
        /// newly added note gets linked to in Notes_Data.
        /// </summary>
        private string DVNIdspath = "";
        /// <summary>
        /// Prepended to every table name in every query the control builds, e.g. prefix "X_" and
        /// language "en" give table X_Notes_en.
        /// </summary>
        private string TablePrefix = "";

        private Queries goDE_Queries = new Queries();
        //Documentation Notes
        public enum Mode : int
        {
            /// <summary>
            /// DI mode shows only approved notes (Notes_Approved &lt;&gt; 0) and hides the Approved
            /// column; DXN shows all notes with that column visible.
            /// </summary>
            DXN = 0,
            DI = 1
            
        }
        /// <summary>
        /// Pending action set through di_prp_Action: 1 edit, 2 add, 3 delete; -1 means none yet.
        /// UpdateNote decides between UPDATE and INSERT from this value.
        /// </summary>
        private int miaction = -1;
        /// <summary>
        /// 0 means no filter, 1 an author and/or classification filter, 2 a related-details
        /// request; dgNotes_InitializeRow bolds cells only for 1 and 2.
        /// </summary>
        private int miFilterCondition = -1;
        /// <summary>
        /// Mirrors the Dataview radio button; FetchCondition re-bolds the visible rows only while
        /// this is true.
        /// </summary>
        private bool mbIsDataview = true;
        //--control the data load either all authors or a particular author or commentype or both
        private string msNoteNId = "-1";
        private string msProfile_NId = "-1";
        private string msClassificationNId = "-1";
        /// <summary>
        /// Profile id used as the author of newly added notes; UpdateNote runs it through ToId, so
        /// it must be numeric before an add is saved.
        /// </summary>
        private string msLastProfile_NId ="";
         /// <summary>
         /// Font settings read by ApplyFont and ApplyFontChild; they stay at "" and -1 until the
         /// host sets them, and the button font setter calls ApplyFont at once, so sizes and styles
         /// must be set before the button font name.
         /// </summary>
         private string msAppFontName = "";
        private int miAppFontSize = -1;
        private int miAppFontStyle = -1;
        private string msButtonFont = "";
        private int miButtonFontSize = -1;
        private int miButtonFontStyle = -1;                       
        private RightToLeft RTL;
        private bool RTLval=false;
        private bool mbWithComments = false;
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="uctNotes1"/> class.
        /// </summary>
		public uctNotes1()
		{
			
			// The filter combos start empty; they are filled only once the connection, table
			// prefix and language are all set.
			InitializeComponent();

           
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctNotes1));
            this.dgNotes = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.chkWithComments = new System.Windows.Forms.CheckBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.cmbAuthors = new System.Windows.Forms.ComboBox();
            this.rbDatabase = new System.Windows.Forms.RadioButton();
            this.btnApply = new System.Windows.Forms.Button();
            this.rbDataview = new System.Windows.Forms.RadioButton();
            this.cmbFilter = new System.Windows.Forms.ComboBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgNotes)).BeginInit();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgNotes
            // 
            this.dgNotes.Cursor = System.Windows.Forms.Cursors.Hand;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.dgNotes.DisplayLayout.Appearance = appearance1;
            this.dgNotes.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.dgNotes.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance3.BorderColor = System.Drawing.SystemColors.Window;
            this.dgNotes.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.dgNotes.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
            this.dgNotes.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance5.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance5.BackColor2 = System.Drawing.SystemColors.Control;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.dgNotes.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
            this.dgNotes.DisplayLayout.MaxColScrollRegions = 1;
            this.dgNotes.DisplayLayout.MaxRowScrollRegions = 1;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            appearance6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dgNotes.DisplayLayout.Override.ActiveCellAppearance = appearance6;
            appearance7.BackColor = System.Drawing.SystemColors.Highlight;
            appearance7.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.dgNotes.DisplayLayout.Override.ActiveRowAppearance = appearance7;
            this.dgNotes.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.dgNotes.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            this.dgNotes.DisplayLayout.Override.CardAreaAppearance = appearance8;
            appearance9.BorderColor = System.Drawing.Color.Silver;
            appearance9.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.dgNotes.DisplayLayout.Override.CellAppearance = appearance9;
            appearance12.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance12.BackHatchStyle = Infragistics.Win.BackHatchStyle.None;
            appearance12.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            appearance12.BorderColor = System.Drawing.Color.Transparent;
            appearance12.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.dgNotes.DisplayLayout.Override.CellButtonAppearance = appearance12;
            this.dgNotes.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this.dgNotes.DisplayLayout.Override.CellPadding = 0;
            appearance2.BackColor = System.Drawing.SystemColors.Control;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.dgNotes.DisplayLayout.Override.GroupByRowAppearance = appearance2;
            appearance10.TextHAlign = Infragistics.Win.HAlign.Left;
            this.dgNotes.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.dgNotes.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.dgNotes.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.dgNotes.DisplayLayout.Override.RowAppearance = appearance11;
            this.dgNotes.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            this.dgNotes.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            this.dgNotes.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.dgNotes.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.dgNotes.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.dgNotes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgNotes.Location = new System.Drawing.Point(0, 31);
            this.dgNotes.Name = "dgNotes";
            this.dgNotes.Size = new System.Drawing.Size(923, 513);
            this.dgNotes.TabIndex = 0;
            this.dgNotes.Text = "ultraGrid1";
            this.dgNotes.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.dgNotes_InitializeRow);
            this.dgNotes.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.dgNotes_ClickCellButton);
            this.dgNotes.Resize += new System.EventHandler(this.dgNotes_Resize);
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pnlTop.Controls.Add(this.chkWithComments);
            this.pnlTop.Controls.Add(this.btnReset);
            this.pnlTop.Controls.Add(this.cmbAuthors);
            this.pnlTop.Controls.Add(this.rbDatabase);
            this.pnlTop.Controls.Add(this.btnApply);
            this.pnlTop.Controls.Add(this.rbDataview);
            this.pnlTop.Controls.Add(this.cmbFilter);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(923, 31);
            this.pnlTop.TabIndex = 1;
            // 
            // chkWithComments
            // 
            this.chkWithComments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkWithComments.AutoSize = true;
            this.chkWithComments.Location = new System.Drawing.Point(641, 7);
            this.chkWithComments.Name = "chkWithComments";
            this.chkWithComments.Size = new System.Drawing.Size(107, 17);
            this.chkWithComments.TabIndex = 6;
            this.chkWithComments.Text = "#With Comments";
            this.chkWithComments.UseVisualStyleBackColor = true;
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnReset.Location = new System.Drawing.Point(836, 5);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(74, 21);
            this.btnReset.TabIndex = 5;
            this.btnReset.Text = "Reset View";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // cmbAuthors
            // 
            this.cmbAuthors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAuthors.FormattingEnabled = true;
            this.cmbAuthors.Location = new System.Drawing.Point(17, 4);
            this.cmbAuthors.Name = "cmbAuthors";
            this.cmbAuthors.Size = new System.Drawing.Size(155, 21);
            this.cmbAuthors.TabIndex = 4;
            // 
            // rbDatabase
            // 
            this.rbDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbDatabase.AutoSize = true;
            this.rbDatabase.Location = new System.Drawing.Point(557, 6);
            this.rbDatabase.Name = "rbDatabase";
            this.rbDatabase.Size = new System.Drawing.Size(78, 17);
            this.rbDatabase.TabIndex = 3;
            this.rbDatabase.Text = "#Database";
            this.rbDatabase.UseVisualStyleBackColor = true;
            this.rbDatabase.CheckedChanged += new System.EventHandler(this.rbDatabase_CheckedChanged);
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnApply.Location = new System.Drawing.Point(756, 5);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(74, 21);
            this.btnApply.TabIndex = 2;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // rbDataview
            // 
            this.rbDataview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbDataview.AutoSize = true;
            this.rbDataview.Checked = true;
            this.rbDataview.Location = new System.Drawing.Point(470, 6);
            this.rbDataview.Name = "rbDataview";
            this.rbDataview.Size = new System.Drawing.Size(77, 17);
            this.rbDataview.TabIndex = 1;
            this.rbDataview.TabStop = true;
            this.rbDataview.Text = "#Dataview";
            this.rbDataview.UseVisualStyleBackColor = true;
            this.rbDataview.CheckedChanged += new System.EventHandler(this.rbDataview_CheckedChanged);
            // 
            // cmbFilter
            // 
            this.cmbFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFilter.FormattingEnabled = true;
            this.cmbFilter.Location = new System.Drawing.Point(195, 4);
            this.cmbFilter.Name = "cmbFilter";
            this.cmbFilter.Size = new System.Drawing.Size(155, 21);
            this.cmbFilter.TabIndex = 0;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "go.jpg");
            // 
            // uctNotes1
            // 
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.dgNotes);
            this.Controls.Add(this.pnlTop);
            this.Name = "uctNotes1";
            this.Size = new System.Drawing.Size(923, 544);
            this.Load += new System.EventHandler(this.uctNotes1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgNotes)).EndInit();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
        /// <summary>
        /// Reads the filter state from the combos, the scope buttons and the check box.
        /// </summary>
        private void FetchCondition()
        {
            // Stores the filter chosen in the two combos, whose "-1" value is the "--All--" row.
            // Both on "All" gives condition 0 and clears both ids; any other mix gives condition 1
            // and keeps the ids that are not "-1". Example: author 5 with filter "All" stores
            // msProfile_NId "5" and msClassificationNId "-1". If a combo has no selection,
            // SelectedValue is null, the call throws, and the catch leaves every field unchanged.
            try
            {
                if (cmbFilter.SelectedValue.ToString() == "-1" && cmbAuthors.SelectedValue.ToString()=="-1")
                {
                    miFilterCondition = 0;
                    mbIsDataview = rbDataview.Checked;
                    mbWithComments = chkWithComments.Checked;
                    msClassificationNId = "-1";
                    msNoteNId = "-1";
                    msProfile_NId = "-1";
                    if (mbIsDataview==true)
                    {
                        // Re-bolds the rows already in the grid; btnApply_Click reloads right
                        // afterwards, and the InitializeRow handler bolds the new rows again.
                        BoldRows();
                    }
                }
                else if (cmbFilter.SelectedValue.ToString() != "-1" && cmbAuthors.SelectedValue.ToString() != "-1")
                {
                    miFilterCondition = 1;
                    mbIsDataview = rbDataview.Checked;
                    mbWithComments = chkWithComments.Checked;
                    msClassificationNId = cmbFilter.SelectedValue.ToString();
                    msNoteNId = "-1";
                    msProfile_NId = cmbAuthors.SelectedValue.ToString();
                    if (mbIsDataview==true)
                    {
                        BoldRows();
                    }
                }
                else if (cmbFilter.SelectedValue.ToString() == "-1" && cmbAuthors.SelectedValue.ToString() != "-1")
                {
                    miFilterCondition = 1;
                    mbIsDataview = rbDataview.Checked;
                    mbWithComments = chkWithComments.Checked;
                    msClassificationNId = "-1";
                    msNoteNId = "-1";
                    msProfile_NId = cmbAuthors.SelectedValue.ToString();
                    if (mbIsDataview==true)
                    {
                        BoldRows();
                    } 
                }
                else if (cmbFilter.SelectedValue.ToString() != "-1" && cmbAuthors.SelectedValue.ToString() == "-1")
                {
                    miFilterCondition = 1;
                    mbIsDataview = rbDataview.Checked;
                    mbWithComments = chkWithComments.Checked;
                    msClassificationNId = cmbFilter.SelectedValue.ToString();
                    msNoteNId = "-1";
                    msProfile_NId = "-1";
                    if (mbIsDataview==true)
                    {
                        BoldRows();
                    }
                }
            }
            catch (Exception exp)
            {
                exp.ToString();
            }
        }
        /// <summary>
        /// Fills the authors.
        /// </summary>
        public void FillAuthors()
        {
            try
            {
                // Loads every author profile; columns 0 and 1 must be the profile id and name,
                // because the "All" row is written by index while the combo binds by the names
                // Profile_NId and Profile_Name.
                DataTable dtTemp = goDE_DB.ExecuteDataset("Select * from " + TablePrefix + "Notes_Profile").Tables[0];
                // Clone copies only the schema, so the "All" row is added first and sits at index
                // 0, ahead of the merged profile rows; the di_prp_ProfileNId setter relies on
                // index 0 being "All".
                DataTable dtAuthor = dtTemp.Clone();
                DataRow oNewRow = dtAuthor.NewRow();
                oNewRow[0] = -1;
                oNewRow[1] = "--" + _LanguageStrings.All + "--";
                dtAuthor.Rows.Add(oNewRow);
                dtAuthor.Merge(dtTemp.Copy());
                cmbAuthors.DataSource = dtAuthor;
                cmbAuthors.DisplayMember = "Profile_Name";
                cmbAuthors.ValueMember = "Profile_NId";
                dtTemp.Dispose();
            }
            catch(Exception exp)
            {
                // On any failure the combo keeps its previous data source.
                exp.ToString();
            }
        }

        /// <summary>
        /// Fills the filter.
        /// </summary>
        /// <param name="ctl">The combo to fill.</param>
        public void FillFilter(ComboBox ctl)
        {
            try
            {
                // Classifications come from the table for the current language, so changing the
                // language refills this combo with names in that language.
                DataTable dtTemp = goDE_DB.ExecuteDataset("Select * from " + TablePrefix + "Notes_Classification_" + language).Tables[0];
                DataTable dtType = dtTemp.Clone();
                // Only the filter combo gets the "-1" "--All--" row; any other combo passed in
                // gets the real classifications only.
                if (ctl == cmbFilter)
                {
                    DataRow oNewRow = dtType.NewRow();
                    oNewRow[0] = -1;
                    oNewRow[1] = "--" + _LanguageStrings.All + "--";
                    dtType.Rows.Add(oNewRow);
                }
                dtType.Merge(dtTemp.Copy());
                DataView dvType = dtType.DefaultView;
                // For the filter combo the count is at least 1 because of the "All" row; another
                // combo with no classifications keeps its old data source.
                if (dtType.Rows.Count > 0)
                {
                    ctl.DataSource = dvType;
                    ctl.DisplayMember = "Classification_Name";
                    ctl.ValueMember = "Classification_NId";
                }
                dtTemp.Dispose();
                dtType.Dispose();
                // Runs after each fill so the combos widen to their longest item; if either combo
                // is still empty the resize throws and this method's catch absorbs it.
                ResizeCombos();
            }
            catch(Exception exp)
            {
                exp.ToString();
            }
        }

        /// <summary>
        /// Gets the notes.
        /// </summary>
        public void GetNotes()
        {
            try
            {
                // Reapplies the shared grid look on every load, overriding several designer
                // settings such as row selectors and sort mode.
                SetUltraGrid(dgNotes);
                try
                {
                    // First find the distinct note ids linked through Notes_Data to any of the
                    // current data ids. ToIdList throws on an empty or malformed NIds, and the
                    // inner catch then empties the grid.
                    string szSQLQuery = "SELECT DISTINCT ND.Notes_NId FROM " + TablePrefix + "Notes_Data AS ND WHERE Data_NId in (" + ToIdList(NIds) + ")";
                    DataSet dsNotesNId = goDE_DB.ExecuteDataset(szSQLQuery);

                    string szNotesIds = "";
                    // With no result table the grid is emptied and the method returns before the
                    // column captions and widths below are set.
                    if (dsNotesNId == null || dsNotesNId.Tables.Count <= 0)
                    {
                        dgNotes.DisplayLayout.GroupByBox.Hidden = true;
                        if (dgNotes.DataSource != null && dgNotes.Rows.Count > 0)
                        {
                            // Deletes from the last row down so the indexes of rows not yet
                            // deleted do not shift; Delete(false) skips the confirmation prompt.
                            for (int i = dgNotes.Rows.Count - 1; i >= 0; i--)
                            {
                                dgNotes.Rows[i].Delete(false);
                            }
                        }
                        return;
                    }
                    else
                    {
                        for (int i = 0; i < dsNotesNId.Tables[0].Rows.Count; i++)
                        {
                            // Builds a list such as "12,15," whose trailing comma is cut off where
                            // the IN clause is added.
                            szNotesIds = szNotesIds + dsNotesNId.Tables[0].Rows[i][0].ToString() + ",";
                        }
                        dsNotesNId.Dispose();
                    }
                    // This caption is also the button tooltip set for every row in
                    // dgNotes_InitializeRow.
                    if (_LanguageStrings.ShowRelatedDetails.Equals(""))
                    {
                        _LanguageStrings.ShowRelatedDetails = "#Show Related Details";
                    }
                    // The select order fixes the grid column indexes used everywhere below: 0
                    // author, 1 date, 2 classification name, 3 note text, 4 note id, 5
                    // classification id, 6 profile id, 7 approved, and 8 a constant placeholder
                    // for the related-details button. BoldRows and the InitializeRow handler also
                    // read columns 5 and 6 by name.
                    szSQLQuery = "SELECT NP.Profile_Name," + "N.Notes_DateTime," + "NC.Classification_Name ," + "N.Notes," + "N.Notes_NId," + "NC.Classification_NId," + "NP.Profile_NId ," + "N.Notes_Approved," + "'ShowRelatedDetails'";
                    szSQLQuery = szSQLQuery + " FROM " + TablePrefix + "Notes_" + language + " as N," + TablePrefix + "Notes_Profile as NP," + TablePrefix + "Notes_Classification_" + language + " as NC";
                    szSQLQuery = szSQLQuery + " WHERE N.Profile_NId = NP.Profile_NId AND N.Classification_NId = NC.Classification_NId";
                    
                    // A value other than "-1" goes through ToId, so a non-numeric id throws and
                    // the inner catch empties the grid.
                    if(!msProfile_NId.Equals("-1"))
                    {
                        szSQLQuery = szSQLQuery + " AND N.Profile_NId =" + ToId(msProfile_NId);
                    }
                    if (!msClassificationNId.Equals("-1") )
                    {
                        szSQLQuery = szSQLQuery + " AND N.Classification_NId =" + ToId(msClassificationNId);
                    }
                    if (_Mode == Mode.DI)
                    {
                        szSQLQuery = szSQLQuery + " AND N.Notes_Approved <> 0";
                    }
                    // When no note is linked to the data ids the IN clause is left out, but the
                    // copy loop below is then skipped too, so the grid stays empty.
                    if (szNotesIds.Length > 0)
                    {
                        szSQLQuery = szSQLQuery + " AND N.Notes_NId IN (" + szNotesIds.Substring(0, szNotesIds.Length - 1) + ")";
                    }

                    ds = goDE_DB.ExecuteDataset(szSQLQuery);
                    ds.Tables[0].TableName = "Notes";
                    // The first load binds the grid to an empty clone, which gives it its columns;
                    // later loads keep that binding and only clear its rows.
                    if (dgNotes.DataSource == null)
                    {
                        dgNotes.DataSource = ds.Tables["Notes"].Clone();
                    }
                    else if (this.dgNotes.Rows.Count > 0)
                    {
                        for(int i=dgNotes.Rows.Count-1;i>=0;i--)
                        {
                            dgNotes.Rows[i].Delete(false);
                        }
                    }
                    if (szNotesIds.Length > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            // AddNew needs AllowAddNew on, so it is switched on for each row and
                            // back off, keeping the user from adding rows through the grid.
                            dgNotes.DisplayLayout.Override.AllowAddNew = AllowAddNew.Yes;
                            dgNotes.DisplayLayout.Bands[0].AddNew();
                            // Each value is stored as its text form; the button column gets "" so
                            // the cell shows only the image.
                            dgNotes.Rows[dgNotes.Rows.Count - 1].Cells[0].Value = ds.Tables[0].Rows[i][0].ToString();
                            dgNotes.Rows[dgNotes.Rows.Count - 1].Cells[1].Value = ds.Tables[0].Rows[i][1].ToString();
                            dgNotes.Rows[dgNotes.Rows.Count - 1].Cells[2].Value = ds.Tables[0].Rows[i][2].ToString();
                            dgNotes.Rows[dgNotes.Rows.Count - 1].Cells[3].Value = ds.Tables[0].Rows[i][3].ToString();
                            dgNotes.Rows[dgNotes.Rows.Count - 1].Cells[4].Value = ds.Tables[0].Rows[i][4].ToString();
                            dgNotes.Rows[dgNotes.Rows.Count - 1].Cells[5].Value = ds.Tables[0].Rows[i][5].ToString();
                            dgNotes.Rows[dgNotes.Rows.Count - 1].Cells[6].Value = ds.Tables[0].Rows[i][6].ToString();
                            dgNotes.Rows[dgNotes.Rows.Count - 1].Cells[7].Value = ds.Tables[0].Rows[i][7].ToString();
                            dgNotes.Rows[dgNotes.Rows.Count - 1].Cells[8].Value = "";
                            // Commits the new row to the bound table before the next one is added.
                            dgNotes.Rows[dgNotes.Rows.Count - 1].Update();

                            dgNotes.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
                        }
                    }
                }
                catch (Exception exp)
                {
                    exp.ToString();
                    // Any failure in the load, including a bad id list, leaves an empty grid; the
                    // caption and width setup after this block still runs.
                    dgNotes.DisplayLayout.GroupByBox.Hidden = true;
                    if (dgNotes.DataSource != null && dgNotes.Rows.Count > 0)
                    {
                        for (int i = dgNotes.Rows.Count - 1; i >= 0; i--)
                        {
                            dgNotes.Rows[i].Delete(false);
                        }
                    }
                }
                // Each caption falls back to a fixed English text when the language string is
                // empty.
                if (_LanguageStrings.Author != "")
                {
                    dgNotes.DisplayLayout.Bands[0].Columns[0].Header.Caption = _LanguageStrings.Author;
                }
                else
                {
                    dgNotes.DisplayLayout.Bands[0].Columns[0].Header.Caption = "Profile";
                }
                // Column 0 shows the author as a button; dgNotes_ClickCellButton opens the profile
                // form for it.
                dgNotes.DisplayLayout.Bands[0].Columns[0].ButtonDisplayStyle = ButtonDisplayStyle.Always;
                dgNotes.DisplayLayout.Bands[0].Columns[0].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
                if (_LanguageStrings.Created != "")
                {
                    dgNotes.DisplayLayout.Bands[0].Columns[1].Header.Caption = _LanguageStrings.Created;
                }
                else
                {
                    dgNotes.DisplayLayout.Bands[0].Columns[1].Header.Caption = "Created";
                }
                if (_LanguageStrings.CommentType != "")
                {
                    dgNotes.DisplayLayout.Bands[0].Columns[2].Header.Caption = _LanguageStrings.CommentType;
                }
                else
                {
                    dgNotes.DisplayLayout.Bands[0].Columns[2].Header.Caption = "Classification";
                }
                if (_LanguageStrings.Commnets != "")
                {
                    dgNotes.DisplayLayout.Bands[0].Columns[3].Header.Caption = _LanguageStrings.Commnets;
                }
                else
                {
                    dgNotes.DisplayLayout.Bands[0].Columns[3].Header.Caption = "Comments";
                }
                dgNotes.DisplayLayout.Bands[0].Columns[3].CellMultiLine = DefaultableBoolean.True;
                dgNotes.DisplayLayout.Bands[0].Columns[1].CellActivation = Activation.NoEdit;
                dgNotes.DisplayLayout.Bands[0].Columns[2].CellActivation = Activation.NoEdit;
                dgNotes.DisplayLayout.Bands[0].Columns[3].CellActivation = Activation.NoEdit;
                // The id columns are hidden but still read by delete, edit, update and the profile
                // lookup.
                dgNotes.DisplayLayout.Bands[0].Columns[4].Hidden = true;
                dgNotes.DisplayLayout.Bands[0].Columns[5].Hidden = true;
                dgNotes.DisplayLayout.Bands[0].Columns[6].Hidden = true;
                if (_LanguageStrings.Approved != "")
                {
                    dgNotes.DisplayLayout.Bands[0].Columns[7].Header.Caption = _LanguageStrings.Approved;
                }
                else
                {
                    dgNotes.DisplayLayout.Bands[0].Columns[7].Header.Caption = "Approved";
                }
                dgNotes.DisplayLayout.Bands[0].Columns[7].Hidden = true;
                dgNotes.DisplayLayout.Bands[0].Columns[8].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
                dgNotes.DisplayLayout.Bands[0].Columns[8].CellButtonAppearance.Image = imageList1.Images[0];
                dgNotes.DisplayLayout.Bands[0].Columns[8].CellButtonAppearance.ImageVAlign = VAlign.Top;
                dgNotes.DisplayLayout.Bands[0].Columns[8].ButtonDisplayStyle = ButtonDisplayStyle.Always;
                dgNotes.DisplayLayout.Bands[0].Columns[8].Header.Caption = "";
                dgNotes.DisplayLayout.Bands[0].Columns[8].Width = Convert.ToInt32(CellWidth.ShowRelated);
                // Mode decides the Approved column and comment width: DI hides Approved and widens
                // Comments to 675; DXN shows Approved at 65 and Comments at 610.
                if (_Mode == Mode.DI)
                {
                    dgNotes.DisplayLayout.Bands[0].Columns[7].Hidden = true;
                    dgNotes.DisplayLayout.Bands[0].Columns[3].Width = Convert.ToInt32(CellWidth.Comments) + Convert.ToInt32(CellWidth.Approved);
                }
                else
                {
                    dgNotes.DisplayLayout.Bands[0].Columns[7].Hidden = false;
                    dgNotes.DisplayLayout.Bands[0].Columns[7].Width = (Convert.ToInt32(CellWidth.Approved));
                    dgNotes.DisplayLayout.Bands[0].Columns[3].Width = Convert.ToInt32(CellWidth.Comments);
                }
                // The grid itself is read-only; note text and type are changed only through the
                // notes form and UpdateNote.
                dgNotes.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
                dgNotes.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
                dgNotes.DisplayLayout.Override.SelectTypeRow = SelectType.Single;
                dgNotes.DisplayLayout.Bands[0].Override.RowSizing = RowSizing.AutoFree;
                dgNotes.DisplayLayout.Bands[0].Columns[3].Width = (dgNotes.DisplayLayout.Bands[0].Columns[3].Width) + 1;
                dgNotes.DisplayLayout.Scrollbars = Scrollbars.Horizontal;
                dgNotes.Refresh();
            }
            catch (Exception exp)
            {
                exp.ToString();
            }
        }

        /// <summary>
        /// Sets the ultra grid.
        /// </summary>
        /// <param name="oGrid">The grid to set up.</param>
        public void SetUltraGrid(UltraGrid oGrid)
        {
            // Shared grid look: single-click selects the whole row, row selectors are shown and
            // header clicks sort by one column.
            oGrid.DisplayLayout.Override.BorderStyleRowSelector = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            oGrid.DisplayLayout.Appearance.BorderColor = Color.LightGray;
            oGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            oGrid.DisplayLayout.GroupByBox.Hidden = true;
            oGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            oGrid.DisplayLayout.Override.RowSelectorAppearance.BackColor = Color.LightGray;
            oGrid.DisplayLayout.Override.RowSelectorStyle = HeaderStyle.XPThemed;
            oGrid.DisplayLayout.Override.ActiveRowAppearance.BackColor = Color.FromArgb(200, 200, 200);
            oGrid.DisplayLayout.Override.ActiveRowAppearance.ForeColor = Color.Black;
            oGrid.DisplayLayout.Override.RowSizing = RowSizing.AutoFree;
            oGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            oGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            oGrid.DisplayLayout.Override.CellButtonAppearance.ForeColor = Color.Blue;
            oGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortSingle;
        }

        /// <summary>
        /// Edits the note.
        /// </summary>
        private void EditNote()
        {
            try
            {
                // The captions are passed to the notes form as one comma-joined string in this
                // fixed order.
                string sLanguageStrings = _LanguageStrings.Commnets + "," + _LanguageStrings.CommentType + "," + _LanguageStrings.Approved + "," + _LanguageStrings.OK +
                        "," + _LanguageStrings.Cancel + "," + _LanguageStrings.Warning;
                if(frm == null)
                {
                    // Returns silently when no row is selected or active.
                    if (dgNotes.Selected.Rows.Count <= 0 && dgNotes.ActiveRow == null)
                        return;
                    // A selected row takes priority over the active row; the form gets the note
                    // text (column 3), the classification name (column 2) and the approved flag
                    // (column 7).
                    if (dgNotes.Selected.Rows.Count <= 0)
                    {
                        frm = new frmNotes(this, dgNotes.ActiveRow.Cells[3].Text, dgNotes.ActiveRow.Cells[2].Text, (bool)dgNotes.ActiveRow.Cells[7].Value, sLanguageStrings);
                    }
                    else
                    {
                        frm = new frmNotes(this, dgNotes.Selected.Rows[0].Cells[3].Text, dgNotes.Selected.Rows[0].Cells[2].Text, (bool)dgNotes.Selected.Rows[0].Cells[7].Value, sLanguageStrings);
                    }
                    frm.Show();
                }
                else
                {
                    frm.Activate();
                }
            }
            catch(Exception exp)
            {
                exp.ToString();
            }
        }

        /// <summary>
        /// Opens the notes form for a new note.
        /// </summary>
        private void NewNote()
        {
            try
            {
                // The schema is read only to confirm that the data-id file is there and describes
                // a table; otherwise no form opens, and a missing file ends in the catch.
                DataSet ds = new DataSet();
                ds.ReadXmlSchema(DVNIdspath);
                if (ds.Tables.Count == 0)
                    return;
                string sLanguageStrings = _LanguageStrings.Commnets + "," + _LanguageStrings.CommentType + "," + _LanguageStrings.Approved + "," + _LanguageStrings.OK +
                        "," + _LanguageStrings.Cancel + "," + _LanguageStrings.Warning;
                if (frm == null)
                {
                    // A new note starts with empty text and type and not approved; the values come
                    // back through UpdateNote with action 2.
                    frm = new frmNotes(this, "", "",false, sLanguageStrings);
                    frm.Show();
                }else
                {
                    frm.Activate();
                }
            }
            catch (Exception exp)
            {
                exp.ToString();
            }
        }
        /// <summary>
        /// Deletes the note.
        /// </summary>
        private void DeleteNote()
        {
            try
            {
                // Works on every selected row, or on the active row when none is selected, and
                // only after the user confirms with OK.
                if (dgNotes.Selected.Rows.Count > 0 || dgNotes.ActiveRow != null)
                {
                    if (showMsg(_LanguageStrings.ConfirmToDelete, DI5_MessageBox.frmMessage.Msg_IconType.Confirm, DI5_MessageBox.frmMessage.Msg_ButtonType.OK_CANCEL) == DI5_MessageBox.frmMessage.Msg_Buttons.OK)
                    {
                        string szNotesIds = "";
                        int iRow = 0;
                        try
                        {
                            if (dgNotes.Selected.Rows.Count > 0)
                            {
                                // Joins the hidden note ids of the selected rows, e.g. "4,9".
                                for (iRow = 0; iRow <= dgNotes.Selected.Rows.Count - 1; iRow++)
                                {
                                    if (szNotesIds.Length > 0)
                                        szNotesIds += ",";
                                    szNotesIds += dgNotes.Selected.Rows[iRow].Cells[4].Text;
                                }
                            }
                            else if (dgNotes.ActiveRow != null)
                            {
                                szNotesIds = dgNotes.ActiveRow.Cells[4].Text;
                            }

                            string szLanguage = "";
                            int iNoRecords = 0;
                            // A note is deleted from every language table listed in the Language
                            // table, one Notes_<code> table per language.
                            string szSQL = "select Language_Code from " + TablePrefix + "Language ";
                            DataSet dsLanguage = goDE_DB.ExecuteDataset(szSQL);
                            for (int i = 0; i <= dsLanguage.Tables[0].Rows.Count - 1; i++)
                            {
                                szLanguage = dsLanguage.Tables[0].Rows[i][0].ToString();
                                szSQL = "delete from " + TablePrefix + "Notes_" + szLanguage + " where Notes_NId in (" + szNotesIds + ")";
                                iNoRecords = goDE_DB.ExecuteNonQuery(szSQL);

                            }
                            // The count is the one from the last language table only; when it is
                            // zero the Notes_Data links stay and the delete event is not raised.
                            if (iNoRecords > 0)
                            {
                                szSQL = "delete from " + TablePrefix + "Notes_Data where Notes_NId in (" + szNotesIds + ")";
                                goDE_DB.ExecuteNonQuery(szSQL);
                                if (uctNotes1_DeleteNote!=null)
                                {
                                    uctNotes1_DeleteNote();
                                }
                            }
                        }
                        catch (Exception exp)
                        {
                            exp.ToString();
                        }
                        // Reloads after any confirmed delete, successful or not.
                        GetNotes();
                    }
                }
            }
            catch (Exception exp)
            {
                exp.ToString();
            }
        }

        /// <summary>
        /// Releases the author-profile window.
        /// </summary>
        public void frmDisposeExpert()
        {
            try
            {
                // When no profile form is open, the call throws and the catch ignores it.
                frmExpert.Dispose();
                frmExpert = null;
            }
            catch (Exception exp)
            {
                exp.ToString();
            }
        }


        /// <summary>
        /// Releases the notes form.
        /// </summary>
        public void frmDispose()
        {
            try
            {
                // Clearing the field lets the next edit or add request create a new notes form.
                frm.Dispose();
                frm = null;
            }
            catch (Exception exp)
            {
                exp.ToString();
            }
        }

        /// <summary>
        /// Updates the note.
        /// </summary>
        /// <param name="type">The Classification_NId of the note's type.</param>
        /// <param name="content">The note text.</param>
        /// <param name="bApproved">Whether the note is approved.</param>
        public void UpdateNote(string type, string content, bool bApproved)
        {
            try
            {
                int iNoRecords =0;
                int newNId = 0;
                int iApproved = 0;
                if (bApproved)
                {
                    iApproved = 1;
                }else
                {
                    iApproved = 0;
                }
                DataSet dsTemp = new DataSet();
                string szSQL = "";
                // The type must be a numeric classification id; a non-numeric value throws before
                // anything is written, and the outer catch skips the reload.
                string szType = ToId(type);
                // The note text is always passed as a parameter instead of being written into the
                // SQL.
                string szNotesParam = NotesParameterName();
                if (miaction == 1)
                {
                    // Edit updates only the current-language table, targeting the first selected
                    // row or else the active row.
                    if (dgNotes.Selected.Rows.Count > 0)
                    {
                        szSQL = "UPDATE " + TablePrefix + "Notes_" + language + " SET Notes = " + szNotesParam + ",Classification_NId = " + szType + ", Notes_Approved = "+iApproved+" WHERE Notes_NId = " + ToId(dgNotes.Selected.Rows[0].Cells[4].Text)+ "";
                    }
                    else
                    {
                        szSQL = "UPDATE " + TablePrefix + "Notes_" + language + " SET Notes = " + szNotesParam + ",Classification_NId = " + szType + ", Notes_Approved = " + iApproved + " WHERE Notes_NId = " + ToId(dgNotes.ActiveRow.Cells[4].Text) + "";
                    }
                    ExecuteNotesCommand(szSQL, content);
                }
                else if (miaction == 2)
                {//--add new data
                // Add inserts one row per language table with the same type, author, time and
                // approval. The current language gets the text as entered, the others get it with
                // a leading "#".
                string szLanguage = "";
                    string szProfileNId = ToId(msLastProfile_NId);
                    szSQL = "select Language_Code from " + TablePrefix + "Language ";
                    dsTemp = goDE_DB.ExecuteDataset(szSQL);
                    for (int i = 0; i <= dsTemp.Tables[0].Rows.Count - 1; i++)
                    {
                        szLanguage = dsTemp.Tables[0].Rows[i][0].ToString();
                        // The time is written as text in yyyy/MM/dd HH:mm:ss with the invariant
                        // culture, so the format does not depend on the user's regional settings.
                        string sCreatedtime = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:yyyy/MM/dd HH:mm:ss}", DateTime.Now);
                        string szNotes = "";
                        if (szLanguage == language)
                        {
                            szSQL = "INSERT INTO  " + TablePrefix + "Notes_" + language + " (Notes,Classification_NId,Profile_NId,Notes_DateTime,Notes_Approved) VALUES(" + szNotesParam + "," + szType + "," + szProfileNId + ",'" + sCreatedtime + "'," + iApproved + ")";
                            szNotes = content;
                        }
                        else
                        {
                            szSQL = "INSERT INTO  " + TablePrefix + "Notes_" + szLanguage + " (Notes,Classification_NId,Profile_NId,Notes_DateTime,Notes_Approved) VALUES(" + szNotesParam + "," + szType + "," + szProfileNId + ",'" + sCreatedtime + "'," + iApproved + ")";
                            szNotes = "#" + content;
                        }
                        iNoRecords = ExecuteNotesCommand(szSQL, szNotes);
                        string szTemp = "";
                        szSQL = "select Classification_Name from " + TablePrefix + "Notes_Classification_" + language + " where Classification_NId = " + szType + "";
                        szTemp = goDE_DB.ExecuteDataset(szSQL).Tables[0].Rows[0][0].ToString();
                        szSQL = "select Profile_Name from " + TablePrefix + "Notes_Profile where Profile_NId = " + szProfileNId + "";
                        szTemp = goDE_DB.ExecuteDataset(szSQL).Tables[0].Rows[0][0].ToString();
                    }                  
                    // Uses the insert count of the last language table; only then does it read
                    // @@IDENTITY, the identity from that last insert, as the new note id.
                    if (iNoRecords == 1)
                    {// generating notes_nid
                        newNId = Convert.ToInt32(goDE_DB.ExecuteScalar("SELECT @@IDENTITY"));
                        DataSet dsNotesData = new DataSet();
                        DataSet dsDVNIds = new DataSet();
                        try
                        {
                            if (goDE_DB.ServerType == DBServerType.DXSERVER_MYSQL)
                            {
                                try
                                {
                                    // Fills all existing Notes_Data rows so the command builder
                                    // and the merged rows share the table's schema.
                                    MySqlDataAdapter mDA = new MySqlDataAdapter();
                                    mDA.SelectCommand = new MySqlCommand("select * from " + TablePrefix + "Notes_Data", (MySqlConnection)goDE_DB.GetConnection);

                                    MySqlCommandBuilder myBuilder = new MySqlCommandBuilder(mDA);
                                    mDA.Fill(dsNotesData);
                                    dsDVNIds.ReadXmlSchema(DVNIdspath);
                                    // The data_nid type is copied from the table before the XML
                                    // rows are read, so merged values match the database column
                                    // type.
                                    dsDVNIds.Tables[0].Columns["data_nid"].DataType = dsNotesData.Tables[0].Columns["data_nid"].DataType;
                                    dsDVNIds.ReadXml(DVNIdspath);
                                    // notes_nid is always rebuilt as a column of the table's type
                                    // whose expression is the new id, so every row from the file
                                    // gets it. Example: data ids 3 and 7 with new id 42 give rows
                                    // (3,42) and (7,42).
                                    if (!dsDVNIds.Tables[0].Columns.Contains("notes_nid"))
                                    {
                                        dsDVNIds.Tables[0].Columns.Add("notes_nid", dsNotesData.Tables[0].Columns["notes_nid"].DataType);
                                    }
                                    else
                                    {
                                        dsDVNIds.Tables[0].Columns.Remove("notes_nid");
                                        dsDVNIds.Tables[0].Columns.Add("notes_nid", dsNotesData.Tables[0].Columns["notes_nid"].DataType);
                                    }
                                    dsDVNIds.Tables[0].Columns["notes_nid"].Expression = newNId.ToString();
                                    // Rows read from XML are in the Added state and the merge
                                    // keeps that, so Update inserts only them and leaves the
                                    // filled rows alone.
                                    dsNotesData.Merge(dsDVNIds);
                                    mDA.InsertCommand = myBuilder.GetInsertCommand();
                                    mDA.Update(dsNotesData);

                                    if (mDA != null)
                                    {
                                        mDA.Dispose(); mDA = null;
                                    }
                                    if (myBuilder != null)
                                    {
                                        myBuilder.Dispose(); myBuilder = null;
                                    }
                                }
                                catch (Exception exp) { exp.ToString(); throw; }
                            }
                            else
                            {
                                try
                                {
                                    // The OleDb branch repeats the MySQL steps with OleDb types.
                                    OleDbDataAdapter oleDA = new OleDbDataAdapter();
                                    oleDA.SelectCommand = new OleDbCommand("select * from " + TablePrefix + "Notes_Data", (OleDbConnection)goDE_DB.GetConnection);

                                    OleDbCommandBuilder oleBuilder = new OleDbCommandBuilder(oleDA);
                                    oleDA.Fill(dsNotesData);
                                    dsDVNIds.ReadXmlSchema(DVNIdspath);
                                    dsDVNIds.Tables[0].Columns["data_nid"].DataType = dsNotesData.Tables[0].Columns["data_nid"].DataType;
                                    dsDVNIds.ReadXml(DVNIdspath);
                                    if (!dsDVNIds.Tables[0].Columns.Contains("notes_nid"))
                                    {
                                        dsDVNIds.Tables[0].Columns.Add("notes_nid", dsNotesData.Tables[0].Columns["notes_nid"].DataType);
                                    }
                                    else
                                    {
                                        dsDVNIds.Tables[0].Columns.Remove("notes_nid");
                                        dsDVNIds.Tables[0].Columns.Add("notes_nid", dsNotesData.Tables[0].Columns["notes_nid"].DataType);
                                    }
                                    dsDVNIds.Tables[0].Columns["notes_nid"].Expression = newNId.ToString();
                                    dsNotesData.Merge(dsDVNIds);
                                    oleDA.InsertCommand = oleBuilder.GetInsertCommand();
                                    oleDA.Update(dsNotesData);

                                    if (oleDA != null)
                                    {
                                        oleDA.Dispose(); oleDA = null;
                                    }
                                    if (oleBuilder != null)
                                    {
                                        oleBuilder.Dispose(); oleBuilder = null;
                                    }
                                }
                                catch (Exception exp)
                                { exp.ToString(); throw; }
                            }
                        }
                        finally
                        {
                            if (dsNotesData != null)
                            {
                                dsNotesData.Dispose(); dsNotesData = null;
                            }
                            if (dsDVNIds != null)
                            {
                                dsDVNIds.Dispose(); dsDVNIds = null;
                            }
                        }
                    }
                }
                // Edits and adds both reload the grid; only adds raise the event, after the
                // reload.
                GetNotes();
                if (miaction == 2 && uctNotes1_UpdateNote!=null)
                {
                    uctNotes1_UpdateNote();
                }
            }
            catch (Exception exp)
            {
                exp.ToString();
            }
        }
        

        #region Events
        /// <summary>
        /// Handles the ClickCellButton event of the dgNotes control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinGrid.CellEventArgs"/> instance containing the event data.</param>
        private void dgNotes_ClickCellButton(object sender, CellEventArgs e)
        {
            // Column 0 is the author button; every other button click, which can only be column 8,
            // requests the related details of that row's note.
            if (e.Cell.Column.Index == 0)
            {
                // Looks up the profile by the hidden profile id in column 6.
                string sql = "select * from " + TablePrefix + "Notes_Profile where Profile_NId = " + e.Cell.Row.Cells[6].Text;
                DataSet dsTemp = goDE_DB.ExecuteDataset(sql);
                string sDetails = "";
                string sLanguageStrings = _LanguageStrings.ProfileDetails + "," + _LanguageStrings.UserName + "," + _LanguageStrings.Country + "," + _LanguageStrings.Organization +
                        "," + _LanguageStrings.OrganizationType + "," + _LanguageStrings.EMailAddress + "," + _LanguageStrings.OK + "," + _LanguageStrings.Cancel;
                // Joins every column of the first profile row with commas and then drops the last
                // comma, e.g. "5,a,b" from values 5, a and b.
                for (int i = 0; i < dsTemp.Tables[0].Columns.Count; i++)
                {
                    sDetails = sDetails + dsTemp.Tables[0].Rows[0][i].ToString() + ",";
                }
                if (frmExpert == null)
                {
                    frmExpert = new frmExpertDetails(sDetails.Substring(0, sDetails.Length - 1), this, sLanguageStrings);
                    frmExpert.Show();
                }
                else
                {
                    frmExpert.Activate();
                }
                dsTemp.Dispose();
            }
            else
            {
                ShwRelatedDetails(e.Cell.Row.Cells[4].Text);
            }
        }

        /// <summary>
        /// Only stores the request and raises the event; the grid is not reloaded here, and the
        /// host reads the id through di_prp_NoteNId.
        /// </summary>
        public void ShwRelatedDetails(string id)
        {
            miFilterCondition = 2;
            mbIsDataview = rbDataview.Checked;
            mbWithComments = chkWithComments.Checked;
            msNoteNId = id;
            if (uctNotes1_ShwRelatedDetails != null)
            {
                uctNotes1_ShwRelatedDetails();
            }
        }
        /// <summary>
        /// Handles the Click event of the btnApply control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        public void btnApply_Click(object sender, EventArgs e)
        {
            // Order matters: the filter is stored first, then the host is told, then the grid
            // reloads with the new filter.
            FetchCondition();
            if (uctNotes1_btnApply_Click != null)
            {
                uctNotes1_btnApply_Click();
            }
            GetNotes();
        }

        /// <summary>
        /// Handles the Click event of the btnReset control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnReset_Click(object sender, EventArgs e)
        {
            // Only raises the event; the reset itself is left to the host, for instance by setting
            // the ids back to "-1".
            if (uctNotes1_btnReset_Click != null)
            {
                uctNotes1_btnReset_Click();
            }
        }
        /// <summary>
        /// Handles the CheckedChanged event of the rbDataview control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void rbDataview_CheckedChanged(object sender, EventArgs e)
        {
            // Switching to Dataview clears and enables the comments box; switching to Database
            // clears and disables it, so comments can only be picked with Dataview.
            chkWithComments.Checked = false;
            chkWithComments.Enabled = true;
        }

        /// <summary>
        /// Handles the CheckedChanged event of the rbDatabase control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void rbDatabase_CheckedChanged(object sender, EventArgs e)
        {
            chkWithComments.Checked = false;
            chkWithComments.Enabled = false;
        }

        /// <summary>
        /// Handles the Load event of the uctNotes1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void uctNotes1_Load(object sender, EventArgs e)
        {
            // Each caption is replaced only when its language string is not empty; otherwise the
            // designer text stays.
            if(_LanguageStrings.Dataview!="")
            {
                rbDataview.Text=_LanguageStrings.Dataview;
            }
            if(_LanguageStrings.Database!="")
            {
                rbDatabase.Text=_LanguageStrings.Database;
            }
            if(_LanguageStrings.WithComments!="")
            {
                chkWithComments.Text=_LanguageStrings.WithComments;
            }
            ToolTip toolTip1=new ToolTip();
            if(_LanguageStrings.Apply!="")
            {
                toolTip1.SetToolTip (this.btnApply,_LanguageStrings.Apply);
            }
            else
            {
                toolTip1.SetToolTip (this.btnApply,"#Apply");
            }
            if(_LanguageStrings.Reset!="")
            {
                toolTip1.SetToolTip (this.btnReset,_LanguageStrings.Reset);
            }
            else
            {
                toolTip1.SetToolTip (this.btnReset,"#Reset View");
            }
        }

        /// <summary>
        /// Handles the InitializeRow event of the dgNotes control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinGrid.InitializeRowEventArgs"/> instance containing the event data.</param>
        private void dgNotes_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // Runs for each row that GetNotes adds, so each new row gets the tooltip and, for
            // conditions 1 and 2, the bold cells of the current filter. Example: profile "5" and
            // classification "-1" bold only the author cell of rows whose Profile_NId is "5".
            // Unlike BoldRows it never clears bold.
            e.Row.Cells[8].ToolTipText = _LanguageStrings.ShowRelatedDetails;
            try
            {
                if (miFilterCondition == 1 || miFilterCondition == 2)
                {
                    if (msProfile_NId != "-1" && msClassificationNId != "-1")
                    {
                        if (e.Row.Cells["Profile_NId"].Value.ToString() == msProfile_NId && e.Row.Cells["Classification_NId"].Value.ToString() == msClassificationNId)
                        {
                            e.Row.Cells[0].Appearance.FontData.Bold = DefaultableBoolean.True;
                            e.Row.Cells[2].Appearance.FontData.Bold = DefaultableBoolean.True;
                        }
                    }
                    else if (msProfile_NId != "-1")
                    {
                        if (e.Row.Cells["Profile_NId"].Value.ToString() == msProfile_NId)
                        {
                            e.Row.Cells[0].Appearance.FontData.Bold = DefaultableBoolean.True;
                        }
                    }
                    else if (msClassificationNId != "-1" && e.Row.Cells["Classification_NId"].Value.ToString() == msClassificationNId)
                    {
                        e.Row.Cells[2].Appearance.FontData.Bold = DefaultableBoolean.True;
                    }
                }
            }
            catch (Exception exp)
            {
                exp.ToString();
            }
        }

        /// <summary>
        /// Handles the Resize event of the dgNotes control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void dgNotes_Resize(object sender, EventArgs e)
        {
            // Each resize restores the comment column to its width for the current mode; before
            // the first load the band has no columns, and the catch absorbs the error.
            try
            {
                if (_Mode == Mode.DI)
                {
                    dgNotes.DisplayLayout.Bands[0].Columns[3].Width = Convert.ToInt32(CellWidth.Comments) + Convert.ToInt32(CellWidth.Approved);
                }
                else
                {
                    dgNotes.DisplayLayout.Bands[0].Columns[3].Width = Convert.ToInt32(CellWidth.Comments);
                }
            }
            catch (Exception exp)
            {
                exp.ToString();
            }
        }
        #endregion

        #region common functions
        private string RemoveQuotes(string sItem)
        {
            // Doubles every single quote so the text can sit inside a quoted SQL literal, e.g.
            // it's becomes it''s.
            return sItem.Replace("'", "''");
        }

        private string ToId(string sId)
        {
            // Trims and parses as a 64-bit integer, so " 007" becomes "7"; text that is not a
            // number, empty or too large throws.
            return long.Parse(sId.Trim()).ToString();
        }

        private string ToIdList(string sIds)
        {
            // Normalizes each comma-separated piece, e.g. "3, 7" becomes "3,7"; a trailing comma
            // leaves an empty piece, which throws.
            string[] aIds = sIds.Split(',');
            for (int i = 0; i < aIds.Length; i++)
            {
                aIds[i] = ToId(aIds[i]);
            }
            return string.Join(",", aIds);
        }

        private string NotesParameterName()
        {
            // MySQL binds the named parameter ?Notes; OleDb binds positionally to ?, so each
            // statement may hold only this one placeholder.
            if (goDE_DB.ServerType == DBServerType.DXSERVER_MYSQL)
            {
                return "?Notes";
            }
            return "?";
        }

        /// <summary>
        /// Runs a statement with the note text as its only parameter and returns the affected row
        /// count; exceptions reach the caller.
        /// </summary>
        private int ExecuteNotesCommand(string szSQL, string szNotes)
        {
            IDbCommand oCommand;
            if (goDE_DB.ServerType == DBServerType.DXSERVER_MYSQL)
            {
                MySqlCommand oMySqlCommand = new MySqlCommand(szSQL, (MySqlConnection)goDE_DB.GetConnection);
                oMySqlCommand.Parameters.Add(new MySqlParameter("?Notes", szNotes));
                oCommand = oMySqlCommand;
            }
            else
            {
                OleDbCommand oOleDbCommand = new OleDbCommand(szSQL, (OleDbConnection)goDE_DB.GetConnection);
                oOleDbCommand.Parameters.Add(new OleDbParameter("Notes", szNotes));
                oCommand = oOleDbCommand;
            }
            IDbConnection oConnection = oCommand.Connection;
            bool bOpened = false;
            try
            {
                // The connection is opened only when it is closed, and closed again only in that
                // case, so a connection the shared database object keeps open stays open.
                if (oConnection.State != ConnectionState.Open)
                {
                    oConnection.Open();
                    bOpened = true;
                }
                return oCommand.ExecuteNonQuery();
            }
            finally
            {
                if (bOpened)
                {
                    oConnection.Close();
                }
                oCommand.Dispose();
            }
        }

        private bool SpecialControl(Control oControl)
        {
            // Matches names without regard to case; these controls keep their font family and take
            // only the application size and style.
            if ((oControl.Name.ToLower() == "cmblanguages") || (oControl.Name.ToLower() == "cmbfontname") || (oControl.Name.ToLower() == "cmbsound"))
            {
                return true;
            }
            return false;
        }
        public void ApplyFontChild(Control oControl)
        {
            // Applies the fonts down the whole control tree: buttons get a fixed 75 by 21 size and
            // the button font, other controls the application font. A size still at -1 makes the
            // Font constructor throw.
            for (int i = 0; i <= oControl.Controls.Count - 1; i++)
            {
                if (!(oControl.Controls[i] is System.Windows.Forms.Button))
                {
                    if (!SpecialControl(oControl.Controls[i]))
                    {
                        oControl.Controls[i].Font = new System.Drawing.Font(msAppFontName, miAppFontSize, (FontStyle)miAppFontStyle);
                    }
                    else
                    {
                        oControl.Controls[i].Font = new System.Drawing.Font(oControl.Controls[i].Font.Name, miAppFontSize, (FontStyle)miAppFontStyle);
                    }
                }
                else
                {
                    oControl.Controls[i].Size = new System.Drawing.Size(75, 21);
                    oControl.Controls[i].Font = new System.Drawing.Font(msButtonFont, miButtonFontSize, (FontStyle)miButtonFontStyle);
                }
                if (oControl.Controls[i].Controls.Count > 0)
                {
                    ApplyFontChild(oControl.Controls[i]);
                }
            }
        }

        /// <summary>
        /// Applies the font.
        /// </summary>
        /// <param name="oControl">The control whose children take the fonts.</param>
        public void ApplyFont(Control oControl)
        {
            // Like ApplyFontChild, but skips a direct child named pnlRtf and its contents;
            // controls with that name deeper in the tree are not skipped.
            for (int i = 0; i <= oControl.Controls.Count - 1; i++)
            {
                if (!(oControl.Controls[i].Name.ToLower().Equals("pnlrtf")))
                {
                    if (!(oControl.Controls[i] is System.Windows.Forms.Button))
                    {
                        if (!SpecialControl(oControl.Controls[i]))
                        {
                            oControl.Controls[i].Font = new System.Drawing.Font(msAppFontName, miAppFontSize, (FontStyle)miAppFontStyle);
                        }
                        else
                        {
                            oControl.Controls[i].Font = new System.Drawing.Font(oControl.Controls[i].Font.Name, miAppFontSize, (FontStyle)miAppFontStyle);
                        }
                    }
                    else
                    {
                        oControl.Controls[i].Size = new System.Drawing.Size(75, 21);
                        oControl.Controls[i].Font = new System.Drawing.Font(msButtonFont, miButtonFontSize, (FontStyle)miButtonFontStyle);
                    }
                    if (oControl.Controls[i].Controls.Count > 0)
                    {
                        ApplyFontChild(oControl.Controls[i]);
                    }
                }
            }
        }
        public DI5_MessageBox.frmMessage.Msg_Buttons showMsg(string sMessageString, DI5_MessageBox.frmMessage.Msg_IconType eIconType,
           DI5_MessageBox.frmMessage.Msg_ButtonType eButtonType)
        {
            // Uses this control's font name and its size rounded to an integer, e.g. 8.25 becomes
            // 8, and returns the button the user pressed.
            DI5_MessageBox.frmMessage oMsgBox = new DI5_MessageBox.frmMessage();
            oMsgBox.StartPosition = FormStartPosition.CenterScreen;
            oMsgBox.Text = "DX Notes";
            return oMsgBox.dimet_ShowMessageBox(sMessageString, eIconType, eButtonType, this.Font.Name, Convert.ToInt32(this.Font.Size), System.Drawing.FontStyle.Regular, false, "OK", "CANCEL", "APPLY", "DONE", "YES", "NO", "RETRY", "", "YES_TO_ALL", false);
        }

        /// <summary>
        /// Positions the radio buttons to the left of the comments check box.
        /// </summary>
        public void ResizeCheckBoxes()
        {
            // Lays out right to left: Database ends 20 pixels plus its text width left of the
            // comments box, and Dataview the same distance left of Database. Example: box at 641
            // and text 60 wide put Database at 561.
            Graphics oGraphics = rbDatabase.CreateGraphics();
            rbDatabase.Left = chkWithComments.Left - Convert.ToInt32(oGraphics.MeasureString(rbDatabase.Text, rbDatabase.Font).Width) - 20;
            rbDataview.Left = rbDatabase.Left - Convert.ToInt32(oGraphics.MeasureString(rbDataview.Text, rbDataview.Font).Width) - 20;
            oGraphics.Dispose();
        }

        /// <summary>
        /// Sizes the combo boxes to their widest item.
        /// </summary>
        public void ResizeCombos()
        {
            // Both combos must already hold items, since item 0 is measured before the count
            // checks.
            int iMaxWidth;
            Graphics oGraphics = cmbAuthors.CreateGraphics();
            SizeF oSize = oGraphics.MeasureString(cmbAuthors.GetItemText(cmbAuthors.Items[0]), cmbAuthors.Font);
            iMaxWidth = Convert.ToInt32(oSize.Width);
            if (cmbAuthors.Items.Count > 0)
            {
                for (int i = 0; i < cmbAuthors.Items.Count; i++)
                {
                    oSize = oGraphics.MeasureString(cmbAuthors.GetItemText(cmbAuthors.Items[i]), cmbAuthors.Font);
                    if (oSize.Width > iMaxWidth)
                    {
                        iMaxWidth = Convert.ToInt32(oSize.Width);
                    }
                }
            }
            // Widest author item plus 50; the filter combo starts 10 pixels after that. Example:
            // left 17 and widest 100 give width 150 and filter left 177.
            cmbAuthors.Width = iMaxWidth + 50;
            cmbFilter.Left = cmbAuthors.Left + iMaxWidth + 60;
            oSize = oGraphics.MeasureString(cmbFilter.GetItemText(cmbFilter.Items[0]), cmbFilter.Font);
            iMaxWidth = Convert.ToInt32(oSize.Width);
            if (cmbFilter.Items.Count > 0)
            {
                for (int i = 0; i < cmbFilter.Items.Count; i++)
                {
                    oSize = oGraphics.MeasureString(cmbFilter.GetItemText(cmbFilter.Items[i]), cmbFilter.Font);
                    if (oSize.Width > iMaxWidth)
                    {
                        iMaxWidth = Convert.ToInt32(oSize.Width);
                    }
                }
            }
            cmbFilter.Width = iMaxWidth + 50;
            oGraphics.Dispose();
            ResizeCheckBoxes();
        }

        /// <summary>
        /// Marks in bold the author and classification cells matching the current filter.
        /// </summary>
        public void BoldRows()
        {
            // Unlike the InitializeRow handler, this also clears bold on rows that no longer
            // match, so it can restyle rows already shown after the filter changes.
            if (dgNotes.Rows.Count > 0)
            {
                for (int i = 0; i <= dgNotes.Rows.Count - 1; i++)
                {
                    // Both ids set: a row is bold in author and classification only when both
                    // match. Only one set: its own cell is bold on a match and both cells are
                    // cleared otherwise. Neither set: all bold is cleared.
                    if (msProfile_NId != "-1" && msClassificationNId != "-1")
                    {
                        if (dgNotes.Rows[i].Cells["Profile_NId"].Value.ToString() == msProfile_NId && dgNotes.Rows[i].Cells["Classification_NId"].Value.ToString() == msClassificationNId)
                        {
                            dgNotes.Rows[i].Cells[0].Appearance.FontData.Bold = DefaultableBoolean.True;
                            dgNotes.Rows[i].Cells[2].Appearance.FontData.Bold = DefaultableBoolean.True;
                        }
                        else
                        {
                            dgNotes.Rows[i].Cells[0].Appearance.FontData.Bold = DefaultableBoolean.False;
                            dgNotes.Rows[i].Cells[2].Appearance.FontData.Bold = DefaultableBoolean.False;
                        }
                    }
                    else if (msProfile_NId != "-1")
                    {
                        if (dgNotes.Rows[i].Cells["Profile_NId"].Value.ToString() == msProfile_NId)
                        {
                            dgNotes.Rows[i].Cells[0].Appearance.FontData.Bold = DefaultableBoolean.True;
                        }
                        else
                        {
                            dgNotes.Rows[i].Cells[0].Appearance.FontData.Bold = DefaultableBoolean.False;
                            dgNotes.Rows[i].Cells[2].Appearance.FontData.Bold = DefaultableBoolean.False;
                        }
                    }
                    else if (msClassificationNId != "-1")
                    {
                        if (dgNotes.Rows[i].Cells["Classification_NId"].Value.ToString() == msClassificationNId)
                        {
                            dgNotes.Rows[i].Cells[2].Appearance.FontData.Bold = DefaultableBoolean.True;
                        }
                        else
                        {
                            dgNotes.Rows[i].Cells[0].Appearance.FontData.Bold = DefaultableBoolean.False;
                            dgNotes.Rows[i].Cells[2].Appearance.FontData.Bold = DefaultableBoolean.False;
                        }
                    }
                    else if (msProfile_NId == "-1" && msClassificationNId == "-1")
                    {
                        dgNotes.Rows[i].Cells[0].Appearance.FontData.Bold = DefaultableBoolean.False;
                        dgNotes.Rows[i].Cells[2].Appearance.FontData.Bold = DefaultableBoolean.False;
                    }
                }
            }
        }
        #endregion

        #region Properties
        public bool di_prp_UserIsAdmin
        {
            get { return _UserIsAdmin; }
            set { _UserIsAdmin = value; }
        }

        /// <summary>
        /// Read by the next GetNotes and by every resize; changing it does not reload the grid.
        /// </summary>
        public Mode di_prp_Mode
        {
            get { return _Mode; }
            set { _Mode = value; }
        }
        public int di_prp_FilterCondition
        {
            get { return miFilterCondition; }
            set { miFilterCondition = value; }
        }
        /// <summary>
        /// Setting true also checks the Dataview button; setting false leaves both radio buttons as
        /// they are.
        /// </summary>
        public bool di_prp_IsDataview
        {
            get { return mbIsDataview; }
            set 
            { 
                mbIsDataview = value;
                if (mbIsDataview)
                {
                    rbDataview.Checked = value;
                }
            }
        }
        public bool di_prp_WithComments
        {
            get { return mbWithComments; }
            set { mbWithComments = value; }
        }
       
        /// <summary>
        /// Setting "-1" moves the filter combo back to its "--All--" row at index 0; any other
        /// value leaves the combo's selection unchanged.
        /// </summary>
        public string di_prp_ClassificationNId
        {
            get { return msClassificationNId; }
            set 
            { 
                msClassificationNId = value;
                if (msClassificationNId == "-1")
                {
                    if (cmbFilter.Items.Count > 0)
                    {
                        cmbFilter.SelectedIndex = 0;
                    }
                }
            }
        }

        public string di_prp_NoteNId
        {
            get { return msNoteNId; }
            set { msNoteNId = value; }
        }
        /// <summary>
        /// Setting "-1" moves the author combo back to its "--All--" row; any other value leaves
        /// the combo's selection unchanged.
        /// </summary>
        public string di_prp_ProfileNId
        {
            get { return msProfile_NId; }
            set 
            {
                msProfile_NId = value; 
                if (msProfile_NId == "-1")
                {
                    if (cmbAuthors.Items.Count > 0)
                    {
                        cmbAuthors.SelectedIndex = 0;
                    }
                }
            }
        }
        public string di_prp_LastProfileNId
        {
            get { return msLastProfile_NId; }
            set { msLastProfile_NId = value; }
        }
        public bool di_prp_RTL
        {
            set {

                RTLval = value;
            }
        }
        
        /// <summary>
        /// Values 1, 2 and 3 are stored and start edit, add or delete at once; any other value is
        /// ignored and keeps the old action. Setting the same value again repeats the action.
        /// </summary>
        public int di_prp_Action
        {
            get { return miaction; }
            set
            {
                if (value == 1)
                {
                    miaction = value;
                    EditNote();
                }
                else if (value == 2)
                {
                    miaction = value;
                    NewNote();
                }
                else if (value == 3)
                {
                    miaction = value;
                    DeleteNote();
                }
            }
        }

        public string di_prp_Language
        {
            get { return language; }
            set
            {
                // Null or empty is ignored. The combos refill only when the connection and prefix
                // are already set, so the connection must come first; the later of prefix and
                // language then triggers the fill.
                if (value != null && value != "")
                {
                    language = value;
                    if (goDE_DB != null && TablePrefix != "")
                    {
                        FillAuthors();
                        FillFilter(cmbFilter);
                    }
                }
            }
        }
        public string di_prp_TablePrefix
        {
            get { return TablePrefix; }
            set
            {
                // Same rule as the language: the prefix is ignored when null or empty, and the
                // combos refill only once the connection and language are set.
                if (value != null && value != "")
                {
                    TablePrefix = value;
                    if (goDE_DB != null && language != "")
                    {
                        FillAuthors();
                        FillFilter(cmbFilter);
                    }
                }
            }
        }
        public string di_prp_DVNIdspath
        {
            get { return DVNIdspath; }
            set
            {
                if (value != null && value != "")
                {

                    DVNIdspath = value;
                }
            }
        }
        public string di_prp_NIds
        {
            get { return NIds; }
            set
            {
                // A non-empty value reloads the grid at once; an empty one unbinds the grid but
                // leaves the stored ids unchanged.
                if (value != null && value != "")
                {
                    NIds = value;
                    GetNotes();
                }
                else
                {
                    dgNotes.DataSource = null;
                    dgNotes.DisplayLayout.GroupByBox.Hidden = true;
                }
            }
        }

        private DataBase goDE_DB;
        public DataBase di_prp_Connection
        {
            get
            {
                return goDE_DB;
            }
            set
            {
                // Null is ignored, so the connection can be replaced but not removed.
                if (value != null)
                    goDE_DB = value;
            }
        }


        //----------------Control Appearance and language strings-----------
        /// <summary>
        /// Sets the name of the application font.
        /// </summary>
        /// <value>The name of the application font.</value>
        public string di_prp_gsAppFontName { set { msAppFontName = value; } }
        /// <summary>
        /// Sets the application font size.
        /// </summary>
        /// <value>The application font size.</value>
        public int di_prp_giAppFontSize { set { miAppFontSize = value; } }
        /// <summary>
        /// Sets the application font style.
        /// </summary>
        /// <value>The application font style.</value>
        public int di_prp_giAppFontStyle { set { miAppFontStyle = value; } }
        /// <summary>
        /// Sets the button font.
        /// </summary>
        /// <value>The button font.</value>
        public string di_prp_gsButtonFont { set { msButtonFont = value; ApplyFont(this); } }
        /// <summary>
        /// Sets the size of the button font.
        /// </summary>
        /// <value>The size of the button font.</value>
        public int di_prp_giButtonFontSize { set { miButtonFontSize = value; } }
        /// <summary>
        /// Sets the button font style.
        /// </summary>
        /// <value>The button font style.</value>
        public int di_prp_giButtonFontStyle { set { miButtonFontStyle = value; } }

        /// <summary>
        /// Read when captions are applied at Load and during each grid load, so replacing this
        /// object after Load changes only the grid captions and tooltips.
        /// </summary>
        private LanguageStrings _LanguageStrings = new LanguageStrings();
        /// <summary>
        /// Gets or sets the language strings.
        /// </summary>
        /// <value>The language strings.</value>
        public LanguageStrings di_prp_Captions { get { return _LanguageStrings; } set { _LanguageStrings = value; } }

        /// <summary>
        /// Every string defaults to empty, which most callers treat as "use the built-in English
        /// text"; All, the profile form captions and ConfirmToDelete have no such fallback.
        /// </summary>
        public class LanguageStrings
        {
            public string All = "";
            public string Dataview = "";
            public string Database = "";
            public string WithComments = "";
            public string Apply = "";
            public string Reset = "";
            public string Author = "";
            public string Created = "";
            public string CommentType = "";
            public string Commnets = "";
            public string Approved = "";
            public string ShowRelatedDetails = "";
            public string UserName = "";
            public string Organization = "";
            public string OrganizationType = "";
            public string Country = "";
            public string EMailAddress = "";
            public string ProfileDetails = "";
            public string OK = "";
            public string Cancel = "";
            public string ConfirmToDelete = "";
            public string Warning = "";
            
        }
        #endregion
    }
}
