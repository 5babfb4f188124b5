/*
 * Saves and restores user state for the ship, research and building databases as one JSON object
 * with one property per database. Reading and writing go through the static instance on each
 * database class.
 */
using System.IO;
using System.Text.Json;

namespace GaltaLia
{
    public class UserData
    {
        public ResearchDatabase.UserData_V1 researchDatabase_V1 { get; set; }
        public BuildingDatabase.UserData_V1 buildingDatabase_V1 { get; set; }
        public ShipDatabase.UserData_V1 shipDatabase_V1 { get; set; }
        /// <summary>
        /// Each part starts empty so that save has objects for the databases to fill.
        /// System.Text.Json also needs this parameterless constructor to deserialize.
        /// </summary>
        public UserData()
        {
            researchDatabase_V1 = new ResearchDatabase.UserData_V1();
            buildingDatabase_V1 = new BuildingDatabase.UserData_V1();
            shipDatabase_V1 = new ShipDatabase.UserData_V1();
        }
        /// <summary>
        /// Returns false and changes nothing when the file is missing. Otherwise each database is
        /// restored in turn from its part of the file.
        /// </summary>
        static public bool restore(string fileName)
        {
            bool result = false;
            if(File.Exists(fileName))
            {
                UserData userData = JsonSerializer.Deserialize<UserData>(File.ReadAllText(fileName));
                ShipDatabase.m_ShipDatabase.restore(userData.shipDatabase_V1);
                ResearchDatabase.m_ResearchDatabase.restore(userData.researchDatabase_V1);
                BuildingDatabase.m_BuildingDatabase.restore(userData.buildingDatabase_V1);
                result = true;
            }
            return result;
        }
        static public void save(string fileName)
        {
            UserData userData = new UserData();
            ShipDatabase.m_ShipDatabase.save(userData.shipDatabase_V1);
            ResearchDatabase.m_ResearchDatabase.save(userData.researchDatabase_V1);
            BuildingDatabase.m_BuildingDatabase.save(userData.buildingDatabase_V1);
            string jsonString = JsonSerializer.Serialize(userData);
            File.WriteAllText(fileName, jsonString);
        }
    }
}
