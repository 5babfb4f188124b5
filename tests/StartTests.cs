/*
 * Checks the start of a run against the data folder: the counts and derived values read from it,
 * and the readiness of levels in a fresh start. It also checks that completion, hidden and
 * selected flags saved with UserData.save come back after load(). Saved rows naming data that is
 * no longer loaded are dropped.
 */
using System.IO;
using Xunit;

namespace GaltaLia.Tests
{
    public class StartTests : PlannerTest
    {
        [Fact]
        public void LoadReadsDataAndComputesOpsLevelsAndReadiness()
        {
            // These counts follow the files under data, so adding or removing entries there
            // changes them.
            Assert.Equal(17, ResearchDatabase.m_ResearchDatabase.getResearchList().Count);
            Assert.Equal(13, BuildingDatabase.m_BuildingDatabase.getLevels().Count);
            Assert.Equal(17, ShipDatabase.m_ShipDatabase.getComponentList().Count);
            Assert.Equal("Economy", ResearchDatabase.m_ResearchDatabase.findEntryUsingName("Research Optimization", 1).Category);

            // Building Efficiency 2 needs Operations 4; level 2 of Prime Research Speed needs R&D Department 3 (Operations 3)
            Assert.Equal(4, ResearchDatabase.m_ResearchDatabase.findEntryUsingName("Building Efficiency", 2).RequiredOpsLevel);
            Assert.Equal(3, ResearchDatabase.m_ResearchDatabase.findEntryUsingName("Prime Research Speed", 2).RequiredOpsLevel);

            Assert.True(BuildingDatabase.m_BuildingDatabase.findLevelUsingName("Operations", 1).isReady());
            // In a fresh start nothing is completed, so Operations 2 waits on Operations 1, and
            // Research Optimization 1 waits on the levels the plan test lists for it.
            Assert.False(BuildingDatabase.m_BuildingDatabase.findLevelUsingName("Operations", 2).isReady());
            Assert.False(ResearchDatabase.m_ResearchDatabase.findEntryUsingName("Research Optimization", 1).isReady());
        }

        [Fact]
        public void ProgressIsKeptAcrossRuns()
        {
            // Only level 2 is ticked. The reload fills in level 1 but must not extend completion
            // upward to level 3.
            ResearchDatabase.m_ResearchDatabase.findEntryUsingName("Research Optimization", 2).Completed = true;
            BuildingDatabase.m_BuildingDatabase.findLevelUsingName("Shipyard", 2).Hidden = true;
            ShipDatabase.m_ShipDatabase.getComponentList()[0].Selected = true;
            ShipDatabase.m_ShipDatabase.getShipList()[0].Hidden = true;
            UserData.save(m_ProgressFile);

            load();

            // Lower levels of a completed level count as completed
            Assert.True(ResearchDatabase.m_ResearchDatabase.findEntryUsingName("Research Optimization", 1).Completed);
            Assert.True(ResearchDatabase.m_ResearchDatabase.findEntryUsingName("Research Optimization", 2).Completed);
            Assert.False(ResearchDatabase.m_ResearchDatabase.findEntryUsingName("Research Optimization", 3).Completed);
            Assert.True(BuildingDatabase.m_BuildingDatabase.findLevelUsingName("Shipyard", 2).Hidden);
            Assert.True(ShipDatabase.m_ShipDatabase.getComponentList()[0].Selected);
            Assert.True(ShipDatabase.m_ShipDatabase.getShipList()[0].Hidden);
        }

        [Fact]
        public void SavedRowsThatTheDataNoLongerHoldsAreSkipped()
        {
            BuildingDatabase.m_BuildingDatabase.findLevelUsingName("Operations", 1).Completed = true;
            BuildingDatabase.m_BuildingDatabase.findLevelUsingName("Shipyard", 1).Completed = true;
            UserData.save(m_ProgressFile);
            // Rewrites the saved names operations.json and raven.json to one the load does not
            // match. As a result Operations 1 loses its completion, while Shipyard 1 keeps it.
            File.WriteAllText(m_ProgressFile, File.ReadAllText(m_ProgressFile).Replace("operations.json", "gone.json").Replace("raven.json", "gone.json"));

            load();

            Assert.False(BuildingDatabase.m_BuildingDatabase.findLevelUsingName("Operations", 1).Completed);
            Assert.True(BuildingDatabase.m_BuildingDatabase.findLevelUsingName("Shipyard", 1).Completed);
        }
    }
}
