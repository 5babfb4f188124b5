/*
 * Pairs a database entry with its depth in a tree; both are fixed once constructed.
 */
namespace GaltaLia
{
    public class DatabaseTreeNode
    {
        public int Depth { get; }
        public DatabaseEntry Entry { get; }

        public DatabaseTreeNode(DatabaseEntry entry, int depth)
        {
            Entry = entry;
            Depth = depth;
        }
    }
}
