/*
 * Builds a lava arena: a hollow box room, a lava volume and fluid surface across its floor, a grid
 * of lights, and square pillars scattered at random that rise out of the lava. GenerateLevel runs
 * a fixed sequence of steps, and each step adds objects to the shared UTLevel. Pillar positions
 * are chosen once into both blocks and freeBlocks. Player starts, inventory items and path nodes
 * then each take positions from the end of freeBlocks, so the earlier steps get first claim. Sizes
 * and counts come from the public properties, which must be set before GenerateLevel runs.
 */
using System;
using System.Collections.Generic;
using UT2004MapsGenerator.UTComponents.UTLevel;
using UT2004MapsGenerator.UTComponents.UTVolumes;
using UT2004MapsGenerator.UTComponents.UTGeometry;
using UT2004MapsGenerator.UTComponents;
using UT2004MapsGenerator.UTComponents.UTInventory;
using UT2004MapsGenerator.UTComponents.UTNavPoints;

namespace UT2004MapsGenerator.MapGenerators.LavaGenerator
{
    class LavaGenerator : IMapGenerator
    {
        /// <summary>
        /// Pillar footprint and height in level units. blockHeight also sets the lava depth (three
        /// quarters of it) and the Z of every pillar top.
        /// </summary>
        private int blockBreadth = 64;
        private int blockWidth = 64;
        private int blockHeight = 128;

        /// <summary>
        /// Outer room size. It also bounds where pillars can go and decides how many lights fit.
        /// </summary>
        private int levelBreadth = 1024;
        private int levelWidth = 1024;
        private int levelHeight = 768;

        /// <summary>
        /// Smallest allowed distance in the X-Y plane between the centres of any two pillars.
        /// </summary>
        private int minimumDistance = 256;

        private int numPlayerStarts = 3;

        /// <summary>
        /// Overrides for the generated lights. A field below zero keeps the built-in value for that
        /// field.
        /// </summary>
        private UTLight defaultLight;

        /// <summary>
        /// blocks keeps every pillar position. freeBlocks holds the positions not yet given a
        /// player start, item or path node, and positions are always taken from its end.
        /// </summary>
        private List<Position> blocks = new List<Position>();
        private List<Position> freeBlocks = new List<Position>();

        private Random rnd = new Random();

        private UTLevel utLevel;

        public int BlockBreadth
        {
            get { return blockBreadth; }
            set { blockBreadth = value; }
        }

        public int BlockWidth
        {
            get { return blockWidth; }
            set { blockWidth = value; }
        }

        public int BlockHeight
        {
            get { return blockHeight; }
            set { blockHeight = value; }
        }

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

        public int MinimumDistance
        {
            get { return minimumDistance; }
            set { minimumDistance = value; }
        }

        public int NumPlayerStarts
        {
            get { return numPlayerStarts; }
            set { numPlayerStarts = value; }
        }

        public UTLight DefaultLight
        {
            get { return defaultLight; }
            set { defaultLight = value; }
        }

        public void GenerateLevel(UTLevel utLevel, UTPhysicsVolume levelPhysics, UTLevelInventory inventory)
        {
            // Stored so the generate helpers can all add their objects to this level.
            this.utLevel = utLevel;

            generatePhysics(levelPhysics);
            generateRooms();
            generateLava();
            generateLights();

            // The steps above depend only on the level size. From here on the steps use the pillar
            // positions. Player starts, inventory and path nodes must run in this order because
            // each one drains freeBlocks, and path nodes take whatever is left.
            generateBlockPositions();
            generateBlocks();
            generateJumpSpots();
            generatePlayerStarts();
            generateInventory(inventory);
            generatePathNodes();
        }

        private void generatePhysics(UTPhysicsVolume levelPhysics)
        {
            // Sized to the full room, matching the room brush and the lava volume.
            levelPhysics.Breadth = levelBreadth;
            levelPhysics.Width = levelWidth;
            levelPhysics.Height = levelHeight;
            levelPhysics.NormalizePivot();
            levelPhysics.Priority = -1;
            utLevel.AddUTObject(levelPhysics);
        }

        private void generateRooms()
        {
            // Room generating

            UTCubeBrush room = new UTCubeBrush(LavaLevelTextures.WallTexture);
            room.SetTexture(UTCubeBrush.CubeSides.Up, LavaLevelTextures.CeilingTexture);
            room.Breadth = levelBreadth;
            room.Width = levelWidth;
            room.Height = levelHeight;
            room.NormalizePivot();
            // Subtracting carves out the room's empty space. The pillars later use CSG_Add to put
            // solid geometry back inside it.
            room.CSGOper = UTCubeBrush.BrushCSGOper.CSG_Subtract;
            utLevel.AddUTObject(room);
        }

        private void generateLava()
        {
            // Lava depth is three quarters of the pillar height. With the default 128 the lava
            // reaches 96, so each pillar top stands 32 above it.
            int height = blockHeight * 3 / 4;

            // Lava generating

            UTLavaVolume lavaVolume = new UTLavaVolume();
            lavaVolume.Breadth = levelBreadth;
            lavaVolume.Width = levelWidth;
            lavaVolume.Height = height;
            lavaVolume.NormalizePivot();
            utLevel.AddUTObject(lavaVolume);
            
            UTFluidSurface lava = new UTFluidSurface();
            lava.SurfaceType = UTFluidSurface.SurfaceTypes.Lava;
            lava.Breadth = levelBreadth / 16;
            lava.Width = levelWidth / 16;
            // The surface is centred on the room and set at the top of the lava volume.
            lava.X = levelBreadth / 2;
            lava.Y = levelWidth / 2;
            lava.Z = height;
            utLevel.AddUTObject(lava);
        }

        private void generateLights()
        {
            // Places one light per full 512 by 512 cell, at the cell's centre. With the default
            // 1024 by 1024 room that is a 2 by 2 grid at 256 and 768. Because of integer division,
            // a side shorter than 512 gets no lights along it.
            for (int i = 0; i < levelBreadth / 512; i++)
            {
                for (int j = 0; j < levelWidth / 512; j++)
                {
                    UTLight light = new UTLight();
                    light.X = i * 512 + 256;
                    light.Y = j * 512 + 256;
                    // With the default height of 768, lights hang at 640 with a radius of 256.
                    light.Z = levelHeight * 5 / 6;
                    light.Radius = levelHeight / 3d;
                    light.Brightness = 16;

                    // Each field of DefaultLight applies only when it is zero or more, so a caller
                    // marks unset fields with a negative value.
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

        private void generateBlockPositions()
        {
            blocks.Clear();
            // i counts failed tries in a row. Placing a pillar resets it to -1, so the next pass
            // starts again at 0. Placement therefore stops only after 50 consecutive random
            // positions that all land too close to an existing pillar.
            for (int i = 0; i < 50; i++)
            {
                Position newPos = new Position();
                // z is the pillar top, the height from which pickups, starts and nodes are placed.
                newPos.z = blockHeight;
                // rnd.Next(n) returns 0 to n-1. With 1024 and 64, x falls in 32..991, so the whole
                // pillar footprint stays inside the room.
                newPos.x = rnd.Next(levelBreadth - blockBreadth) + blockBreadth / 2;
                newPos.y = rnd.Next(levelWidth - blockWidth) + blockWidth / 2;

                bool fits = true;
                for (int j = 0; j < blocks.Count && fits; j++)
                {
                    if (countDistance(newPos, blocks[j]) < minimumDistance)
                        fits = false;
                }

                if (fits)
                {
                    blocks.Add(newPos);
                    freeBlocks.Add(newPos);
                    i = -1;
                }
            }
        }

        private void generateBlocks()
        {
            foreach (Position position in blocks)
            {
                // Block

                UTCubeBrush block = new UTCubeBrush(LavaLevelTextures.BlockTexture);
                block.Breadth = blockBreadth;
                block.Width = blockWidth;
                block.Height = blockHeight;
                block.X = position.x;
                block.Y = position.y;
                // The brush is centred at half height, so the pillar stands from the floor up to
                // blockHeight.
                block.Z = blockHeight / 2;
                block.CSGOper = UTCubeBrush.BrushCSGOper.CSG_Add;
                utLevel.AddUTObject(block);
            }
        }

        /// <summary>
        /// Straight-line distance in X-Y only. z is ignored since every pillar has the same top.
        /// </summary>
        private double countDistance(Position pos1, Position pos2)
        {
            double dx = pos1.x - pos2.x;
            double dy = pos1.y - pos2.y;

            return Math.Sqrt(dx * dx + dy * dy);
        }

        private void generatePlayerStarts()
        {
            // Stops early if there are fewer pillars than requested starts. Each start sits 50
            // above its pillar top.
            for (int i = 0; i < numPlayerStarts && freeBlocks.Count > 0; i++)
            {
                Position pos = freeBlocks[freeBlocks.Count - 1];
                freeBlocks.RemoveAt(freeBlocks.Count - 1);

                UTPlayerStart playerStart = new UTPlayerStart();
                playerStart.X = pos.x;
                playerStart.Y = pos.y;
                playerStart.Z = pos.z + 50;
                utLevel.AddUTObject(playerStart);
            }
        }

        private void generateInventory(UTLevelInventory inventory)
        {
            // Items are placed in the order returned. Once free pillars run out, the remaining
            // items are not added to the level.
            List<UTInventoryObject> utInventory = inventory.GetInventory();

            foreach (UTInventoryObject invObj in utInventory)
            {
                if (freeBlocks.Count == 0)
                    break;

                Position pos = freeBlocks[freeBlocks.Count - 1];
                freeBlocks.RemoveAt(freeBlocks.Count - 1);

                invObj.X = pos.x;
                invObj.Y = pos.y;
                // Raised by half the item's height so the item rests on the pillar top.
                invObj.Z = pos.z + invObj.Height / 2;

                utLevel.AddUTObject(invObj);
            }
        }

        private void generatePathNodes()
        {
            // Puts a path node on every pillar still free, leaving freeBlocks empty.
            while (freeBlocks.Count > 0)
            {
                Position pos = freeBlocks[freeBlocks.Count - 1];
                freeBlocks.RemoveAt(freeBlocks.Count - 1);

                UTPathNode pn = new UTPathNode();
                pn.X = pos.x;
                pn.Y = pos.y;
                pn.Z = pos.z + 50;
                utLevel.AddUTObject(pn);
            }
        }

        private void generateJumpSpots()
        {
            // Every pillar gets a jump spot, including pillars that also hold a start, item or
            // node.
            foreach (Position position in blocks)
            {
                UTJumpSpot js = new UTJumpSpot();
                js.X = position.x;
                js.Y = position.y;
                js.Z = position.z + 50;
                utLevel.AddUTObject(js);
            }
        }

        /// <summary>
        /// Texture references used by the room walls, the ceiling and the pillar brushes.
        /// </summary>
        private static class LavaLevelTextures
        {
            public static readonly String WallTexture = "SC_Volcano_T.Castle.SC_GrayBlocks1_T";
            public static readonly String CeilingTexture = "AbaddonArchitecture.Ceilings.cel08go";
            public static readonly String BlockTexture = "AbaddonArchitecture.Base.bas02go";
        }
    }
}
