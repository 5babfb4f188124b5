/*
 * Shared helpers for a Windows Forms cost viewer: they format large numbers and durations for
 * display, bind per-resource cost totals to DataGridView grids, compute the ops level a
 * requirement tree needs, and map JSON type strings to enums. Every displayTotalCost overload ends
 * in one that keeps the nonzero totals, wraps them in TotalCostView rows, binds the list to a
 * grid, resizes its columns and returns the grid's CurrencyManager. updateRequiredOpsLevel walks
 * research and building requirements recursively and caches each result in the entry's
 * RequiredOpsLevel, where zero means not yet computed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GaltaLia
{
    public class utility
    {

        public enum factionType { Neutral, Rogue, Augment, Klingon, Federation, Romulan }
        public enum rssType { Parsteel, Tritanium, Dilithium }
        public enum shipClass { Survey, Explorer, Interceptor, Battleship }
        public enum materialType { Crystal, Gas, Ore }
        public enum shipPart { Unoptimized, Interceptor, Explorer, Battleship, Survey, Uranium, Plutonium, Invalid }

        /// <summary>
        /// Picks a suffix by magnitude and divides to match. For example, 1,234,567 is below one
        /// billion and becomes "1.23M", and 9,999 stays "9,999" with group separators. The n2
        /// format rounds, so 999,999 becomes "1,000.00K" rather than moving up to M.
        /// </summary>
        public static string normalizeValue(ulong value)
        {
            string normString;

            if (value < 10000)
            {
                normString = string.Format("{0:n0}", value);
            }
            else if (value < 1000000)
            {
                normString = string.Format("{0:n2}K", value / 1000.0);
            }
            else if (value < 1000000000)
            {
                normString = string.Format("{0:n2}M", value / 1000000.0);
            }
            else if (value < 1000000000000)
            {
                normString = string.Format("{0:n2}B", value / 1000000000.0);
            }
            else
            {
                normString = string.Format("{0:n2}T", value / 1000000000000.0);
            }

            return normString;
        }

        /// <summary>
        /// Treats the input as seconds and shows only the two largest nonzero units, truncating the
        /// rest. For example, 90061 s (1 day, 1 hour, 1 minute, 1 second) becomes "01 days 01
        /// hours". Seconds are never shown, so 59 s gives "00 mins".
        /// </summary>
        public static string durationToString(ulong timeDuration)
        {
            TimeSpan t = TimeSpan.FromSeconds(timeDuration);

            string answer;
            if (t.Days > 0)
            {
                answer = string.Format("{0:D2} days {1:D2} hours",
                                    t.Days,
                                    t.Hours);
            }
            else if (t.Hours > 0)
            {
                answer = string.Format("{0:D2} hours {1:D2} mins",
                                    t.Hours,
                                    t.Minutes);
            }
            else
            {
                answer = string.Format("{0:D2} mins",
                                t.Minutes);
            }
            return answer;
        }

        /// <summary>
        /// Row object for grid binding. The DataGridView builds its columns from the public
        /// properties Name and Cost, so Cost appears already formatted as text.
        /// </summary>
        class TotalCostView
        {
            private string m_Name;
            private ulong m_Cost;

            public string Name
            {
                get { return m_Name; }
            }

            public string Cost
            {
                get { return utility.normalizeValue(m_Cost); }
            }

            public TotalCostView(string name, ulong cost)
            {
                this.m_Name = name;
                this.m_Cost = cost;
            }
        }

        /// <summary>
        /// Pulls the totals array and its database out of a TotalCost and shows every nonzero entry
        /// in one grid.
        /// </summary>
        static public CurrencyManager displayTotalCost(DataGridView view, CostDatabase.TotalCost totalCost)
        {
            ulong[] costTotals = totalCost.getTotals();
            CostDatabase costDatabase = totalCost.costDatabase();

            return displayTotalCost(view, costDatabase, costTotals);
        }

        /// <summary>
        /// A position in costTotals is the resource index passed to getResourceName. The returned
        /// CurrencyManager comes from the grid's BindingContext for this same list instance, so the
        /// caller can follow the grid's current row.
        /// </summary>
        static public CurrencyManager displayTotalCost(DataGridView view, CostDatabase costDatabase, ulong[] costTotals)
        {
            List<TotalCostView> displayCost = new List<TotalCostView>();
            for (int index = 0; index < costTotals.Length; index++)
            {
                // The totals are unsigned, so this test only drops zero entries.
                if (costTotals[index] > 0.0)
                {
                    TotalCostView item = new TotalCostView(costDatabase.getResourceName(index), costTotals[index]);
                    displayCost.Add(item);
                }
            }
            view.DataSource = displayCost;

            autoResizeColumns(view);

            return (CurrencyManager)view.BindingContext[displayCost];
        }

        /// <summary>
        /// Same as the overload above, but it also keeps only the indices that isType reports as
        /// the requested element type.
        /// </summary>
        static public CurrencyManager displayTotalCost(DataGridView view, CostDatabase costDatabase, ulong[] costTotals, CostDatabase.ElementDescription.Type costType)
        {
            List<TotalCostView> displayCost = new List<TotalCostView>();
            for (int index = 0; index < costTotals.Length; index++)
            {
                if (costTotals[index] > 0.0 && costDatabase.isType(index, costType))
                {
                    TotalCostView item = new TotalCostView(costDatabase.getResourceName(index), costTotals[index]);
                    displayCost.Add(item);
                }
            }
            view.DataSource = displayCost;

            autoResizeColumns(view);

            return (CurrencyManager)view.BindingContext[displayCost];
        }

        /// <summary>
        /// Splits one totals array across three grids by element type (resources, materials,
        /// specialty), giving each grid its own list.
        /// </summary>
        static public void displayTotalCost(DataGridView viewResource, DataGridView viewMaterial, DataGridView viewSpecialty, CostDatabase.TotalCost totalCost)
        {
            ulong[] costTotals = totalCost.getTotals();
            CostDatabase costDatabase = totalCost.costDatabase();

            displayTotalCost(viewResource, costDatabase, costTotals, CostDatabase.ElementDescription.Type.eResource);
            displayTotalCost(viewMaterial, costDatabase, costTotals, CostDatabase.ElementDescription.Type.eMaterials);
            displayTotalCost(viewSpecialty, costDatabase, costTotals, CostDatabase.ElementDescription.Type.eSpecalty);
        }

        /// <summary>
        /// Sizes each column to fit all its cells, then makes the last column fill the remaining
        /// width. It expects at least one column, because the last step indexes Columns[ColumnCount
        /// - 1].
        /// </summary>
        static public void autoResizeColumns(DataGridView view)
        {
            for (int columnIndex = 0; columnIndex < view.ColumnCount; columnIndex++)
            {
                view.AutoResizeColumn(columnIndex, DataGridViewAutoSizeColumnMode.AllCells);
            }

            // Stretch last column to makeup for loss of scroll bar
            view.Columns[view.ColumnCount - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        /// <summary>
        /// Looks the requirement up in the research database first and falls back to the building
        /// database. A name found in neither adds 0. A building counts its own Level, while a
        /// research entry counts only the maximum of its requirements. Example: building level 5
        /// requiring a research that requires building level 7 yields 7.
        /// </summary>
        private static int updateRequiredOpsLevel_Entry(json_costs.json_requirements req)
        {
            int level = 0;

            // The research lookup is matched on both the name and the level of the requirement.
            ResearchDatabase.Entry entry = ResearchDatabase.m_ResearchDatabase.findEntryUsingName(req.name, req.level);
            if (entry != null)
            {
                // Zero marks an uncomputed cache, so an entry whose true result is 0 is walked
                // again on every call.
                if (entry.RequiredOpsLevel == 0)
                {
                    foreach (json_costs.json_requirements subReq in entry.jsonResearchLevel.requirements)
                    {
                        level = Math.Max(updateRequiredOpsLevel_Entry(subReq), level);
                    }
                    // Stores the result on the shared entry, so later lookups of the same research
                    // reuse it without recursing.
                    entry.RequiredOpsLevel = level;
                }
                else
                {
                    level = entry.RequiredOpsLevel;
                }
            }
            else
            {
                BuildingDatabase.BuildingLevel levelEntry = BuildingDatabase.m_BuildingDatabase.findLevelUsingName(req.name, req.level);
                if (levelEntry != null)
                {
                    if (levelEntry.RequiredOpsLevel == 0)
                    {
                        // A building level is itself an ops level floor, so it seeds the maximum
                        // before the sub-requirements are checked.
                        level = levelEntry.Level;
                        foreach (json_costs.json_requirements subReq in levelEntry.getLevelDescription().requirements)
                        {
                            level = Math.Max(updateRequiredOpsLevel_Entry(subReq), level);
                        }
                        levelEntry.RequiredOpsLevel = level;
                    }
                    else
                    {
                        level = levelEntry.RequiredOpsLevel;
                    }
                }
            }

            return level;
        }

        /// <summary>
        /// Returns the largest level needed across all the given requirements, or 0 for an empty
        /// list.
        /// </summary>
        public static int updateRequiredOpsLevel(json_costs.json_requirements[] reqList)
        {
            int level = 0;

            foreach (json_costs.json_requirements req in reqList)
            {
                level = Math.Max(updateRequiredOpsLevel_Entry(req), level);
            }

            return level;
        }

        /// <summary>
        /// Compares exactly and is case-sensitive. Any unrecognised string maps to Crystal, the
        /// same as "crystal".
        /// </summary>
        public static materialType getMaterialType(json_costs.json_material material)
        {
            materialType type;
            if (material.type == "crystal")
            {
                type = materialType.Crystal;
            }
            else if (material.type == "gas")
            {
                type = materialType.Gas;
            }
            else if (material.type == "ore")
            {
                type = materialType.Ore;
            }
            else
            {
                type = materialType.Crystal;
            }
            return type;
        }

        /// <summary>
        /// Any value other than "tritanium" or "dilithium", including "parsteel", yields Parsteel.
        /// </summary>
        static public rssType getRSSType(json_costs.json_resource resource)
        {
            rssType type;
            if (resource.type == "tritanium")
            {
                type = rssType.Tritanium;
            }
            else if (resource.type == "dilithium")
            {
                type = rssType.Dilithium;
            }
            else
            {
                type = rssType.Parsteel;
            }
            return type;
        }

        /// <summary>
        /// Lowercases the type and checks substrings in order, and the first match wins. For
        /// example, a type containing both "survey" and "battleship" gives Survey. Other than the
        /// six named parts, every type, listed or not, yields Unoptimized, and Invalid is never
        /// returned. The type string must be non-null, since ToLower is called on it.
        /// </summary>
        static public shipPart getShipPart(json_costs.json_other other)
        {
            utility.shipPart part;
            string lowerType = other.type.ToLower();
            if (lowerType.Contains("survey"))
            {
                part = utility.shipPart.Survey;
            }
            else if (lowerType.Contains("battleship"))
            {
                part = utility.shipPart.Battleship;
            }
            else if (lowerType.Contains("explorer"))
            {
                part = utility.shipPart.Explorer;
            }
            else if (lowerType.Contains("interceptor"))
            {
                part = utility.shipPart.Interceptor;
            }
            else if (lowerType.Contains("uranium"))
            {
                part = utility.shipPart.Uranium;
            }
            else if (lowerType.Contains("plutonium"))
            {
                part = utility.shipPart.Plutonium;
            }
            else if (lowerType.Contains("nanoprobe"))
            {
                part = utility.shipPart.Unoptimized;
            }
            else if (lowerType.Contains("frequency"))
            {
                part = utility.shipPart.Unoptimized;
            }
            else if (lowerType.Contains("franklin"))
            {
                part = utility.shipPart.Unoptimized;
            }
            else if (lowerType.Contains("spore"))
            {
                part = utility.shipPart.Unoptimized;
            }
            else if (lowerType.Contains("iso"))
            {
                part = utility.shipPart.Unoptimized;
            }
            else if (lowerType.Contains("d'vor"))
            {
                part = utility.shipPart.Unoptimized;
            }
            else if (lowerType.Contains("memorial"))
            {
                part = utility.shipPart.Unoptimized;
            }
            else
            {
                part = utility.shipPart.Unoptimized;
            }
            return part;
        }
    }
}
