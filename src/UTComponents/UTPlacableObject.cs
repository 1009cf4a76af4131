/*
 * Adds a world location to UTObject. The location starts at the origin, is copied on clone, and is
 * written as locationX, locationY and locationZ on Refresh, after the name.
 */
using System;

namespace UT2004MapsGenerator.UTComponents
{
    internal abstract class UTPlacableObject : UTObject
    {
        protected System.Double x;
        public System.Double X
        {
            get
            {
                return x;
            }

            set
            {
                x = value;
            }
        }

        protected System.Double y;
        public System.Double Y
        {
            get
            {
                return y;
            }

            set
            {
                y = value;
            }
        }

        protected System.Double z;
        public System.Double Z
        {
            get
            {
                return z;
            }

            set
            {
                z = value;
            }
        }


        public UTPlacableObject()
        {
            x = 0;
            y = 0;
            z = 0;
        }
        protected UTPlacableObject(UTPlacableObject original)
            : base(original)
        {
            x = original.x;
            y = original.y;
            z = original.z;
        }


        public override void Refresh()
        {
            // The base runs first, so name is set before the location keys. Subclasses call this
            // before adding their own keys, so a subclass that writes one of these keys later
            // would overwrite it.
            base.Refresh();
            variables["locationX"] = x.ToString();
            variables["locationY"] = y.ToString();
            variables["locationZ"] = z.ToString();
        }
    }
}
