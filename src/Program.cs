using System;
using System.Windows.Forms;

namespace GaltaLia
{
    public static class Program
    {
        // Saved progress (selected, completed and hidden flags), read at start and written on close
        public const string m_UserDataFileName = ".\\appdata\\userData.json";

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            loadDatabases(m_UserDataFileName);

            Application.Run(new FormMain());

            UserData.save(m_UserDataFileName);
        }

        // Reads data\ and the saved progress; the order is the one the databases need
        public static void loadDatabases(string userDataFileName)
        {
            // Each constructor registers its cost descriptions, so every entry made by
            // finalizeSetup is sized to the whole description list
            ResearchDatabase.initialize(new CostDatabase());
            BuildingDatabase.initialize(new CostDatabase());
            ShipDatabase.initialize(new CostDatabase());

            ResearchDatabase.m_ResearchDatabase.finalizeSetup();
            BuildingDatabase.m_BuildingDatabase.finalizeSetup();
            ShipDatabase.m_ShipDatabase.finalizeSetup();

            UserData.restore(userDataFileName);
            ResearchDatabase.m_ResearchDatabase.maxCompleteAll();
            BuildingDatabase.m_BuildingDatabase.maxCompleteAll();

            // Requirements look names up in both databases, so both are finalized first
            ResearchDatabase.m_ResearchDatabase.buildRequirements();
            BuildingDatabase.m_BuildingDatabase.buildRequirements();

            ResearchDatabase.updateRequiredOpsLevel_Pass1();
            BuildingDatabase.updateRequiredOpsLevel_Pass1();
            ResearchDatabase.updateRequiredOpsLevel_Pass2();
            BuildingDatabase.updateRequiredOpsLevel_Pass2();

            ResearchDatabase.m_ResearchDatabase.validateReady();
            BuildingDatabase.m_BuildingDatabase.validateReady();
        }
    }
}
