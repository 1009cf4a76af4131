/*
 * Builds a water volume preset that causes damage. It runs the water constructor, then replaces
 * the fog colour and the damage settings, and it renders with the water template because it does
 * not override TemplateFileName.
 */
namespace UT2004MapsGenerator.UTComponents.UTVolumes
{
    internal class UTAcidVolume : UTWaterVolume
    {
        public UTAcidVolume()
            :base()
        {
            painCausing = true;
            damagePerSec = 10;
            damageType = DamageTypes.Corroded;
            distanceFog = true;
            distanceFogBlue = 21;
            distanceFogGreen = 147;
            distanceFogRed = 37;
            distanceFogAlpha = 64;
            distanceFogStart = 8;
            distanceFogEnd = 2000;
        }
    }
}
