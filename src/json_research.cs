/*
 * Holds one research item's data read from a JSON file: its name, description, image link, its
 * place in a named tree by column and row, and its levels. Each level holds a bonus, power gain,
 * costs, research time and rewards. It also lists the items this level requires and the items that
 * require it, so links between research items are recorded from both ends.
 */
using System;

namespace GaltaLia
{
    public class json_research
    {
        public String description { get; set; }
        public String img_url { get; set; }
        public json_research.json_ResearchLevel[] levels { get; set; }
        public json_research.json_Location location { get; set; }
        public String research_name { get; set; }
        public String fileName { get; set; } // NOT PART OF JSON FILE

        public class json_Location
        {
            public int column { get; set; }
            public int row { get; set; }
            public String tree { get; set; }
        }

        /// <summary>
        /// The percentage flag says whether value is read as a percentage or as a plain amount.
        /// </summary>
        public class json_Bonus
        {
            public bool percentage { get; set; }
            public double value { get; set; }
        }

        /// <summary>
        /// Names an item that needs this research, and the level of that item.
        /// </summary>
        public class json_RequiredBy
        {
            public String name { get; set; }
            public int level { get; set; }
        }

        /// <summary>
        /// Uses the same three cost groups as a building's build cost, but as a type of its own.
        /// </summary>
        public class json_ResearchCosts
        {
            public json_costs.json_material[] materials { get; set; }
            public json_costs.json_other[] others { get; set; }
            public json_costs.json_resource[] resources { get; set; }
        }

        public class json_ResearchReward
        {
            public String type { get; set; }
            /// <summary>
            /// A reward amount is a signed int, while cost amounts are unsigned 64-bit.
            /// </summary>
            public int value { get; set; }
        }

        public class json_ResearchLevel
        {
            public json_research.json_Bonus bonus { get; set; }
            public UInt64 increased_power { get; set; }
            public int level { get; set; }
            public json_research.json_RequiredBy[] required_by { get; set; }
            public json_costs.json_requirements[] requirements { get; set; }
            public json_research.json_ResearchCosts research_costs { get; set; }
            public UInt64 research_time { get; set; }
            public json_research.json_ResearchReward[] rewards { get; set; }
        }
    }
}
