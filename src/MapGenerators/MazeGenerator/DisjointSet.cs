/*
 * Union-find over elements 0..N-1: each starts as its own root, Join hangs a's root under b's
 * root, and Disjoint compares roots.
 */
namespace UT2004MapsGenerator.MapGenerators.MazeGenerator
{
    class DisjointSet
    {
        private int[] parent;

        public DisjointSet(int N)
        {
            parent = new int[N];
            for (int i = 0; i < N; ++i)
            {
                parent[i] = i;
            }
        }

        private int getRoot(int n)
        {
            if (parent[n] == n)
            {
                return n;
            }
            else
            {
                // Path compression: every parent on the chain is rewritten to the root, so later
                // lookups are shorter.
                return parent[n] = getRoot(parent[n]);
            }
        }

        public bool Disjoint(int a, int b)
        {
            return getRoot(a) != getRoot(b);
        }

        public void Join(int a, int b)
        {
            parent[getRoot(a)] = getRoot(b);
        }
    }
}
