/*
 * Builds a capture-the-flag water level: a long hall carved out along X, two shafts branching off
 * it along Y, raised island blocks at both hall ends and at each shaft's far end, and a shallow
 * water volume as large as the physics volume. GenerateLevel stores the target level in a field
 * that every private step reads, then runs the steps in sequence. Each step creates UT objects
 * whose sizes and positions are derived from the shared size fields and adds them to that level,
 * so changing one field moves every piece derived from it.
 */
using UT2004MapsGenerator.UTComponents.UTGeometry;
using UT2004MapsGenerator.UTComponents.UTNavPoints;
using UT2004MapsGenerator.UTComponents.UTInventory;
using UT2004MapsGenerator.UTComponents.UTVolumes;
using UT2004MapsGenerator.UTComponents.UTLevel;

namespace UT2004MapsGenerator.MapGenerators.WaterGenerator
{
    class WaterGenerator : IMapGenerator
    {
        private static class WaterLevelTextures
        {
            public static readonly string RoomTexture = "HumanoidArchitecture.Bases.bas02HAb";
            public static readonly string WallTexture = "HumanoidArchitecture.Bases.bas05bHA";
        }

        /// <summary>
        /// Axis naming follows the components: breadth is along X (the hall's length), width along
        /// Y, height along Z. With the defaults the hall is 3*768 + 2*512 + 2*512 = 4352 long.
        /// </summary>
        private int levelWidth = 512;
        private int levelHeight = 768;
        private int shaftLength = 256;
        private int corridorLength = 768;
        /// <summary>
        /// islandHeight is the top of every island block and also drives the water depth and the
        /// spawn heights below.
        /// </summary>
        private int islandBreadth = 512;
        private int islandHeight = 32;
        /// <summary>
        /// Zero or a negative value turns off pain in the water (see generateWater).
        /// </summary>
        private double damagePerSec = 8;
        /// <summary>
        /// Optional overrides for the generated lights; when null, lights keep brightness 16 and
        /// radius levelHeight.
        /// </summary>
        private UTLight defaultLight = null;
        private UTLevel utLevel;

        public int LevelWidth { get { return levelWidth; } set { levelWidth = value; } }
        public int LevelHeight { get { return levelHeight; } set { levelHeight = value; } }
        public int ShaftLength { get { return shaftLength; } set { shaftLength = value; } }
        public int CorridorLength { get { return corridorLength; } set { corridorLength = value; } }
        public double DamagePerSec { get { return damagePerSec; } set { damagePerSec = value; } }
        public UTLight DefaultLight { get { return defaultLight; } set { defaultLight = value; } }

        public void GenerateLevel(UTLevel utLevel, UTPhysicsVolume levelPhysics, UTLevelInventory inventory)
        {
            // Must be set before any step below, since every step adds its objects through this
            // field.
            this.utLevel = utLevel;
            utLevel.GetLevelInfo().GameType = UTLevelInfo.GameTypes.CaptureTheFlag;
            generatePhysics(levelPhysics);
            generateRooms();
            generateWater();
            generateLights();
            generatePlayerStarts();
            generateFlagBases();
            generateMedKits();
            generatePathNodes();
        }

        private void generatePhysics(UTPhysicsVolume levelPhysics)
        {
            // Matches the hall's length: 4352 with defaults; the width is 512 + 2*256 + 2*512 =
            // 2048.
            levelPhysics.Breadth = 3 * corridorLength + 2 * levelWidth + 2 * islandBreadth;
            levelPhysics.Width = levelWidth + 2 * shaftLength + 2 * islandBreadth;
            levelPhysics.Height = levelHeight;
            levelPhysics.NormalizePivot();
            // A priority of -1 ranks this volume below overlapping volumes with a higher priority.
            levelPhysics.Priority = -1;
            utLevel.AddUTObject(levelPhysics);
        }

        private void generateRooms()
        {
            // The hall is a subtractive brush, so it carves empty space; the additive islands
            // added later are built inside it.
            UTCubeBrush wall = new UTCubeBrush(WaterLevelTextures.RoomTexture);
            wall.Breadth = 3 * corridorLength + 2 * islandBreadth + 2 * levelWidth;
            wall.Width = levelWidth;
            wall.Height = levelHeight;
            wall.NormalizePivot();
            wall.CSGOper = UTCubeBrush.BrushCSGOper.CSG_Subtract;
            utLevel.AddUTObject(wall);

            UTCubeBrush verticalRoom = new UTCubeBrush(WaterLevelTextures.RoomTexture);
            verticalRoom.Breadth = levelWidth;
            // Each shaft room extends from the hall (Y = levelWidth) by shaftLength +
            // islandBreadth, so the island threshold fits at its far end.
            verticalRoom.Width = shaftLength + islandBreadth;
            verticalRoom.Height = levelHeight;
            verticalRoom.NormalizePivot();
            verticalRoom.CSGOper = UTCubeBrush.BrushCSGOper.CSG_Subtract;
            // Both shafts start at Y = levelWidth, the hall's far side. With defaults the first
            // sits at X = 512 + 768 = 1280, one corridor length past the first island.
            verticalRoom.Y = levelWidth;
            verticalRoom.X = islandBreadth + corridorLength;
            utLevel.AddUTObject(verticalRoom);
            // The same brush object is given a new name and moved before being added a second
            // time, at X = 512 + 1536 + 512 = 2560 with defaults.
            verticalRoom.GenerateNewName();
            verticalRoom.X = islandBreadth + 2 * corridorLength + levelWidth;
            utLevel.AddUTObject(verticalRoom);

            // Additive blocks islandHeight tall form the team islands at both hall ends; the first
            // keeps its default position.
            UTCubeBrush spaceThreshold = new UTCubeBrush(WaterLevelTextures.WallTexture);
            spaceThreshold.Breadth = islandBreadth;
            spaceThreshold.Width = levelWidth;
            spaceThreshold.Height = islandHeight;
            spaceThreshold.NormalizePivot();
            spaceThreshold.CSGOper = UTCubeBrush.BrushCSGOper.CSG_Add;
            utLevel.AddUTObject(spaceThreshold);
            spaceThreshold.GenerateNewName();
            // With defaults X = 512 + 2304 + 1024 = 3840, so the 512-long island ends at 4352, the
            // hall's length.
            spaceThreshold.X = islandBreadth + 3 * corridorLength + 2 * levelWidth;
            utLevel.AddUTObject(spaceThreshold);
            
            UTCubeBrush verticalRoomThreshold = new UTCubeBrush(WaterLevelTextures.WallTexture);
            verticalRoomThreshold.Breadth = levelWidth;
            verticalRoomThreshold.Width = islandBreadth;
            verticalRoomThreshold.Height = islandHeight;
            verticalRoomThreshold.NormalizePivot();
            // Y = 512 + 256 = 768, so a block islandBreadth deep reaches 1280, the shaft's far end
            // (512 + 256 + 512).
            verticalRoomThreshold.Y = levelWidth + shaftLength;
            verticalRoomThreshold.CSGOper = UTCubeBrush.BrushCSGOper.CSG_Add;
            verticalRoomThreshold.X = islandBreadth + corridorLength;
            utLevel.AddUTObject(verticalRoomThreshold);
            verticalRoomThreshold.GenerateNewName();
            verticalRoomThreshold.X = islandBreadth + 2 * corridorLength + levelWidth;
            utLevel.AddUTObject(verticalRoomThreshold);
        }

        private void generateWater()
        {
            UTWaterVolume water = new UTWaterVolume();
            water.Breadth = 3 * corridorLength + 2 * levelWidth + 2 * islandBreadth;
            water.Width = levelWidth + 2 * shaftLength + 2 * islandBreadth;
            // Integer arithmetic: 32 * 3 / 4 = 24, which keeps the water below the island tops at
            // 32.
            water.Height = islandHeight * 3 / 4;
            water.NormalizePivot();
            // Pain is switched on only for a positive damage rate.
            water.PainCausing = (damagePerSec > 0.0);
            water.DamagePerSec = damagePerSec;
            utLevel.AddUTObject(water);

            UTFluidSurface waterSurface = new UTFluidSurface();
            waterSurface.SurfaceType = UTFluidSurface.SurfaceTypes.Water;
            // The cast applies before the division, so this is integer division: 4352 / 16 = 272
            // and 2048 / 16 = 128 with defaults.
            waterSurface.Breadth = (int)water.Breadth / 16;
            waterSurface.Width = (int)water.Width / 16;
            // Centred over the water volume, at the water's top height.
            waterSurface.X = water.Breadth / 2;
            waterSurface.Y = water.Width / 2;
            waterSurface.Z = islandHeight*3/4;
            utLevel.AddUTObject(waterSurface);
        }

        private void generateLights()
        {
            UTLight light = new UTLight();
            light.Radius = levelHeight;
            light.Brightness = 16.0;
            // Applied after the built-in radius and brightness so the default light's fields can
            // override them.
            applyDefaultLight(light);
            light.Z = levelHeight - 16;
            // Lights every 512 along the hall's centre line; with defaults the bound is 4096, so x
            // runs 256, 768, ..., 3840, giving 8 lights.
            for (int x = islandBreadth / 2;
                x <= islandBreadth + 3 * corridorLength + 2 * levelWidth + islandBreadth / 2; x += 512)
            {
                light.GenerateNewName();
                light.X = x;
                light.Y = levelWidth / 2;
                utLevel.AddUTObject(light);
            }
            // Shaft lights start one 512 step past the hall's centre line; with defaults the bound
            // is 512 + 256 + 256 = 1024, so each shaft gets one light, at y = 768.
            for (int y = levelWidth / 2 + 512; y <= levelWidth + shaftLength + islandBreadth / 2; y += 512)
            {
                light.GenerateNewName();
                light.X = islandBreadth + corridorLength + levelWidth / 2;
                light.Y = y;
                utLevel.AddUTObject(light);
            }
            for (int y = levelWidth / 2 + 512; y <= levelWidth + shaftLength + islandBreadth / 2; y += 512)
            {
                light.GenerateNewName();
                light.X = islandBreadth + 2 * corridorLength + 3 * levelWidth / 2;
                light.Y = y;
                utLevel.AddUTObject(light);
            }
        }

        private void applyDefaultLight(UTLight light)
        {
            // A negative field in the default light means the generated value for that field is
            // kept.
            if (DefaultLight != null)
            {
                if(DefaultLight.Brightness >= 0.0)
                {
                    light.Brightness = DefaultLight.Brightness;
                }
                if (DefaultLight.Hue >= 0)
                {
                    light.Hue = DefaultLight.Hue;
                }
                if (DefaultLight.Radius >= 0.0)
                {
                    light.Radius = DefaultLight.Radius;
                }
                if (DefaultLight.Saturation >= 0)
                {
                    light.Saturation = DefaultLight.Saturation;
                }
            }
        }

        private void generatePlayerStarts()
        {
            UTPlayerStart playerStart = new UTPlayerStart();
            playerStart.Name = "RedStart";
            // Red spawns at the first island's centre (X = 256) and blue at the last island's
            // centre (X = 2304 + 1024 + 768 = 4096), both 16 above the island top. Y = levelWidth
            // / 3 keeps the starts apart from the flags at two thirds.
            playerStart.X = islandBreadth / 2;
            playerStart.Y = levelWidth / 3;
            playerStart.Z = islandHeight + 16;
            playerStart.TeamNumber = 0;
            utLevel.AddUTObject(playerStart);

            playerStart = new UTPlayerStart();
            playerStart.Name = "BlueStart";
            playerStart.X = 3 * corridorLength + 2 * levelWidth + 3 * islandBreadth / 2;
            playerStart.Y = levelWidth / 3;
            playerStart.Z = islandHeight + 16;
            playerStart.TeamNumber = 1;
            utLevel.AddUTObject(playerStart);
        }

        private void generateFlagBases()
        {
            UTFlagBase flagBase = new UTFlagBase(UTFlagBase.TeamColor.Red);
            flagBase.Name = "RedFlagBase";
            // Flags share X with their team's start but sit two thirds across the hall: 512 * 2 /
            // 3 = 341 with defaults.
            flagBase.X = islandBreadth / 2;
            flagBase.Y = levelWidth * 2 / 3;
            flagBase.Z = islandHeight + 16;
            utLevel.AddUTObject(flagBase);

            flagBase = new UTFlagBase(UTFlagBase.TeamColor.Blue);
            flagBase.Name = "BlueFlagBase";
            flagBase.X = 3 * corridorLength + 2 * levelWidth  + 3 * islandBreadth / 2;
            flagBase.Y = levelWidth * 2 / 3;
            flagBase.Z = islandHeight + 16;
            utLevel.AddUTObject(flagBase);
        }

        private void generateMedKits()
        {
            // i takes only the values 1 and 3, placing chargers at a quarter and three quarters of
            // the shaft's breadth: X = 1280 + 128 and 1280 + 384 with defaults. i*levelWidth is
            // multiplied before the division.
            for (int i = 1; i <= 3; i+=2)
            {
                UTHealthCharger healthCharger = new UTHealthCharger();
                healthCharger.PivotZ = -healthCharger.Height / 2;
                healthCharger.X = islandBreadth + corridorLength + i*levelWidth / 4;
                // Y = 512 + 256 + 256 = 1024, the middle of the island at the shaft's far end.
                healthCharger.Y = levelWidth + shaftLength + islandBreadth/2;
                healthCharger.Z = islandHeight;
                utLevel.AddUTObject(healthCharger);
            }
            for (int i = 1; i <= 3; i+=2)
            {
                UTHealthCharger healthCharger = new UTHealthCharger();
                healthCharger.PivotZ = -healthCharger.Height / 2;
                healthCharger.X = islandBreadth + 2*corridorLength + levelWidth + i*levelWidth / 4;
                healthCharger.Y = levelWidth + shaftLength + islandBreadth / 2;
                healthCharger.Z = islandHeight;
                utLevel.AddUTObject(healthCharger);
            }
        }

        /// <summary>
        /// One node object is renamed and repositioned before each add. Each hall loop starts 512
        /// past the previous junction and continues only while x + 512 still fits before its
        /// segment end; with defaults the three loops yield one node each, at X = 768, 2048 and
        /// 3328.
        /// </summary>
        private void generatePathNodes()
        {
            UTPathNode pathNode = new UTPathNode();
            for (int x = islandBreadth / 2 + 512;
                x + 512 <= islandBreadth + corridorLength + levelWidth/2; x += 512)
            {
                pathNode.GenerateNewName();
                pathNode.X = x;
                pathNode.Y = levelWidth / 2;
                utLevel.AddUTObject(pathNode);
            }
            for (int x = islandBreadth + corridorLength + levelWidth / 2 + 512;
                x + 512 <= islandBreadth + 2 * corridorLength + 3 * levelWidth / 2; x += 512)
            {
                pathNode.GenerateNewName();
                pathNode.X = x;
                pathNode.Y = levelWidth / 2;
                utLevel.AddUTObject(pathNode);
            }
            for (int x = islandBreadth + 2 * corridorLength + 3 * levelWidth / 2 + 512;
                x + 512 <= 3 * corridorLength + 3 * islandBreadth/2 + 2 * levelWidth; x += 512)
            {
                pathNode.GenerateNewName();
                pathNode.X = x;
                pathNode.Y = levelWidth / 2;
                utLevel.AddUTObject(pathNode);
            }
            // Shaft loops start on the hall's centre line, so they also place the junction nodes
            // at X = 1536 and 2816 that the hall loops skip. With defaults the bound is 1024,
            // which allows only y = 256.
            for (int y = levelWidth / 2;
                y + 512 <= levelWidth + shaftLength + islandBreadth/2; y += 512)
            {
                pathNode.GenerateNewName();
                pathNode.X = islandBreadth + corridorLength + levelWidth/2;
                pathNode.Y = y;
                utLevel.AddUTObject(pathNode);
            }
            for (int y = levelWidth / 2;
                y + 512 <= levelWidth + shaftLength + islandBreadth/2; y += 512)
            {
                pathNode.GenerateNewName();
                pathNode.X = islandBreadth + 2 * corridorLength + 3 * levelWidth / 2;
                pathNode.Y = y;
                utLevel.AddUTObject(pathNode);
            }
        }
    }
}
