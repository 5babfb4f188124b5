/*
 * Keeps an ordered list of cost categories (plain resources, graded materials and specialty items)
 * and turns per-item costs into rows aligned with that list. Descriptions are added from the
 * json_costs arrays and can be sorted. From then on, each category is known only by its position
 * in the list. createEntry and createTotalCost size their arrays from the list count at the time
 * of the call. Each Entry holds one Cell per position, placed by the add methods that look the
 * position up by name. TotalCost sums Entry cell costs position by position, so the descriptions
 * must be complete and sorted before any Entry or TotalCost is made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace GaltaLia
{
    public class CostDatabase
    {
        public CostDatabase()
        {
        }
        /// <summary>
        /// Sorting moves descriptions to new positions, so an Entry filled before the sort would
        /// have cells sitting under the wrong categories.
        /// </summary>
        public void sortList()
        {
            m_DescriptionList.Sort(new ResourceListElementComparer());
        }

        /// <summary>
        /// Two materials count as the same only when type name, grade and rarity all match. A
        /// repeat, even one within the same array, is skipped.
        /// </summary>
        public void addDescription(json_costs.json_material[] materials)
        {
            foreach(var item in materials)
            {
                if(getResourceIndex(ElementDescription.Type.eMaterials, item.type, item.grade, item.rarity) < 0)
                {
                    ElementDescription resElement = new ElementDescription(ElementDescription.Type.eMaterials, item.type, item.grade, item.rarity);
                    m_DescriptionList.Add(resElement);
                }
            }
        }
        /// <summary>
        /// Other items and resources are matched on kind and name alone, so a second item with the
        /// same name is skipped whatever its other fields hold.
        /// </summary>
        public void addDescription(json_costs.json_other[] others)
        {
            foreach (var item in others)
            {
                if (getResourceIndex(ElementDescription.Type.eSpecalty, item.type) < 0)
                {
                    ElementDescription resElement = new ElementDescription(ElementDescription.Type.eSpecalty, item.type);
                    m_DescriptionList.Add(resElement);
                }
            }
        }
        public void addDescription(json_costs.json_resource[] resources)
        {
            foreach (var item in resources)
            {
                if (getResourceIndex(ElementDescription.Type.eResource, item.type) < 0)
                {
                    ElementDescription resElement = new ElementDescription(ElementDescription.Type.eResource, item.type);
                    m_DescriptionList.Add(resElement);
                }
            }
        }

        /// <summary>
        /// The lookup uses the same four keys as addDescription, with ordinal string equality, so
        /// the name and rarity must match exactly.
        /// </summary>
        public void addMaterial(Entry entry, Cell cell, string resName, int resGrade, string resRarity)
        {
            int index = getResourceIndex(ElementDescription.Type.eMaterials, resName, resGrade, resRarity);
            entry.addMaterial(cell, index);
        }

        public void addOther(Entry entry, Cell cell, string resName)
        {
            int index = getResourceIndex(ElementDescription.Type.eSpecalty, resName);
            entry.addOther(cell, index);
        }

        public void addResource(Entry entry, Cell cell, string resName)
        {
            int index = getResourceIndex(ElementDescription.Type.eResource, resName);
            entry.addResource(cell, index);
        }

        /// <summary>
        /// A linear scan that returns the position of the first match or -1, so each call costs
        /// time in proportion to the list length.
        /// </summary>
        public int getResourceIndex(ElementDescription.Type resType, string resName, int resGrade, string resRarity)
        {
            int index = 0;
            foreach (ElementDescription element in m_DescriptionList)
            {
                if ((element.m_Type == resType) &&
                    (element.name == resName) &&
                    (element.grade == resGrade) &&
                    (element.rarity == resRarity))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }
        /// <summary>
        /// Matches on kind and name only. The kind check keeps a resource and a specialty item of
        /// the same name in separate slots.
        /// </summary>
        public int getResourceIndex(ElementDescription.Type resType, string resName)
        {
            int index = 0;
            foreach (ElementDescription element in m_DescriptionList)
            {
                if ((element.m_Type == resType) &&
                    (element.name == resName))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        /// <summary>
        /// An ungraded description shows its name alone. A graded one gets rarity and a starred
        /// grade in front, so rarity "Rare", grade 3 and name "Iron" give "Rare 3* Iron".
        /// </summary>
        private string getResourceName(ElementDescription element)
        {
            string resName;
            if (element.grade == 0)
            {
                resName = element.name;
            }
            else
            {
                resName = element.rarity + " " + element.grade.ToString() + "* " + element.name;
            }

            return resName;
        }

        public string getResourceName(int index)
        {
            ElementDescription element = m_DescriptionList[index];

            return getResourceName(element);
        }

        public bool isType(int index, ElementDescription.Type elementType)
        {
            ElementDescription item = m_DescriptionList[index];
            return item.m_Type == elementType;
        }

        public string constructCSVHeader()
        {
            // The header opens with one space ahead of the first name, the same as each name after
            // the caller's own labels; it is no column of its own.
            string header = " ";

            // Joins the display names with commas. For "Gold" and "Wood" the loop builds "
            // Gold,Wood," and the trailing comma is then cut, giving " Gold,Wood".
            foreach (ElementDescription element in m_DescriptionList)
            {
                header += getResourceName(element) + ",";
            }
            // Guarded so that an empty list keeps the single space rather than losing it.
            if (m_DescriptionList.Count > 0)
            {
                header = header.Remove(header.Length - 1, 1);
            }

            return header;
        }
        /// <summary>
        /// The slot count is fixed here, so a description added later has no slot in this entry.
        /// </summary>
        public Entry createEntry()
        {
            return new Entry(m_DescriptionList.Count);
        }
        public TotalCost createTotalCost()
        {
            return new TotalCost(m_DescriptionList.Count, this);
        }

        public class ElementDescription
        {

            /// <summary>
            /// The declaration order is also the sort order between kinds: resources first, then
            /// materials, then specialty items.
            /// </summary>
            public enum Type { eResource, eMaterials, eSpecalty }

            public Type m_Type;
            public ElementDescription( Type resType, string resName, int resGrade, string resRarity)
            {
                m_Type = resType;
                name = resName;
                grade = resGrade;
                rarity = resRarity;
               
            }
            /// <summary>
            /// A grade of 0 marks the description as ungraded, and getResourceName relies on that
            /// to print the name alone.
            /// </summary>
            public ElementDescription(Type resType, string resName)
            {
                m_Type = resType;
                name = resName;
                grade = 0;
                rarity = "";

            }

            public string name { get; set; }
            public int grade { get; set; }
            public string rarity { get; set; }
           
        }

        /// <summary>
        /// Orders first by kind in enum order. Resources and specialty items are then ordered by
        /// name, and materials by ascending grade, then name, then rarity. string.Compare is
        /// culture-sensitive, and a null element sorts before any description.
        /// </summary>
        class ResourceListElementComparer : IComparer<ElementDescription>
        {
            public int Compare(ElementDescription x, ElementDescription y)
            {
                if (ReferenceEquals(x, y))
                {
                    return 0;
                }
                if (x == null)
                {
                    return -1;
                }
                if (y == null)
                {
                    return 1;
                }
                int result = 0;
                if (x.m_Type == y.m_Type)
                {
                    if ((x.m_Type == ElementDescription.Type.eSpecalty) || (x.m_Type == ElementDescription.Type.eResource))
                    {
                        result = string.Compare(x.name, y.name);
                    }
                    else if (x.grade == y.grade)
                    {
                        result = string.Compare(x.name, y.name);
                        if (0 == result)
                        {
                            result = string.Compare(x.rarity, y.rarity);
                        }
                    }
                    else if (x.grade > y.grade)
                    {
                        result = 1;
                    }
                    else
                    {
                        result = -1;
                    }
                }
                else if (x.m_Type > y.m_Type)
                {
                    result = 1;
                }
                else
                {
                    result = -1;
                }
                return result;
            }
        }

        public abstract class Cell
        {
            protected ulong m_BaseCost;
            public Cell(ulong baseCost)
            {
                m_BaseCost = baseCost;
            }

            public virtual ulong cost()
            {
                // The integer base cost is divided as a double by the optimization factor and
                // rounded with halves away from zero. A base of 7 with a factor of 2.0 gives 3.5,
                // which rounds to 4. With the factor of 1.0 used here, the cost equals the base
                // cost.
                return (ulong)Math.Round(m_BaseCost / this.optimization(), MidpointRounding.AwayFromZero);
            }
            protected virtual double optimization()
            {
                return 1.0;
            }
        }

        public class UnoptimizedCell : Cell
        {
            public UnoptimizedCell(ulong baseCost) : base(baseCost)
            {

            }

        }
        /// <summary>
        /// A zero-cost cell used to fill the slots an entry never set.
        /// </summary>
        public class EmptyCell : Cell
        {
            public EmptyCell() : base(0)
            {

            }
        }

        public class Entry
        {
            /// <summary>
            /// One shared instance fills the unset slots of every entry. Sharing works because it
            /// holds no per-entry state and its cost is always 0.
            /// </summary>
            private static EmptyCell m_EmptyCell = new EmptyCell();

            private Cell[] m_Values;
            private int m_MaterialCount;
            private int m_ResourceCount;
            private int m_OtherCount;

            public Entry(int descriptionCount)
            {
                m_Values = new Cell[descriptionCount];
            }

            /// <summary>
            /// The counters count calls, not slots, so setting the same slot twice counts it twice.
            /// </summary>
            public void addMaterial(Cell cell, int index)
            {
                m_Values[index] = cell;
                m_MaterialCount++;
            }
            public void addOther(Cell cell, int index)
            {
                m_Values[index] = cell;
                m_OtherCount++;
            }
            public void addResource(Cell cell, int index)
            {
                m_Values[index] = cell;
                m_ResourceCount++;
            }

            /// <summary>
            /// Must run before getCost or TotalCost.addCost, since both call cost() on every slot
            /// and would reach null in any slot left unset.
            /// </summary>
            public void finalize()
            {
                for (int index = 0; index < m_Values.Length; index++)
                {
                    if (m_Values[index] == null)
                    {
                        m_Values[index] = m_EmptyCell;
                    }
                }
            }

            public ulong[] getCost()
            {
                ulong[] results = new ulong[m_Values.Length];
                for (int index = 0; index < m_Values.Length; index++)
                {
                    results[index] = m_Values[index].cost();
                }
                return results;
            }

            /// <summary>
            /// Returns the entry's own array, so changes made through it alter the entry.
            /// </summary>
            public Cell[] getCellValues()
            {
                return m_Values;
            }

            public int getCount_Materials()
            {
                return m_MaterialCount;
            }
            public int getCount_Resources()
            {
                return m_ResourceCount;
            }

            public int getCountOther()
            {
                return m_OtherCount;
            }
        }

        /// <summary>
        /// Adds up entry costs per category position, with duration and power totals kept apart.
        /// Its length comes from the description count when it was created, so it must be made
        /// after all descriptions are added.
        /// </summary>
        public class TotalCost
        {
            ulong[] m_ResourceTotals;
            ulong m_Duration;
            ulong m_PowerIncrease;
            ulong m_EntryCount;
            CostDatabase m_CostDatabase;

            public TotalCost(int length, CostDatabase costDatabase)
            {
                m_ResourceTotals = new ulong[length];
                m_Duration = 0;
                m_PowerIncrease = 0;
                m_EntryCount = 0;
                m_CostDatabase = costDatabase;
                for (int index = 0; index < m_ResourceTotals.Length; index++)
                {
                    m_ResourceTotals[index] = 0;
                }
            }

            public void addCost(Entry entry)
            {
                Cell[] resourceCosts = entry.getCellValues();
                // Loops over the entry's length, which matches the totals length when both were
                // sized from the same description count.
                for (int index = 0; index < resourceCosts.Length; index++)
                {
                    m_ResourceTotals[index] += resourceCosts[index].cost();
                }
                // Counts every added entry, including one whose cells are all empty.
                m_EntryCount++;
            }
            public void addDuration(ulong duration)
            {
                m_Duration += duration;
            }
            public void addPowerIncrease(ulong increaseAmount)
            {
                m_PowerIncrease += increaseAmount;
            }
            public ulong duration()
            {
                return m_Duration;
            }
            public ulong powerIncrease()
            {
                return m_PowerIncrease;
            }
            /// <summary>
            /// Returns the live array, so later addCost calls show up in an array already handed
            /// out.
            /// </summary>
            public ulong[] getTotals()
            {
                return m_ResourceTotals;
            }
            public ulong entryCount()
            {
                return m_EntryCount;
            }
            public CostDatabase costDatabase()
            {
                return m_CostDatabase;
            }
        }

        /// <summary>
        /// The single source of category positions; every index used by Entry, TotalCost and the
        /// lookup methods points into this list.
        /// </summary>
        private List<ElementDescription> m_DescriptionList = new List<ElementDescription>();
    }
}
