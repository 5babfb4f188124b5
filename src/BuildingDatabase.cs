using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;


namespace GaltaLia
{
	public class BuildingDatabase
	{
        /// <summary>
        /// Interface to the BuildingDatabase
        /// </summary>
        public static BuildingDatabase m_BuildingDatabase;

        private List<BuildingLevel> m_Database = new List<BuildingLevel>();
        private CostDatabase        m_CostDatabase;

        private json_building[] m_BuildingDescriptionList;

        private const string m_UserMetadataFileName = "appdata\\buildingUserMetadata.json";
        const string m_DatabaseDirectory            = ".\\data\\buildings\\";

        /// <summary>
        /// Initialize the BuildingDatabase. Has built in awareness of the relation between
        /// buildings, made necessary when building requirements are parsed.
        /// </summary>
        /// <param name="costDatabase">Underlying resource cost table</param>
        public static void initialize(CostDatabase costDatabase)
        {
            m_BuildingDatabase = new BuildingDatabase(costDatabase);
        }

        /// <summary>
        /// Update the BuildingDatabase optimizations based on current research levels.
        /// Flags drive specific conditionals that warrant one-off hacks.
        /// </summary>
        /// <param name="buildingSpeedZone">HACKY - Equipped A-51 "Codename: Z - Construction Speed"</param>
        /// <param name="buildingEfficiencyZone">HACKY - Equipped A-48 "All-In-One - Construction Efficency"</param>
        public static void refreshActuals(bool buildingSpeedZone, bool buildingEfficiencyZone)
        {
            // All of these are static and affect every cell of their type. Research bonuses are
            // read when this is called, so it has to run again after research levels change.
            BuildingTimeCell.refreshOptimizations(buildingSpeedZone, 0.0);
            ResourceCell.refreshOptimizations(buildingEfficiencyZone);
            // The shared material bonus and each material-specific bonus are refreshed separately,
            // so every call is needed.
            MaterialCell.refreshOptimizations();
            GasMaterialCell.refreshOptimizations();
            CrystalMaterialCell.refreshOptimizations();
            OreMaterialCell.refreshOptimizations();
        }

        /// <summary>
        /// Get the maximum building level
        /// </summary>
        /// <param name="buildingName">Name of building to search for</param>
        /// <returns>Highest completed level, 0 if none</returns>
        public static int getMaxLevel(String buildingName)
        {
            List<BuildingLevel> list = m_BuildingDatabase.m_Database;
            BuildingLevel maxLevel = null;

            int i = 0;
            // Assumes every level of one building sits next to the others in level order, as
            // buildDatabase adds them. Finds the first entry with a matching name by comparing
            // names without regard to case.
            while ((i < list.Count) && !list[i].getBuilding().building_name.Equals(buildingName, StringComparison.OrdinalIgnoreCase))
            {
                i++;
            }

            // Walks forward through that building's levels and stops at the first level not
            // completed. Completed levels that come after a gap do not count. For example, with
            // levels 1 and 2 completed, 3 not completed and 4 completed, the result is 2.
            while ((i < list.Count) && list[i].getBuilding().building_name.Equals(buildingName, StringComparison.OrdinalIgnoreCase))
            {
                BuildingLevel level = list[i];

                if (!level.Completed)
                {
                    break;
                }

                maxLevel = level;
                i++;
            }

            // If the name is not found, or its first level is not completed, the result is 0.
            return (maxLevel != null) ? maxLevel.Level : 0;
        }

        /// <summary>
        /// Get the underlying modifiable resource cost database
        /// </summary>
        /// <returns>Resource Cost Database</returns>
        public CostDatabase getCostDatabase()
        {
            return m_CostDatabase;
        }

        public List<BuildingLevel> getLevels()
        {
            return m_Database;
        }

        /// <summary>
        /// Constructor to set up the Building Database based on json building descriptions
        /// and the underlying resource costs.
        /// </summary>
        /// <param name="costDatabase">Underlying resource cost database</param>
        public BuildingDatabase(CostDatabase costDatabase)
        {
            // The JSON descriptions are read and the cost descriptions registered here, but no
            // BuildingLevel entries are created until finalizeSetup() runs. Until then the level
            // list stays empty, and every lookup returns null or 0.
            m_BuildingDescriptionList = readBuildingDatabase(m_DatabaseDirectory);

            m_CostDatabase = costDatabase;
            
            buildCostList(m_CostDatabase, m_BuildingDescriptionList);
        }

        public void finalizeSetup()
        {
            buildDatabase(m_BuildingDescriptionList, m_CostDatabase);
        }

        /// <summary>
        /// Fill the underlying resource cost database with cost references.
        /// </summary>
        /// <param name="costDatabase">Underlying resource cost database</param>
        /// <param name="buildingList">Json-derived building descriptions</param>
        private void buildCostList(CostDatabase costDatabase, json_building[] buildingList)
        {
            foreach (json_building building in buildingList)
            {
                foreach (json_building.json_levels level in building.levels)
                {
                    costDatabase.addDescription(level.build_costs.materials);
                    costDatabase.addDescription(level.build_costs.others);
                    costDatabase.addDescription(level.build_costs.resources);
                }
            }

            // Sorts once, after all descriptions from every building have been added.
            costDatabase.sortList();
        }

        public void clearPlanningFlag()
        {
            foreach (BuildingLevel level in m_Database)
            {
                level.clearPlanningFlag();
            }
        }

        /// <summary>
        /// Create a list of the Json-based building descriptions plus the underlying resource costs.
        /// </summary>
        /// <param name="buildingList">Json-derived building descriptions</param>
        /// <param name="costDatabase">Underlying resource cost database</param>
        private void buildDatabase(json_building[] buildingList, CostDatabase costDatabase)
        {
            foreach (json_building building in buildingList)
            {
                foreach (json_building.json_levels level in building.levels)
                {
                    BuildingLevel newLevel = new BuildingLevel(building, level, costDatabase);
                    m_Database.Add(newLevel);
                }
            }
        }

        /// <summary>
        /// Read a single building json file.
        /// </summary>
        /// <param name="fileName">Json filename</param>
        /// <returns>Building description</returns>
        private json_building readBuilding(string fileName)
        {
            string json = File.ReadAllText(fileName);

            // Deserialize can return null when the JSON text is the literal null, and in that case
            // the next line throws.
            var dataset = JsonSerializer.Deserialize<json_building>(json);
            // Keeps only the file name without its path, because saved user data uses it together
            // with the level as the key to find this building again.
            dataset.fileName = Path.GetFileName(fileName);
            return dataset;
        }

        /// <summary>
        /// Read the building json database.
        /// </summary>
        /// <param name="directoryName">Directory filename</param>
        /// <returns>List of building descriptions</returns>
        private json_building[] readBuildingDatabase(string directoryName)
        {
            // Only the top-level directory is searched. The order of the files comes from the file
            // system, and that order sets the order of the buildings in m_Database.
            string[] fileNames = Directory.GetFiles(directoryName, "*.json", SearchOption.TopDirectoryOnly);
            json_building[] result = new json_building[fileNames.Length];

            int index = 0;
            foreach (string fileName in fileNames)
            {
                result[index] = readBuilding(fileName);
                index++;
            }

            return result;
        }

        /// <summary>
        /// Find the building using the fileName and level.
        /// </summary>
        /// <param name="fileName">Json building description filename</param>
        /// <param name="levelNum">Level</param>
        /// <returns>Building if found, null if not</returns>
        public BuildingLevel findLevelUsingFileName(string fileName, int levelNum)
        {
            foreach (BuildingLevel level in m_Database)
            {
                if ((level.getBuilding().fileName == fileName) && (level.Level == levelNum))
                {
                    return level;
                }
            }

            return null;
        }

        /// <summary>
        /// Find all buildings using the fileName.
        /// </summary>
        /// <param name="fileName">Json building description filename</param>
        /// <returns>List of buildings (in level order).</returns>
        public List<BuildingLevel> findLevelUsingFileName(string fileName)
        {
            List<BuildingLevel> matchingLevels = new List<BuildingLevel>();
            foreach (BuildingLevel level in m_Database)
            {
                if (level.getBuilding().fileName == fileName)
                {
                    matchingLevels.Add(level);
                }
            }

            return matchingLevels;
        }

        /// <summary>
        /// Find the building using the name and level.
        /// </summary>
        /// <param name="name">Building name</param>
        /// <param name="levelNum">Level</param>
        /// <returns>Building if found, null if not</returns>
        public BuildingLevel findLevelUsingName(string name, int levelNum)
        {
            foreach (BuildingLevel level in m_Database)
            {
                if (level.getBuilding().building_name.Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    if (level.Level == levelNum)
                    {
                        return level;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// For completed building level(s), max out the completed level flag.
        /// </summary>
        /// <param name="startIndex">Start of building (and subsequent levels)</param>
        /// <returns>Next building index</returns>
        private int maxCompleteBuilding(int startIndex)
        {
            string buildingName = m_Database[startIndex].getBuilding().building_name;
            int index;
            // Finds the index just past the last level of this building. It relies on all levels
            // of a building being stored next to each other, and it always moves at least one step
            // because the start entry matches itself.
            for (index = startIndex; index < m_Database.Count; index++)
            {
                if (m_Database[index].getBuilding().building_name.Equals(buildingName, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                break;
            }

            // Sweeps from the highest level down and ORs the Completed flags. Once any level is
            // marked completed, every lower level of the same building is marked completed too.
            // For example, flags F,F,T,F become T,T,T,F.
            bool maxCompleted = m_Database[index - 1].Completed;
            for (int completedIndex = index - 1; completedIndex >= startIndex; --completedIndex)
            {
                maxCompleted |= m_Database[completedIndex].Completed;
                m_Database[completedIndex].Completed = maxCompleted;
            }

            // The returned index is where the next building starts, so the caller jumps over whole
            // buildings at a time.
            return index;
        }

        /// <summary>
        /// For all completed level(s), max out the completed level.
        /// </summary>
        public void maxCompleteAll()
        {
            // The loop body is empty; the step expression does the work, and each call moves on to
            // the next building's first index.
            for (int index = 0; index < m_Database.Count; index = maxCompleteBuilding(index))
            {
                continue;
            }
        }

        /// <summary>
        /// Setup the inter-dependent building requirements once the BuildingDatabase is complete.
        /// Note that building requirements must be iterable.
        /// </summary>
        public void buildRequirements()
        {
            // Links each level to the level just before it within the same building. The first
            // level of each building gets null, so the chain is broken at every building boundary.
            // This depends on the levels being grouped by building in the list.
            BuildingLevel lastLevel = null;
            foreach (BuildingLevel level in m_Database)
            {
                if (lastLevel != null)
                {
                    // Buildings are compared by getName() using ordinal string equality, not by
                    // the case-insensitive comparison used elsewhere.
                    if (lastLevel.getName() != level.getName())
                    {
                        lastLevel = null;
                    }
                }

                level.setupRequirements(lastLevel);

                lastLevel = level;
            }
        }

        /// <summary>
        /// Validate readiness against all known buildings. Valid requirement flag is
        /// struck and propagated back through all requirements.
        /// </summary>
        public void validateReady()
        {
            foreach (BuildingLevel level in m_Database)
            {
                level.validateReady();
            }
        }

        public static void updateRequiredOpsLevel_Pass1()
        {
            foreach (BuildingLevel level in m_BuildingDatabase.getLevels())
            {
                // Only levels still at 0 are filled in, so a non-zero value set earlier stays as
                // it is when this runs again.
                if (level.RequiredOpsLevel == 0)
                {
                    level.RequiredOpsLevel = utility.updateRequiredOpsLevel(level.getLevelDescription().requirements);
                }
            }
        }

        public static void updateRequiredOpsLevel_Pass2()
        {
            List<BuildingLevel> list = m_BuildingDatabase.getLevels();
            // A second pass that makes the required level never go down across a building's
            // levels. Each level takes the running maximum of its own value and the values of the
            // levels before it. For example, 3,0,5,4 becomes 3,3,5,5.
            for (int i = 0; i < list.Count; )
            {
                BuildingLevel level = list[i];
                String name = level.getBuilding().building_name;
                int maxLevel = level.RequiredOpsLevel;

                // The first level of each building keeps its own value, and only the levels after
                // it are raised. Unlike the other lookups, this name comparison is case sensitive.
                ++i;
                while (i < list.Count)
                {
                    level = list[i];
                    if (!level.getBuilding().building_name.Equals(name))
                    {
                        break;
                    }
                    maxLevel = Math.Max(level.RequiredOpsLevel, maxLevel);
                    level.RequiredOpsLevel = maxLevel;
                    ++i;
                }
            }
        }

        /// <summary>
        /// Restore the user flags of each building level from saved user data.
        /// </summary>
        /// <param name="userData">Saved user data</param>
        public void restore(UserData_V1 userData)
        {
            foreach (UserData_V1.BuildingData data in userData.buildingData)
            {
                // The lookup returns null when the saved file name and level match no loaded
                // level, for example after a data file has been renamed; such rows are skipped.
                BuildingLevel level = findLevelUsingFileName(data.FileName, data.Level);
                if (level == null)
                    continue;
                level.Hidden = data.Hidden;
                level.Completed = data.Completed;
                level.Selected = data.Selected;
            }
        }

        /// <summary>
        /// Store the user flags of each building level into the user data.
        /// </summary>
        /// <param name="userData">User data to fill</param>
        public void save(UserData_V1 userData)
        {
            // Saves one record for every level in m_Database, in database order, and replaces any
            // earlier array.
            userData.buildingData = new UserData_V1.BuildingData[m_Database.Count];

            int index = 0;
            foreach (BuildingLevel level in m_Database)
            {
                UserData_V1.BuildingData data = new UserData_V1.BuildingData();
                data.FileName = level.getBuilding().fileName;
                data.Level = level.Level;
                data.Hidden = level.Hidden;
                data.Completed = level.Completed;
                data.Selected = level.Selected;
                userData.buildingData[index] = data;
                index++;
            }
        }

        public class BuildingLevel : DatabaseEntry
        {
            private json_building                           m_Building;
            private json_building.json_levels                 m_BuildingLevel;
            private CostDatabase.Entry                      m_LevelCost;
            private CostDatabase.Cell                       m_BuildTime;
            private int                                     m_RequiredOpsLevel = 0;
            
            public int Level { get => m_BuildingLevel.level; }
            public int RequiredOpsLevel { get => m_RequiredOpsLevel; set => m_RequiredOpsLevel = value; }

            public BuildingLevel(json_building buildingDesc, json_building.json_levels buildingLevel, CostDatabase costDatabase)
            {
                m_Building          = buildingDesc;
                m_BuildingLevel     = buildingLevel;
                m_RequiredOpsLevel  = 0;

                // The build time is kept outside the cost entry, so it is not part of m_LevelCost.
                m_BuildTime = new BuildingTimeCell(buildingLevel.build_time);

                // Fill cells and create entry
                m_LevelCost = costDatabase.createEntry();
                // All cells are added to the entry before finalize() is called on it.
                addMaterials(costDatabase);
                addOther(costDatabase);
                addResources(costDatabase);

                // Finalize levels cost calculation
                m_LevelCost.finalize();
            }

            /// <summary>
            /// Add all the materials that the BuildingCost entry is comprised of.
            /// </summary>
            /// <param name="costDatabase">Resource Cost Database</param>
            private void addMaterials(CostDatabase costDatabase)
            {
                foreach (json_costs.json_material material in m_BuildingLevel.build_costs.materials)
                {
                    CostDatabase.Cell cell = null;

                    // The type strings are compared exactly, with case sensitivity. Any other type
                    // leaves cell as null, and that null is passed on to addMaterial.
                    if (material.type == "ore")
                    {
                        cell = new OreMaterialCell(material.value);
                    }
                    else if (material.type == "gas")
                    {
                        cell = new GasMaterialCell(material.value);
                    }
                    else if (material.type == "crystal")
                    {
                        cell = new CrystalMaterialCell(material.value);
                    }

                    costDatabase.addMaterial(m_LevelCost, cell, material.type, material.grade, material.rarity);
                }
            }

            /// <summary>
            /// Add all the 'other' entries that the BuildingCost Entry is comprised of.
            /// Caution: There is currently no known optimization types for these entries.
            /// Optimization not supported.
            /// </summary>
            /// <param name="costDatabase">Resource Cost Database</param>
            private void addOther(CostDatabase costDatabase)
            {
                foreach (json_costs.json_other other in m_BuildingLevel.build_costs.others)
                {
                    CostDatabase.Cell cell = new CostDatabase.UnoptimizedCell(other.value);
                    costDatabase.addOther(m_LevelCost, cell, other.type);
                }
            }

            /// <summary>
            /// Add all the resources that the BuildingCost Entry is comprised of.
            /// Caution: Resources have their own optimization types.
            /// </summary>
            /// <param name="costDatabase">Resource Cost Database</param>
            private void addResources(CostDatabase costDatabase)
            {
                foreach (json_costs.json_resource resource in m_BuildingLevel.build_costs.resources)
                {
                    CostDatabase.Cell cell = new ResourceCell(resource.value);
                    costDatabase.addResource(m_LevelCost, cell, resource.type);
                }
            }

            /// <summary>
            /// Building read-from-json description.
            /// </summary>
            /// <returns>Building description</returns>
            public json_building getBuilding()
            {
                return m_Building;
            }

            public json_building.json_levels getLevelDescription()
            {
                return m_BuildingLevel;
            }

            public ulong getBuildTime()
            {
                return m_BuildTime.cost();
            }

            public override int getLevel()
            {
                return Level;
            }

            public override CostDatabase.Entry getCost()
            {
                return m_LevelCost;
            }

            public override ulong getDuration()
            {
                return m_BuildTime.cost();
            }

            public override ulong getPowerIncrease()
            {
                return m_BuildingLevel.increased_power;
            }

            public override string getName()
            {
                return m_Building.building_name;
            }

            public override string getDescription()
            {
                return m_Building.description;
            }

            public override json_costs.json_requirements[] getRequirements()
            {
                return m_BuildingLevel.requirements;
            }

            public override DatabaseEntry getPredecessorEntry()
            {
                DatabaseEntry entryReturned = null;

                // Level 0 (base level) has no requirements
                if (Level >= 1)
                {
                    entryReturned = findUsingName(getName(), Level - 1);
                }

                return entryReturned;
            }
        }

        public class UserData_V1
        {
            public BuildingData[] buildingData { get; set; }

            public class BuildingData
            {
                public string FileName { get; set; }
                public int Level { get; set; }
                public bool Hidden { get; set; }
                public bool Completed { get; set; }
                public bool Selected { get; set; }
                public BuildingData()
                {
                    // These defaults apply to any field that is missing from the saved JSON.
                    FileName = "";
                    Hidden = false;
                    Completed = false;
                    Selected = false;
                    Level = 0;
                }
            }
        }

        public class BuildingTimeCell : CostDatabase.Cell
        {
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="baseCost">Json specified cost (in seconds)</param>
            public BuildingTimeCell(ulong baseCost) : base(baseCost)
            { }

            protected override double optimization()
            {
                // The multiplier is 1 plus the sum of every bonus. For example, research bonuses
                // adding up to 0.5 together with the zone service's 0.75 give 2.25. These fields
                // stay at 0 until refreshOptimizations is called.
                return (1.0 + m_Optimization_PrimeBuild + m_Optimization_ConstructionSpeed + m_Optimization_EffectiveConstruction + m_Optimization_APEX_ConstructionSpeed + m_Optimization_ConstructionSpeedZoneService + m_Optimization_Exocomp);
            }

            //
            // BUILDING CONSTRUCTION OPTIMIZATIONS
            //
            private static double m_Optimization_PrimeBuild;
            private static double m_Optimization_ConstructionSpeed;
            private static double m_Optimization_EffectiveConstruction;
            private static double m_Optimization_APEX_ConstructionSpeed;
            private static double m_Optimization_Exocomp;
            private static double m_Optimization_ConstructionSpeedZoneService;

            public static void refreshOptimizations(bool bConstructionSpeedZoneService, double exocompValue)
            {
                m_Optimization_PrimeBuild = ResearchDatabase.getBonus("Prime Build Speed");
                m_Optimization_ConstructionSpeed = ResearchDatabase.getBonus("Construction Speed");
                m_Optimization_EffectiveConstruction = ResearchDatabase.getBonus("Effective Construction");
                m_Optimization_APEX_ConstructionSpeed = ResearchDatabase.getBonus("Apex Construction Speed");

                // The zone service adds a fixed 0.75 to the sum rather than a value taken from
                // research.
                if (bConstructionSpeedZoneService)
                {
                    m_Optimization_ConstructionSpeedZoneService = 0.75;
                }
                else
                {
                    m_Optimization_ConstructionSpeedZoneService = 0.0;
                }

                // The only caller shown, refreshActuals, passes 0.0, so this term adds nothing for
                // now.
                m_Optimization_Exocomp = exocompValue;
            }
        }

        public class ResourceCell : CostDatabase.Cell
        {
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="baseCost">Json specified cost</param>
            public ResourceCell(ulong baseCost) : base(baseCost)
            { }

            protected override double optimization()
            {
                // For example, research bonuses adding up to 0.2 with the zone active give 1 + 0.2
                // + 0.4 = 1.6.
                return (1.0 + m_Optimization_BuildingEfficiency + m_Optimization_OptimizedConstruction + m_Optimization_ConstructionEfficencyZoneService);
            }

            //
            // BUILDING CONSTRUCTION COST OPTIMIZATIONS
            //
            private static double m_Optimization_BuildingEfficiency;
            private static double m_Optimization_OptimizedConstruction;
            private static double m_Optimization_ConstructionEfficencyZoneService;

            public static void refreshOptimizations(bool bConstructionEfficencyZoneActive)
            {
                m_Optimization_BuildingEfficiency = ResearchDatabase.getBonus("Building Efficiency");
                m_Optimization_OptimizedConstruction = ResearchDatabase.getBonus("Optimized Construction");

                if (bConstructionEfficencyZoneActive)
                {
                    // The efficiency zone adds a fixed 0.4 to the sum.
                    m_Optimization_ConstructionEfficencyZoneService = 0.4;
                }
                else
                {
                    m_Optimization_ConstructionEfficencyZoneService = 0.0;
                }
            }
        }

        public abstract class MaterialCell : CostDatabase.Cell
        {
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="baseCost">Json specified cost</param>
            public MaterialCell(ulong baseCost) : base(baseCost)
            { }


            //
            // BUILDING CONSTRUCTION COST OPTIMIZATIONS
            //
            protected static double m_Optimization_EfficientConstruction;

            public static void refreshOptimizations()
            {
                m_Optimization_EfficientConstruction = ResearchDatabase.getBonus("Efficient Construction");
            }
        }

        public class GasMaterialCell : MaterialCell
        {
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="baseCost">Json specified cost</param>
            public GasMaterialCell(ulong baseCost) : base(baseCost)
            { }

            protected override double optimization()
            {
                // The gas-specific bonus and the shared material bonus are added together. For
                // example, 0.1 and 0.15 give 1.25.
                return (1.0 + m_Optimization_GasBuildingEfficiency + m_Optimization_EfficientConstruction);
            }

            private static double m_Optimization_GasBuildingEfficiency;

            public static void refreshOptimizations()
            {
                m_Optimization_GasBuildingEfficiency = ResearchDatabase.getBonus("Gas Building Efficiency");
            }
        }

        public class CrystalMaterialCell : MaterialCell
        {
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="baseCost">Json specified cost</param>
            public CrystalMaterialCell(ulong baseCost) : base(baseCost)
            { }

            protected override double optimization()
            {
                return (1.0 + m_Optimization_CrystalBuildingEfficiency + m_Optimization_EfficientConstruction);
            }

            private static double m_Optimization_CrystalBuildingEfficiency;

            public static void refreshOptimizations()
            {
                m_Optimization_CrystalBuildingEfficiency = ResearchDatabase.getBonus("Crystal Building Efficiency");
            }
        }

        public class OreMaterialCell : MaterialCell
        {
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="baseCost">Json specified cost</param>
            public OreMaterialCell(ulong baseCost) : base(baseCost)
            { }

            protected override double optimization()
            {
                return (1.0 + m_Optimization_OreBuildingEfficiency + m_Optimization_EfficientConstruction);
            }

            private static double m_Optimization_OreBuildingEfficiency;

            public static void refreshOptimizations()
            {
                m_Optimization_OreBuildingEfficiency = ResearchDatabase.getBonus("Ore Building Efficiency");
            }
        }
    }
}
