/*
 * Loads level and generator settings from four ini files and holds the objects they fill for the
 * rest of the program. Initialize builds fresh generators, level info, a physics volume, an
 * inventory and a default light, then reads each file through readFile. readFile uses parseLine to
 * split "name = value" lines and hands each pair to that file's assign method. The assign methods
 * write into the objects built just before, so Initialize must run before the properties are read.
 * A single default light instance is given to all three generators once every file has been read.
 */
using System;
using System.Collections.Generic;
using System.IO;

using UT2004MapsGenerator.MapGenerators.MazeGenerator;
using UT2004MapsGenerator.MapGenerators.LavaGenerator;
using UT2004MapsGenerator.MapGenerators.WaterGenerator;

using UT2004MapsGenerator.UTComponents;
using UT2004MapsGenerator.UTComponents.UTLevel;
using UT2004MapsGenerator.UTComponents.UTVolumes;
using UT2004MapsGenerator.UTComponents.UTInventory;
using UT2004MapsGenerator.UTComponents.UTGeometry;

namespace UT2004MapsGenerator
{
    class MapsGeneratorInitializer
    {
        private MazeGenerator maze;
        private LavaGenerator lava;
        private WaterGenerator water;
        private UTLevelInfo levelInfo;
        private UTPhysicsVolume physics;
        private UTLevelInventory inventory;
        private UTLight defaultLight;

        /// <summary>
        /// Receives the trimmed variable name and value from one ini line. All four assign methods
        /// have this shape.
        /// </summary>
        private delegate void AssignValue(String variable, String value);

        public MazeGenerator Maze
        {
            get { return maze; }
        }

        public LavaGenerator Lava
        {
            get { return lava; }
        }

        public WaterGenerator Water
        {
            get { return water; }
        }

        public UTLevelInfo LevelInfo
        {
            get { return levelInfo; }
        }

        public UTPhysicsVolume Physics
        {
            get { return physics; }
        }

        public UTLevelInventory Inventory
        {
            get { return inventory; }
        }
        
        public void Initialize()
        {
            maze = new MazeGenerator();
            lava = new LavaGenerator();
            water = new WaterGenerator();

            levelInfo = new UTLevelInfo();
            physics = new UTPhysicsVolume();
            inventory = new UTLevelInventory();
            defaultLight = new UTLight();

            // -1 marks each light field as unset. Generators copy only fields that are zero or
            // more, so an ini that omits LightRadius leaves each generator's own radius in place.
            defaultLight.Brightness = defaultLight.Radius = -1;
            defaultLight.Hue = defaultLight.Saturation = -1;

            // A missing file leaves that object's defaults. The general file fills levelInfo,
            // physics, inventory and the default light.
            readFile("UT2004MapsGenerator.ini", assignGeneralValue);
            readFile("MazeGenerator.ini", assignMazeValue);
            readFile("LavaGenerator.ini", assignLavaValue);
            readFile("WaterGenerator.ini", assignWaterValue);

            // Assigned after reading, so the generators see the ini values. The three generators
            // share the same instance, so a later change to it reaches all of them.
            maze.DefaultLight = defaultLight;
            lava.DefaultLight = defaultLight;
            water.DefaultLight = defaultLight;
        }

        /// <summary>
        /// Feeds each non-blank, non-comment line of fileName to assignValue, counting lines from 1
        /// so every error can name its line. UTExceptions from parseLine and assignValue are
        /// rethrown with the line number appended. Any other exception from assignValue, such as a
        /// failed number parse, becomes a UTException naming the file, variable, value and line.
        /// </summary>
        private void readFile(String fileName, AssignValue assignValue)
        {
            String variable, value;

            int line = 0;
            StreamReader sr;
            // Any failure to open the file, including its absence, ends the read quietly.
            try
            {
                sr = new StreamReader(fileName);
            }
            catch (Exception)
            {
                return;
            }

            // The using statement disposes the reader even when a UTException escapes the loop.
            using (sr)
            while (!sr.EndOfStream)
            {
                line++;

                // variable first holds the raw line and is then overwritten with the parsed name.
                variable = sr.ReadLine();

                bool parsed = false;
                try
                {
                    parsed = parseLine(variable, out variable, out value);
                }
                catch (UTException ex)
                {
                    throw new UTException(ex.Message + " Line: " + line);
                }

                if (parsed)
                    try
                    {
                        assignValue(variable, value);
                    }
                    catch (UTException ex)
                    {
                        throw new UTException(ex.Message + " Line: " + line);
                    }
                    catch (Exception)
                    {
                        // Reached for a FormatException or OverflowException from Int32.Parse or
                        // Double.Parse, for example "NumPlayerStarts = three".
                        throw new UTException("Error when parsing .ini."
                                              + " Cannot parse variable's value correctly. Maybe bad format."
                                              + " File: " + fileName
                                              + " Variable: " + variable
                                              + " Value: " + value
                                              + " Line: " + line);
                    }
            }
        }

        /// <summary>
        /// Keys for UT2004MapsGenerator.ini. Matching is exact and case-sensitive, and an unknown
        /// key throws, which readFile rethrows with the line number. Numbers go through Int32.Parse
        /// and Double.Parse with the current culture, so the accepted decimal separator depends on
        /// the machine's settings.
        /// </summary>
        private void assignGeneralValue(String variable, String value)
        {
            switch (variable)
            {
                case "Title":
                    levelInfo.Title = value;
                    break;
                case "Author":
                    levelInfo.Author = value;
                    break;
                case "Description":
                    levelInfo.Description = value;
                    break;
                case "IdealPlayerCountMin":
                    levelInfo.IdealPlayerCountMin = Int32.Parse(value);
                    break;
                case "IdealPlayerCountMax":
                    levelInfo.IdealPlayerCountMax = Int32.Parse(value);
                    break;
                case "GravityX":
                    physics.GravityX = Double.Parse(value);
                    break;
                case "GravityY":
                    physics.GravityY = Double.Parse(value);
                    break;
                case "GravityZ":
                    physics.GravityZ = Double.Parse(value);
                    break;
                case "TerminalVelocity":
                    physics.TerminalVelocity = Double.Parse(value);
                    break;
                case "GroundFriction":
                    physics.GroundFriction = Double.Parse(value);
                    break;
                case "DamagePerSec":
                    physics.DamagePerSec = Double.Parse(value);
                    // A positive damage rate turns PainCausing on and zero or less turns it off,
                    // so the flag always follows the last DamagePerSec read.
                    physics.PainCausing = (physics.DamagePerSec > 0);
                    break;
                case "AssaultRifle":
                    // Weapon, ammo and pickup keys each pass an integer count for one class to the
                    // inventory.
                    inventory.SetWeapons(UTWeaponBase.WeaponClasses.AssaultRifle, Int32.Parse(value));
                    break;
                case "BioRifle":
                    inventory.SetWeapons(UTWeaponBase.WeaponClasses.BioRifle, Int32.Parse(value));
                    break;
                case "ONSAVRiL":
                    inventory.SetWeapons(UTWeaponBase.WeaponClasses.ONSAVRiL, Int32.Parse(value));
                    break;
                case "ONSGrenadeLauncher":
                    inventory.SetWeapons(UTWeaponBase.WeaponClasses.ONSGrenadeLauncher, Int32.Parse(value));
                    break;
                case "ClassicSniperRifle":
                    inventory.SetWeapons(UTWeaponBase.WeaponClasses.ClassicSniperRifle, Int32.Parse(value));
                    break;
                case "FlakCannon":
                    inventory.SetWeapons(UTWeaponBase.WeaponClasses.FlakCannon, Int32.Parse(value));
                    break;
                case "ONSMineLayer":
                    inventory.SetWeapons(UTWeaponBase.WeaponClasses.ONSMineLayer, Int32.Parse(value));
                    break;
                case "ONSPainter":
                    inventory.SetWeapons(UTWeaponBase.WeaponClasses.ONSPainter, Int32.Parse(value));
                    break;
                case "LinkGun":
                    inventory.SetWeapons(UTWeaponBase.WeaponClasses.LinkGun, Int32.Parse(value));
                    break;
                case "Minigun":
                    inventory.SetWeapons(UTWeaponBase.WeaponClasses.Minigun, Int32.Parse(value));
                    break;
                case "Painter":
                    inventory.SetWeapons(UTWeaponBase.WeaponClasses.Painter, Int32.Parse(value));
                    break;
                case "Redeemer":
                    inventory.SetWeapons(UTWeaponBase.WeaponClasses.Redeemer, Int32.Parse(value));
                    break;
                case "RocketLauncher":
                    inventory.SetWeapons(UTWeaponBase.WeaponClasses.RocketLauncher, Int32.Parse(value));
                    break;
                case "ShockRifle":
                    inventory.SetWeapons(UTWeaponBase.WeaponClasses.ShockRifle, Int32.Parse(value));
                    break;
                case "SniperRifle":
                    inventory.SetWeapons(UTWeaponBase.WeaponClasses.SniperRifle, Int32.Parse(value));
                    break;
                case "AssaultAmmo":
                    inventory.SetAmmos(UTAmmoPickup.AmmoClasses.AssaultAmmo, Int32.Parse(value));
                    break;
                case "BioAmmo":
                    inventory.SetAmmos(UTAmmoPickup.AmmoClasses.BioAmmo, Int32.Parse(value));
                    break;
                case "ClassicSniperAmmo":
                    inventory.SetAmmos(UTAmmoPickup.AmmoClasses.ClassicSniperAmmo, Int32.Parse(value));
                    break;
                case "FlakAmmo":
                    inventory.SetAmmos(UTAmmoPickup.AmmoClasses.FlakAmmo, Int32.Parse(value));
                    break;
                case "LinkAmmo":
                    inventory.SetAmmos(UTAmmoPickup.AmmoClasses.LinkAmmo, Int32.Parse(value));
                    break;
                case "MinigunAmmo":
                    inventory.SetAmmos(UTAmmoPickup.AmmoClasses.MinigunAmmo, Int32.Parse(value));
                    break;
                case "ONSAVRiLAmmo":
                    inventory.SetAmmos(UTAmmoPickup.AmmoClasses.ONSAVRiLAmmo, Int32.Parse(value));
                    break;
                case "ONSGrenadeAmmo":
                    inventory.SetAmmos(UTAmmoPickup.AmmoClasses.ONSGrenadeAmmo, Int32.Parse(value));
                    break;
                case "ONSMineAmmo":
                    inventory.SetAmmos(UTAmmoPickup.AmmoClasses.ONSMineAmmo, Int32.Parse(value));
                    break;
                case "RocketAmmo":
                    inventory.SetAmmos(UTAmmoPickup.AmmoClasses.RocketAmmo, Int32.Parse(value));
                    break;
                case "ShockAmmo":
                    inventory.SetAmmos(UTAmmoPickup.AmmoClasses.ShockAmmo, Int32.Parse(value));
                    break;
                case "SniperAmmo":
                    inventory.SetAmmos(UTAmmoPickup.AmmoClasses.SniperAmmo, Int32.Parse(value));
                    break;
                case "Adrenaline":
                    inventory.SetAdrenalinePickups(Int32.Parse(value));
                    break;
                case "Health":
                    inventory.SetHealthChargers(Int32.Parse(value));
                    break;
                case "MiniHealth":
                    inventory.SetMiniHealthPacks(Int32.Parse(value));
                    break;
                case "SuperHealth":
                    inventory.SetSuperHealthChargers(Int32.Parse(value));
                    break;
                case "Shield":
                    inventory.SetShieldChargers(Int32.Parse(value));
                    break;
                case "LightRadius":
                    // Light keys fill the shared default light. A value below zero behaves as if
                    // the key were absent.
                    defaultLight.Radius = Double.Parse(value);
                    break;
                case "LightBrightness":
                    defaultLight.Brightness = Double.Parse(value);
                    break;
                case "LightSaturation":
                    defaultLight.Saturation = Int32.Parse(value);
                    break;
                case "LightHue":
                    defaultLight.Hue = Int32.Parse(value);
                    break;
                default:
                    throw new UTException("Error when parsing .ini. Unrecognized variable name. Variable: " + variable);
            }
        }

        /// <summary>
        /// Keys for MazeGenerator.ini. Names such as LevelBreadth also appear in the lava file, but
        /// readFile sends each file only to its own method.
        /// </summary>
        private void assignMazeValue(String variable, String value)
        {
            switch (variable)
            {
                case "CellBreadth":
                    maze.CellBreadth = Int32.Parse(value);
                    break;
                case "CellWidth":
                    maze.CellWidth = Int32.Parse(value);
                    break;
                case "CellHeight":
                    maze.CellHeight = Int32.Parse(value);
                    break;
                case "LevelBreadth":
                    maze.LevelBreadth = Int32.Parse(value);
                    break;
                case "LevelWidth":
                    maze.LevelWidth = Int32.Parse(value);
                    break;
                case "LevelHeight":
                    maze.LevelHeight = Int32.Parse(value);
                    break;
                case "WallHeight":
                    maze.WallHeight = Int32.Parse(value);
                    break;
                case "WallThickness":
                    maze.WallThickness = Int32.Parse(value);
                    break;
                case "Connectivity":
                    maze.Connectivity = Double.Parse(value);
                    break;
                case "NumPlayerStarts":
                    maze.NumPlayerStarts = Int32.Parse(value);
                    break;
                case "NumPools":
                    maze.NumPools = Int32.Parse(value);
                    break;
                default:
                    throw new UTException("Error when parsing .ini. Unrecognized maze variable name. Variable: " + variable);
            }
        }

        /// <summary>
        /// Keys for LavaGenerator.ini. Sizes and counts are taken as given, with no range check.
        /// </summary>
        private void assignLavaValue(String variable, String value)
        {
            switch (variable)
            {
                case "BlockBreadth":
                    lava.BlockBreadth = Int32.Parse(value);
                    break;
                case "BlockWidth":
                    lava.BlockWidth = Int32.Parse(value);
                    break;
                case "BlockHeight":
                    lava.BlockHeight = Int32.Parse(value);
                    break;
                case "LevelBreadth":
                    lava.LevelBreadth = Int32.Parse(value);
                    break;
                case "LevelWidth":
                    lava.LevelWidth = Int32.Parse(value);
                    break;
                case "LevelHeight":
                    lava.LevelHeight = Int32.Parse(value);
                    break;
                case "MinimumDistance":
                    lava.MinimumDistance = Int32.Parse(value);
                    break;
                case "NumPlayerStarts":
                    lava.NumPlayerStarts = Int32.Parse(value);
                    break;
                default:
                    throw new UTException("Error when parsing .ini. Unrecognized lava variable name. Variable: " + variable);
            }
        }

        /// <summary>
        /// Keys for WaterGenerator.ini. This file has no breadth key, unlike the other two
        /// generator files.
        /// </summary>
        private void assignWaterValue(String variable, String value)
        {
            switch (variable)
            {
                case "LevelWidth":
                    water.LevelWidth = Int32.Parse(value);
                    break;
                case "LevelHeight":
                    water.LevelHeight = Int32.Parse(value);
                    break;
                case "ShaftLength":
                    water.ShaftLength = Int32.Parse(value);
                    break;
                case "CorridorLength":
                    water.CorridorLength = Int32.Parse(value);
                    break;
                case "DamagePerSec":
                    water.DamagePerSec = Double.Parse(value);
                    break;
                default:
                    throw new UTException("Error when parsing .ini. Unrecognized water variable name. Variable: " + variable);
            }
        }

        /// <summary>
        /// Splits one ini line into a name and a value. Text from the first '#' onward is dropped
        /// and the rest is trimmed, so blank and comment-only lines return false. Otherwise the
        /// line needs exactly one '=' and both sides must be non-empty after trimming. For example,
        /// "  GravityZ = -950  # low" gives "GravityZ" and "-950". Because '#' always starts a
        /// comment and a second '=' is rejected, neither character can appear inside a value.
        /// </summary>
        private bool parseLine(String line, out String variable, out String value)
        {
            variable = "";
            value = "";
            int n;

            if ((n = line.IndexOf('#')) != -1)
                line = line.Remove(n);

            line = line.Trim();

            if (line.Length == 0)
                return false;

            // Checked before splitting so that a line without '=' gets its own message instead of
            // failing when s[1] is read.
            if (line.IndexOf('=') == -1)
                throw new UTException("Error when parsing .ini. Missing '=' character on the line.");

            string[] s = line.Split('=');
            if (s.Length > 2)
                throw new UTException("Error when parsing .ini. Too many '=' characters on the line.");

            variable = s[0].Trim();
            if (variable.Length == 0)
                throw new UTException("Error when parsing .ini. Empty variable name.");

            value = s[1].Trim();
            if (value.Length == 0)
                throw new UTException("Error when parsing .ini. Empty value.");

            return true;
        }
    }
}
