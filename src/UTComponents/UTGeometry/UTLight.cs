/*
 * Describes a placeable light with hue, saturation, radius and brightness, which Refresh writes
 * into template variables for the light template file. Clone goes through the protected copy
 * constructor, which copies the four light settings after the base has copied the name and
 * location.
 */
using System;

namespace UT2004MapsGenerator.UTComponents.UTGeometry
{
    internal class UTLight : UTPlacableObject
    {
        private System.Int32 hue;
        public System.Int32 Hue
        {
            get
            {
                return hue;
            }

            set
            {
                hue = value;
            }
        }

        private System.Int32 saturation;
        public System.Int32 Saturation
        {
            get
            {
                return saturation;
            }

            set
            {
                saturation = value;
            }
        }

        private System.Double radius;
        public System.Double Radius
        {
            get
            {
                return radius;
            }

            set
            {
                radius = value;
            }
        }

        private System.Double brightness;
        public System.Double Brightness
        {
            get
            {
                return brightness;
            }

            set
            {
                brightness = value;
            }
        }


        public override string TemplateFileName
        {
            get
            {
                return @"UTTemplates\UTGeometry\LightTemplate.txt";
            }
        }


        /// <summary>
        /// A new light starts at hue 0, saturation 255, radius 64 and brightness 64. None of the
        /// setters check ranges, so any int or double given is stored and later written as is.
        /// </summary>
        public UTLight()
            : base()
        {
            hue = 0;
            saturation = 255;
            radius = 64;
            brightness = 64;
        }
        protected UTLight(UTLight original)
            : base(original)
        {
            hue = original.hue;
            saturation = original.saturation;
            radius = original.radius;
            brightness = original.brightness;
        }


        public override void Refresh()
        {
            base.Refresh();
            // These keys carry a light prefix, while the location keys written by the base stay
            // locationX, locationY and locationZ. Radius and brightness are doubles, so a
            // fractional value such as 64.5 reaches the template as "64.5".
            variables["lightHue"] = hue.ToString();
            variables["lightSaturation"] = saturation.ToString();
            variables["lightBrightness"] = brightness.ToString();
            variables["lightRadius"] = radius.ToString();
        }
        public override object Clone()
        {
            return new UTLight(this);
        }
    }
}
