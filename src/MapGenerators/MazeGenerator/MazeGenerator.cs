/*
 * Builds a multi-storey maze level and fills a UTLevel with the brushes, movers, lights, fluid
 * pools, player starts, inventory and path nodes for it. GenerateLevel runs the steps in a fixed
 * order, starting with generateLevelGrid. That step decides the whole layout up front: per-cell
 * wall flags in isWall, pool cells in isPool, and a shuffled list of plain cells in freeCells.
 * Every later step only reads those arrays and turns them into geometry and actors. Each floor's
 * rooms are a cellHeight-tall cut-out, and floor z starts at Z = z*2*cellHeight, so a solid slab
 * cellHeight thick separates floors. Shafts cut through that slab and hold elevators. The last
 * three steps share freeCells and take cells off its end, so the order of those calls decides who
 * gets the first cells.
 */
namespace UT2004MapsGenerator.MapGenerators.MazeGenerator
{
    using System;
    using System.Collections.Generic;
    using UT2004MapsGenerator.UTComponents;
    using UT2004MapsGenerator.UTComponents.UTGeometry;
    using UT2004MapsGenerator.UTComponents.UTInventory;
    using UT2004MapsGenerator.UTComponents.UTLevel;
    using UT2004MapsGenerator.UTComponents.UTNavPoints;
    using UT2004MapsGenerator.UTComponents.UTVolumes;

    /// <summary>
    /// Maze level generator. Set the size, density and count properties before calling
    /// GenerateLevel, because generateLevelGrid reads them to size its arrays.
    /// </summary>
    internal class MazeGenerator : IMapGenerator
    {
        /// <summary>
        /// Cell offsets for each direction, indexed by the direction constants below, so dx[RIGHT]
        /// = 1 and dz[UP] = 1. Loops that run dir from 0 to 3 visit only the four horizontal
        /// directions, whose dz is zero.
        /// </summary>
        private readonly int[] dx = new int[] {-1, 1, 0, 0, 0, 0};
        private readonly int[] dy = new int[] {0, 0, 1, -1, 0, 0};
        private readonly int[] dz = new int[] {0, 0, 0, 0, 1, -1};
        /// <summary>
        /// Direction indices into the last dimension of isWall and into dx/dy/dz. The pairs
        /// LEFT/RIGHT (x), FRONT/BACK (y) and UP/DOWN (z) are opposites, and the grid code always
        /// opens both sides of a shared face together.
        /// </summary>
        private const int LEFT = 0;
        private const int RIGHT = 1;
        private const int FRONT = 2;
        private const int BACK = 3;
        private const int UP = 4;
        private const int DOWN = 5;

        /// <summary>
        /// Texture package names used for brush faces. The shown code takes Bases[1], Bases[2],
        /// Bases[5] and Floors[2] by fixed index.
        /// </summary>
        private static class HumanoidArchitectureTextures
        {
            public static readonly string[] Bases = new string[]
            {
                "HumanoidArchitecture.Bases.bas01HA",
                "HumanoidArchitecture.Bases.bas02HA",
                "HumanoidArchitecture.Bases.bas02HAb",
                "HumanoidArchitecture.Bases.bas03HA",
                "HumanoidArchitecture.Bases.bas04HA",
                "HumanoidArchitecture.Bases.bas05bHA"
            };

            public static readonly string[] Floors = new string[]
            {
                "HumanoidArchitecture.Floors.flr01HA",
                "HumanoidArchitecture.Floors.flr02HA",
                "HumanoidArchitecture.Floors.flr03HA",
                "HumanoidArchitecture.Floors.flr04HA",
                "HumanoidArchitecture.Floors.flr05HA",
                "HumanoidArchitecture.Floors.flr06HA",
                "HumanoidArchitecture.Floors.flr07HA",
                "HumanoidArchitecture.Floors.flr08HA"
            };

            public static readonly string[] Ceilings = new string[]
            {
                "HumanoidArchitecture.Ceilings.cel01HA",
                "HumanoidArchitecture.Ceilings.cel02HA",
                "HumanoidArchitecture.Ceilings.cel03HA"
            };

            public static readonly string[] Walls = new string[]
            {
                "HumanoidArchitecture.Walls.wal01bHA",
                "HumanoidArchitecture.Walls.wal01HA",
                "HumanoidArchitecture.Walls.wal02bHA",
                "HumanoidArchitecture.Walls.wal02HA",
                "HumanoidArchitecture.Walls.wal03HA",
                "HumanoidArchitecture.Walls.wal08HA",
                "HumanoidArchitecture.Walls.wal09HA",
                "HumanoidArchitecture.Walls.wal10HA",
                "HumanoidArchitecture.Walls.wal11HA",
                "HumanoidArchitecture.Walls.wal12HA",
                "HumanoidArchitecture.Walls.wal13HA",
                "HumanoidArchitecture.Walls.wal14HA",
                "HumanoidArchitecture.Walls.wal15HA",
                "HumanoidArchitecture.Walls.wal16HA",
                "HumanoidArchitecture.Walls.wal17HA"
            };
        }

        /// <summary>
        /// Static mesh used for every elevator mover. generateMovers overrides its breadth and
        /// width to fit a cell.
        /// </summary>
        private static class MazeStaticMeshes
        {
            public static readonly UTStaticMeshInfo AbaddonHardwareElevator =
                new UTStaticMeshInfo("AbaddonHardware.Miscellaneous.ElevatorML1GO", 256, 256, 32);
        }

        /// <summary>
        /// Cell size along x. Positions are computed as index times this size, in the same units as
        /// brush coordinates.
        /// </summary>
        public int CellBreadth
        {
            get { return cellBreadth; }
            set { cellBreadth = value; }
        }

        public int CellWidth
        {
            get { return cellWidth; }
            set { cellWidth = value; }
        }

        public int CellHeight
        {
            get { return cellHeight; }
            set { cellHeight = value; }
        }

        public int WallHeight
        {
            get { return wallHeight; }
            set { wallHeight = value; }
        }

        public int WallThickness
        {
            get { return wallThickness; }
            set { wallThickness = value; }
        }

        /// <summary>
        /// Maze size in cells: LevelBreadth along x, LevelWidth along y and LevelHeight as the
        /// number of floors.
        /// </summary>
        public int LevelBreadth
        {
            get { return levelBreadth; }
            set { levelBreadth = value; }
        }

        public int LevelWidth
        {
            get { return levelWidth; }
            set { levelWidth = value; }
        }

        public int LevelHeight
        {
            get { return levelHeight; }
            set { levelHeight = value; }
        }

        private int cellBreadth = 256;
        private int cellWidth = 256;
        private int cellHeight = 256;
        private int wallHeight = 256;
        private int wallThickness = 16;
        private int levelBreadth = 10;
        private int levelWidth = 10;
        private int levelHeight = 3;

        /// <summary>
        /// Chance, from 0 to 1, that generateLevelGrid opens a wall between two cells that are
        /// already connected on that floor. At 0 each floor becomes a tree of corridors with almost
        /// no loops. At 1 or more every inner wall is opened.
        /// </summary>
        private double connectivity = 0.5;

        public double Connectivity
        {
            get { return connectivity; }
            set { connectivity = value; }
        }

        public int NumPlayerStarts
        {
            get { return numPlayerStarts; }
            set { numPlayerStarts = value; }
        }

        /// <summary>
        /// Upper bound on player starts. Fewer are placed if freeCells runs out first.
        /// </summary>
        private int numPlayerStarts = 3;

        public int NumPools
        {
            get { return numPools; }
            set { numPools = value; }
        }

        /// <summary>
        /// Upper bound on pools. The pool loop stops early as soon as a randomly chosen floor has
        /// no room left.
        /// </summary>
        private int numPools = 5;

        public UTLight DefaultLight
        {
            get { return defaultLight; }
            set { defaultLight = value; }
        }

        /// <summary>
        /// Optional light template. In generateLights each of its Brightness, Hue, Radius and
        /// Saturation values overrides the default only when it is zero or more, so a negative
        /// value means "keep the generator's default".
        /// </summary>
        private UTLight defaultLight;

        /// <summary>
        /// isWall[x, y, z, dir] is true when that face of the cell is closed. UP/DOWN false marks a
        /// shaft through the slab to the next floor.
        /// </summary>
        private bool[, , ,] isWall;
        /// <summary>
        /// Cells whose floor is cut into a fluid pool. These cells never have an open UP or DOWN
        /// face.
        /// </summary>
        private bool[, ,] isPool;

        private Random rnd = new Random();

        /// <summary>
        /// Cells with closed UP and DOWN and no pool, in random order. Player starts, inventory and
        /// path nodes each take cells from the end, so no two of them share a cell.
        /// </summary>
        private List<Position> freeCells;
        /// <summary>
        /// Shafts opened between each pair of adjacent floors. It is computed in GenerateLevel
        /// before the grid is built.
        /// </summary>
        private int numMovers;

        private UTLevel utLevel;

        #region IMapGenerator Members

        /// <summary>
        /// The steps must stay in this order. generateLevelGrid fills isWall, isPool and freeCells,
        /// which every later step reads. The last three steps consume freeCells in turn, and path
        /// nodes take whatever is left.
        /// </summary>
        public void GenerateLevel(UTLevel utLevel, UTPhysicsVolume levelPhysics, UTLevelInventory inventory)
        {
            this.utLevel = utLevel;

            // One shaft per started hundred cells of floor area, using integer division. A 10x10
            // level gives 1 + 100/100 = 2 shafts per floor pair, and a 5x5 level gives 1 + 25/100
            // = 1.
            this.numMovers = 1 + levelWidth * levelBreadth / 100;

            generateLevelGrid();
            generatePhysics(levelPhysics);
            generateRooms();
            generateWalls();
            generateMovers();
            generateLights();
            generatePools();
            generatePlayerStarts();
            generateInventory(inventory);
            generatePathNodes();
        }

        #endregion

        /// <summary>
        /// Builds the logical maze. It first closes every face, then carves each floor with a
        /// randomized Kruskal spanning tree plus extra random openings. Next it opens vertical
        /// shafts and marks pool cells, and finally collects and shuffles the remaining plain
        /// cells.
        /// </summary>
        private void generateLevelGrid()
        {
            isWall = new bool[levelBreadth, levelWidth, levelHeight, 6];

            for (int x = 0; x < levelBreadth; ++x)
                for (int y = 0; y < levelWidth; ++y)
                    for (int z = 0; z < levelHeight; ++z)
                        for (int dir = 0; dir < 6; ++dir)
                            isWall[x, y, z, dir] = true;

            // Each floor is carved on its own with a fresh edge list and disjoint set, so floors
            // connect only through the shafts added later.
            for (int z = 0; z < levelHeight; ++z)
            {
                List<Edge> edges = new List<Edge>();

                for (int x = 0; x < levelBreadth; ++x)
                {
                    for (int y = 0; y < levelWidth; ++y)
                    {
                        // Each cell adds an edge only to its +x and +y neighbour, so every
                        // adjacent pair appears exactly once. Cells on the far edges add fewer
                        // edges, which keeps the outer boundary closed.
                        if (x + 1 < levelBreadth)
                        {
                            Edge edge = new Edge();

                            edge.node1 = new Position(x, y, z);
                            edge.node2 = new Position(x + 1, y, z);
                            edge.cost = rnd.Next();

                            edges.Add(edge);
                        }
                        if (y + 1 < levelWidth)
                        {
                            Edge edge = new Edge();

                            edge.node1 = new Position(x, y, z);
                            edge.node2 = new Position(x, y + 1, z);
                            edge.cost = rnd.Next();

                            edges.Add(edge);
                        }
                    }
                }

                // Sorting by the random costs gives a random processing order. Taking edges in
                // that order while joining separate sets yields a random spanning tree, so every
                // cell on the floor can reach every other.
                edges.Sort();

                // Cells are numbered x*levelWidth + y. With levelWidth 10, cell (3, 4) is set 34.
                DisjointSet ds = new DisjointSet(levelBreadth * levelWidth);

                foreach (Edge edge in edges)
                {
                    Position node1 = edge.node1;
                    Position node2 = edge.node2;

                    int n1 = node1.x * levelWidth + node1.y;
                    int n2 = node2.x * levelWidth + node2.y;

                    // The connectivity roll happens only for edges whose cells are already joined,
                    // thanks to short-circuiting. Such an edge adds a loop, and joining
                    // already-joined sets leaves the structure unchanged.
                    if (ds.Disjoint(n1, n2) || rnd.NextDouble() <= connectivity)
                    {
                        ds.Join(n1, n2);

                        // Both sides of the shared face are cleared, so the cell and its neighbour
                        // agree. generateWalls relies on this agreement when it reads only one
                        // side of each face.
                        if (node1.x + 1 == node2.x)
                        {
                            isWall[node1.x, node1.y, node1.z, RIGHT] = false;
                            isWall[node2.x, node2.y, node2.z, LEFT] = false;
                        }
                        else if (node1.y + 1 == node2.y)
                        {
                            isWall[node1.x, node1.y, node1.z, FRONT] = false;
                            isWall[node2.x, node2.y, node2.z, BACK] = false;
                        }
                    }
                }
            }

            // Adds numMovers shafts between floor z and z+1 for every floor but the top. Each
            // shaft opens UP on the lower cell and DOWN on the cell above.
            for (int z = 0; z < levelHeight-1; ++z)
            {
                for (int i = 0; i < numMovers; ++i)
                {
                    List<Position> freePositions = new List<Position>();

                    for (int x = 0; x < levelBreadth; x++)
                    {
                        for (int y = 0; y < levelWidth; y++)
                        {
                            bool free = true;

                            // A cell qualifies only if none of its in-bounds horizontal neighbours
                            // already has an open UP or DOWN on this floor. This keeps new shafts
                            // from sitting beside existing ones.
                            for (int dir = 0; dir < 4; dir++)
                            {
                                int nx = x + dx[dir];
                                int ny = y + dy[dir];

                                if(nx >= 0 && nx < levelBreadth && ny >= 0 && ny < levelWidth)
                                {
                                    if(!isWall[nx, ny, z, DOWN] || !isWall[nx, ny, z, UP])
                                        free = false;
                                }
                            }

                            if(free)
                                freePositions.Add(new Position(x, y, z));
                        }
                    }

                    // Generation aborts when every cell on the floor is next to a shaft. This can
                    // happen on small levels where numMovers is large relative to the floor area.
                    if(freePositions.Count == 0)
                        throw new UTException("Maze generator error - no place for the mover.");

                    Position pos = freePositions[rnd.Next(freePositions.Count)];

                    isWall[pos.x, pos.y, pos.z, UP] = false;
                    isWall[pos.x, pos.y, pos.z + 1, DOWN] = false;
                }
            }

            isPool = new bool[levelBreadth, levelWidth, levelHeight];

            for (int i = 0; i < numPools; ++i)
            {
                // Each pool attempt picks one random floor, and only cells on that floor are
                // candidates.
                int z = rnd.Next(levelHeight);
                List<Position> freePositions = new List<Position>();

                for (int x = 0; x < levelBreadth; x++)
                {
                    for (int y = 0; y < levelWidth; y++)
                    {
                        bool free = true;

                        // The 3x3 block around the cell, including the cell itself and clipped at
                        // the borders, must have no shaft and no pool. Pools therefore never touch
                        // shafts or each other, even diagonally.
                        for (int nx = x-1; nx <= x+1; nx++)
                        {
                            for (int ny = y-1; ny <= y+1; ny++)
                            {
                                if (nx >= 0 && nx < levelBreadth && ny >= 0 && ny < levelWidth)
                                {
                                    if (!isWall[nx, ny, z, DOWN] || !isWall[nx, ny, z, UP] || isPool[nx, ny, z])
                                        free = false;
                                }
                            }
                        }

                        if (free)
                            freePositions.Add(new Position(x, y, z));
                    }
                }

                // The first attempt that finds no candidate ends all pool placement, even if other
                // floors still have room, so fewer than numPools pools may result.
                if(freePositions.Count == 0)
                    break;

                Position pos = freePositions[rnd.Next(freePositions.Count)];

                isPool[pos.x, pos.y, pos.z] = true;
            }

            // Collects every cell not used by a shaft or pool. A shaft's top cell has DOWN open,
            // so it is excluded as well.
            freeCells = new List<Position>(levelWidth * levelBreadth * levelHeight);
            for (int x = 0; x < levelBreadth; ++x)
                for (int y = 0; y < levelWidth; ++y)
                    for (int z = 0; z < levelHeight; ++z)
                        if(isWall[x, y, z, UP] && isWall[x, y, z, DOWN] && !isPool[x, y, z])
                            freeCells.Add(new Position(x, y, z));

            // Fisher–Yates shuffle: j is drawn from i to the end, so every ordering is equally
            // likely. Consumers then pop from the end in random order.
            for (int i = 0; i < freeCells.Count; ++i)
            {
                int j = rnd.Next(i, freeCells.Count);
                Position temp = freeCells[i];
                freeCells[i] = freeCells[j];
                freeCells[j] = temp;
            }
        }

        /// <summary>
        /// Sizes the level-wide physics volume to cover all floors and slabs, inset by half a wall
        /// on each side. With the defaults its height is (3*2-1)*256 = 1280, from the bottom of
        /// floor 0 to the top of floor 2.
        /// </summary>
        private void generatePhysics(UTPhysicsVolume levelPhysics)
        {
            levelPhysics.Breadth = levelBreadth * cellBreadth - wallThickness;
            levelPhysics.Width = levelWidth * cellWidth - wallThickness;
            levelPhysics.Height = (levelHeight * 2 - 1) * cellHeight;
            levelPhysics.NormalizePivot();
            levelPhysics.X = wallThickness / 2;
            levelPhysics.Y = wallThickness / 2;
            levelPhysics.Z = 0;
            // Priority -1 is the lowest of any volume set in this file, and pools add their own
            // fluid volumes later.
            levelPhysics.Priority = -1;
            utLevel.AddUTObject(levelPhysics);
        }

        /// <summary>
        /// Carves one cellHeight-tall room spanning the whole maze area per floor. The solid left
        /// between consecutive cuts forms the slabs that generateWalls pierces for shafts.
        /// </summary>
        private void generateRooms()
        {
            for (int z = 0; z < levelHeight; ++z)
            {
                UTCubeBrush floor = new UTCubeBrush(HumanoidArchitectureTextures.Bases[2]);

                floor.SetTexture(UTCubeBrush.CubeSides.Up, HumanoidArchitectureTextures.Bases[1]);
                floor.SetTexture(UTCubeBrush.CubeSides.Down, HumanoidArchitectureTextures.Floors[2]);

                floor.Breadth = levelBreadth * cellBreadth - wallThickness;
                floor.Width = levelWidth * cellWidth - wallThickness;
                floor.Height = cellHeight;
                floor.NormalizePivot();
                floor.X = wallThickness/2;
                floor.Y = wallThickness/2;
                // Floors are spaced two cell heights apart. With cellHeight 256, floor 1 starts at
                // Z = 512 and the slab below it runs from 256 to 512.
                floor.Z = z*2*cellHeight;
                floor.CSGOper = UTCubeBrush.BrushCSGOper.CSG_Subtract;

                utLevel.AddUTObject(floor);
            }
        }

        /// <summary>
        /// Adds solid brushes for the maze: a square pole at each inner grid corner that touches a
        /// wall, a wall slab for each closed inner face, and a subtractive cut through the floor
        /// slab above each shaft.
        /// </summary>
        private void generateWalls()
        {
            // Grid corners run from 0 to levelBreadth by 0 to levelWidth per floor. Corner (x, y)
            // lies at x*cellBreadth, y*cellWidth.
            bool[,,] isWallPoint = new bool[levelBreadth+1, levelWidth+1, levelHeight];

            for (int x = 0; x < levelBreadth; ++x)
            {
                for (int y = 0; y < levelWidth; ++y)
                {
                    for (int z = 0; z < levelHeight; ++z)
                    {
                        for (int dir = 0; dir < 4; ++dir)
                        {
                            // Only LEFT and BACK faces are read. A cell's RIGHT face is its
                            // neighbour's LEFT face, and every inner corner is an end of some LEFT
                            // or BACK face, so this is enough to mark each corner touched by a
                            // closed face.
                            if (isWall[x, y, z, dir])
                            {
                                if (dir == LEFT)
                                {
                                    isWallPoint[x, y, z] = true;
                                    isWallPoint[x, y + 1, z] = true;
                                }
                                else if (dir == BACK)
                                {
                                    isWallPoint[x, y, z] = true;
                                    isWallPoint[x + 1, y, z] = true;
                                }
                            }
                        }
                    }
                }
            }

            // A single pole brush is configured once and then repositioned for each corner.
            // GenerateNewName gives each added pole its own name.
            UTCubeBrush pole = new UTCubeBrush(HumanoidArchitectureTextures.Bases[2]);

            pole.Breadth = wallThickness;
            pole.Width = wallThickness;
            pole.Height = cellHeight;
            pole.NormalizePivot();
            pole.CSGOper = UTCubeBrush.BrushCSGOper.CSG_Add;

            // Outer-boundary corners are skipped because the edge of the room cut-out already
            // forms the outer walls.
            for (int x = 1; x < levelBreadth; ++x)
            {
                for (int y = 1; y < levelWidth; ++y)
                {
                    for (int z = 0; z < levelHeight; ++z)
                    {
                        if (isWallPoint[x, y, z])
                        {
                            pole.GenerateNewName();
                            // The pole is centred on the grid line. With cellBreadth 256 and
                            // wallThickness 16, corner x = 2 spans X 504 to 520.
                            pole.X = x * cellBreadth - pole.Breadth/2;
                            pole.Y = y * cellWidth - pole.Width/2;
                            pole.Z = z * 2 * cellHeight;
                            utLevel.AddUTObject(pole);
                        }
                    }
                }
            }

            for (int x = 0; x < levelBreadth; ++x)
            {
                for (int y = 0; y < levelWidth; ++y)
                {
                    for (int z = 0 ; z < levelHeight ; ++z)
                    {
                        // Only inner RIGHT and FRONT faces become brushes. This places each shared
                        // face once, and the room cut-out bounds the outer edges.
                        if (x < levelBreadth-1 && isWall[x, y, z, RIGHT])
                        {
                            UTCubeBrush wall = new UTCubeBrush(HumanoidArchitectureTextures.Bases[2]);

                            wall.Width = cellWidth - wallThickness;
                            wall.Breadth = wallThickness;
                            wall.Height = wallHeight;
                            wall.NormalizePivot();
                            // The wall is centred on the cell boundary and spans from the end of
                            // one pole to the start of the next. With the defaults it covers 248
                            // units between poles ending at y*256 + 8 and starting at (y+1)*256 -
                            // 8.
                            wall.X = (x+1)*cellBreadth - wallThickness/2;
                            wall.Y = y * cellWidth + wallThickness/2;
                            wall.Z = z * 2 * cellHeight;
                            wall.CSGOper = UTCubeBrush.BrushCSGOper.CSG_Add;
                            utLevel.AddUTObject(wall);
                        }

                        if (y < levelWidth-1 && isWall[x, y, z, FRONT])
                        {
                            UTCubeBrush wall = new UTCubeBrush(HumanoidArchitectureTextures.Bases[2]);

                            wall.Breadth = cellBreadth - wallThickness;
                            wall.Width = wallThickness;
                            wall.Height = wallHeight;
                            wall.NormalizePivot();
                            wall.X = x*cellBreadth + wallThickness/2;
                            wall.Y = (y+1)*cellWidth - wallThickness/2;
                            wall.Z = z*2*cellHeight;
                            wall.CSGOper = UTCubeBrush.BrushCSGOper.CSG_Add;
                            utLevel.AddUTObject(wall);
                        }

                        // Cuts the slab above the lower cell of every shaft so the elevator can
                        // pass through to floor z+1.
                        if (z < levelHeight-1 && !isWall[x, y, z, UP])
                        {
                            UTCubeBrush hole = new UTCubeBrush(HumanoidArchitectureTextures.Bases[5]);

                            hole.Breadth = cellBreadth - wallThickness;
                            hole.Width = cellWidth - wallThickness;
                            hole.Height = cellHeight;
                            hole.NormalizePivot();
                            hole.X = x*cellBreadth + wallThickness/2;
                            hole.Y = y*cellWidth + wallThickness/2;
                            // The slab above floor z spans (2z+1)*cellHeight to (2z+2)*cellHeight,
                            // which is exactly this cut.
                            hole.Z = (z*2+1)*cellHeight;
                            hole.CSGOper = UTCubeBrush.BrushCSGOper.CSG_Subtract;
                            utLevel.AddUTObject(hole);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Places one elevator at the bottom cell of each shaft column, meaning UP open and DOWN
        /// closed. It adds a lift centre node and lift exit nodes for every floor the elevator
        /// stops at.
        /// </summary>
        private void generateMovers()
        {
            for (int x = 0; x < levelBreadth; ++x)
            {
                for (int y = 0; y < levelWidth; ++y)
                {
                    for (int z = 0; z < levelHeight; ++z)
                    {
                        if (!isWall[x, y, z, UP] && isWall[x, y, z, DOWN])
                        {
                            UTMover mover = new UTMover(MazeStaticMeshes.AbaddonHardwareElevator);

                            mover.InitialState = UTMover.InitialStates.StandOpenTimed;
                            mover.MoveTime = 2.0;
                            mover.StayOpenTime = 1.0;
                            mover.DelayTime = 0.5;

                            mover.Breadth = cellBreadth - wallThickness;
                            mover.Width = cellWidth - wallThickness;
                            mover.X = x*cellBreadth + cellBreadth/2;
                            mover.Y = y*cellWidth + cellWidth/2;
                            // The mover rests on floor z, lifted by half its own height so it sits
                            // on the floor instead of sinking into it.
                            mover.Z = z*2*cellHeight + mover.Height/2;

                            int up;
                            // Adds one key position per floor the shaft continues to. Two stacked
                            // shafts chosen on consecutive floor pairs give offsets of 512 and
                            // 1024 with the defaults.
                            for (up = 1; (z+up < levelHeight) && (!isWall[x, y, z+up, DOWN]); ++up)
                            {
                                mover.AddPosition(0, 0, up*2*cellHeight);
                            }

                            utLevel.AddUTObject(mover);

                            UTLiftCenter liftCenter = new UTLiftCenter(mover);
                            liftCenter.X = mover.X;
                            liftCenter.Y = mover.Y;
                            // The lift centre node sits 50 units above the mover's position at its
                            // lowest stop.
                            liftCenter.Z = mover.Z + 50;
                            utLevel.AddUTObject(liftCenter);

                            // Key index up is treated as floor z+up. An exit goes through each
                            // open horizontal face of the shaft cell on that floor, tagged with
                            // the key frame that reaches it.
                            for(up = 0; up < mover.NumKeys; ++up)
                            {
                                for(int dir = 0; dir < 4; ++dir)
                                {
                                    if (!isWall[x, y, z+up, dir])
                                    {
                                        UTLiftExit liftExit = new UTLiftExit(mover);
                                        liftExit.SuggestedKeyFrame = up;

                                        // Exits sit three quarters of a cell from the centre, so
                                        // they land inside the neighbouring cell. With 256-unit
                                        // cells the offset is 192 units, past the 128-unit half
                                        // width.
                                        liftExit.X = liftCenter.X + dx[dir] * cellBreadth*3/4;
                                        liftExit.Y = liftCenter.Y + dy[dir] * cellWidth*3/4;
                                        liftExit.Z = liftCenter.Z + up*2*cellHeight;

                                        utLevel.AddUTObject(liftExit);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one point light to every cell of every floor, including shaft and pool cells. It
        /// uses built-in defaults that DefaultLight can override field by field.
        /// </summary>
        private void generateLights()
        {
            for (int x = 0; x < levelBreadth; ++x)
            {
                for (int y = 0; y < levelWidth; ++y)
                {
                    for (int z = 0; z < levelHeight; ++z)
                    {
                        UTLight light = new UTLight();

                        light.X = x * cellBreadth + cellBreadth / 2;
                        light.Y = y * cellWidth + cellWidth / 2;
                        // Hangs 30 units below the top of floor z's room, whose ceiling is at
                        // (2z+1)*cellHeight.
                        light.Z = (z * 2 + 1) * cellHeight - 30;

                        // The default radius is a quarter of the summed cell sides, so two
                        // 256-unit sides give 128.
                        light.Radius = (cellBreadth + cellWidth) / 4;

                        light.Brightness = 8;

                        if (DefaultLight != null)
                        {
                            if (DefaultLight.Brightness >= 0)
                                light.Brightness = DefaultLight.Brightness;
                            if (DefaultLight.Hue >= 0)
                                light.Hue = DefaultLight.Hue;
                            if (DefaultLight.Radius >= 0)
                                light.Radius = DefaultLight.Radius;
                            if (DefaultLight.Saturation >= 0)
                                light.Saturation = DefaultLight.Saturation;
                        }

                        utLevel.AddUTObject(light);
                    }
                }
            }
        }

        /// <summary>
        /// Turns each pool cell into a basin cut below its floor. Each basin gets a matching fluid
        /// volume and surface, with water, lava or acid chosen at random per pool.
        /// </summary>
        private void generatePools()
        {
            for (int x = 0; x < levelBreadth; x++)
            {
                for (int y = 0; y < levelWidth; y++)
                {
                    for (int z = 0; z < levelHeight; z++)
                    {
                        if (isPool[x, y, z])
                        {
                            UTCubeBrush cube = new UTCubeBrush(HumanoidArchitectureTextures.Bases[2]);

                            cube.CSGOper = UTCubeBrush.BrushCSGOper.CSG_Subtract;

                            cube.Breadth = cellBreadth;
                            cube.Width = cellWidth;
                            // The basin depth is three quarters of cellHeight, 192 with the
                            // defaults. It is placed directly below floor level, into the slab or
                            // under floor 0.
                            cube.Height = cellHeight*3/4;
                            cube.NormalizePivot();
                            cube.X = x*cellBreadth;
                            cube.Y = y*cellWidth;
                            cube.Z = z*2*cellHeight - cube.Height;

                            utLevel.AddUTObject(cube);

                            // One roll picks the fluid, and both switches use it, so the volume
                            // and the surface always match.
                            int fluidType = rnd.Next(3);
                            UTPhysicsVolume physicsVolume = null;

                            switch(fluidType)
                            {
                                case 0:
                                    physicsVolume = new UTWaterVolume();
                                    break;
                                case 1:
                                    physicsVolume = new UTLavaVolume();
                                    break;
                                case 2:
                                    physicsVolume = new UTAcidVolume();
                                    break;
                            }

                            physicsVolume.Breadth = cellBreadth;
                            physicsVolume.Width = cellWidth;
                            // The volume stops 8 units below the floor, level with the fluid
                            // surface placed below.
                            physicsVolume.Height = cube.Height - 8;
                            physicsVolume.NormalizePivot();
                            physicsVolume.X = cube.X;
                            physicsVolume.Y = cube.Y;
                            physicsVolume.Z = cube.Z;

                            utLevel.AddUTObject(physicsVolume);

                            UTFluidSurface fluidSurface = new UTFluidSurface();

                            switch (fluidType)
                            {
                                case 0:
                                    fluidSurface.SurfaceType = UTFluidSurface.SurfaceTypes.Water;
                                    break;
                                case 1:
                                    fluidSurface.SurfaceType = UTFluidSurface.SurfaceTypes.Lava;
                                    break;
                                case 2:
                                    fluidSurface.SurfaceType = UTFluidSurface.SurfaceTypes.Acid;
                                    break;
                            }

                            // The surface dimensions are the cell size divided by 16, 16 by 16 for
                            // 256-unit cells.
                            fluidSurface.Breadth = cellBreadth / 16;
                            fluidSurface.Width = cellWidth / 16;

                            fluidSurface.X = x*cellBreadth + cellBreadth/2;
                            fluidSurface.Y = y*cellWidth + cellWidth/2;
                            // The surface is centred in the cell and 8 units below floor level,
                            // matching the top of the physics volume.
                            fluidSurface.Z = z*2*cellHeight - 8;

                            utLevel.AddUTObject(fluidSurface);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes up to numPlayerStarts cells off the end of the shuffled freeCells. The loop stops
        /// early if the list empties.
        /// </summary>
        private void generatePlayerStarts()
        {
            for (int i = 0; i < numPlayerStarts && freeCells.Count > 0; ++i)
            {
                Position pos = freeCells[freeCells.Count-1];
                freeCells.RemoveAt(freeCells.Count - 1);

                UTPlayerStart playerStart = new UTPlayerStart();

                playerStart.X = pos.x * cellBreadth + cellBreadth / 2;
                playerStart.Y = pos.y * cellWidth + cellWidth / 2;
                // Spawn points are 50 units above the floor, at the centre of the cell.
                playerStart.Z = pos.z * 2 * cellHeight + 50;

                utLevel.AddUTObject(playerStart);
            }
        }

        /// <summary>
        /// Places each inventory object from the supplied inventory into its own free cell, in list
        /// order. Once freeCells is empty, the remaining objects are never added to the level.
        /// </summary>
        private void generateInventory(UTLevelInventory inventory)
        {
            List<UTInventoryObject> objects = inventory.GetInventory();

            foreach (UTInventoryObject obj in objects)
            {
                if (freeCells.Count == 0)
                    break;

                Position pos = freeCells[freeCells.Count-1];
                freeCells.RemoveAt(freeCells.Count - 1);

                obj.X = pos.x * cellBreadth + cellBreadth/2;
                obj.Y = pos.y * cellWidth + cellWidth/2;
                // Half the object's height is added so it rests on the floor of its cell.
                obj.Z = pos.z * 2 * cellHeight + obj.Height/2;

                utLevel.AddUTObject(obj);
            }
        }

        /// <summary>
        /// Drains every remaining free cell into a path node, so freeCells is empty after this
        /// step.
        /// </summary>
        private void generatePathNodes()
        {
            while (freeCells.Count > 0)
            {
                Position pos = freeCells[freeCells.Count-1];
                freeCells.RemoveAt(freeCells.Count - 1);

                UTPathNode pathNode = new UTPathNode();

                pathNode.X = pos.x * cellBreadth + cellBreadth / 2;
                pathNode.Y = pos.y * cellWidth + cellWidth / 2;
                pathNode.Z = pos.z * 2 * cellHeight + 50;

                utLevel.AddUTObject(pathNode);
            }
        }

        /// <summary>
        /// Candidate opening between two horizontally adjacent cells on the same floor. The random
        /// cost orders edges for the Kruskal pass.
        /// </summary>
        struct Edge : IComparable
        {
            public Position node1;
            public Position node2;
            public int cost;

            #region IComparable Members

            public int CompareTo(object obj)
            {
                // Both costs come from Random.Next() and are non-negative, so their difference
                // stays within int range and its sign gives the ordering.
                return cost - ((Edge)obj).cost;
            }

            #endregion
        }
    }
}
