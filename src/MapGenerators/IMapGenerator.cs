/*
 * Declares the one method a level generator provides; it gets the level to build into, a physics
 * volume and an inventory.
 */
using UT2004MapsGenerator.UTComponents.UTInventory;
using UT2004MapsGenerator.UTComponents.UTVolumes;
using UT2004MapsGenerator.UTComponents.UTLevel;

namespace UT2004MapsGenerator.MapGenerators
{
    /// <summary>
    /// Interface for level generators.
    /// </summary>
    interface IMapGenerator
    {
        void GenerateLevel(UTLevel utLevel, UTPhysicsVolume levelPhysics, UTLevelInventory inventory);
    }
}
