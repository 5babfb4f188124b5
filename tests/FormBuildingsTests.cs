/*
 * Drives FormBuildings through the PlannerTest helpers against the bundled data set. The first
 * test ticks grid cells and checkboxes. It checks that completing a level pulls in its lower
 * levels, that the italic first cell follows unmet requirements, and that the ready-only,
 * selected-only and hidden filters change what shows. The second test sets database flags before
 * opening each window, so the second window reflects research completed in between. It then checks
 * summary totals and durations against known base costs.
 */
using System.Windows.Forms;
using Xunit;

namespace GaltaLia.Tests
{
    public class FormBuildingsTests : PlannerTest
    {
        [Fact]
        public void CompletedReadinessSelectedAndHiddenChangeTheView()
        {
            using (FormBuildings form = open<FormBuildings>())
            {
                Assert.Equal(13, entryCount(form));

                click(form, row(form, "Operations", 3), "Completed");
                Assert.True(BuildingDatabase.m_BuildingDatabase.findLevelUsingName("Operations", 1).Completed);
                Assert.True(BuildingDatabase.m_BuildingDatabase.findLevelUsingName("Operations", 2).Completed);
                // Completing Operations 3 also completes levels 1 and 2, so three entries leave
                // the count: 13 minus 3 is 10.
                Assert.Equal(10, entryCount(form));

                // Operations 4 also needs R&D Department 3
                Assert.True(grid(form).Rows[row(form, "Operations", 4)].Cells[0].Style.Font.Italic);
                click(form, row(form, "R&D Department", 3), "Completed");
                Assert.False(grid(form).Rows[row(form, "Operations", 4)].Cells[0].Style.Font.Italic);
                check(form, "checkBox_ReadyOnly", true);
                Assert.True(visible(form, "Operations", 4));
                Assert.False(visible(form, "Astronautics Studio", 3));
                check(form, "checkBox_ReadyOnly", false);

                // Shipyard 1: 350 seconds, 30 power
                click(form, row(form, "Shipyard", 1), "Selected");
                showSelected(form);
                Assert.Equal(1, entryCount(form));
                // 350 seconds is 5 minutes 50 seconds, yet the label shows 05 mins, so leftover
                // seconds are dropped rather than rounded up.
                Assert.Equal("05 mins", find<Label>(form, "label_SummaryDuration").Text);
                Assert.Equal("30", find<Label>(form, "label_SummaryPower").Text);

                click(form, row(form, "Shipyard", 2), "Hide");
                Assert.False(visible(form, "Shipyard", 2));
                check(form, "checkBox_ShowHidden", true);
                Assert.True(visible(form, "Shipyard", 2));
            }
        }

        [Fact]
        public void CompletedResearchAndZonesLowerTheCosts()
        {
            // Operations 2: 1,000 parsteel, 20 ore, 600 seconds
            BuildingDatabase.m_BuildingDatabase.findLevelUsingName("Operations", 2).Selected = true;
            // This first window shows the base costs. The second one, opened after the two
            // research flags are set, shows their effect.
            using (FormBuildings form = open<FormBuildings>())
            {
                showSelected(form);
                Assert.Equal(1000, total(form, "dataGridView_SummaryResources", "parsteel"));
                Assert.Equal(20, total(form, "dataGridView_SummaryMaterials", "common 1* ore"));
            }

            ResearchDatabase.m_ResearchDatabase.findEntryUsingName("Efficient Construction", 1).Completed = true;
            ResearchDatabase.m_ResearchDatabase.findEntryUsingName("Building Efficiency", 1).Completed = true;
            using (FormBuildings form = open<FormBuildings>())
            {
                showSelected(form);
                // Together the two completed research entries take parsteel from 1,000 to 870 and
                // ore from 20 to 18.
                Assert.Equal(870, total(form, "dataGridView_SummaryResources", "parsteel"));
                Assert.Equal(18, total(form, "dataGridView_SummaryMaterials", "common 1* ore"));

                check(form, "checkBox_ConstructionEfficiencyZone", true);
                Assert.Equal(645, total(form, "dataGridView_SummaryResources", "parsteel"));

                // 600 seconds is 10 minutes, and the speed zone brings the label down to 05 mins.
                Assert.Equal("10 mins", find<Label>(form, "label_SummaryDuration").Text);
                check(form, "checkBox_ConstructionSpeedZone", true);
                Assert.Equal("05 mins", find<Label>(form, "label_SummaryDuration").Text);
            }
        }
    }
}
