/*
 * Holds the shared state and planning logic for entries looked up in the research and building
 * databases. setupRequirements resolves an entry's required entries once and stores its
 * predecessor. validateReady then marks the entry ready only when those entries are completed.
 * buildPlan follows the same links depth-first to list every uncompleted prerequisite ahead of the
 * entry itself. The planned flag keeps each entry to one appearance per plan and is cleared on
 * both databases once the plan is built.
 */
using System.Collections.Generic;

namespace GaltaLia;

public abstract class DatabaseEntry
{
    private bool m_bReady;
    private bool m_bSelected;
    private bool m_bCompleted;
    private bool m_bHidden;

    /// <summary>
    /// The lower level of the same item, set by setupRequirements; it must be completed before this
    /// entry counts as ready.
    /// </summary>
    private DatabaseEntry? m_Requirements_PredecessorEntry;
    // Requirements properties
    private List<DatabaseEntry>? m_RequirementList;
    /// <summary>
    /// Set while building a plan, so a prerequisite shared by several entries, or reached through a
    /// loop of requirements, is added only once; only clearPlanningFlag resets it.
    /// </summary>
    private bool m_bPlanned;

    // Properties
    public abstract int getLevel();
    public abstract CostDatabase.Entry getCost();
    public abstract ulong getDuration();
    public abstract ulong getPowerIncrease();
    public abstract string getName();
    public abstract string getDescription();
    public bool Hidden
    {
        get { return m_bHidden; }
        set { m_bHidden = value; }
    }

    public bool Selected
    {
        get { return m_bSelected; }
        set { m_bSelected = value; }
    }

    public bool Completed
    {
        get { return m_bCompleted; }
        set { m_bCompleted = value; }
    }
    public abstract json_costs.json_requirements[] getRequirements();
    public abstract DatabaseEntry? getPredecessorEntry();
    public DatabaseEntry()
    {
        m_bSelected = false;
        m_bCompleted = false;
        m_bHidden = false;

        // Entries start ready; validateReady recomputes the flag after requirements are resolved.
        m_bReady = true;
        m_bPlanned = false;
        m_RequirementList = null;
        m_Requirements_PredecessorEntry = null;
    }

    public bool isReady() => m_bReady;

    /// <summary>
    /// Research is searched first, so a research entry hides a building level with the same name
    /// and level; null when neither database matches.
    /// </summary>
    public static DatabaseEntry? findUsingName(string name, int level)
    {
        DatabaseEntry? entry = ResearchDatabase.m_ResearchDatabase.findEntryUsingName(name, level);

        if (entry == null)
        {
            entry = BuildingDatabase.m_BuildingDatabase.findLevelUsingName(name, level);
        }

        return entry;
    }
    public List<DatabaseTreeNode> buildPlan()
    {
        List<DatabaseTreeNode> tree = new List<DatabaseTreeNode>();

        // Depth 1 marks the target entry, and each step into a prerequisite adds one.
        buildPlan(tree, 1);

        BuildingDatabase.m_BuildingDatabase.clearPlanningFlag();
        ResearchDatabase.m_ResearchDatabase.clearPlanningFlag();

        return tree;
    }

    /// <summary>
    /// Works in post-order: the predecessor chain and every requirement are added before this
    /// entry, so the list runs from the first step to the target. Example: B needs A and A is
    /// uncompleted, so the list is [A at depth 2, B at depth 1]. Completed entries and entries
    /// already planned add nothing.
    /// </summary>
    public void buildPlan(List<DatabaseTreeNode> tree, int depth)
    {
        if (Completed || m_bPlanned)
            return;

        m_bPlanned = true;

        if (m_Requirements_PredecessorEntry != null)
            m_Requirements_PredecessorEntry.buildPlan(tree, depth + 1);

        // Requires setupRequirements to have run since the entry was last uncompleted
        // (FormTemplate.revalidateReady runs it after every Completed change).
        foreach (DatabaseEntry entry in m_RequirementList!)
            entry.buildPlan(tree, depth + 1);

        DatabaseTreeNode treeRoot = new DatabaseTreeNode(this, depth);

        tree.Add(treeRoot);
    }

    // second pass: build up the required entries
    public void setupRequirements(DatabaseEntry? predecessorEntry)
    {
        // A completed entry builds no requirement list; buildPlan returns early on Completed, and
        // the list is built when a later call finds the entry uncompleted.
        if (Completed)
        {
            m_bReady = true;
            return;
        }

        // Requirements are resolved only once; a later call with another predecessor keeps the
        // stored one.
        if (m_RequirementList != null)
            return;

        m_Requirements_PredecessorEntry = predecessorEntry;

        m_RequirementList = new List<DatabaseEntry>();

        foreach (json_costs.json_requirements requirement in getRequirements())
        {
            DatabaseEntry? requiredEntry = findUsingName(requirement.name, requirement.level);

            // A requirement that names no known entry is dropped, so it never blocks readiness.
            if (requiredEntry != null)
                m_RequirementList.Add(requiredEntry);
        }
    }

    public void validateReady()
    {
        m_bReady = true;

        // make sure predecessor is completed
        if ((m_Requirements_PredecessorEntry != null) && !m_Requirements_PredecessorEntry.Completed)
        {
            m_bReady = false;
            return;
        }

        // The list is null for an entry that was completed at setup, so then only the predecessor
        // is checked.
        if (m_RequirementList != null)
        {
            foreach (DatabaseEntry entry in m_RequirementList)
            {
                if (!entry.Completed)
                {
                    m_bReady = false;
                    return;
                }
            }
        }
    }

    public void clearPlanningFlag() => m_bPlanned = false;
}
