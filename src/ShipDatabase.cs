/*
 * Loads ship descriptions from JSON files and turns each ship's upgrade tiers into tracked
 * components with cost entries and research-adjusted costs. The constructor reads every file and
 * registers each component's cost descriptions with the shared CostDatabase, then sorts them.
 * finalizeSetup must run afterwards to create the Ship and TierComponent objects, whose
 * constructors fill cost entries with cells. ResourceCell, MaterialCell and WarshipPartCell keep
 * their research bonuses in static fields that refreshActuals reloads, so one refresh affects
 * every cell of every ship. save and restore copy per-ship and per-component flags to and from
 * UserData_V1, matching by file name, tier, component name and instance.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GaltaLia
{
    public class ShipDatabase
    {
        /// <summary>
        /// Single shared instance, assigned only by initialize; it stays null until initialize has
        /// run.
        /// </summary>
        public static ShipDatabase m_ShipDatabase;

        /// <summary>
        /// Builds a new database, so the files are read again; calling it again replaces the
        /// previous instance, and finalizeSetup still has to be called on it.
        /// </summary>
        public static void initialize(CostDatabase costDatabase)
        {
            m_ShipDatabase = new ShipDatabase(costDatabase);
        }

        /// <summary>
        /// Reloads the research bonuses shared by all cells of all ships; cells read these static
        /// values when optimization runs, so results reflect the most recent refresh, and before
        /// any refresh every bonus is 0 and each multiplier is 1.0.
        /// </summary>
        public static void refreshActuals(bool bComponentEfficiencyEnhancer)
        {
            ResourceCell.refreshOptimizations(bComponentEfficiencyEnhancer);
            MaterialCell.refreshOptimizations();
            WarshipPartCell.refreshOptimizations();
        }

        private CostDatabase m_CostDatabase;
        private const string m_ApplicationMetadataFileName = "appdata\\shipApplicationMetadata.csv";
        /// <summary>
        /// Relative path, resolved against the process working directory; only files directly in
        /// this folder are read.
        /// </summary>
        private const string m_DatabaseDirectory = ".\\data\\ships\\";
        /// <summary>
        /// Parsed descriptions kept between the constructor and finalizeSetup, which turns them
        /// into Ship objects.
        /// </summary>
        private json_ship[] m_ShipList;

        /// <summary>
        /// One parsed ship plus the TierComponent objects expanded from its tiers, with
        /// user-controlled Hidden and derived RequiredShipyardLevel values.
        /// </summary>
        public class Ship
        {
            public Ship(json_ship shipDesc, CostDatabase costDatabase)
            {
                m_ShipDescription = shipDesc;
                m_Hidden = false;
                // Tiers are numbered from 1 in the order they appear in the JSON array.
                int tierNum = 1;
                foreach (json_ship.json_tiers tier in shipDesc.tiers)
                {
                    foreach (json_ship.json_components c in tier.components)
                    {
                        // Tier 1 components produce no TierComponent; only tiers 2 and later are
                        // tracked. For example, with three tiers, nothing from the first tier is
                        // added.
                        if (tierNum > 1)
                        {
                            // One TierComponent per unit of quantity, numbered from 0; a component
                            // with quantity 2 in tier 3 yields instances 0 and 1 with tier number
                            // 3, and quantity 0 or less yields none.
                            for (int counter = 0; counter < c.quantity; counter++)
                            {
                                TierComponent t = new TierComponent(this, c, tierNum, counter, costDatabase);
                                m_ComponentList.Add(t);
                            }
                        }
                    }
                    tierNum++;
                }
            }

            public bool Hidden { get => m_Hidden; set => m_Hidden = value; }
            /// <summary>
            /// Stays 0 unless updateRequiredShipyardLevel finds a Shipyard requirement.
            /// </summary>
            public int RequiredShipyardLevel { get => m_RequiredShipyardLevel; set => m_RequiredShipyardLevel = value; }

            /// <summary>
            /// Returns the live list, not a copy, so callers see and can change the ship's
            /// components.
            /// </summary>
            public List<TierComponent> getTierComponentList()
            {
                return m_ComponentList;
            }

            public json_ship getDescription()
            {
                return m_ShipDescription;
            }

            /// <summary>
            /// Maps the faction text exactly as written (case-sensitive); any other value,
            /// including null, becomes Neutral.
            /// </summary>
            public utility.factionType FactionType
            {
                get
                {
                    utility.factionType ft;
                    switch (m_ShipDescription.faction)
                    {
                        case "klingon": ft = utility.factionType.Klingon; break;
                        case "federation": ft = utility.factionType.Federation; break;
                        case "romulan": ft = utility.factionType.Romulan; break;
                        case "neutral": ft = utility.factionType.Neutral; break;
                        case "rogue": ft = utility.factionType.Rogue; break;
                        case "augment": ft = utility.factionType.Augment; break;
                        default: ft = utility.factionType.Neutral; break;
                    }
                    return ft;
                }
            }

            /// <summary>
            /// Maps ship_class exactly as written; unrecognised values fall back to Interceptor.
            /// </summary>
            public utility.shipClass ShipClass
            {
                get
                {
                    utility.shipClass sc;
                    switch (m_ShipDescription.ship_class)
                    {
                        case "survey": sc = utility.shipClass.Survey; break;
                        case "interceptor": sc = utility.shipClass.Interceptor; break;
                        case "battleship": sc = utility.shipClass.Battleship; break;
                        case "explorer": sc = utility.shipClass.Explorer; break;
                        default: sc = utility.shipClass.Interceptor; break;
                    }

                    return sc;
                }
            }

            /// <summary>
            /// Linear search returning the first component whose tier, name and instance all match,
            /// or null; restore relies on this triple to find components again.
            /// </summary>
            public TierComponent findTier(int tierNum, string componentName, int componentInstance)
            {
                foreach (TierComponent tc in m_ComponentList)
                {
                    if (tc.TierNumber == tierNum &&
                        tc.getComponent().name == componentName &&
                        tc.getInstanceNumber() == componentInstance)
                    {
                        return tc;
                    }
                }

                return null;
            }

            private json_ship m_ShipDescription;
            private bool m_Hidden;
            private int m_RequiredShipyardLevel;
            private List<TierComponent> m_ComponentList = new List<TierComponent>();
        }

        /// <summary>
        /// A buildable unit for one ship tier, exposed through the DatabaseEntry interface, with a
        /// cost entry built from the component's build_cost.
        /// </summary>
        public class TierComponent : DatabaseEntry
        {
            /// <summary>
            /// Reads FactionType and ShipClass from the owning ship, so the Ship must already have
            /// its description set, which the Ship constructor does before creating components.
            /// </summary>
            public TierComponent(Ship ship, json_ship.json_components tierComponent, int tierNumber, int componentInstance, CostDatabase costDatabase)
            {
                m_Ship = ship;
                m_TierComponent = tierComponent;
                m_TierNumber = tierNumber;
                m_Instance = componentInstance;

                utility.factionType ft = ship.FactionType;
                utility.shipClass sc = ship.ShipClass;

                // The entry has to exist before the add methods run, since each passes m_CostEntry
                // to the cost database.
                m_CostEntry = costDatabase.createEntry();
                addMaterials(costDatabase, ft);
                addOther(costDatabase, sc);
                addResources(costDatabase, ft);
                // Called only after materials, other costs and resources have all been added to
                // the entry.
                m_CostEntry.finalize();
            }

            public int TierNumber { get => m_TierNumber; }

            public Ship getShip()
            {
                return m_Ship;
            }

            public json_ship.json_components getComponent()
            {
                return m_TierComponent;
            }

            public int getInstanceNumber()
            {
                return m_Instance;
            }

            public CostDatabase.Entry getCostDatabaseEntry()
            {
                return m_CostEntry;
            }

            /// <summary>
            /// Each material becomes a MaterialCell carrying the ship's faction, so
            /// faction-specific material bonuses apply to it.
            /// </summary>
            private void addMaterials(CostDatabase costDatabase, utility.factionType factionType)
            {
                foreach (json_costs.json_material material in m_TierComponent.build_cost.materials)
                {
                    utility.materialType mt = utility.getMaterialType(material);
                    CostDatabase.Cell cell = new MaterialCell(material.value, mt, factionType);

                    costDatabase.addMaterial(m_CostEntry, cell, material.type, material.grade, material.rarity);
                }
            }

            /// <summary>
            /// Only parts resolving to Interceptor, Explorer or Battleship get a WarshipPartCell
            /// with bartering bonuses; Survey, Uranium, Plutonium, Invalid and any other value get
            /// an UnoptimizedCell holding the plain value.
            /// </summary>
            private void addOther(CostDatabase costDatabase, utility.shipClass shipClass)
            {
                foreach (json_costs.json_other other in m_TierComponent.build_cost.others)
                {
                    utility.shipPart sp = utility.getShipPart(other);
                    CostDatabase.Cell cell;
                    if (sp == utility.shipPart.Invalid)                 cell = new CostDatabase.UnoptimizedCell(other.value);
                    else if (sp == utility.shipPart.Interceptor ||
                             sp == utility.shipPart.Explorer ||
                             sp == utility.shipPart.Battleship)         cell = new WarshipPartCell(other.value, sp);
                    else if (sp == utility.shipPart.Survey)             cell = new CostDatabase.UnoptimizedCell(other.value);
                    else if (sp == utility.shipPart.Uranium)            cell = new CostDatabase.UnoptimizedCell(other.value);
                    else if (sp == utility.shipPart.Plutonium)          cell = new CostDatabase.UnoptimizedCell(other.value);
                    else cell = new CostDatabase.UnoptimizedCell(other.value);

                    // Registered under the raw type text rather than the mapped ship part.
                    costDatabase.addOther(m_CostEntry, cell, other.type);
                }
            }

            /// <summary>
            /// Each resource becomes a ResourceCell with the ship's faction, so faction
            /// ship-structure bonuses can apply.
            /// </summary>
            private void addResources(CostDatabase costDatabase, utility.factionType factionType)
            {
                foreach (json_costs.json_resource resource in m_TierComponent.build_cost.resources)
                {
                    utility.rssType rt = utility.getRSSType(resource);
                    CostDatabase.Cell cell = new ResourceCell(resource.value, rt, factionType);

                    costDatabase.addResource(m_CostEntry, cell, resource.type);
                }
            }

            //
            // DatabaseEntry members.
            //
            public override int getLevel()
            {
                // A component's level is its tier number, so a tier 2 component reports level 2.
                return TierNumber;
            }

            public override CostDatabase.Entry getCost()
            {
                return m_CostEntry;
            }

            /// <summary>
            /// Components report no build duration and no power increase; both getters return 0.
            /// </summary>
            public override ulong getDuration()
            {
                return 0;
            }

            public override ulong getPowerIncrease()
            {
                return 0;
            }

            public override string getName()
            {
                return m_TierComponent.name;
            }

            /// <summary>
            /// Description and requirements come from the whole ship, so every component of one
            /// ship returns the same values.
            /// </summary>
            public override string getDescription()
            {
                return m_Ship.getDescription().description;
            }

            public override json_costs.json_requirements[] getRequirements()
            {
                return m_Ship.getDescription().requirements;
            }

            /// <summary>
            /// No predecessor is linked; each component stands alone.
            /// </summary>
            public override DatabaseEntry getPredecessorEntry()
            {
                return null;
            }

            private Ship m_Ship;
            private CostDatabase.Entry m_CostEntry;
            private json_ship.json_components m_TierComponent;
            private int m_TierNumber;
            private int m_Instance;
        }

        /// <summary>
        /// Saved user state with plain settable properties; save fills it and restore reads it
        /// back.
        /// </summary>
        public class UserData_V1
        {
            /// <summary>
            /// Per-ship record keyed by the JSON file name; tierData is left null by the
            /// constructor and set by save.
            /// </summary>
            public class ShipData
            {
                public ShipData()
                {
                    FileName = "";
                    Hidden = false;
                }

                public string FileName { get; set; }
                public bool Hidden { get; set; }
                public TierComponentData[] tierData { get; set; }
            }

            public class TierComponentData
            {
                /// <summary>
                /// Defaults give an empty name, tier and instance 0 and all flags false when a
                /// value is absent.
                /// </summary>
                public TierComponentData()
                {
                    Tier = 0;
                    Name = "";
                    Instance = 0;
                    Completed = false;
                    Hidden = false;
                    Selected = false;
                }

                public int  Tier { get; set; }
                public string Name { get; set; }
                public int Instance { get; set; }
                public bool Completed { get; set; }
                public bool Hidden { get; set; }
                public bool Selected { get; set; }
            }

            /// <summary>
            /// Null until save assigns an array with one element per ship.
            /// </summary>
            public ShipData[] shipData { get; set; }
        };

        /// <summary>
        /// Cost cell for a resource whose multiplier adds Tritanium or Dilithium bonuses, a faction
        /// ship-structure bonus and two general bonuses to 1.0.
        /// </summary>
        public class ResourceCell : CostDatabase.Cell
        {
            public ResourceCell(ulong baseCost, utility.rssType rssType, utility.factionType factionType) : base(baseCost)
            {
                m_rssType = rssType;
                m_factionType = factionType;
            }

            /// <summary>
            /// Adds bonuses to a base of 1.0. For a Klingon Tritanium cell with Pure Tritanium 0.1,
            /// Tritanium Upgrades 0.05, Klingon Ship Structure 0.2, the enhancer on (0.3) and
            /// Optimized Ship Upgrades 0, the result is 1.0 + 0.1 + 0.05 + 0.2 + 0.3 = 1.65.
            /// </summary>
            protected override double optimization()
            {
                double pureTritanium = 0;
                double pureDilithium = 0;
                double upgradesTritanium = 0;
                double upgradesDilithium = 0;
                double shipStructureKlingon = 0;
                double shipStructureFederation = 0;
                double shipStructureRomulan = 0;

                // Any resource type other than Tritanium takes the Dilithium bonuses.
                if (m_rssType == utility.rssType.Tritanium)
                {
                    pureTritanium = m_PureTritanium;
                    upgradesTritanium = m_TritaniumUpgrades;
                }
                else
                {
                    pureDilithium = m_PureDilithium;
                    upgradesDilithium = m_DilithiumUpgrades;
                }

                // Neutral, Rogue and Augment ships get no ship-structure bonus.
                if (m_factionType == utility.factionType.Klingon) shipStructureKlingon = m_KlingonShipStructure;
                else if (m_factionType == utility.factionType.Romulan) shipStructureRomulan = m_RomulanShipStructure;
                else if (m_factionType == utility.factionType.Federation) shipStructureFederation = m_FederationShipStructure;

                return 1.0 + pureTritanium + pureDilithium + upgradesTritanium + upgradesDilithium + shipStructureKlingon + shipStructureFederation + shipStructureRomulan + m_ComponentEfficiencyEnhancer + m_OptimizedShipUpgrades;
            }

            /// <summary>
            /// Loads the bonuses by research name; the enhancer is not research-based but a fixed
            /// 0.3 when its flag is set, otherwise 0.
            /// </summary>
            public static void refreshOptimizations(bool bComponentEfficiencyEnhancer)
            {
                m_PureTritanium = ResearchDatabase.getBonus("Pure Tritanium");
                m_PureDilithium = ResearchDatabase.getBonus("Pure Dilithium");
                m_TritaniumUpgrades = ResearchDatabase.getBonus("Tritanium Upgrades");
                m_DilithiumUpgrades = ResearchDatabase.getBonus("Dilithium Upgrades");
                m_KlingonShipStructure = ResearchDatabase.getBonus("Klingon Ship Structure");
                m_FederationShipStructure = ResearchDatabase.getBonus("Federation Ship Structure");
                m_RomulanShipStructure = ResearchDatabase.getBonus("Romulan Ship Structure");
                m_OptimizedShipUpgrades = ResearchDatabase.getBonus("Optimized Ship Upgrades");

                if (bComponentEfficiencyEnhancer) m_ComponentEfficiencyEnhancer = 0.3;
                else m_ComponentEfficiencyEnhancer = 0;
            }

            /// <summary>
            /// Static, so one value is shared by all ResourceCell instances.
            /// </summary>
            private static double m_PureTritanium;
            private static double m_PureDilithium;
            private static double m_TritaniumUpgrades;
            private static double m_DilithiumUpgrades;
            private static double m_KlingonShipStructure;
            private static double m_FederationShipStructure;
            private static double m_RomulanShipStructure;
            private static double m_ComponentEfficiencyEnhancer;
            private static double m_OptimizedShipUpgrades;

            utility.rssType m_rssType;
            utility.factionType m_factionType;
        }

        /// <summary>
        /// Cost cell for a material whose multiplier combines two general research bonuses with a
        /// per-material bonus and a faction bonus for one material each.
        /// </summary>
        public class MaterialCell : CostDatabase.Cell
        {
            public MaterialCell(ulong baseCost, utility.materialType materialType, utility.factionType factionType) : base(baseCost)
            {
                m_MaterialType = materialType;
                m_FactionType = factionType;
            }

            protected override double optimization()
            {
                double materialEfficiencyCrystal = 0;
                double materialEfficiencyGas = 0;
                double materialEfficiencyOre = 0;
                double materialEfficiencyKlingon = 0;
                double materialEfficiencyFed = 0;
                double materialEfficiencyRomulan = 0;

                // Faction bonuses apply only to matching pairs: Klingon with Crystal, Federation
                // with Gas, Romulan with Ore. A Klingon Gas cell gets Pure Gas but no faction
                // bonus; other material types get only the two general bonuses.
                if (m_MaterialType == utility.materialType.Crystal)
                {
                    materialEfficiencyCrystal = m_PureCrystal;
                    if (m_FactionType == utility.factionType.Klingon) materialEfficiencyKlingon = m_KlingonPureCrystal;
                }
                else if (m_MaterialType == utility.materialType.Gas)
                {
                    materialEfficiencyGas = m_PureGas;
                    if (m_FactionType == utility.factionType.Federation) materialEfficiencyFed = m_FederationPureGas;
                }
                else if (m_MaterialType == utility.materialType.Ore)
                {
                    materialEfficiencyOre = m_PureOre;
                    if (m_FactionType == utility.factionType.Romulan)  materialEfficiencyRomulan = m_RomulanPureOre;
                }


                // With Efficient Ship Upgrades 0.1, Ship Component Efficiency 0.05 and Pure Ore
                // 0.2 on a Romulan Ore cell with Romulan Pure Ore 0.1, this returns 1.0 + 0.1 +
                // 0.05 + 0.2 + 0.1 = 1.45.
                return 1.0 + m_EfficientShipUpgrades + m_ShipComponentEfficiency + materialEfficiencyGas + materialEfficiencyCrystal + materialEfficiencyOre +
                       materialEfficiencyKlingon + materialEfficiencyFed + materialEfficiencyRomulan;
            }

            /// <summary>
            /// Takes no enhancer flag; only ResourceCell uses the component efficiency enhancer.
            /// </summary>
            public static void refreshOptimizations()
            {
                m_EfficientShipUpgrades = ResearchDatabase.getBonus("Efficient Ship Upgrades");
                m_ShipComponentEfficiency = ResearchDatabase.getBonus("Ship Component Efficiency");
                m_PureGas = ResearchDatabase.getBonus("Pure Gas");
                m_PureCrystal = ResearchDatabase.getBonus("Pure Crystal");
                m_PureOre = ResearchDatabase.getBonus("Pure Ore");
                m_KlingonPureCrystal = ResearchDatabase.getBonus("Klingon Pure Crystal");
                m_FederationPureGas = ResearchDatabase.getBonus("Federation Pure Gas");
                m_RomulanPureOre = ResearchDatabase.getBonus("Romulan Pure Ore");
            }

            protected static double m_EfficientShipUpgrades;
            protected static double m_ShipComponentEfficiency;
            private static double m_PureGas;
            private static double m_PureCrystal;
            private static double m_PureOre;
            private static double m_KlingonPureCrystal;
            private static double m_FederationPureGas;
            private static double m_RomulanPureOre;

            private utility.materialType m_MaterialType;
            private utility.factionType m_FactionType;
        }

        /// <summary>
        /// Cost cell for a warship part whose multiplier is 1.0 plus the pure-parts and bartering
        /// bonuses for that part's class.
        /// </summary>
        public class WarshipPartCell : CostDatabase.Cell
        {
            public WarshipPartCell(ulong baseCost, utility.shipPart shipPart) : base(baseCost)
            {
                m_ShipPart = shipPart;
            }

            /// <summary>
            /// Parts other than the three warship classes add nothing and return 1.0; addOther only
            /// creates this cell for those three, so one branch always applies there.
            /// </summary>
            protected override double optimization()
            {
                double bartering = 0.0;
                if (m_ShipPart == utility.shipPart.Interceptor)
                {
                    bartering += m_PurePartsInterceptor;
                    bartering += m_InterceptorBartering;
                }
                else if (m_ShipPart == utility.shipPart.Explorer)
                {
                    bartering += m_PurePartsExplorer;
                    bartering += m_ExplorerBartering;
                }
                else if (m_ShipPart == utility.shipPart.Battleship)
                {
                    bartering += m_PurePartsBattleship;
                    bartering += m_BattleshipBartering;
                }

                // With Pure Parts Explorer 0.1 and Explorer Bartering 0.15, an Explorer part
                // returns 1.25.
                return 1.0 + bartering;
            }

            public static void refreshOptimizations()
            {
                m_PurePartsInterceptor = ResearchDatabase.getBonus("Pure Parts Interceptor");
                m_PurePartsExplorer = ResearchDatabase.getBonus("Pure Parts Explorer");
                m_PurePartsBattleship = ResearchDatabase.getBonus("Pure Parts Battleship");
                m_InterceptorBartering = ResearchDatabase.getBonus("Interceptor Bartering");
                m_ExplorerBartering = ResearchDatabase.getBonus("Explorer Bartering");
                m_BattleshipBartering = ResearchDatabase.getBonus("Battleship Bartering");
            }

            private static double m_PurePartsInterceptor;
            private static double m_PurePartsExplorer;
            private static double m_PurePartsBattleship;
            private static double m_InterceptorBartering;
            private static double m_ExplorerBartering;
            private static double m_BattleshipBartering;

            utility.shipPart m_ShipPart;
        }

        /// <summary>
        /// Reads the files before storing the cost database; no Ship objects exist until
        /// finalizeSetup.
        /// </summary>
        public ShipDatabase(CostDatabase costDatabase)
        {
            json_ship[] shipList = readShipDatabase(m_DatabaseDirectory);
            m_CostDatabase = costDatabase;
            // Every component's cost descriptions, including tier 1 ones that never become
            // TierComponents, are registered here.
            buildCostList(costDatabase, shipList);
            m_ShipList = shipList;
        }

        /// <summary>
        /// Builds ships and components, then sets shipyard levels, which needs the Ship list built
        /// first; a second call adds every ship again.
        /// </summary>
        public void finalizeSetup()
        {
            buildDatabase(m_ShipList, m_CostDatabase);
            updateRequiredShipyardLevel();
        }

        public CostDatabase getCostDatabase()
        {
            return m_CostDatabase;
        }

        /// <summary>
        /// Registers all material, other and resource descriptions of every component, then sorts
        /// the cost database's list once at the end.
        /// </summary>
        private void buildCostList(CostDatabase costDatabase, json_ship[] shipList)
        {
            foreach (json_ship shipDescription in shipList)
            {
                foreach (json_ship.json_tiers tier in shipDescription.tiers)
                {
                    foreach (json_ship.json_components c in tier.components)
                    {
                        costDatabase.addDescription(c.build_cost.materials);
                        costDatabase.addDescription(c.build_cost.others);
                        costDatabase.addDescription(c.build_cost.resources);
                    }
                }
            }

            costDatabase.sortList();
        }

        /// <summary>
        /// Appends each ship to m_Database and its components to the flat m_ComponentDatabase,
        /// preserving file order.
        /// </summary>
        private void buildDatabase(json_ship[] shipList, CostDatabase costDatabase)
        {
            foreach (json_ship ship in shipList)
            {
                Ship newShip = new Ship(ship, costDatabase);
                m_Database.Add(newShip);
                m_ComponentDatabase.AddRange(newShip.getTierComponentList());
            }
        }

        /// <summary>
        /// Parses one file; the stored fileName is the name without directory, which save and
        /// restore use as the ship's key.
        /// </summary>
        private json_ship readShipEntry(string fileName)
        {
            string fileText = File.ReadAllText(fileName);
            json_ship shipTemplate = JsonSerializer.Deserialize<json_ship>(fileText);
            shipTemplate.fileName = Path.GetFileName(fileName);

            return shipTemplate;
        }

        // Run through all the JSON files and build a series of json_ship objects to represent the tiers
        // and components, and then make an object out of each file.
        private json_ship[] readShipDatabase(string directoryName)
        {
            // One array slot per matching file; a file that fails to read or parse throws and
            // stops loading.
            string[] shipFileNames = Directory.GetFiles(directoryName, "*.json", SearchOption.TopDirectoryOnly);
            json_ship[] shipList = new json_ship[shipFileNames.Length];

            int shipFileNumber = 0;
            foreach (string fileName in shipFileNames)
            {
                shipList[shipFileNumber] = readShipEntry(fileName);
                shipFileNumber++;
            }

            return shipList;
        }

        /// <summary>
        /// Uses the first requirement named Shipyard, compared case-insensitively; ships without
        /// one keep level 0.
        /// </summary>
        private void updateRequiredShipyardLevel()
        {
            foreach (Ship ship in m_Database)
            {
                foreach (json_costs.json_requirements r in ship.getDescription().requirements)
                {
                    if (string.Compare(r.name, "Shipyard", true)==0)
                    {
                        ship.RequiredShipyardLevel = r.level;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Linear search by exact file name; returns null when no ship matches.
        /// </summary>
        public Ship findShipUsingFileName(string fileName)
        {
            foreach (Ship entry in m_Database)
            {
                if (entry.getDescription().fileName == fileName)
                {
                    return entry;
                }
            }
            return null;
        }

        /// <summary>
        /// Applies saved flags to existing objects only; saved ships or components with no match
        /// are skipped, and current objects without saved data keep their values.
        /// </summary>
        public void restore(UserData_V1 userData)
        {
            foreach (UserData_V1.ShipData shipData in userData.shipData)
            {
                Ship entry = findShipUsingFileName(shipData.FileName);
                if (entry == null) continue;
                entry.Hidden = shipData.Hidden;

                foreach (UserData_V1.TierComponentData tierCompData in shipData.tierData)
                {
                    TierComponent tc = entry.findTier(tierCompData.Tier, tierCompData.Name, tierCompData.Instance);
                    if (tc == null) continue;
                    tc.Hidden = tierCompData.Hidden;
                    tc.Selected = tierCompData.Selected;
                    tc.Completed = tierCompData.Completed;
                }
            }
        }

        /// <summary>
        /// Overwrites userData.shipData with one record per ship, with components in list order.
        /// </summary>
        public void save(UserData_V1 userData)
        {
            userData.shipData = new UserData_V1.ShipData[m_Database.Count];

            int shipNum = 0;
            foreach (Ship entry in m_Database)
            {
                UserData_V1.ShipData shipData = new UserData_V1.ShipData();
                shipData.FileName = entry.getDescription().fileName;
                shipData.Hidden = entry.Hidden;

                List<TierComponent> list = entry.getTierComponentList();
                UserData_V1.TierComponentData[] tierCompDataArray = new UserData_V1.TierComponentData[list.Count];

                int componentIndex = 0;
                foreach (TierComponent tc in list)
                {
                    UserData_V1.TierComponentData tierCompData = new UserData_V1.TierComponentData();
                    tierCompData.Tier = tc.TierNumber;
                    tierCompData.Name = tc.getComponent().name;
                    tierCompData.Instance = tc.getInstanceNumber();
                    tierCompData.Completed = tc.Completed;
                    tierCompData.Hidden = tc.Hidden;
                    tierCompData.Selected = tc.Selected;

                    tierCompDataArray[componentIndex] = tierCompData;
                    componentIndex++;
                }

                shipData.tierData = tierCompDataArray;
                userData.shipData[shipNum] = shipData;
                shipNum++;
            }
        }

        /// <summary>
        /// Both getters return the live lists, not copies.
        /// </summary>
        public List<Ship> getShipList()
        {
            return m_Database;
        }

        public List<TierComponent> getComponentList()
        {
            return m_ComponentDatabase;
        }

        /// <summary>
        /// Ships in the order their files were read.
        /// </summary>
        private List<Ship> m_Database = new List<Ship>();

        /// <summary>
        /// All TierComponents of all ships in one list, filled by buildDatabase.
        /// </summary>
        private List<TierComponent> m_ComponentDatabase = new List<TierComponent>();
    }
}
