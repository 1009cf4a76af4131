/*
 * Adds a pivot offset and three abstract dimensions to a placeable object, and writes both into
 * the template variables on Refresh. Subclasses decide where the sizes come from: volumes store
 * them, while inventory objects read them from a static mesh. Refresh emits half of each
 * dimension, and NormalizePivot derives the pivot from the same halves, so the dimensions must be
 * readable before either is called.
 */
using System;

namespace UT2004MapsGenerator.UTComponents
{
    internal abstract class UT3DObject : UTPlacableObject
    {
        /// <summary>
        /// Pivot offsets start at 0. Apart from the setters, only NormalizePivot recomputes them.
        /// </summary>
        protected System.Double pivotX;
        public System.Double PivotX
        {
            get
            {
                return pivotX;
            }

            set
            {
                pivotX = value;
            }
        }

        protected System.Double pivotY;
        public System.Double PivotY
        {
            get
            {
                return pivotY;
            }

            set
            {
                pivotY = value;
            }
        }

        protected System.Double pivotZ;
        public System.Double PivotZ
        {
            get
            {
                return pivotZ;
            }

            set
            {
                pivotZ = value;
            }
        }


        public abstract System.Double Breadth
        {
            get;
            set;
        }
        public abstract System.Double Width
        {
            get;
            set;
        }
        public abstract System.Double Height
        {
            get;
            set;
        }


        public UT3DObject()
        {
            pivotX = 0;
            pivotY = 0;
            pivotZ = 0;
        }
        protected UT3DObject(UT3DObject original)
            : base(original)
        {
            pivotX = original.pivotX;
            pivotY = original.pivotY;
            pivotZ = original.pivotZ;
        }


        public override void Refresh()
        {
            base.Refresh();
            // Half-sizes are written, not full sizes: a Breadth of 128 becomes "64".
            variables["breadth"] = (Breadth / 2).ToString();
            variables["width"] = (Width / 2).ToString();
            variables["height"] = (Height / 2).ToString();
            variables["pivotX"] = pivotX.ToString();
            variables["pivotY"] = pivotY.ToString();
            variables["pivotZ"] = pivotZ.ToString();
        }
        public void NormalizePivot()
        {
            // Puts the pivot at minus half of each dimension, so a 128 by 64 by 32 object gets
            // pivot (-64, -32, -16). A later size change does not move the pivot until this is
            // called again.
            pivotX = -Breadth / 2;
            pivotY = -Width / 2;
            pivotZ = -Height / 2;
        }
    }
}
