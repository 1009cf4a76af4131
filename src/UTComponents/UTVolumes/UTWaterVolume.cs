/*
 * Presets a physics volume for water. After the base defaults, it raises fluid friction and turns
 * on distance fog with its own colour and range, and it renders with its own template.
 * UTAcidVolume builds on these settings and then overrides some of them.
 */
using System;

namespace UT2004MapsGenerator.UTComponents.UTVolumes
{
    internal class UTWaterVolume : UTPhysicsVolume
    {
        public override System.String TemplateFileName
        {
            get
            {
                return @"UTTemplates\UTVolumes\WaterVolumeTemplate.txt";
            }
        }

        public UTWaterVolume()
            : base()
        {
            fluidFriction = 2.4;
            // These property setters only assign the base fields, so the result is the same as
            // writing the fields directly, as the fluidFriction line does.
            DistanceFog = true;
            DistanceFogAlpha = 64;
            DistanceFogBlue = 128;
            DistanceFogGreen = 64;
            DistanceFogRed = 32;
            DistanceFogEnd = 2000;
            DistanceFogStart = 8;
        }
        protected UTWaterVolume(UTWaterVolume original)
            : base(original)
        {
        }


        public override System.Object Clone()
        {
            return new UTWaterVolume(this);
        }
    }
}
