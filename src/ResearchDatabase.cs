/*
 * Loads every research definition from the JSON files in the research data folder and expands each
 * level into an Entry whose costs and duration are cells in a shared CostDatabase. The constructor
 * registers every cost description first, and finalizeSetup then builds the entries, sorts them
 * and attaches category metadata from CSV. Most later steps rely on that sort placing the levels
 * of one research next to each other in ascending order: looking up bonuses, linking predecessors,
 * filling required ops levels and propagating completion. The nested cell classes keep bonuses in
 * static fields that are refreshed from completed research and building levels, so every cell of a
 * kind uses the same multiplier.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GaltaLia;
public class ResearchDatabase
{
    /// <summary>
    /// Set by initialize; the static helpers dereference it with !, so initialize must run before
    /// them.
    /// </summary>
    public static ResearchDatabase? m_ResearchDatabase;

    private CostDatabase m_CostDatabase;

    /// <summary>
    /// Relative paths with backslash separators, resolved against the working directory.
    /// </summary>
    private const string m_ResearchApplicationMetadataFileName = ".\\appdata\\researchApplicationMetadata.csv";
    private const string m_ResearchCategoryMetadataFileName = ".\\appdata\\researchCategoryMetadata.csv";
    private const string m_ResearchDatabaseDirectory = ".\\data\\research\\";

    /// <summary>
    /// Raw file contents kept from the constructor until finalizeSetup builds the entries from
    /// them.
    /// </summary>
    private json_research[] m_ResearchList;

    public static void initialize(CostDatabase costDatabase)
    {
        m_ResearchDatabase = new ResearchDatabase(costDatabase);
    }

    /// <summary>
    /// Re-reads every bonus from the current completed state, so it has to run again after
    /// completion flags or building levels change. The exocomp term is always passed as 0 from
    /// here.
    /// </summary>
    public static void refreshActuals(bool researchSpeedZone, bool researchEfficiencyZone)
    {
        ResearchTimeCell.refreshOptimizations(researchSpeedZone, 0);
        ResourceCell.refreshOptimizations(researchEfficiencyZone);
        MaterialCell.refreshOptimizations();
        GasMaterialCell.refreshOptimizations();
        CrystalMaterialCell.refreshOptimizations();
        OreMaterialCell.refreshOptimizations();
    }

    /// <summary>
    /// Returns the bonus of the highest level completed without a gap, starting from level 1.
    /// Example: levels 1 and 2 completed and level 3 not, so the second loop stops at level 3 and
    /// the bonus of level 2 is used. If level 1 is not completed, the result is 0 even when higher
    /// levels are. Names match without regard to letter case. An unknown name, or a database with
    /// no entries yet, gives 0.
    /// </summary>
    public static double getBonus(string researchName)
    {
        List<Entry> list = m_ResearchDatabase!.m_Database;
        Entry? researchEntry = null;

        double bonus = 0;

        int i;
        for (i = 0; i < list.Count; i++)
        {
            if (list[i].jsonResearch.research_name.Equals(researchName, StringComparison.OrdinalIgnoreCase))
                break;
        }

        // Continues from the first match; sorting keeps the levels of one research adjacent, so
        // this walks them in ascending order.
        for (; (i < list.Count); i++)
        {
            Entry entry = list[i];
            if (!entry.jsonResearch.research_name.Equals(researchName, StringComparison.OrdinalIgnoreCase) || !entry.Completed)
                break;

            researchEntry = entry;
        }

        if (researchEntry != null)
        {
            bonus = researchEntry.jsonResearchLevel.bonus.value;
            // Rounds to two places with halves going away from zero, for example 0.125 becomes
            // 0.13.
            bonus = Math.Round(bonus, 2, MidpointRounding.AwayFromZero);
        }

        return bonus;
    }

    /// <summary>
    /// Filled and sorted by buildDatabase and stays empty until finalizeSetup runs.
    /// </summary>
    private List<Entry> m_Database = new List<Entry>();

    // construct the research data from a json file
    public ResearchDatabase(CostDatabase costDatabase)
    {
        // The cost descriptions must be registered and sorted before any Entry is built, which is
        // why entry creation waits for finalizeSetup.
        json_research[] researchList = readResearchDatabase(m_ResearchDatabaseDirectory);
        m_CostDatabase = costDatabase;
        buildCostList(costDatabase, researchList);

        m_ResearchList = researchList; 
    }

    /// <summary>
    /// Must follow construction. The category list stays null until the category file has been read
    /// here.
    /// </summary>
    public void finalizeSetup()
    {
        buildDatabase(m_ResearchList, m_CostDatabase);

        readApplicationData(m_ResearchApplicationMetadataFileName, m_ResearchCategoryMetadataFileName);
    }

    public CostDatabase getCostDatabase() => m_CostDatabase;

    public List<string> getCategoryList() => ResearchDatabase.ApplicationData.m_CategoryList;

    public List<Entry> getResearchList() => m_Database;

    /// <summary>
    /// Matches the file name exactly, with letter case, together with the level; this is how saved
    /// user data finds its entries.
    /// </summary>
    public Entry? findEntryUsingFileName(string researchFileName, int level)
    {
        foreach (Entry entry in m_Database)
        {
            if (entry.jsonResearch.fileName == researchFileName && entry.jsonResearchLevel.level == level)
                return entry;
        }

        return null;
    }

    /// <summary>
    /// Returns every level loaded from one file, or an empty list.
    /// </summary>
    public List<Entry> findEntryUsingFileName(string researchFileName)
    {
		List<Entry> entries = new List<Entry>();

		foreach (Entry entry in m_Database)
		{
			if (entry.jsonResearch.fileName == researchFileName)
				entries.Add(entry);
		}

		return entries;
	}

    /// <summary>
    /// Unlike the file-name lookup, the research name matches without regard to letter case.
    /// </summary>
    public Entry? findEntryUsingName(string name, int level)
{
            foreach (Entry entry in m_Database)
            {
                if (entry.jsonResearch.research_name.Equals(name, StringComparison.OrdinalIgnoreCase) && entry.jsonResearchLevel.level == level)
                return entry;
            }

            return null;
        }

    /// <summary>
    /// One level of one research file. Its costs and duration are cells whose final values depend
    /// on the static bonuses of the cell classes.
    /// </summary>
    public class Entry : DatabaseEntry
    {
        public json_research jsonResearch { get; }
        public json_research.json_ResearchLevel jsonResearchLevel { get; }

        private int m_RequiredOpsLevel;

        public CostDatabase.Cell m_Duration;
        public CostDatabase.Entry m_CostEntry; // array of elements culled

        private string m_Category;

        public Entry(json_research researchEntry, json_research.json_ResearchLevel researchLevel, CostDatabase researchCost)
        {
            jsonResearch = researchEntry;
            jsonResearchLevel = researchLevel;

            // The duration goes through ResearchTimeCell, so speed bonuses apply to it.
            m_Duration = new ResearchTimeCell(researchLevel.research_time);

            // calculate cost for this research, culling all unused resources
            m_CostEntry = researchCost.createEntry();

            // Each of the three cost groups is added to the shared entry before finalize is called
            // on it.
            addMaterials(researchCost);
            addOther(researchCost);
            addResources(researchCost);

            m_CostEntry.finalize();

            // 0 means not yet computed; the required ops passes fill it later.
            m_RequiredOpsLevel = 0;
            // Stays empty until the metadata CSV assigns a category.
            m_Category = "";
        }

        public int getCount_Materials() => m_CostEntry.getCount_Materials();
        public int getCount_Resources() => m_CostEntry.getCount_Resources();
        public int getCountOther() => m_CostEntry.getCountOther();
        public override int getLevel() => Level;
        public override CostDatabase.Entry getCost() => m_CostEntry;
        public override ulong getDuration() => m_Duration.cost();
        public override ulong getPowerIncrease() => jsonResearchLevel.increased_power;
        public override string getName() => jsonResearch.research_name;
        public override string getDescription() => jsonResearch.description;
        public override json_costs.json_requirements[] getRequirements() => jsonResearchLevel.requirements;

        /// <summary>
        /// For example, a research named X at level 2 with ops level 5 gives "X Level=2 ReqOps=5".
        /// </summary>
        public override string ToString() => String.Format("{0} Level={1} ReqOps={2}", getName(), Level, RequiredOpsLevel);

        /// <summary>
        /// Looks up the same name one level lower in either database; for level 1 this asks for
        /// level 0.
        /// </summary>
        public override DatabaseEntry? getPredecessorEntry()
        {
            DatabaseEntry? predecessorEntry = null;
            if (Level >= 1)
            {

                predecessorEntry = DatabaseEntry.findUsingName(getName(), Level - 1);
            }
            return predecessorEntry;
        }

        public string Category{
            get { return m_Category; }
            set { m_Category = value; }
        }
        public int RequiredOpsLevel
        {
            get { return m_RequiredOpsLevel; }
            set { m_RequiredOpsLevel = value; }
        }

        public int Level { get => jsonResearchLevel.level; }

        private void addMaterials(CostDatabase researchCost)
        {
            // The type string picks the cell class, so ore, gas and crystal costs each receive
            // their own efficiency bonus together with the shared material bonus.
            foreach (json_costs.json_material materials in jsonResearchLevel.research_costs.materials)
            {
				CostDatabase.Cell? cellMaterial = null;

				if (materials.type == "ore")
                {
                    cellMaterial = new OreMaterialCell(materials.value);
                }
                else if (materials.type == "gas")
                {
                    cellMaterial = new GasMaterialCell(materials.value);
                }
                else if (materials.type == "crystal")
                {
                    cellMaterial = new CrystalMaterialCell(materials.value);
                }

                researchCost.addMaterial(m_CostEntry, cellMaterial, materials.type, materials.grade, materials.rarity);
            }
        }

        private void addOther(CostDatabase researchCost)
        {
            foreach (json_costs.json_other others in jsonResearchLevel.research_costs.others)
            {
                // Other costs use an unoptimized cell, so no bonus changes them.
                CostDatabase.Cell cellOther = new CostDatabase.UnoptimizedCell(others.value);

                researchCost.addOther(m_CostEntry, cellOther, others.type);
            }
        }

        private void addResources(CostDatabase researchCost)
        {
            foreach (json_costs.json_resource resources in jsonResearchLevel.research_costs.resources)
            {
                // Resource costs receive the efficiency bonuses held by ResourceCell.
                CostDatabase.Cell cellResource = new ResourceCell(resources.value);

                researchCost.addResource(m_CostEntry, cellResource, resources.type);
            }
        }
    }

    /// <summary>
    /// The saved form of user choices, one record per research level, keyed by file name and level
    /// rather than display name.
    /// </summary>
    public class UserData_V1
    {
        public class ResearchData
        {
            public ResearchData()
            {
                ResearchFileName = "";
                Selected = false;
                Hidden = false;
                Completed = false;
                Level = 0;
            }

            public string ResearchFileName { get; set; }
            public int Level { get; set; }
            public bool Selected { get; set; }
            public bool Hidden { get; set; }
            public bool Completed { get; set; }
        }

        public ResearchData[] researchData { get; set; }
    }

    public void clearPlanningFlag()
    {
        // Resets the flag set by buildPlan on every research entry.
        foreach (Entry entry in m_Database)
            entry.clearPlanningFlag();
    }

    /// <summary>
    /// Every level's cost descriptions are registered before the list is sorted, so the full set of
    /// cost columns exists before any cost entry is created.
    /// </summary>
    private void buildCostList(CostDatabase costList, json_research[] researchList)
    {
        foreach (json_research researchEntry in researchList)
        {
            foreach (json_research.json_ResearchLevel researchLevel in researchEntry.levels)
            {
                costList.addDescription(researchLevel.research_costs.materials);
                costList.addDescription(researchLevel.research_costs.others);
                costList.addDescription(researchLevel.research_costs.resources);
            }
        }
        costList.sortList();
    }

    private void buildDatabase(json_research[] researchList, CostDatabase researchResourceList)
    {
        foreach (json_research researchEntry in researchList)
        {
            foreach (json_research.json_ResearchLevel researchLevel in researchEntry.levels)
            {
                // Creates one Entry per level, so a research with five levels yields five entries.
                Entry entry = new Entry(researchEntry, researchLevel, researchResourceList);
                m_Database.Add(entry);
            }
        }

        // Sorts by tree, then column, row, name and level. Every level of a file shares its
        // location and name, so those levels end up adjacent in ascending order.
        m_Database.Sort(new EntryComparer());
    }

    private json_research[] readResearchDatabase(string directoryName)
    {
        // Reads only the top folder; the order of files does not matter because buildDatabase
        // sorts afterwards.
        string[] fileEntries = Directory.GetFiles(directoryName, "*.json", SearchOption.TopDirectoryOnly);
        json_research[] researchList = new json_research[fileEntries.Length];

        int index = 0;
        foreach (string fileName in fileEntries)
        {
            researchList[index] = readResearchEntry(fileName);
            index++;
        }

        return researchList;
    }

    private json_research readResearchEntry(string fileName)
    {
        json_research jsonEntry = JsonSerializer.Deserialize<json_research>(File.ReadAllText(fileName));

        // Stores only the bare file name, which becomes the key used by save, restore and the
        // metadata CSV.
        jsonEntry.fileName = Path.GetFileName(fileName);

        return jsonEntry;
    }
    public void writeToCSV(string fileName)
    {
        StreamWriter writer = new StreamWriter(fileName);

        // One column per cost description follows these fixed columns, matching the values written
        // by constructEntryLine.
        string strLine = "Tree, Research Name, Level, Power, Time (sec), Completed, Group, Ops Level, ";

        strLine += m_CostDatabase.constructCSVHeader();

        writer.WriteLine(strLine);

        foreach (Entry entry in m_Database)
        {
            string str = constructEntryLine(entry);
            writer.WriteLine(str);
        }

        writer.Close();
    }

    /// <summary>
    /// Column order must match the header written in writeToCSV; entries have no group, so the
    /// Group column is left empty.
    /// </summary>
    private string constructEntryLine(Entry entry)
    {
        string str = "";

        str += entry.jsonResearch.location.tree;
        str += ",";

        str += entry.jsonResearch.research_name;
        str += ",";

        str += entry.jsonResearchLevel.level.ToString();
        str += ",";

        str += entry.jsonResearchLevel.increased_power.ToString();
        str += ",";

        str += entry.m_Duration.cost().ToString();
        str += ",";

        str += entry.Completed.ToString();
        str += ",";

        str += ",";

        str += entry.RequiredOpsLevel.ToString();
        str += ",";

        // Appends one value and a comma for each cost column.
        foreach (UInt64 cost in entry.m_CostEntry.getCost())
            str += cost.ToString() + ",";

        // Drops the final comma. With no cost values, this is the comma after the ops level.
        str = str.Remove(str.Length - 1, 1);

        return str;
    }

    /// <summary>
    /// Walks the sorted list and passes each entry the entry just before it as predecessor only
    /// when both have the same name. Example: A1, A2, B1 gives A1 no predecessor, A2 gets A1, and
    /// B1 gets none because the name changed.
    /// </summary>
    public void buildRequirements()
    {
        Entry? previousEntry = null;

        foreach (Entry entry in m_Database)
        {
            if ((previousEntry != null) && (previousEntry.getName() != entry.getName()))
                previousEntry = null;

            entry.setupRequirements(previousEntry);

            previousEntry = entry;
        }
    }

    /// <summary>
    /// Recomputes readiness for all entries; requirements must already be resolved by
    /// buildRequirements.
    /// </summary>
    public void validateReady()
    {
        foreach (Entry entry in m_Database)
            entry.validateReady();
    }

    // the third pass -- calculate the max required ops level for this entry
    // this will only work if the list is in order so the result can propegate from 
    // minimum possible to max required
    public static void updateRequiredOpsLevel_Pass1()
    {
        foreach (Entry entry in m_ResearchDatabase!.getResearchList())
        {
            // A non-zero level is kept, so values set earlier are not recomputed.
            if (entry.RequiredOpsLevel != 0)
                continue;

            entry.RequiredOpsLevel = utility.updateRequiredOpsLevel(entry.jsonResearchLevel.requirements);
        }
    }

    /// <summary>
    /// Fills levels that are still 0 from the entry just before, except at level 1. Example: A1 has
    /// 5, A2 and A3 have 0, so A2 becomes 5 and then A3 copies A2 and also becomes 5. Level 1
    /// entries left at 0 stay 0.
    /// </summary>
    public static void updateRequiredOpsLevel_Pass2()
    {
        Entry? lastEntry = null;

        foreach (Entry entry in m_ResearchDatabase!.getResearchList())
        {
            if (entry.RequiredOpsLevel == 0 && entry.jsonResearchLevel.level != 1)
            {
                entry.RequiredOpsLevel = lastEntry!.RequiredOpsLevel;
            }

            lastEntry = entry;
        }
    }

    /// <summary>
    /// Treats a completed higher level as implying that all lower levels are done. It finds the end
    /// of the run of entries sharing the start entry's name, then walks backwards carrying the
    /// completed flag. Example: flags F,F,T,F become T,T,T,F. Returns the index just past the run.
    /// </summary>
    private int maxCompleteResearch(int startIndex)
    {
        int idx;
        string researchName = m_Database[startIndex].jsonResearch.research_name;

        for (idx = startIndex; idx < m_Database.Count; idx++)
        {
            if (!m_Database[idx].jsonResearch.research_name.Equals(researchName, StringComparison.OrdinalIgnoreCase))
                break;
        }

        bool bCompleted = m_Database[idx - 1].Completed;

        for (int i = idx - 1; i >= startIndex; i--)
        {
            bCompleted |= m_Database[i].Completed;
            m_Database[i].Completed = bCompleted;
        }

        return idx;
    }

    public void maxCompleteAll()
    {
        // Each call moves past at least one entry, so the loop goes run by run to the end.
        for (int i = 0; i < m_Database.Count;)
        {
            i = maxCompleteResearch(i);
        }
    }

    public void restore(UserData_V1 userData)
    {
        foreach (UserData_V1.ResearchData researchData in userData.researchData)
        {
            // Saved records with no matching entry are skipped, and entries missing from the saved
            // data keep their current flags.
            Entry? entry = this.findEntryUsingFileName(researchData.ResearchFileName, researchData.Level);

            if (entry == null)
                continue;

            entry.Hidden = researchData.Hidden;
            entry.Selected = researchData.Selected;
            entry.Completed = researchData.Completed;
        }
    }

    public void save(UserData_V1 userData)
    {
        // The array is sized to the current entry count, so it holds exactly one record per level.
        userData.researchData = new UserData_V1.ResearchData[m_Database.Count];
        int i = 0;
        foreach (Entry researchEntry in m_Database)
        {
            UserData_V1.ResearchData researchData = new UserData_V1.ResearchData();

            researchData.ResearchFileName = researchEntry.jsonResearch.fileName;

            researchData.Hidden = researchEntry.Hidden;
            researchData.Selected = researchEntry.Selected;
            researchData.Completed = researchEntry.Completed;
            researchData.Level = researchEntry.jsonResearchLevel.level;

            userData.researchData[i] = researchData;
            i++;
        }
    }

    private void readApplicationData(string appFileName, string categoryFileName)
    {
        // A metadata row names a file, so its category is set on every level loaded from that
        // file. A missing metadata file changes nothing.
        foreach (ApplicationData data in ApplicationData.readFromFile(appFileName))
        {
            foreach (Entry entry in findEntryUsingFileName(data.fileName))
                entry.Category = data.category;
        }

        ApplicationData.readCategoryFromFile(categoryFileName);
    }

    private void writeApplicationData(string fileName)
    {
        StreamWriter writer = new StreamWriter(fileName);

        ApplicationData.writeHeader(writer);

        foreach (Entry entry in m_Database)
        {
            // Only level 1 is written, giving one row per research file.
            if (entry.jsonResearchLevel.level == 1)
                ApplicationData.writeToFile(writer, entry);
        }

        writer.Close();
    }

    /// <summary>
    /// One row of the research metadata CSV; level is never read from the file.
    /// </summary>
    private class ApplicationData
    {
        public ApplicationData()
        {
            fileName = "";
            tree = "";
            name = "";
            level = 0;
            category = "";
        }

        public string fileName { get; set; }
        public string tree { get; set; }
        public string name { get; set; }
        public int level { get; set; }
        public string category { get; set; }

        public static List<ApplicationData> readFromFile(string fileName)
        {
            List<ApplicationData> dataList = new List<ApplicationData>();

            // A missing file gives an empty list.
            if (File.Exists(fileName))
            {
                StreamReader reader = new StreamReader(fileName);

                // Skips the header row.
                reader.ReadLine();

                while (!reader.EndOfStream)
                {
                    // Splits on commas with no quoting, so each row needs at least four fields.
                    string[] entries = reader.ReadLine().Split(',');

                    ApplicationData data = new ApplicationData();

                    data.fileName = entries[0];
                    data.tree = entries[1];
                    data.name = entries[2];
                    data.category = entries[3];

                    dataList.Add(data);
                }

                reader.Close();
            }

            return dataList;
        }

        /// <summary>
        /// The list always begins with "All", followed by one category per line after the header; a
        /// missing file leaves only "All".
        /// </summary>
        public static void readCategoryFromFile(string fileName)
        {
            m_CategoryList = new List<string>();

            m_CategoryList.Add("All");

            if (File.Exists(fileName))
            {

                StreamReader reader = new StreamReader(fileName);

                // skip header
                reader.ReadLine();

                while (!reader.EndOfStream)
                {
                    m_CategoryList.Add(reader.ReadLine());
                }

                reader.Close();
            }
        }
        /// <summary>
        /// Null until readCategoryFromFile runs, and replaced on every call.
        /// </summary>
        public static List<string> m_CategoryList;

        public static void writeToFile(StreamWriter writer, Entry entry)
        {
            string line = entry.jsonResearch.fileName;
            line += ",";
            line += entry.jsonResearch.location.tree;
            line += ",";
            line += entry.jsonResearch.research_name;
            line += ",";
            line += entry.Category;
            writer.WriteLine(line);
        }

        public static void writeHeader(StreamWriter writer)
        {
            // The header order matches the columns that readFromFile expects.
            writer.WriteLine("fileName, tree, name, category");
        }
    }

    // cost effeciency versions of research department bonus map
    static double[] departmentLevelsToPercentOptimization = new double[]
    {
    0, 3, 4, 5, 6, 8, 9,
    11, 12, 14, 16, 18, 20,
    22, 24, 26, 29, 31, 34,
    36, 39, 42, 45, 48, 51,
    55, 58, 62, 65, 69, 73,
    77, 81, 85, 89, 93, 98,
    102, 107, 111, 116, 121,
    126, 131, 137, 143, 149,
    155, 161, 170
    };

    /// <summary>
    /// Duration cell whose bonus factor is 1 plus the sum of all speed bonuses. The bonuses are
    /// shared by every duration cell and refreshed through refreshOptimizations.
    /// </summary>
    public class ResearchTimeCell : CostDatabase.Cell
    {
        // between 0.0 and infinity
        private static double m_Optimization_PrimeResearch;

        private static double m_Optimization_RD_Department;

        // between 0.0 and infinity
        private static double m_Optimization_ResearchExpert;

        // between 0.0 and infinity
        private static double m_Optimization_ResearchSpeedZoneService;

        private static double m_Optimization_AdvancedResearch;

        private static double m_Optimization_APEX_ResearchSpeed;

        private static double m_Optimization_Exocomp;

        public ResearchTimeCell(ulong baseCost) : base(baseCost)
        {
        }

        protected override double optimization()
        {
            // Bonuses are added rather than multiplied; with none active the factor is exactly 1.
            return 1 +
                m_Optimization_PrimeResearch +
                m_Optimization_RD_Department +
                m_Optimization_ResearchExpert +
                m_Optimization_ResearchSpeedZoneService +
                m_Optimization_AdvancedResearch +
                m_Optimization_APEX_ResearchSpeed +
                m_Optimization_Exocomp;
        }

        // called after changing any research in the research section
        public static void refreshOptimizations(bool bResearchSpeedZoneActive, double exocompValue)
        {
            m_Optimization_PrimeResearch = ResearchDatabase.getBonus("Prime Research Speed");
            m_Optimization_ResearchExpert = ResearchDatabase.getBonus("Research Expert");
            m_Optimization_AdvancedResearch = ResearchDatabase.getBonus("Advanced Research");
            m_Optimization_APEX_ResearchSpeed = ResearchDatabase.getBonus("Apex Research Speed");

            // Building level N uses table element N-1, and the element is divided by 100. Example:
            // level 3 reads 4, giving 0.04. Levels beyond the table's 50 elements use the last
            // element, and level 0 or lower gives no bonus.
            int rdOptimizationLevel = BuildingDatabase.getMaxLevel("R&D Department");
            
            if (rdOptimizationLevel > 0)
            {
                if (rdOptimizationLevel > departmentLevelsToPercentOptimization.Length)
                    rdOptimizationLevel = departmentLevelsToPercentOptimization.Length;

                // The table holds doubles, so dividing by 100 keeps the fraction instead of
                // truncating it to 0.
                m_Optimization_RD_Department = ResearchDatabase.departmentLevelsToPercentOptimization[rdOptimizationLevel - 1] / 100;
            }
            else
            {
                m_Optimization_RD_Department = 0;
            }

            // An active speed zone adds a fixed 0.75.
            if (bResearchSpeedZoneActive)
            {
                // 3/4 research speed
                m_Optimization_ResearchSpeedZoneService = 75.0 / 100.0;
            }
            else
            {
                m_Optimization_ResearchSpeedZoneService = 0.0;
            }
            m_Optimization_Exocomp = exocompValue;
        }
    }

    /// <summary>
    /// Resource cost cell whose factor is 1 plus the two research efficiency bonuses, the studio
    /// bonus and the zone bonus.
    /// </summary>
    public class ResourceCell : CostDatabase.Cell
    {
        private static double m_Optimization_AstronauticsStudio;
        // between 0.0 and infinity
        private static double m_Optimization_ResearchOptimization;
        // between 0.0 and infinity
        private static double m_Optimization_OptimizedResearch;

        private static double m_Optimization_ResearchEfficencyZoneService;

        public ResourceCell(ulong baseCost) : base(baseCost)
        {
        }

        protected override double optimization()
        {
            return 1 +
                m_Optimization_AstronauticsStudio +
                m_Optimization_ResearchOptimization +
                m_Optimization_OptimizedResearch +
                m_Optimization_ResearchEfficencyZoneService;
        }

        // called after changing any research in the research section
        public static void refreshOptimizations(bool bResearchEfficencyZoneActive)
        {
            m_Optimization_ResearchOptimization = ResearchDatabase.getBonus("Research Optimization");

            m_Optimization_OptimizedResearch = ResearchDatabase.getBonus("Optimized Research");

            // Astronautics Studio levels go through the same table and clamping as the R&D
            // Department.
            int studioLevel = BuildingDatabase.getMaxLevel("Astronautics Studio");
            
            if (studioLevel > 0)
            {
                if (studioLevel > departmentLevelsToPercentOptimization.Length)
                    studioLevel = departmentLevelsToPercentOptimization.Length;

                m_Optimization_AstronauticsStudio = ResearchDatabase.departmentLevelsToPercentOptimization[studioLevel - 1] / 100;
            }
            else
            {
                m_Optimization_AstronauticsStudio = 0;
            }

            // An active efficiency zone adds a fixed 0.40.
            if (bResearchEfficencyZoneActive)
            {
                m_Optimization_ResearchEfficencyZoneService = 0.40;
            }
            else
            {
                m_Optimization_ResearchEfficencyZoneService = 0.0;
            }
        }
    };

    /// <summary>
    /// Base of the material cells. It holds the Efficient Research bonus shared by all three
    /// subclasses, which each add their own type bonus.
    /// </summary>
    public abstract class MaterialCell: CostDatabase.Cell
    {
        // between 0.0 and infinity
        protected static double m_Optimization_EfficientResearch;

        public MaterialCell(ulong baseCost) : base(baseCost)
        {
        }

        // called after changing any research in the research section
        public static void refreshOptimizations()
        {
            m_Optimization_EfficientResearch = ResearchDatabase.getBonus("Efficient Research");
        }

    };
    /// <summary>
    /// Gas material cells combine the shared bonus with Gas Research Efficiency.
    /// </summary>
    public class GasMaterialCell : MaterialCell
    {
        // between 0.0 and infinity
        static double m_Optimization_GasResearchEfficiency;

        public GasMaterialCell(ulong baseCost) : base(baseCost)
        {
        }

        protected override double optimization()
        {
            return 1 +
                m_Optimization_GasResearchEfficiency +
                m_Optimization_EfficientResearch;
        }
        public static void refreshOptimizations()
        {
            m_Optimization_GasResearchEfficiency = ResearchDatabase.getBonus("Gas Research Efficiency");
        }
	}

    /// <summary>
    /// Crystal material cells combine the shared bonus with Crystal Research Efficiency.
    /// </summary>
    public class CrystalMaterialCell : MaterialCell
    {
		// between 0.0 and infinity
		static double m_Optimization_CrystalResearchEfficiency;

        public CrystalMaterialCell(ulong baseCost) : base(baseCost)
        {
        }

        protected override double optimization()
        {
            return 1 +
                m_Optimization_CrystalResearchEfficiency +
                m_Optimization_EfficientResearch;
        }

		// called after changing any research in the research section
		public static void refreshOptimizations()
		{
			m_Optimization_CrystalResearchEfficiency = ResearchDatabase.getBonus("Crystal Research Efficiency");
		}
	}

	/// <summary>
	/// Ore material cells combine the shared bonus with the Ore Research bonus.
	/// </summary>
	public class OreMaterialCell : MaterialCell
    {
		// between 0.0 and infinity
		static double m_Optimization_OreResearchEfficiency;

        public OreMaterialCell(ulong baseCost) : base(baseCost)
        {
        }

        protected override double optimization()
        {
            return 1 +
                m_Optimization_OreResearchEfficiency +
                m_Optimization_EfficientResearch;
        }

		// called after changing any research in the research section
		public static void refreshOptimizations()
		{
			m_Optimization_OreResearchEfficiency = ResearchDatabase.getBonus("Ore Research");
		}
	}
    /// <summary>
    /// Orders entries by tree name, then column and row ascending, then research name, then level.
    /// </summary>
    public class EntryComparer : IComparer<Entry>
	{
		public int Compare(Entry? x, Entry? y)
		{
			// The same reference compares equal, and null sorts before any entry.
			if (x == y)
				return 0;

            if (x == null)
				return -1;

			if (y == null)
				return 1;

			int value = 0;

            // compare tree
			value = String.Compare(x.jsonResearch.location.tree, y.jsonResearch.location.tree);

			if (value == 0)
			{
                // equal

				// check column
                if (x.jsonResearch.location.column == y.jsonResearch.location.column)
                {
                    // equal

                    // check row
                    if (x.jsonResearch.location.row == y.jsonResearch.location.row)
                    {
                        // equal

					    value = String.Compare(x.jsonResearch.research_name, y.jsonResearch.research_name);

                        // When the names match, the level decides, so the levels of one research
                        // come out in ascending order.
                        if (value == 0)
                        {
                            // equal

                            // the level finally sorts these
                            if (x.jsonResearchLevel.level < y.jsonResearchLevel.level)
                                value = -1;
                            else
                                value = 1;
                        }
					}

                    else
                    {
						if (x.jsonResearch.location.row < y.jsonResearch.location.row)
							value = -1;
						else
							value = 1;
					}
				}

                else
                {
					if (x.jsonResearch.location.column < y.jsonResearch.location.column)
						value = -1;
					else
						value = 1;
				}
			}

			return value;
		}
	}
}
