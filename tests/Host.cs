/*
 * Seeds the notes database from TestData.sql, hosts a docked uctNotes1 on a shown form set up
 * through NotesExample.frmMain.Setup, and gives tests helpers to read the grid, click its cells,
 * answer modal message boxes and query the database directly. Every Host reruns the same script on
 * one shared database and looks at Application.OpenForms, so the assembly attribute turns off
 * parallel test runs. Dispose closes every form a test left open, then the host form, then the
 * database connection.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DI5_DB;
using DI5_Notes;
using Infragistics.Win.UltraWinGrid;
using MySql.Data.MySqlClient;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace NotesTests
{
    /// <summary>
    /// A form hosting uctNotes1, set up by the example's own Setup, on the tests' rows.
    /// </summary>
    public sealed class Host : IDisposable
    {
        public const string ConnectionString = "server=localhost;database=notes;uid=notes;pwd=notes";
        public readonly DataBase Db;
        public readonly uctNotes1 Notes = new uctNotes1();
        public readonly Form Form = new Form();

        public Host(string sDataIds)
        {
            using (MySqlConnection oConnection = new MySqlConnection(ConnectionString))
            {
                // The script runs before DataBase is built and Setup is called, so the control
                // loads freshly seeded rows.
                new MySqlScript(oConnection, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData.sql"))).Execute();
            }
            Db = new DataBase(DBServerType.DXSERVER_MYSQL, ConnectionString);
            Form.Size = new System.Drawing.Size(1100, 400);
            Notes.Dock = DockStyle.Fill;
            Form.Controls.Add(Notes);
            NotesExample.frmMain.Setup(Notes, Db, sDataIds);
            Form.Show();
            // Pumps pending messages so the shown form and grid finish loading before the test
            // reads them.
            Application.DoEvents();
        }

        public UltraGrid Grid { get { return Notes.dgNotes; } }

        public T Child<T>(string sName) where T : Control
        {
            // Searches nested controls too; a missing name throws from the [0] index rather than
            // giving null.
            return (T)Notes.Controls.Find(sName, true)[0];
        }

        public string[] Column(int iColumn)
        {
            return Grid.Rows.Select(r => r.Cells[iColumn].Text).ToArray();
        }

        public int RowOf(string sNoteText)
        {
            // Looks the text up in column 3, the note column; gives -1 when no row holds it.
            return Array.IndexOf(Column(3), sNoteText);
        }

        /// <summary>
        /// A left click through the grid's mouse handling, on a row's cell.
        /// </summary>
        public void Click(int iRow, int iColumn)
        {
            // Row height is estimated as font height plus 8. With a 13-pixel font a line is 21, so
            // row 0 is hit at y = 21 + 10 = 31, one line down to step over the header; x lands 2
            // pixels past the summed widths of visible columns left of iColumn.
            int iLine = Grid.Font.Height + 8;
            int iX = 2 + Grid.DisplayLayout.Bands[0].Columns.Where(c => !c.Hidden && c.Index < iColumn).Sum(c => c.Width);
            // OnMouseDown is protected, so reflection calls it to run the grid's own mouse
            // handling.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, iX, (iRow + 1) * iLine + iLine / 2, 0) });
        }

        public static T OpenForm<T>() where T : Form
        {
            // Null when no such form is open; throws if more than one is.
            return Application.OpenForms.OfType<T>().SingleOrDefault();
        }

        /// <summary>
        /// Clicks the button labelled sButton on the next message box, from a timer, since the box
        /// is modal; returns a function that gives the message it showed.
        /// </summary>
        public static Func<string> AnswerMessage(string sButton)
        {
            string sMessage = null;
            Timer oTimer = new Timer();
            oTimer.Interval = 50;
            oTimer.Tick += delegate
            {
                DI5_MessageBox.frmMessage oBox = OpenForm<DI5_MessageBox.frmMessage>();
                if (oBox != null && oBox.Visible)
                {
                    // Stopped before the click so only this one box is answered.
                    oTimer.Stop();
                    sMessage = oBox.Controls["lblMessage"].Text;
                    ((Button)oBox.Controls.Cast<Control>().Single(c => c is Button && c.Text == sButton)).PerformClick();
                }
            };
            oTimer.Start();
            // Gives null until the timer has seen the box.
            return () => sMessage;
        }

        public static object Scalar(string sSQL, params object[] aValues)
        {
            using (MySqlConnection oConnection = new MySqlConnection(ConnectionString))
            {
                oConnection.Open();
                MySqlCommand oCommand = new MySqlCommand(sSQL, oConnection);
                for (int i = 0; i < aValues.Length; i++)
                {
                    // Values bind to @p0, @p1 and onward in argument order.
                    oCommand.Parameters.AddWithValue("@p" + i, aValues[i]);
                }
                return oCommand.ExecuteScalar();
            }
        }

        public static int Count(string sSQL, params object[] aValues)
        {
            // Also used to read single integer ids, not only counts.
            return Convert.ToInt32(Scalar(sSQL, aValues));
        }

        public void Dispose()
        {
            // The list is copied first because closing forms changes Application.OpenForms during
            // the loop.
            foreach (Form oForm in Application.OpenForms.Cast<Form>().Where(f => f != Form).ToList())
            {
                oForm.Close();
            }
            Form.Close();
            Form.Dispose();
            Db.GetConnection.Dispose();
        }
    }
}
