/*
 * Exercises FormShips through the PlannerTest helpers, finding rows by the ComponentEntry each
 * grid row is bound to. The tests cover selection and hiding, cost reductions from research and
 * the enhancer, and completion of a ship's lower tiers. They also cover a data folder with no
 * ships, and the ShipFilter dialog, which a timer drives while it is modal. Database flags persist
 * between windows opened within one test, so a later window shows what an earlier one set.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GaltaLia.Tests
{
    public class FormShipsTests : PlannerTest
    {
        private static FormShips.ComponentEntry entry(DataGridViewRow gridRow)
        {
            return (FormShips.ComponentEntry)gridRow.DataBoundItem;
        }

        /// <summary>
        /// All four keys must match, and Single throws when no row or more than one row matches.
        /// The instance number separates components with the same name in one tier.
        /// </summary>
        private static int row(Form form, string ship, int tier, string component, int instance)
        {
            return grid(form).Rows.Cast<DataGridViewRow>().Single(r =>
                entry(r).Ship == ship && entry(r).Tier == tier && entry(r).Component == component && entry(r).Instance == instance).Index;
        }

        [Fact]
        public void ComponentsSelectedHiddenAndBonusesChangeTheView()
        {
            // Raven tier 2 hull: 4,000 parsteel, 800 tritanium
            using (FormShips form = open<FormShips>())
            {
                Assert.Equal(17, entryCount(form));

                click(form, row(form, "Raven", 2, "Hull", 0), "Selected");
                showSelected(form);
                Assert.Equal(1, entryCount(form));
                // Only the hull is selected, so the tritanium total equals its 800.
                Assert.Equal(800, total(form, "dataGridView_SummaryResources", "tritanium"));

                click(form, row(form, "Raven", 2, "Shield", 0), "Hide");
                Assert.False(grid(form).Rows[row(form, "Raven", 2, "Shield", 0)].Visible);
                check(form, "checkBox_ShowHidden", true);
                Assert.True(grid(form).Rows[row(form, "Raven", 2, "Shield", 0)].Visible);
            }

            ResearchDatabase.m_ResearchDatabase.findEntryUsingName("Pure Tritanium", 1).Completed = true;
            // This window reopens with the hull still selected from the first one. Pure Tritanium
            // 1 lowers its tritanium from 800 to 667. The enhancer then lowers it to 533, and
            // parsteel falls from 4,000 to 3,077.
            using (FormShips form = open<FormShips>())
            {
                showSelected(form);
                Assert.Equal(667, total(form, "dataGridView_SummaryResources", "tritanium"));

                check(form, "checkBox_ComponentEfficiencyEnhancer", true);
                Assert.Equal(533, total(form, "dataGridView_SummaryResources", "tritanium"));
                Assert.Equal(3077, total(form, "dataGridView_SummaryResources", "parsteel"));
            }
        }

        [Fact]
        public void CompletingATierCompletesTheLowerTiersOfItsShipOnly()
        {
            using (FormShips form = open<FormShips>())
            {
                click(form, row(form, "Raven", 3, "Weapon", 1), "Completed");

                // Completed: the ticked Raven weapon and every Raven tier-2 component, nothing else
                foreach (ShipDatabase.TierComponent component in ShipDatabase.m_ShipDatabase.getComponentList())
                {
                    bool bRaven = component.getShip().getDescription().ship_name == "Raven";
                    bool bTicked = component.TierNumber == 3 && component.getName() == "Weapon" && component.getInstanceNumber() == 1;
                    Assert.Equal(bRaven && (component.TierNumber == 2 || bTicked), component.Completed);
                }
                // Four entries drop out: the ticked weapon and the Raven tier-2 components. The
                // other Raven tier-3 components stay, since only lower tiers are completed.
                Assert.Equal(17 - 4, entryCount(form));
            }
        }

        [Fact]
        public void AnEmptyShipsFolderOpensAnEmptyWindow()
        {
            // The fresh folder gets a copy of data without data/ships, plus the appdata CSV files.
            // Every other database then loads as usual, while the ships folder exists but is
            // empty.
            string folder = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString());
            foreach (string file in Directory.GetFiles("data", "*", SearchOption.AllDirectories).Concat(Directory.GetFiles("appdata", "*.csv"))
                .Where(f => !f.StartsWith(Path.Combine("data", "ships"))))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, file)));
                File.Copy(file, Path.Combine(folder, file));
            }
            Directory.CreateDirectory(Path.Combine(folder, "data", "ships"));
            Directory.SetCurrentDirectory(folder);
            // The databases are reloaded from the new current folder before the form opens.
            load();

            using (FormShips form = open<FormShips>())
            {
                Assert.Equal(0, entryCount(form));
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ShipFilterListsShipsForTheShipyardAndHidesTheirComponents()
        {
            foreach (BuildingDatabase.BuildingLevel level in BuildingDatabase.m_BuildingDatabase.findLevelUsingFileName("shipyard.json").Take(2))
            {
                level.Completed = true;
            }

            using (FormShips form = open<FormShips>())
            {
                string[] listed = null;
                // ShowDialog blocks this code until the filter closes, but its modal loop still
                // runs Windows Forms timer ticks. So the timer polls for the open dialog, acts on
                // it and closes it. It is stopped before acting so the work runs once, and it must
                // be started before the click that opens the dialog.
                Timer timer = new Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    ShipFilter filter = Application.OpenForms.OfType<ShipFilter>().SingleOrDefault();
                    if (filter == null)
                    {
                        return;
                    }
                    timer.Stop();

                    DataGridView ships = find<DataGridView>(filter, "dataGridView_Ships");
                    listed = ships.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Ship"].Value).ToArray();

                    // The user ticks Hide on the Talon
                    ships.CurrentCell = ships.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Ship"].Value == "Talon").Cells["Hide"];
                    // BeginEdit, the formatted value and EndEdit commit the tick the way a user
                    // edit would, rather than setting the cell value directly.
                    ships.BeginEdit(false);
                    ((DataGridViewCheckBoxCell)ships.CurrentCell).EditingCellFormattedValue = true;
                    ships.EndEdit();

                    find<Button>(filter, "button_Done").PerformClick();
                };
                timer.Start();
                find<Button>(form, "button_FilterShips").PerformClick();
                timer.Dispose();

                Assert.Equal(new[] { "Raven", "Talon" }, listed);
                // Once the dialog has closed, every Talon row is hidden and every other row shows.
                Assert.All(grid(form).Rows.Cast<DataGridViewRow>(), r => Assert.Equal(entry(r).Ship != "Talon", r.Visible));
            }

            using (ShipFilter filter = new ShipFilter(ShipDatabase.m_ShipDatabase, 0))
            {
                filter.Show();
                Assert.Equal(3, find<DataGridView>(filter, "dataGridView_Ships").Rows.Count);

                // Hide all and Show all change Hidden on every ship in the database directly,
                // without Done being clicked.
                find<Button>(filter, "button_HideAll").PerformClick();
                Assert.All(ShipDatabase.m_ShipDatabase.getShipList(), ship => Assert.True(ship.Hidden));
                find<Button>(filter, "button_ShowAll").PerformClick();
                Assert.All(ShipDatabase.m_ShipDatabase.getShipList(), ship => Assert.False(ship.Hidden));
            }
        }
    }
}
