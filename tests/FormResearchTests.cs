/*
 * Covers FormResearch and the research CSV export against the bundled data set. The first test
 * checks completion of lower levels, requirement marking, the ready-only, selected-only and
 * category filters, and hiding. The second completes every R&D Department level before opening the
 * form, then checks that completed research and the zone boxes lower the parsteel cost and the
 * duration. The third writes the whole research list to a temporary file and checks that the
 * columns line up.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GaltaLia.Tests
{
    public class FormResearchTests : PlannerTest
    {
        [Fact]
        public void CompletedSelectedCategoryAndHiddenChangeTheView()
        {
            using (FormResearch form = open<FormResearch>())
            {
                Assert.Equal(17, entryCount(form));
                Assert.True(grid(form).Rows[row(form, "Prime Research Speed", 1)].Cells[0].Style.Font.Italic);

                click(form, row(form, "Research Optimization", 3), "Completed");
                Assert.True(ResearchDatabase.m_ResearchDatabase.findEntryUsingName("Research Optimization", 1).Completed);
                Assert.True(ResearchDatabase.m_ResearchDatabase.findEntryUsingName("Research Optimization", 2).Completed);
                // Research Optimization 3 pulls in levels 1 and 2, so 17 entries become 14.
                Assert.Equal(14, entryCount(form));

                // Prime Research Speed 1 needs only Research Optimization 1
                Assert.False(grid(form).Rows[row(form, "Prime Research Speed", 1)].Cells[0].Style.Font.Italic);
                check(form, "checkBox_ReadyOnly", true);
                // Ready-only keeps level 1, whose single requirement is now completed, and drops
                // level 2.
                Assert.True(visible(form, "Prime Research Speed", 1));
                Assert.False(visible(form, "Prime Research Speed", 2));
                check(form, "checkBox_ReadyOnly", false);

                click(form, row(form, "Pure Tritanium", 1), "Selected");
                showSelected(form);
                Assert.Equal(1, entryCount(form));

                find<ComboBox>(form, "comboBox_Category").SelectedItem = "Military";
                Assert.All(grid(form).Rows.Cast<DataGridViewRow>().Where(r => r.Visible), r => Assert.Equal("Military", r.Cells["Category"].Value));
                Assert.Equal(7, grid(form).Rows.Cast<DataGridViewRow>().Count(r => r.Visible));

                click(form, row(form, "Hull Reinforcement", 2), "Hide");
                Assert.False(visible(form, "Hull Reinforcement", 2));
                check(form, "checkBox_ShowHidden", true);
                Assert.True(visible(form, "Hull Reinforcement", 2));
            }
        }

        [Fact]
        public void CompletedResearchBuildingLevelsAndZonesLowerTheCosts()
        {
            // R&D Department 3 speeds research up by 5%
            foreach (BuildingDatabase.BuildingLevel level in BuildingDatabase.m_BuildingDatabase.findLevelUsingFileName("rd_department.json"))
            {
                level.Completed = true;
            }

            using (FormResearch form = open<FormResearch>())
            {
                // 1,500 parsteel, 900 seconds
                click(form, row(form, "Prime Research Speed", 1), "Selected");
                showSelected(form);
                Assert.Equal(1500, total(form, "dataGridView_SummaryResources", "parsteel"));
                // 900 seconds less 5% is 855 seconds, which is 14 minutes 15 seconds, shown as 14
                // mins.
                Assert.Equal("14 mins", find<Label>(form, "label_SummaryDuration").Text);

                click(form, row(form, "Research Optimization", 1), "Completed");
                // Completing Research Optimization 1 changes the cost of the already selected
                // entry at once: 1,500 parsteel becomes 1,364.
                Assert.Equal(1364, total(form, "dataGridView_SummaryResources", "parsteel"));

                check(form, "checkBox_ResearchEfficiencyZone", true);
                Assert.Equal(1000, total(form, "dataGridView_SummaryResources", "parsteel"));

                check(form, "checkBox_ResearchSpeedZone", true);
                Assert.Equal("08 mins", find<Label>(form, "label_SummaryDuration").Text);
            }
        }

        [Fact]
        public void ExportedCsvHasEveryValueUnderItsHeader()
        {
            string fileName = Path.GetTempFileName();
            ResearchDatabase.m_ResearchDatabase.writeToCSV(fileName);
            string[][] lines = File.ReadAllLines(fileName).Select(l => l.Split(',')).ToArray();
            // The file is read back and deleted before any assertion runs, so a failing assertion
            // leaves no temporary file behind.
            File.Delete(fileName);

            string[] header = lines[0].Select(h => h.Trim()).ToArray();
            // The 18 lines are the header plus one line per research entry, matching the 17
            // entries the form lists.
            Assert.Equal(18, lines.Length);
            // Lines are split on plain commas, so a value containing a comma would shift the
            // columns and fail this check.
            Assert.All(lines, l => Assert.Equal(header.Length, l.Length));

            // First row: Fleet, Pure Tritanium 1, 800 tritanium
            string[] first = lines[1];
            // Columns are found by header name, so the check holds whatever the column order. The
            // first data row has an empty Group.
            Assert.Equal("", first[System.Array.IndexOf(header, "Group")]);
            Assert.Equal("1", first[System.Array.IndexOf(header, "Ops Level")]);
            Assert.Equal("800", first[System.Array.IndexOf(header, "tritanium")]);
        }
    }
}
