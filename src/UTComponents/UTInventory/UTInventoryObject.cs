/*
 * Gives inventory items a size that comes from their static mesh rather than from stored fields.
 * The three dimension getters read staticMesh, and the setters refuse any change. A subclass must
 * assign staticMesh before any size is read, and that includes the read inside UT3DObject.Refresh.
 */
using System;

namespace UT2004MapsGenerator.UTComponents.UTInventory
{
    internal abstract class UTInventoryObject : UT3DObject
    {
        /// <summary>
        /// Null until a subclass assigns it. The dimension getters dereference it without a null
        /// check.
        /// </summary>
        protected UTStaticMeshInfo staticMesh;
        public UTStaticMeshInfo StaticMesh
        {
            get
            {
                return staticMesh;
            }
        }


        public override System.Double Breadth
        {
            get
            {
                return StaticMesh.Breadth;
            }
            set
            {
                // The mesh fixes the sizes, so every attempt to set one throws.
                throw new NotSupportedException();
            }
        }
        public override System.Double Width
        {
            get
            {
                return StaticMesh.Width;
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        public override System.Double Height
        {
            get
            {
                return StaticMesh.Height;
            }
            set
            {
                throw new NotSupportedException();
            }
        }


        public UTInventoryObject()
            : base()
        {
            staticMesh = null;
        }
        protected UTInventoryObject(UTInventoryObject original)
            : base(original)
        {
            staticMesh = original.staticMesh;
        }
    }
}
