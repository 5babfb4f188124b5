/*
 * Drives the research form end to end. Each test marks progress, saves it to its own progress file
 * and reloads through the base class so the form starts from that saved state. It then selects or
 * unticks a row and compares the plan text with an exact expected listing.
 */
using System;
using Xunit;

namespace GaltaLia.Tests
{
    public class PlanTests : PlannerTest
    {
        /// <summary>
        /// Presses the Plan button and reads the description box, turning each Environment.NewLine
        /// into \n so the expected strings can use \n alone.
        /// </summary>
        private static string plan(FormResearch form)
        {
            find<System.Windows.Forms.Button>(form, "button_Plan").PerformClick();
            return find<System.Windows.Forms.TextBox>(form, "textBox_Description").Text.Replace(Environment.NewLine, "\n");
        }

        [Fact]
        public void PlanListsMissingPrerequisitesBeforeWhatNeedsThem()
        {
            // Operations 1 is done, so the plan starts from Operations 2. Each prerequisite is
            // listed before what needs it and indented four spaces deeper.
            BuildingDatabase.m_BuildingDatabase.findLevelUsingName("Operations", 1).Completed = true;
            UserData.save(m_ProgressFile);
            load();

            using (FormResearch form = open<FormResearch>())
            {
                select(form, row(form, "Building Efficiency", 2));

                Assert.Equal(
                    "                    R&D Department Level 1\n" +
                    "                Operations Level 2\n" +
                    "            Efficient Construction Level 1\n" +
                    "            Research Optimization Level 1\n" +
                    "        Efficient Construction Level 2\n" +
                    "    Building Efficiency Level 1\n" +
                    "            R&D Department Level 2\n" +
                    "        Operations Level 3\n" +
                    "        R&D Department Level 3\n" +
                    "    Operations Level 4\n" +
                    "Building Efficiency Level 2\n", plan(form));
            }
        }

        [Fact]
        public void PlanOfALevelCompletedAtStartThenUntickedListsItsPrerequisites()
        {
            ResearchDatabase.m_ResearchDatabase.findEntryUsingName("Research Optimization", 1).Completed = true;
            UserData.save(m_ProgressFile);
            load();

            using (FormResearch form = open<FormResearch>())
            {
                // Research Optimization 1 was completed when the form opened, and unticking it
                // must bring back its own prerequisites in the plan.
                click(form, row(form, "Research Optimization", 1), "Completed");

                Assert.Equal(
                    "        Operations Level 1\n" +
                    "    R&D Department Level 1\n" +
                    "Research Optimization Level 1\n", plan(form));
            }
        }
    }
}
