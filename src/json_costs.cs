/*
 * Holds the cost and requirement shapes that building and research data share. A build cost groups
 * three arrays of typed amounts: materials, others and resources. A requirement pairs a name with
 * the level it needs.
 */
using System;

namespace GaltaLia
{
    public class json_costs
    {
        /// <summary>
        /// Only materials carry a grade and rarity besides the type and amount that others and
        /// resources also hold.
        /// </summary>
        public class json_material
        {
            public String type { get; set; }
            public int grade { get; set; }
            public String rarity { get; set; }
            /// <summary>
            /// The amount is unsigned 64-bit, so it can't be negative.
            /// </summary>
            public UInt64 value { get; set; }
        }

        public class json_other
        {
            public String type { get; set; }
            public UInt64 value { get; set; }
        }

        public class json_resource
        {
            public String type { get; set; }
            public UInt64 value { get; set; }
        }

        public class json_build_cost
        {
            public json_costs.json_material[] materials { get; set; }
            public json_costs.json_other[] others { get; set; }
            public json_costs.json_resource[] resources { get; set; }
        }

        public class json_requirements
        {
            public String name { get; set; }
            public int level { get; set; }
        }
    }
}
