/*
 * Presets a physics volume as lava, with damage, higher fluid friction and its own fog settings,
 * and gives it its own template. It derives from UTPhysicsVolume directly, so the water
 * constructor's settings never apply.
 */
using System;

namespace UT2004MapsGenerator.UTComponents.UTVolumes
{
    internal class UTLavaVolume : UTPhysicsVolume
    {
        public UTLavaVolume()
            : base()
        {
            painCausing = true;
            damagePerSec = 40;
            damageType = DamageTypes.FellLava;
            fluidFriction = 4;
            distanceFog = true;
            distanceFogAlpha = 0;
            distanceFogBlue = 0;
            distanceFogGreen = 128;
            distanceFogRed = 255;
            distanceFogStart = 4;
            distanceFogEnd = 300;
        }
        /// <summary>
        /// Empty because every setting lives in UTPhysicsVolume, whose copy constructor copies them
        /// all.
        /// </summary>
        protected UTLavaVolume(UTLavaVolume original)
            : base(original)
        {
        }


        public override System.String TemplateFileName
        {
            get
            {
                return @"UTTemplates\UTVolumes\LavaVolumeTemplate.txt";
            }
        }


        public override System.Object Clone()
        {
            return new UTLavaVolume(this);
        }
    }
}
