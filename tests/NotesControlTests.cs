/*
 * Drives uctNotes1 end to end through Host: each test reseeds the database, sets the control up
 * for given data ids, then works its combos, buttons, grid cells and properties and checks the
 * grid, the open forms, the raised events and the rows stored in the database. Modal prompts are
 * answered through Host.AnswerMessage, armed before the action that shows them. Events are
 * observed by handlers that count calls or copy a property at the moment they fire.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DI5_Notes;
using Infragistics.Win;
using Xunit;

namespace NotesTests
{
    public class NotesControlTests
    {
        private static string[] Items(ComboBox oCombo)
        {
            // GetItemText gives each item as the combo displays it.
            return oCombo.Items.Cast<object>().Select(o => oCombo.GetItemText(o)).ToArray();
        }

        [Fact]
        public void Combos_list_all_first_then_the_authors_and_the_types_of_the_language()
        {
            using (Host oHost = new Host("1100"))
            {
                // The author combo must list these names in the query's order, behind --All--.
                string[] aAuthors = oHost.Db.ExecuteDataset("select Profile_Name from UT_Notes_Profile").Tables[0].Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray();
                ComboBox oAuthors = oHost.Child<ComboBox>("cmbAuthors");
                ComboBox oTypes = oHost.Child<ComboBox>("cmbFilter");
                Assert.Equal(new[] { "--All--" }.Concat(aAuthors), Items(oAuthors));
                Assert.Equal("--All--", Items(oTypes)[0]);
                Assert.Contains("T-One", Items(oTypes));
                // Changing the language reloads the type list: T-Un replaces T-One and --All--
                // stays first.
                oHost.Notes.di_prp_Language = "fr";
                Assert.Equal("--All--", Items(oTypes)[0]);
                Assert.Contains("T-Un", Items(oTypes));
                Assert.DoesNotContain("T-One", Items(oTypes));
            }
        }

        [Fact]
        public void List_shows_the_linked_notes_by_mode_and_empties_on_a_malformed_id_list()
        {
            using (Host oHost = new Host("1100"))
            {
                // Sorted, so only which notes show is checked, not grid order; in the starting
                // mode column 7 is visible.
                Assert.Equal(new[] { "list approved", "list pending" }, oHost.Column(3).OrderBy(s => s));
                Assert.False(oHost.Grid.DisplayLayout.Bands[0].Columns[7].Hidden);

                // In DI mode with ids 1100, only the approved note is expected and column 7 is
                // hidden.
                oHost.Notes.di_prp_Mode = uctNotes1.Mode.DI;
                oHost.Notes.di_prp_NIds = "1100";
                Assert.Equal(new[] { "list approved" }, oHost.Column(3));
                Assert.True(oHost.Grid.DisplayLayout.Bands[0].Columns[7].Hidden);

                // An empty entry in the list, and a list carrying extra SQL text, must both leave
                // the grid empty.
                oHost.Notes.di_prp_NIds = "3,,5";
                Assert.Equal(0, oHost.Grid.Rows.Count);
                oHost.Notes.di_prp_NIds = "1100) OR (1=1";
                Assert.Equal(0, oHost.Grid.Rows.Count);
            }
        }

        [Fact]
        public void Apply_with_an_author_lists_only_that_authors_notes_in_bold()
        {
            using (Host oHost = new Host("1200"))
            {
                int iCondition = -1;
                // Copies the filter condition when the apply event fires, so the value seen is the
                // one at that moment.
                oHost.Notes.uctNotes1_btnApply_Click += delegate { iCondition = oHost.Notes.di_prp_FilterCondition; };
                oHost.Child<ComboBox>("cmbAuthors").SelectedValue = 1001;
                oHost.Child<Button>("btnApply").PerformClick();
                // Condition 1 marks an author filter; the author column 0 is bold on every row and
                // the type column 2 is not.
                Assert.Equal(1, iCondition);
                Assert.Equal(new[] { "filter A one", "filter A two" }, oHost.Column(3).OrderBy(s => s));
                Assert.All(oHost.Grid.Rows, r => Assert.Equal(DefaultableBoolean.True, r.Cells[0].Appearance.FontData.Bold));
                Assert.All(oHost.Grid.Rows, r => Assert.NotEqual(DefaultableBoolean.True, r.Cells[2].Appearance.FontData.Bold));

                // Index 0 is --All--, clearing the author before filtering by type 1001; now
                // column 2 is bold instead.
                oHost.Child<ComboBox>("cmbAuthors").SelectedIndex = 0;
                oHost.Child<ComboBox>("cmbFilter").SelectedValue = 1001;
                oHost.Child<Button>("btnApply").PerformClick();
                Assert.Equal(new[] { "filter A one", "filter B one" }, oHost.Column(3).OrderBy(s => s));
                Assert.All(oHost.Grid.Rows, r => Assert.Equal(DefaultableBoolean.True, r.Cells[2].Appearance.FontData.Bold));
            }
        }

        [Fact]
        public void Add_writes_the_note_in_every_language_and_links_it_to_the_dataview()
        {
            // The host runs under a culture with another calendar: the date stored stays the real one.
            CultureInfo oCulture = Thread.CurrentThread.CurrentCulture;
            // th-TH counts years by the Buddhist calendar, so the range check on Notes_DateTime
            // below fails if that year reaches the stored value.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("th-TH");
            // One second of margin on each side of the expected range.
            DateTime dBefore = DateTime.Now.AddSeconds(-1);
            try
            {
                using (Host oHost = new Host("1700,1701"))
                {
                    int iUpdates = 0;
                    oHost.Notes.uctNotes1_UpdateNote += delegate { iUpdates++; };
                    // As a non-admin, the approval checkbox in the note form is disabled.
                    oHost.Notes.di_prp_UserIsAdmin = false;
                    // Action 2 opens frmNotes to add a note, with its label captioned Note.
                    oHost.Notes.di_prp_Action = 2;
                    frmNotes oForm = Host.OpenForm<frmNotes>();
                    Assert.False(oForm.Controls["chkApproved"].Enabled);
                    Assert.Equal("Note", oForm.Controls["lblComments"].Text);
                    // Armed before the click because the message box is modal and PerformClick
                    // does not return until it closes.
                    Func<string> fMessage = Host.AnswerMessage("OK");
                    ((Button)oForm.Controls["btnOK"]).PerformClick();
                    Assert.Equal("Type the note first.", fMessage());
                    // With an empty note nothing is linked to either data id.
                    Assert.Equal(0, Host.Count("select count(*) from UT_Notes_Data where Data_NId in (@p0, @p1)", 1700, 1701));

                    oForm.Controls["txtNotes"].Text = "added note";
                    ((ComboBox)oForm.Controls["cmbType"]).SelectedValue = 1002;
                    ((Button)oForm.Controls["btnOK"]).PerformClick();
                    // Count reads the new note's id here; 0 would mean no English row was written.
                    int iNId = Host.Count("select Notes_NId from UT_Notes_en where Notes = @p0", "added note");
                    Assert.InRange((DateTime)Host.Scalar("select Notes_DateTime from UT_Notes_en where Notes_NId = @p0", iNId), dBefore, DateTime.Now.AddSeconds(1));
                    Assert.Equal(1002, Host.Count("select Classification_NId from UT_Notes_en where Notes_NId = @p0", iNId));
                    // The French table gets its own copy, expected as the text prefixed with #.
                    Assert.Equal("#added note", Host.Scalar("select Notes from UT_Notes_fr where Notes_NId = @p0", iNId));
                    // One link row per data id in the list: 2 for 1700,1701.
                    Assert.Equal(2, Host.Count("select count(*) from UT_Notes_Data where Notes_NId = @p0 and Data_NId in (@p1, @p2)", iNId, 1700, 1701));
                    Assert.Equal(new[] { "added note" }, oHost.Column(3));
                    Assert.Equal(1, iUpdates);
                    // The form closes itself after a saved add.
                    Assert.Null(Host.OpenForm<frmNotes>());
                }
            }
            finally
            {
                // Restores the culture so later tests do not run under th-TH.
                Thread.CurrentThread.CurrentCulture = oCulture;
            }
        }

        [Fact]
        public void Edit_opens_the_row_and_updates_the_current_language_only()
        {
            using (Host oHost = new Host("1300"))
            {
                oHost.Notes.di_prp_Action = 1;
                // With no row selected, action 1 opens no form.
                Assert.Null(Host.OpenForm<frmNotes>());
                // Clicking a note cell selects row 0, after which action 1 opens the edit form
                // filled from that row.
                oHost.Click(0, 3);
                oHost.Notes.di_prp_Action = 1;
                frmNotes oForm = Host.OpenForm<frmNotes>();
                Assert.Equal("edit me", oForm.Controls["txtNotes"].Text);
                Assert.Equal("T-One", oForm.Controls["cmbType"].Text);
                CheckBox oApproved = (CheckBox)oForm.Controls["chkApproved"];
                Assert.False(oApproved.Checked);
                oForm.Controls["txtNotes"].Text = "edited";
                oApproved.Checked = true;
                ((Button)oForm.Controls["btnOK"]).PerformClick();
                // Note 1301 is the row shown for data id 1300; only its English text and approval
                // change.
                Assert.Equal("edited", Host.Scalar("select Notes from UT_Notes_en where Notes_NId = @p0", 1301));
                Assert.Equal(1, Host.Count("select Notes_Approved from UT_Notes_en where Notes_NId = @p0", 1301));
                // The French text keeps its seeded value.
                Assert.Equal("#edit me", Host.Scalar("select Notes from UT_Notes_fr where Notes_NId = @p0", 1301));
                Assert.Equal(new[] { "edited" }, oHost.Column(3));
            }
        }

        [Fact]
        public void Delete_asks_first_and_removes_the_note_everywhere_on_OK()
        {
            using (Host oHost = new Host("1400"))
            {
                int iDeletes = 0;
                oHost.Notes.uctNotes1_DeleteNote += delegate { iDeletes++; };
                oHost.Click(0, 3);
                // Armed before action 3 because the confirmation is modal; Cancel must leave the
                // note and raise no delete event.
                Func<string> fMessage = Host.AnswerMessage("CANCEL");
                oHost.Notes.di_prp_Action = 3;
                Assert.Equal("Delete the selected notes?", fMessage());
                Assert.Equal(1, Host.Count("select count(*) from UT_Notes_fr where Notes_NId = @p0", 1401));
                Assert.Equal(0, iDeletes);

                // The returned text is not needed this time; OK deletes from both language tables
                // and the link table.
                Host.AnswerMessage("OK");
                oHost.Notes.di_prp_Action = 3;
                Assert.Equal(0, Host.Count("select count(*) from UT_Notes_en where Notes_NId = @p0", 1401));
                Assert.Equal(0, Host.Count("select count(*) from UT_Notes_fr where Notes_NId = @p0", 1401));
                Assert.Equal(0, Host.Count("select count(*) from UT_Notes_Data where Notes_NId = @p0", 1401));
                // The delete event fires once and the grid empties.
                Assert.Equal(1, iDeletes);
                Assert.Equal(0, oHost.Grid.Rows.Count);
            }
        }

        [Fact]
        public void Author_button_opens_the_profile_of_that_author()
        {
            using (Host oHost = new Host("1500"))
            {
                // Column 0 holds the author; clicking it opens that author's frmExpertDetails.
                oHost.Click(0, 0);
                frmExpertDetails oForm = Host.OpenForm<frmExpertDetails>();
                Assert.Equal("Author profile", oForm.Text);
                Assert.Equal(new[] { "Test Author B", "Chile", "Institute B", "Academic", "b@example.org" },
                    new[] { "txtUserName", "txtCountry", "txtOrganization", "txtOrganizationType", "txtEMailAddress" }.Select(s => oForm.Controls[s].Text));
                oForm.Controls["btnOK"].Select();
                ((Button)oForm.Controls["btnOK"]).PerformClick();
                // OK closes the profile form.
                Assert.Null(Host.OpenForm<frmExpertDetails>());
            }
        }

        [Fact]
        public void Related_details_button_reports_the_note_with_condition_two()
        {
            using (Host oHost = new Host("1600"))
            {
                string sNoteNId = null;
                oHost.Notes.uctNotes1_ShwRelatedDetails += delegate { sNoteNId = oHost.Notes.di_prp_NoteNId; };
                // Column 8 is the related details cell of note 1601; the event reports its id as a
                // string, with condition 2.
                oHost.Click(0, 8);
                Assert.Equal("1601", sNoteNId);
                Assert.Equal(2, oHost.Notes.di_prp_FilterCondition);
            }
        }

        [Fact]
        public void Reset_raises_its_event_and_the_database_scope_reaches_the_host()
        {
            using (Host oHost = new Host("1200"))
            {
                int iResets = 0;
                // Starts true so the check below shows the apply handler set it to false.
                bool bDataview = true;
                oHost.Notes.uctNotes1_btnReset_Click += delegate { iResets++; };
                oHost.Notes.uctNotes1_btnApply_Click += delegate { bDataview = oHost.Notes.di_prp_IsDataview; };
                oHost.Child<Button>("btnReset").PerformClick();
                Assert.Equal(1, iResets);

                CheckBox oWithComments = oHost.Child<CheckBox>("chkWithComments");
                oWithComments.Checked = true;
                // Picking the database scope clears and disables With comments.
                oHost.Child<RadioButton>("rbDatabase").Checked = true;
                Assert.False(oWithComments.Checked);
                Assert.False(oWithComments.Enabled);
                oHost.Child<Button>("btnApply").PerformClick();
                // Apply under database scope reports it is not a dataview and that comments are
                // off.
                Assert.False(bDataview);
                Assert.False(oHost.Notes.di_prp_WithComments);

                oHost.Child<RadioButton>("rbDataview").Checked = true;
                // Back on dataview the checkbox is enabled again.
                Assert.True(oWithComments.Enabled);
            }
        }

        [Fact]
        public void Captions_and_fonts_replace_the_built_in_ones()
        {
            using (Host oHost = new Host("1100"))
            {
                // The control's built-in captions and fonts are expected to be replaced by these.
                Assert.Equal("Dataview", oHost.Child<RadioButton>("rbDataview").Text);
                Assert.Equal("With comments", oHost.Child<CheckBox>("chkWithComments").Text);
                Assert.Equal("Author", oHost.Grid.DisplayLayout.Bands[0].Columns[0].Header.Caption);
                Assert.Equal("Note", oHost.Grid.DisplayLayout.Bands[0].Columns[3].Header.Caption);
                // Apply is bold while the author combo stays regular, so fonts differ per control.
                Assert.Equal(FontStyle.Bold, oHost.Child<Button>("btnApply").Font.Style);
                Assert.Equal(FontStyle.Regular, oHost.Child<ComboBox>("cmbAuthors").Font.Style);
                Assert.Equal(9f, oHost.Child<RadioButton>("rbDatabase").Font.Size);
            }
        }
    }
}
