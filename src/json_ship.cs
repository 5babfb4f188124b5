/*
 * Object shape that System.Text.Json fills from one ship JSON file, with nested classes for
 * blueprints, scrapping, abilities, armour, tiers and components; property names follow the file's
 * keys, and cost and requirement types come from json_costs.
 */
namespace GaltaLia
{
    public class json_ship
    {
        public class json_blueprints
        {
            public ulong cost { get; set; }
            public ulong quantity { get; set; }
        }

        public class json_scrap_info
        {
            public int required_scrapyard_level { get; set; }
            public bool scrappable { get; set; }
        }

        public class json_ship_ability_buf
        {
            public string name { get; set; }
            public string type { get; set; }
        }
        
        public class json_ship_ability
        {
            public string title { get; set; }
            public string description { get; set; }
            public json_ship_ability_buf buff { get; set; }
            public bool percentage { get; set; }
        }

        public class json_armor_info
        {
            public ulong armor { get; set; }
            public ulong hull_health { get; set; }
        }

        public class json_additional_info
        {
            public json_armor_info armor_info { get; set; }
        }

        /// <summary>
        /// One component of a tier; build_cost feeds the cost database, and quantity sets how many
        /// TierComponent instances are created for it.
        /// </summary>
        public class json_components
        {
            public string name { get; set; }
            public json_additional_info additional_info { get; set; }
            public json_costs.json_build_cost build_cost { get; set; }
            public string img_url { get; set; }
            public int quantity { get; set; }
            public json_costs.json_resource[] repair_cost { get; set; }
        }

        /// <summary>
        /// Tiers are numbered by array position starting at 1; tier 1 components are not turned
        /// into TierComponents.
        /// </summary>
        public class json_tiers
        {
            public ulong build_time { get; set; }
            public json_components[] components { get; set; }
        }

        // json_ship members.
        public string description { get; set; }
        public json_blueprints blueprints { get; set; }
        /// <summary>
        /// Read by Ship.FactionType, which maps unknown values to Neutral.
        /// </summary>
        public string faction { get; set; }
        public int grade { get; set; }
        public string img_url { get; set; }
        public string rarity { get; set; }
        /// <summary>
        /// Searched for a Shipyard entry to set the required shipyard level.
        /// </summary>
        public json_costs.json_requirements[] requirements { get; set; }
        public json_scrap_info scrap_info { get; set; }
        public json_ship_ability ship_ability { get; set; }
        /// <summary>
        /// Read by Ship.ShipClass, which maps unknown values to Interceptor.
        /// </summary>
        public string ship_class { get; set; }
        public string ship_name { get; set; }
        public json_tiers[] tiers { get; set; }
        /// <summary>
        /// Set after parsing to the file's name without directory and used as the ship's key in
        /// saved data.
        /// </summary>
        public string fileName { get; set; }
    }
}
