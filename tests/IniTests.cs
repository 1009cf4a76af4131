/*
 * Each test makes a fresh temporary directory holding a copy of the built UTTemplates tree and one
 * or two hand-written .ini files. It runs the program there with "-map", so the program reads
 * those settings in place of its defaults. It then reads the written .t3d back through T3DMap and
 * looks for the settings in the actors' properties. The error theory runs the same way but
 * compares the printed text instead of a map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace UT2004MapsGenerator.Tests
{
    /// <summary>
    /// The .ini files, read by the program from a working directory that holds the templates and
    /// the test's own settings; a file that is not there keeps the code's defaults.
    /// </summary>
    public class IniTests
    {
        static string workingDirectory(string iniFile, string settings, string iniFile2 = null, string settings2 = null)
        {
            string dir = ProgramRunner.NewTempDirectory();
            string templates = Path.Combine(AppContext.BaseDirectory, "UTTemplates");
            foreach (string file in Directory.GetFiles(templates, "*", SearchOption.AllDirectories))
            {
                // Taking the path relative to BaseDirectory keeps the "UTTemplates" prefix, so
                // BaseDirectory/UTTemplates/A/b.txt lands at dir/UTTemplates/A/b.txt, the same
                // relative place the program looks in.
                string copy = Path.Combine(dir, Path.GetRelativePath(AppContext.BaseDirectory, file));
                // File.Copy does not create folders, so each nested template folder must exist
                // first.
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            File.WriteAllText(Path.Combine(dir, iniFile), settings);
            if (iniFile2 != null)
                File.WriteAllText(Path.Combine(dir, iniFile2), settings2);
            return dir;
        }

        /// <summary>
        /// The output name differs per map type (DM-maze.t3d, DM-lava.t3d, CTF-water.t3d), so the
        /// caller passes it in.
        /// </summary>
        static T3DMap generate(string dir, string mapType, string fileName)
        {
            ProgramRunner.RunIn(dir, "-map", mapType);
            return new T3DMap(Path.Combine(dir, fileName));
        }

        [Fact]
        public void GeneralAndMazeSettingsReachTheMap()
        {
            // The inline "# a comment" must be cut from the Title value, which is why the map
            // expects exactly "Small Maze" in quotes.
            string dir = workingDirectory(
                "UT2004MapsGenerator.ini", "Title = Small Maze # a comment\nFlakCannon = 2\n",
                "MazeGenerator.ini", "LevelBreadth = 3\nLevelWidth = 2\nLevelHeight = 2\nNumPools = 0\n");
            T3DMap map = generate(dir, "maze", "DM-maze.t3d");

            Assert.Equal("\"Small Maze\"", map.OfClass("LevelInfo").Single().Properties["Title"]);
            Assert.Equal(2, map.OfClass("xWeaponBase").Count(w => w.Properties["WeaponType"] == "Class'XWeapons.FlakCannon'"));
            // Expects one Light for each cell of the 3 by 2 by 2 maze, which is 12; NumPools is
            // set to 0 so pools add nothing to the count.
            Assert.Equal(3 * 2 * 2, map.OfClass("Light").Count());
        }

        [Fact]
        public void LavaSettingReachesTheMap()
        {
            T3DMap map = generate(workingDirectory("LavaGenerator.ini", "NumPlayerStarts = 5\n"), "lava", "DM-lava.t3d");

            Assert.Equal(5, map.OfClass("PlayerStart").Count());
        }

        [Fact]
        public void WaterSettingReachesTheMap()
        {
            T3DMap map = generate(workingDirectory("WaterGenerator.ini", "DamagePerSec = 20\n"), "water", "CTF-water.t3d");

            Assert.Contains(map.Actors, a => a.Properties.GetValueOrDefault("DamagePerSec") == "20");
        }

        [Theory]
        [InlineData("Title = x\nColour = red", "Error when parsing .ini. Unrecognized variable name. Variable: Colour Line: 2")]
        [InlineData("# title\nTitle", "Error when parsing .ini. Missing '=' character on the line. Line: 2")]
        [InlineData("Title = a = b", "Error when parsing .ini. Too many '=' characters on the line. Line: 1")]
        [InlineData("Title =  # none", "Error when parsing .ini. Empty value. Line: 1")]
        [InlineData("\nFlakCannon = many", "Error when parsing .ini. Cannot parse variable's value correctly. Maybe bad format."
            + " File: UT2004MapsGenerator.ini Variable: FlakCannon Value: many Line: 2")]
        public void ErrorsNameTheLine(string settings, string message)
        {
            // The general .ini is read whichever map is requested, so lava serves only as a valid
            // map type; Trim drops the trailing newline of the printed message.
            string output = ProgramRunner.RunIn(workingDirectory("UT2004MapsGenerator.ini", settings), "-map", "lava");

            Assert.Equal(message, output.Trim());
        }
    }
}
