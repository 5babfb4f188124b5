using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GaltaLia
{
    public class FormTemplate : Form
    {
        // These don't help much for Styling
        protected static String[] m_DisplayCostSelection = { "Viewable", "Selected" };
        /// <summary>
        /// The leading empty string leaves a blank choice ahead of groups 1 to 9.
        /// </summary>
        protected static String[] m_GroupsAvailable = { "", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
        /// <summary>
        /// Values match the item order of m_DisplayCostSelection, which is loaded into the combo
        /// box in that order.
        /// </summary>
        protected enum eDisplayCostSelection { eViewable = 0, eSelected = 1 };

        // --- For checkbox colors in DataGridView (completed or not)
        private DataGridViewCellStyle[] m_StyleCompleted;
        private DataGridViewCellStyle[] m_StyleReady;

        private CostDatabase m_CostDatabase = null;

        // Template data that gets bound to the DGV
        public class MainViewDataTemplate
        {
            private DatabaseEntry m_DatabaseEntry;

            public MainViewDataTemplate(DatabaseEntry databaseEntry)
            {
                m_DatabaseEntry = databaseEntry;
            }

            public DatabaseEntry getDatabaseEntry()
            {
                return m_DatabaseEntry;
            }

            // For binding properties in descendants
            // Currently matching the following:
            //      ResearchEntry.m_bSelected --> FormResearch.ResearchEntry.Selected (bind)
            //      ResearchEntry.m_bHidden   --> FormResearch.ResearchEntry.Hide     (bind)

            public bool Selected
            {
                get { return m_DatabaseEntry.Selected; }
                set { m_DatabaseEntry.Selected = value; }
            }

            public bool Completed
            {
                get { return m_DatabaseEntry.Completed; }
                set { m_DatabaseEntry.Completed = value; }
            }

            public bool Hide
            {
                get { return m_DatabaseEntry.Hidden; }
                set { m_DatabaseEntry.Hidden = value; }
            }
        }

        protected List<MainViewDataTemplate> m_DatabaseViewData;   // Created in descendants

        //
        // UI Objects (created in the designer, saved in the descendant)
        //

        protected ComboBox m_SummaryCostSelection;
        protected DataGridView m_DGV_SummaryResources;
        protected DataGridView m_DGV_SummaryMaterials;
        protected DataGridView m_DGV_SummarySpecialty;
        protected Label m_LabelSummaryDuration;
        protected Label m_LabelSummaryPower;
        protected Label m_LabelSummaryEntryCount;

        protected DataGridView m_DGV_MainView;

        protected DataGridView m_DGV_DescriptionCost;
        protected TextBox m_TextBox_Description;

        protected CheckBox m_CheckBox_ShowHidden;
        protected CheckBox m_CheckBox_ReadyOnly;    // May be absent in a descendant

        // Column indexes of the checkbox columns (set in adjustColumnOrder)
        protected int m_Column_Selected;
        protected int m_Column_Hide;
        protected int m_Column_Completed;

        // Create styles for DataGridView based on existing styles
        private DataGridViewCellStyle createStyle(FontStyle fontStyle, bool bSet)
        {
            // Each style copies the main grid's DefaultCellStyle, so m_DGV_MainView must be
            // assigned before initialize runs.
            DataGridViewCellStyle dgvCellStyle = new DataGridViewCellStyle(m_DGV_MainView.DefaultCellStyle);
            if (bSet)
            {
                dgvCellStyle.Font = new Font(dgvCellStyle.Font, dgvCellStyle.Font.Style | fontStyle);
            }
            else
            {
                dgvCellStyle.Font = new Font(dgvCellStyle.Font, dgvCellStyle.Font.Style & ~fontStyle);
            }

            return dgvCellStyle;
        }

        // Should be called in the InitializeComponent()
        // or (in the Descendant) during the constructor after the InitializeComponents before loading
        // This is because both InitializeComponents() and formLoad() are a bit slow and we want to make sure
        // they don't stomp each others work
        protected void initialize(CostDatabase costDatabase)
        {
            //
            // Initialize the UI items
            //

            m_SummaryCostSelection.Items.Clear();
            m_SummaryCostSelection.Items.AddRange(m_DisplayCostSelection);
            m_SummaryCostSelection.SelectedIndex = (int)eDisplayCostSelection.eViewable;

            //
            // General initialize items
            //

            m_CostDatabase = costDatabase;

            m_StyleCompleted = new DataGridViewCellStyle[2];
            // Index 0 removes strikeout and index 1 adds it; only index 1 is used by
            // setRowDisplayState, since uncompleted rows take a Ready style instead.
            m_StyleCompleted[0] = createStyle(FontStyle.Strikeout, false);
            m_StyleCompleted[1] = createStyle(FontStyle.Strikeout, true);

            m_StyleReady = new DataGridViewCellStyle[2];
            m_StyleReady[0] = createStyle(FontStyle.Italic, true);
            // The Ready styles are inverted relative to Completed: index 0 (not ready) adds Italic
            // and index 1 (ready) removes it, so setRowDisplayState must index with isReady() ? 1
            // : 0.
            m_StyleReady[1] = createStyle(FontStyle.Italic, false);

        }

        // To call in the Form Load
        protected void formLoad()
        {
            // Properties not in designer

            m_DGV_SummaryResources.RowHeadersVisible = false;
            m_DGV_SummaryResources.BackgroundColor = Color.White;

            m_DGV_SummaryMaterials.RowHeadersVisible = false;
            m_DGV_SummaryMaterials.BackgroundColor = Color.White;

            m_DGV_SummarySpecialty.RowHeadersVisible = false;
            m_DGV_SummarySpecialty.BackgroundColor = Color.White;

            m_DGV_MainView.RowHeadersVisible = false;
            m_DGV_MainView.BackgroundColor = Color.White;

            m_DGV_DescriptionCost.RowHeadersVisible = false;
            m_DGV_DescriptionCost.BackgroundColor = Color.White;

            // Set event handlers (because of initialized workings being in initialize())

            m_DGV_MainView.CellContentClick += dataGridView_MainView_CellContentClick;
            m_DGV_MainView.SelectionChanged += dataGridView_MainView_SelectionChanged;

            m_SummaryCostSelection.SelectedIndexChanged += comboBox_SummaryCostSelection_SelectedIndexChanged;

            m_CheckBox_ShowHidden.CheckedChanged += checkBox_Refresh_CheckedChanged;
            if (m_CheckBox_ReadyOnly != null)
            {
                m_CheckBox_ReadyOnly.CheckedChanged += checkBox_Refresh_CheckedChanged;
            }
        }

        // Binds the descendant's rows (a list of its own row class, in database order) to the main view
        // To call in the Form Load, after formLoad()
        protected void bindMainView(System.Collections.IList viewData)
        {
            m_DatabaseViewData = viewData.Cast<MainViewDataTemplate>().ToList();
            m_DGV_MainView.DataSource = viewData;

            adjustColumnOrder(m_DGV_MainView);

            // Mono makes the columns generated from a plain list read-only
            m_DGV_MainView.Columns[m_Column_Selected].ReadOnly = false;
            m_DGV_MainView.Columns[m_Column_Completed].ReadOnly = false;
            m_DGV_MainView.Columns[m_Column_Hide].ReadOnly = false;

            refreshMainView(isShowReadyOnly(), true);
        }

        protected bool isShowReadyOnly()
        {
            return (m_CheckBox_ReadyOnly != null) && m_CheckBox_ReadyOnly.Checked;
        }

        // A view filter or a bonus changed: the rows shown and the costs follow
        protected void checkBox_Refresh_CheckedChanged(Object sender, EventArgs e)
        {
            refreshMainView(isShowReadyOnly(), false);
        }

        // Adjust the column order of the data grid view so that the Selected is displayed first, Completed and Hide last
        protected void adjustColumnOrder(DataGridView view)
        {
            // Assumes the grid has one column bound to each of Selected, Completed and Hide; a
            // missing one leaves its index field at its prior value, 0 by default.
            int displayMax = view.ColumnCount;
            int displayOrder = 1;
            for (int index = 0; index < displayMax; index++)
            {
                if (view.Columns[index].DataPropertyName == "Selected")
                {
                    view.Columns[index].DisplayIndex = 0;
                    m_Column_Selected = index;
                }
                else if (view.Columns[index].DataPropertyName == "Completed")
                {
                    view.Columns[index].DisplayIndex = displayMax - 2;
                    m_Column_Completed = index;
                }
                else if (view.Columns[index].DataPropertyName == "Hide")
                {
                    view.Columns[index].DisplayIndex = displayMax - 1;
                    m_Column_Hide = index;
                } else
                {
                    view.Columns[index].DisplayIndex = displayOrder;
                    displayOrder++;
                }
            }
        }

        // Returns -1 if there is no visible rows
        // Currently always gets next row
        private int findNextVisibleRow(int currentRow)
        {
            // Past the current row
            for (int row = currentRow + 1; row < m_DGV_MainView.Rows.Count; row++)
                if (m_DGV_MainView.Rows[row].Visible)
                    return row;

            // Prior to the row
            for (int row = currentRow - 1; row >= 0; row--)
                if (m_DGV_MainView.Rows[row].Visible)
                    return row;

            // Not found
            return -1;
        }

        // Uses a currency manager for work around, but you should already have a current one
        // This is assumed to be called within a Suspend Binding / ResumeBinding block
        //
        // NOTE: The data display IS NOT UPDATED (could not get it to happen fast enough in rapid succession)
        protected void setRowVisibleProperty(CurrencyManager cm, int row, bool bNewVisibleState)
        {
            // Do not allow marking row not visible if all rows will be
            // not visible (some code does not currently deal with this condition well)
            // Don't allow selection of rows that are not visible

            int updatedRow = row;
            
            // Off and we are the selected row
            if (!bNewVisibleState && cm.Position == row)
            {
                // With one row or none there is nothing else to move to, so the row is left
                // visible and the position unchanged.
                if (m_DGV_MainView.Rows.Count <= 1)
                {
                    // Last row, don't hide, don't change position
                    updatedRow = -1;
                }
                else
                {
                    // Moving the currency position off the row before hiding it keeps the current
                    // row visible; if no other visible row exists, updatedRow stays -1 and the row
                    // is not hidden.
                    updatedRow = findNextVisibleRow(cm.Position);

                    if (updatedRow != -1)
                    {
                        cm.Position = updatedRow;
                    }
                }
            }

            // The row passed in is changed, not updatedRow, which only says whether a change is
            // allowed; rows that are not the current position always pass.
            if (updatedRow >= 0)
            {
                // Set the visible property for the actual row we are changing
                // (rather than update operation, which may discover different rows to use)
                m_DGV_MainView.Rows[row].Visible = bNewVisibleState;
            }
        }

        /// <summary>
        /// The base returns false for every entry, so without an override refreshMainView hides
        /// every row it is allowed to hide.
        /// </summary>
        protected virtual bool isDisplayEntry(DatabaseEntry baseEntry)
        {
            // False currently causes nothing to be selected, which causes exceptions except in refreshAmountViewable
            return false;
        }

        public CostDatabase.TotalCost calculateTotalCost(CostDatabase costDatabase, List<MainViewDataTemplate> mainViewData, bool bSumOnlySelected)
        {
            // Gather totals

            CostDatabase.TotalCost totalCost = costDatabase.createTotalCost();

            for (int row = 0; row < mainViewData.Count; row++)
            {
                MainViewDataTemplate data = mainViewData[row];

                bool bAdd = false;

                // Completed entries never count toward a total, in either display mode.
                if (!data.Completed)
                {
                    // In Selected mode a selected entry counts even while its row is hidden.
                    if (bSumOnlySelected)
                    {
                        if (data.Selected)
                        {
                            bAdd = true;
                        }
                    }
                    else
                    {
                        // Visibility is read from the grid by list index, so mainViewData must be
                        // in the same order as the grid rows; this path also needs m_DGV_MainView
                        // even when another list is passed.
                        if (m_DGV_MainView.Rows[row].Visible)
                        {
                            bAdd = true;
                        }
                    }
                }

                if (bAdd)
                {
                    DatabaseEntry entry = data.getDatabaseEntry();

                    totalCost.addCost(entry.getCost());
                    totalCost.addDuration(entry.getDuration());
                    totalCost.addPowerIncrease(entry.getPowerIncrease());
                }
            }

            return totalCost;
        }

        // Called after the main view is refreshed

        protected virtual void updateCalculations()
        {
            // Descendants refresh their bonuses first, then call this
            refreshSummaryViews();

            // With no rows nothing is selected
            if (m_DatabaseViewData.Count > 0)
            {
                updateSelectionDescription(getSelectedEntry());
            }
        }

        // Assumes prerequisites have been entirely verified
        // Can be called within a formLoad after initialization of the data structures

        protected void refreshSummaryViews()
        {
            CostDatabase.TotalCost totalCost;

            int selection = m_SummaryCostSelection.SelectedIndex;
            // Any index other than eViewable, including -1 with no selection, sums selected
            // entries.
            if (selection == (int)eDisplayCostSelection.eViewable)
            {
                totalCost = calculateTotalCost(m_CostDatabase, m_DatabaseViewData, false);
            } else
            {
                // Sum only selected
                totalCost = calculateTotalCost(m_CostDatabase, m_DatabaseViewData, true);
            }
            
            // Duration and power labels may be absent in a descendant, but the entry count label
            // is required.
            if (m_LabelSummaryDuration != null)
            {
                m_LabelSummaryDuration.Text = utility.durationToString(totalCost.duration());
            }

            if (m_LabelSummaryPower != null)
            {
                // "{0:n0}" groups thousands with no decimals, so 1234567 shows as 1,234,567 in an
                // en-US culture.
                m_LabelSummaryPower.Text = string.Format("{0:n0}", totalCost.powerIncrease());
            }
            
            m_LabelSummaryEntryCount.Text = string.Format("{0} entries", totalCost.entryCount());

            // Show

            utility.displayTotalCost(m_DGV_SummaryResources, m_DGV_SummaryMaterials, m_DGV_SummarySpecialty, totalCost);
        }

        protected virtual void refreshMainView(bool bShowReadyOnly, bool bResetPosition)
        {
            // Recalculate display side

            CurrencyManager cm = (CurrencyManager)m_DGV_MainView.BindingContext[m_DGV_MainView.DataSource];
            cm.SuspendBinding();

            for (int loop = 0; loop < m_DatabaseViewData.Count; loop++)
            {
                DatabaseEntry baseEntry = m_DatabaseViewData[loop].getDatabaseEntry();
                bool bVisible = isDisplayEntry(baseEntry);

                String name = baseEntry.getName();

                // Ready-only mode can only hide more rows; it never shows a row that
                // isDisplayEntry rejected.
                bVisible &= (!bShowReadyOnly || baseEntry.isReady());

                // Set style

                setRowDisplayState(loop);
                // Runs inside the Suspend/ResumeBinding block so the currency position can be
                // moved off a row being hidden without rebinding on each row.
                setRowVisibleProperty(cm, loop, bVisible);
            }

            cm.ResumeBinding();

            // Position is reset only after binding resumes because selectFirstVisibleRow sets the
            // currency position.
            if (bResetPosition)
            {
                // Select current first valid row
                selectFirstVisibleRow();
            }

            // Update selected items
            updateCalculations();

            // refresh frequently fails due to Combobox items.count somehow ends up being 0 unexpectedly
            // This could be a timing issue (it would freeze without any exception and without using try/catch)
            m_DGV_MainView.Refresh();
        }

        // These always take data from databaseEntry, and update the display as needed

        // Virtual - checkbox on primary data grid that results in the visibility of the row selected, assumes selected cell is correct cell
        protected virtual void checkbox_HideEntry(int rowSelected, int columnSelected, bool bChecked)
        {
            CurrencyManager cm = (CurrencyManager)m_DGV_MainView.BindingContext[m_DGV_MainView.DataSource];

            DatabaseEntry databaseEntry = m_DatabaseViewData[rowSelected].getDatabaseEntry();
            bool bVisible = isDisplayEntry(databaseEntry);

            // If the entry stays visible, display will not be changed

            if (!bVisible)
            {
                cm.SuspendBinding();
                setRowVisibleProperty(cm, rowSelected, bVisible);
                cm.ResumeBinding();
            }

            refreshSummaryViews();
        }

        // Virtual - checkbox on primary data grid that results in the ready/selected state of the row, assumes selected cell is correct cell
        protected virtual void checkbox_SelectedEntry(int rowSelected, int columnSelected, bool bChecked)
        {
            refreshSummaryViews();
        }

        // No point in H&T items, should be overriden
        protected virtual void completePriorLevels(DatabaseEntry currentEntry, CurrencyManager cm, int row, int columnSelected)
        {
            // And the prior levels are complete (and if necessary in the list, they are made visibile)
            while (row > 0)
            {
                row--;

                DatabaseEntry prevLevelEntry = m_DatabaseViewData[row].getDatabaseEntry();

                // If that level is already completed, then we are done
                if (prevLevelEntry.Completed)
                {
                    break;
                }

                // If the prior level is not the same name, then we are done
                if (prevLevelEntry.getName() != currentEntry.getName())
                {
                    break;
                }

                completeRow(cm, row, columnSelected);
            }
        }

        // Marks a prior level's row complete
        protected void completeRow(CurrencyManager cm, int row, int columnSelected)
        {
            DatabaseEntry prevLevelEntry = m_DatabaseViewData[row].getDatabaseEntry();

            // Fix this level as complete
            prevLevelEntry.Completed = true;

            // Set the ready/complete checkbox
            ((DataGridViewCheckBoxCell)m_DGV_MainView.Rows[row].Cells[columnSelected]).Value = true;

            // And the previous level display visibility
            bool bVisible = isDisplayEntry(prevLevelEntry);
            setRowVisibleProperty(cm, row, bVisible);

            // Fix color
            setRowDisplayState(row);
        }

        // Virtual - checkbox on primary data grid that results in the completed state of the row, assumes selected cell is correct cell
        protected virtual void checkbox_CompletedEntry(int rowSelected, int columnSelected, bool bChecked)
        {
            // Unchecking Completed does not un-complete earlier levels; only the row's style and
            // totals are updated.
            if (bChecked)
            {
                CurrencyManager cm = (CurrencyManager)m_DGV_MainView.BindingContext[m_DGV_MainView.DataSource];

                DatabaseEntry databaseEntry = m_DatabaseViewData[rowSelected].getDatabaseEntry();
                bool bVisible = isDisplayEntry(databaseEntry);
                // This call is made outside a suspend block, unlike the prior-level updates that
                // follow.
                setRowVisibleProperty(cm, rowSelected, bVisible);

                // And the prior levels are complete (and if necessary in the list, they are made visibile)
                cm.SuspendBinding();
                completePriorLevels(databaseEntry, cm, rowSelected, columnSelected);
                cm.ResumeBinding();

                m_DGV_MainView.Invalidate();
            }

            // Fix color of the row, if it wasn't done above in the completepPriorLevels
            setRowDisplayState(rowSelected);

            refreshSummaryViews();
        }

        // --- For on-screen and icon completed entries
        protected void setRowDisplayState(int row)
        {
            MainViewDataTemplate viewData = m_DatabaseViewData[row];

            DataGridViewCellStyle dgvCellStyle;

            if (viewData.Completed)
            {
                dgvCellStyle = m_StyleCompleted[1];
            }
            else
            {
                // Italics as uncaped
                dgvCellStyle = m_StyleReady[viewData.getDatabaseEntry().isReady() ? 1 : 0];
            }

            setRowDisplayState(row, dgvCellStyle);
        }

        // Color fix for completed (or not) on a row, assumes all items in the row need to be updated
        protected void setRowDisplayState(int row, DataGridViewCellStyle style)
        {
            DataGridView dataGridView = m_DGV_MainView;

            // Don't change style of checkboxes
            for (int curColumn = 0; curColumn < dataGridView.ColumnCount; curColumn++)
            {
                // The checkbox columns keep their own style so they are not struck through or
                // italicised.
                if (curColumn != m_Column_Selected && curColumn != m_Column_Completed && curColumn != m_Column_Hide)
                {
                    dataGridView.Rows[row].Cells[curColumn].Style = style;
                }
            }
        }

        // Should be ok to call without checkbox clicked (just go action nothing)
        // This will fail within this routine because of databaseEntryFromRow having more items
        // but that shouldn't matter because it should currently not be referenced virtually
        //
        // Since MainView doesn't control being invalid, we don't care

        private void dataGridView_MainView_CellContentClick(Object sender, DataGridViewCellEventArgs e)
        {
            // We process some cell content clicks here, but only the checkboxes
            if (e.RowIndex < 0)
            {
                return;
            }

            if (e.ColumnIndex != m_Column_Selected && e.ColumnIndex != m_Column_Completed && e.ColumnIndex != m_Column_Hide)
            {
                return;
            }

            // Commits the pending checkbox edit so the cell value, and the bound entry, reflect
            // this click before it is read.
            m_DGV_MainView.CommitEdit(DataGridViewDataErrorContexts.Commit);

            bool bChecked = (bool)((DataGridViewCheckBoxCell)m_DGV_MainView.Rows[e.RowIndex].Cells[e.ColumnIndex]).Value;
            
            if (e.ColumnIndex == m_Column_Hide)
            {
                // Virtual derived effect
                checkbox_HideEntry(e.RowIndex, e.ColumnIndex, bChecked);
            }
            else if (e.ColumnIndex == m_Column_Selected)
            {
                // Virtual derived effect
                checkbox_SelectedEntry(e.RowIndex, e.ColumnIndex, bChecked);
            }
            else if (e.ColumnIndex == m_Column_Completed)
            {
                // Virtual derived effect
                checkbox_CompletedEntry(e.RowIndex, e.ColumnIndex, bChecked);

                // Going to put this here temporarily because I can't think of a good way to trigger the update otherwise
                // This is unneeded for some derived classes but any effected and not fixed will be caught by the RevalidateReady
                revalidateReady();
            }
        }

        private void dataGridView_MainView_SelectionChanged(Object sender, EventArgs e)
        {
            // Selected rows only, not individual entries (about 400 ms versus the specific cell i was trying to get)
            if (m_DGV_MainView.SelectedCells.Count > 0)
            {
                int rowSelected = m_DGV_MainView.SelectedCells[0].RowIndex;
                selectedRowChange(rowSelected);
            }
        }

        private void comboBox_SummaryCostSelection_SelectedIndexChanged(Object sender, EventArgs e)
        {
            refreshSummaryViews();
        }

        // This virtual routine gets called during the initial form loading, after that it should not methodically need a re-loading
        protected virtual void revalidateReady()
        {
            // Entries completed at start have no requirement list until their Completed tick is removed
            ResearchDatabase.m_ResearchDatabase.buildRequirements();
            BuildingDatabase.m_BuildingDatabase.buildRequirements();

            ResearchDatabase.m_ResearchDatabase.validateReady();

            BuildingDatabase.m_BuildingDatabase.validateReady();

            // Ready styling, the ready-only view and the costs follow the new state
            refreshMainView(isShowReadyOnly(), false);
        }

        // Should be done within a Currency Manager Suspend/ResumeBinding
        // assumed is in initialize or formLoad 
        // if your Data Grid View is not sorted into same order as your databaseEntries
        // you will have to redefine this method to work correctly
        protected virtual void selectFirstVisibleRow()
        {
            // Some row stays visible while the list holds entries, so the loop ends at the row
            // count only for an empty list, which has nothing to select.
            int row = 0;

            foreach (DataGridViewRow dgvRow in m_DGV_MainView.Rows)
            {
                // If current row is "Visible = true" then we will gladly select it
                if (dgvRow.Visible)
                {
                    break;
                }

                row++;
            }

            if (row == m_DGV_MainView.Rows.Count)
            {
                return;
            }

            // Select current first valid row
            CurrencyManager cm = (CurrencyManager)m_DGV_MainView.BindingContext[m_DGV_MainView.DataSource];
            // Relies on the grid rows being in the same order as m_DatabaseViewData, since the row
            // index is used as the list position.
            cm.Position = row; // Very slow!

            // Cell does not get selected whatsoever
            selectedRowChange(row);
        }

        protected DatabaseEntry getSelectedEntry()
        {
            // Descendant is needed to implement what to do if nothing is selected
            // NOTE: We assume form is initialized properly (no valid check)

            CurrencyManager cm = (CurrencyManager)m_DGV_MainView.BindingContext[m_DGV_MainView.DataSource];
            // Assumes a valid current position; with an empty list Position is -1, so callers check
            // for rows first.
            return m_DatabaseViewData[cm.Position].getDatabaseEntry();
        }

        // Shows the prerequisite plan of the selected entry in the description, one line per entry indented by its depth
        protected void button_Plan_Click(Object sender, EventArgs e)
        {
            // With no rows nothing is selected
            if (m_DatabaseViewData.Count == 0)
            {
                return;
            }

            String text = "";

            foreach (DatabaseTreeNode node in getSelectedEntry().buildPlan())
            {
                text += String.Format("{0}{1} Level {2}", new String(' ', (node.Depth - 1) * 4), node.Entry.getName(), node.Entry.getLevel()) + Environment.NewLine;
            }

            m_TextBox_Description.Text = text;
        }

        // A change in the selected row, or some other event that notes the currently selected / Edited entry was changed (such as ready / validate)
        protected virtual void selectedRowChange(int updatedRow)
        {
            updateSelectionDescription(m_DatabaseViewData[updatedRow].getDatabaseEntry());

            m_DGV_MainView.Rows[updatedRow].Selected = true;
        }

        protected virtual void updateSelectionDescription(DatabaseEntry entry)
        {
            m_TextBox_Description.Text = entry.getDescription();

            // The entry's raw cost array is passed through, so its layout must match what
            // m_CostDatabase expects when displayed.
            ulong[] cost = entry.getCost().getCost();
            utility.displayTotalCost(m_DGV_DescriptionCost, m_CostDatabase, cost);
        }
    }
}
