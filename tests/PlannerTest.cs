/*
 * Finds the folder holding data, makes it the current directory and loads the databases with a
 * new, empty progress file. Tests change progress, call UserData.save and then load() to read it
 * back as a new run would. The helpers find controls by name, find grid rows by entry name and
 * level, and imitate user input on the main view. Dispose deletes the progress file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The databases are static singletons and the data folder is the current directory
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GaltaLia.Tests
{
    // Loads data\ and a fresh progress file through the program's own load sequence
    public abstract class PlannerTest : IDisposable
    {
        /// <summary>
        /// A new file name for each instance; xUnit builds one instance per test, so no test reads
        /// another test's saved progress.
        /// </summary>
        protected readonly string m_ProgressFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

        protected PlannerTest()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(folder, "data")))
            {
                // BaseDirectory ends with a separator, and GetDirectoryName would then return the
                // same folder; trimming it makes each pass go up one level.
                folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
            }
            Directory.SetCurrentDirectory(folder);

            load();
        }

        protected void load()
        {
            Program.loadDatabases(m_ProgressFile);

            // The bonuses are static: a fresh start has none
            ResearchDatabase.refreshActuals(false, false);
            BuildingDatabase.refreshActuals(false, false);
            ShipDatabase.refreshActuals(false);
        }

        public void Dispose()
        {
            File.Delete(m_ProgressFile);
        }

        protected static T open<T>() where T : Form, new()
        {
            T form = new T();
            form.Show();
            // Handles the messages posted while the form was being shown before the test touches
            // its controls.
            Application.DoEvents();
            return form;
        }

        protected static T find<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too; Single throws when the name matches no control or more
            // than one.
            return (T)form.Controls.Find(name, true).Single();
        }

        protected static DataGridView grid(Form form)
        {
            return find<DataGridView>(form, "dataGridView_MainView");
        }

        protected static int row(Form form, string name, int level)
        {
            // Matches on the entry bound behind each row, not on cell text, and throws unless
            // exactly one row has that name and level.
            return grid(form).Rows.Cast<DataGridViewRow>().Single(r =>
            {
                DatabaseEntry entry = ((FormTemplate.MainViewDataTemplate)r.DataBoundItem).getDatabaseEntry();
                return entry.getName() == name && entry.getLevel() == level;
            }).Index;
        }

        protected static bool visible(Form form, string name, int level)
        {
            return grid(form).Rows[row(form, name, level)].Visible;
        }

        protected static void select(Form form, int rowIndex)
        {
            grid(form).CurrentCell = grid(form).Rows[rowIndex].Cells[0];
        }

        protected static void check(Form form, string checkBox, bool bChecked)
        {
            find<CheckBox>(form, checkBox).Checked = bChecked;
        }

        // Sums only the rows ticked Selected
        protected static void showSelected(Form form)
        {
            find<ComboBox>(form, "comboBox_SummaryCostSelection").SelectedIndex = 1;
        }

        // A user's click on a checkbox of the main view: the row is made current, then its box toggles
        protected static void click(Form form, int rowIndex, string column)
        {
            DataGridView view = grid(form);
            DataGridViewCell cell = view.Rows[rowIndex].Cells.Cast<DataGridViewCell>().Single(c => c.OwningColumn.DataPropertyName == column);
            view.CurrentCell = cell;
            view.BeginEdit(false);
            ((DataGridViewCheckBoxCell)cell).EditingCellFormattedValue = !(bool)cell.Value;
            typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(view, new object[] { new DataGridViewCellEventArgs(cell.ColumnIndex, rowIndex) });
        }

        protected static int entryCount(Form form)
        {
            // Takes the number before the first space of the label, so a text such as "12 entries"
            // gives 12.
            return int.Parse(find<Label>(form, "label_SummaryEntryCount").Text.Split(' ')[0]);
        }

        // A total of a summary grid, 0 when the grid does not list it
        protected static double total(Form form, string summaryGrid, string resource)
        {
            // SingleOrDefault gives null when no row names the resource and throws when two do.
            DataGridViewRow costRow = find<DataGridView>(form, summaryGrid).Rows.Cast<DataGridViewRow>()
                .SingleOrDefault(r => (string)r.Cells[0].Value == resource);
            if (costRow == null)
            {
                return 0;
            }

            string cost = (string)costRow.Cells[1].Value;
            // A suffix scales the value: "1.5K" gives 1.5 × 1e3 = 1500 where '.' is the decimal
            // separator. A value with no suffix is taken as is.
            double scale = cost.EndsWith("K") ? 1e3 : cost.EndsWith("M") ? 1e6 : 1;
            return double.Parse(cost.TrimEnd('K', 'M'), NumberStyles.Any, CultureInfo.CurrentCulture) * scale;
        }
    }
}
