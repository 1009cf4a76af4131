namespace UT2004MapsGenerator
{
    using System;
    using System.IO;
    using System.Globalization;
    using System.Threading;
    using UT2004MapsGenerator.UTComponents;
    using UT2004MapsGenerator.UTComponents.UTInventory;
    using UT2004MapsGenerator.UTComponents.UTLevel;
    using UT2004MapsGenerator.MapGenerators;

    class Program
    {
        static void Main(string[] args)
        {
            // The culture is fixed so that numbers are formatted and parsed with a dot as the
            // decimal separator, whatever the machine's settings are; level files written with a
            // comma would not load the same way.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
       
            try
            {
                /* Load generators and UT object templates. */

                MapsGeneratorInitializer initializer = new MapsGeneratorInitializer();
                // Initialization must run before argument parsing, because the generators picked
                // below are read from the initializer.
                initializer.Initialize();

                /* Parameters of input passed to the program:

                    -map <map_type>     - specifies a type of map to be generated (water, maze, lava)
                                            Example: -map lava

                    -dir <dest_dir>     - specifies a destination directory, into which will be maps generated
                                            Example: -dir Maps/

                    -n <num>            - specifies a number of maps to be generated of selected type
                                            Example: -n 10

                    -file <file_name>   - specifies a file name for the generated maps. 
                                          When multiple maps are generated 
                                          then a unique ID is appended to each file.
                                            Example: -file myLevel

                    -h              - outputs short help

                */

                /* Default values for input */
                string    inputMapType    = "";
                string    inputDirectory  = Directory.GetCurrentDirectory();
                string    inputFile       = "";
                int       numLevels       = 1;

                // Each option that takes a value advances the index itself, so the loop never
                // reads a value as if it were an option.
                for (int inputIndex = 0; inputIndex < args.Length; inputIndex++)
                {
                    switch (args[inputIndex])
                    {
                        case "-map" :
                            inputIndex++;
                            // An option given as the last argument has no value after it, so this
                            // reports an error instead of reading past the end of args.
                            if (inputIndex == args.Length)
                                throw new UTException("Error on input line. Wrong number of input parameters.");
                            inputMapType = args[inputIndex];
                            break;
                        case "-dir" :
                            inputIndex++;
                            if (inputIndex == args.Length)
                                throw new UTException("Error on input line. Wrong number of input parameters.");
                            inputDirectory = args[inputIndex];
                            break;
                        case "-file" :
                            inputIndex++;
                            if (inputIndex == args.Length)
                                throw new UTException("Error on input line. Wrong number of input parameters.");
                            inputFile = args[inputIndex];
                            break;
                        case "-n" :
                            inputIndex++;
                            if (inputIndex == args.Length)
                                throw new UTException("Error on input line. Wrong number of input parameters.");
                            // int.Parse throws on non-numeric text, and the outer catch prints its
                            // message. Zero or a negative value passes here, and the generation
                            // loop then writes no files.
                            numLevels = int.Parse(args[inputIndex]);
                            break;
                        case "-h" :
                            outputHelp();
                            // Help ends the program at once, so options after -h are never
                            // checked.
                            return;
                        default :
                            throw new UTException("Error on input line. Unrecoginzed command: " + args[inputIndex]);
                    }
                }

                /* Exception handling for unspecified map type */
                if (inputMapType == "")    
                    throw new UTException("Error - uspecified map type. For more information see readme.txt or type:\n\nUT2004MapsGenerator.exe -h");

                /* Choose generator */
                if (inputFile == "")
                    inputFile = inputMapType;

                // Every branch of the switch either assigns the generator or throws, so it is
                // never null after the switch.
                IMapGenerator mapGenerator = null;
                switch (inputMapType)
                {
                    case "maze" :
                        mapGenerator = initializer.Maze;
                        break;
                    case "lava" :
                        mapGenerator = initializer.Lava;
                        break;
                    case "water" :
                        mapGenerator = initializer.Water;
                        break;
                    default :
                        throw new UTException("Error on input line. Unrecognized map type: " + inputMapType);
                }

                /* Verify a correctness of the output directory */

                if (inputDirectory[inputDirectory.Length - 1] != Path.DirectorySeparatorChar)    // if there is not directory end
                    inputDirectory += Path.DirectorySeparatorChar;

                // This creates all missing parent folders. An empty -dir value would already fail
                // one line earlier, when the last character is indexed.
                Directory.CreateDirectory(inputDirectory);   // create a directory (or nothing when the directory exists)

                /* Begin generation of all maps */

                for (int levelIndex = 0; levelIndex < numLevels; levelIndex++)
                {
                    // The number is printed only when several maps are made, to match the
                    // file-name suffix below.
                    Console.WriteLine("Generating map " + (numLevels > 1 ? "" + (levelIndex + 1) : "") + "...");

                    // A fresh level is built each time, but all levels share the same LevelInfo
                    // instance from the initializer.
                    UTLevel generatedLevel = new UTLevel();

                    generatedLevel.SetLevelInfo(initializer.LevelInfo);

                    mapGenerator.GenerateLevel(generatedLevel, initializer.Physics, initializer.Inventory);

                    /* Save the generated map. */


                    string gameTypePrefix = "";
                    // Game types with no case here get no prefix.
                    switch (generatedLevel.GetLevelInfo().GameType)
                    {
                        case UTLevelInfo.GameTypes.DeathMatch: gameTypePrefix = "DM-"; break;
                        case UTLevelInfo.GameTypes.CaptureTheFlag: gameTypePrefix = "CTF-"; break;
                    }

                    // With -n 3 and -file arena in a deathmatch level, this writes DM-arena-1.t3d
                    // to DM-arena-3.t3d. With a single map there is no suffix, so a file of the
                    // same name is overwritten.
                    generatedLevel.SaveLevel(inputDirectory + gameTypePrefix + inputFile + (numLevels > 1 ? "-" + (levelIndex + 1) : "") + ".t3d");
                }
            }
            catch (Exception e)
            {
                // Every failure, including argument errors and IO errors, ends up here as one
                // printed message; the process still exits normally.
                Console.WriteLine(e.Message);
            }
        }

        static void outputHelp()
        {
            Console.WriteLine(@"
UT2004MapsGenerator is a tool to generate random maps into the UT2004 game.
For more information see readme.txt.

UT2004MapsGenerator.exe -map <map_type> [optional_parameters]

Meaning of parameter is following:
	-map <map_type> - specifies a type of map to be generated (water, maze, lava)
		Example: -map lava

	-dir <dest_dir> - specifies a destination directory, into which will be maps generated
		Example: -dir Maps/

	-n <num> 	- specifies a number of maps to be generated of a selected type
		Example: -n 10

	-file <file_name> - specifies a file name for the generated maps. When multiple maps are generated, then a unique ID is appended to each file.
		Example: -file myLevel
");
        }
    }
}
