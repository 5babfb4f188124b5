/*
 * Holds one building's data read from a JSON file: its name, description and a list of levels.
 * Each level sets its build costs, build time, power gain and the named items, with levels, that
 * it requires.
 */
using System;

namespace GaltaLia
{
    public class json_building
    {
        public String description { get; set; }
        public String building_name { get; set; }
        public json_building.json_levels[] levels { get; set; }
        public String fileName { get; set; } // NOT PART OF JSON FILE

        public class json_levels
        {
            public json_costs.json_build_cost build_costs { get; set; }
            public UInt64 build_time { get; set; }
            public UInt64 increased_power { get; set; }
            public int level { get; set; }
            /// <summary>
            /// Each requirement uses the shared name-and-level pair, so the same shape serves
            /// buildings and research.
            /// </summary>
            public json_costs.json_requirements[] requirements { get; set; }
        }
    }
}
