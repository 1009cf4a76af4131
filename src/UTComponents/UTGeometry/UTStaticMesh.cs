/*
 * Represents a placed static mesh whose size is stored as scale factors over the mesh's own
 * dimensions. Reading or writing Breadth, Width or Height therefore goes through the
 * UTStaticMeshInfo. Refresh publishes the mesh name and the three scales as template variables,
 * and Clone copies through the protected copy constructor.
 */
using System;

namespace UT2004MapsGenerator.UTComponents.UTGeometry
{
    class UTStaticMesh : UT3DObject
    {
        private UTStaticMeshInfo staticMesh;

        private double scaleX;
        private double scaleY;
        private double scaleZ;

        public UTStaticMeshInfo StaticMesh
        {
            get { return staticMesh; }
            set { staticMesh = value; }
        }
        
        /// <summary>
        /// Setting a size stores its ratio to the mesh size. For example, a mesh with Breadth 90
        /// set to 180 gets scaleX 2, and the getter then returns 90 * 2 = 180.
        /// </summary>
        public override double Breadth
        {
            get
            {
                return StaticMesh.Breadth * scaleX;
            }
            set
            {
                scaleX = value / StaticMesh.Breadth;
            }
        }

        public override double Width
        {
            get
            {
                return StaticMesh.Width * scaleY;
            }
            set
            {
                scaleY = value / StaticMesh.Width;
            }
        }

        public override double Height
        {
            get
            {
                return StaticMesh.Height * scaleZ;
            }
            set
            {
                scaleZ = value / StaticMesh.Height;
            }
        }

        public double ScaleX
        {
            get { return scaleX; }
            set { scaleX = value; }
        }

        public double ScaleY
        {
            get { return scaleY; }
            set { scaleY = value; }
        }

        public double ScaleZ
        {
            get { return scaleZ; }
            set { scaleZ = value; }
        }

        public override String TemplateFileName
        {
            get { return @"UTTemplates\UTGeometry\StaticMeshTemplate.txt"; }
        }

        /// <summary>
        /// Each scale starts at 1, so every size equals the mesh's own until changed.
        /// </summary>
        public UTStaticMesh(UTStaticMeshInfo staticMesh)
        {
            this.staticMesh = staticMesh;

            scaleX = 1;
            scaleY = 1;
            scaleZ = 1;
        }

        /// <summary>
        /// The clone shares the original's mesh description and copies its three scales.
        /// </summary>
        protected UTStaticMesh(UTStaticMesh original) : base(original)
        {
            this.staticMesh = original.staticMesh;
            this.scaleX = original.scaleX;
            this.scaleY = original.scaleY;
            this.scaleZ = original.scaleZ;
        }

        public override void Refresh()
        {
            // The base refresh runs first, then the mesh name and scales are stored as strings
            // formatted with the current culture.
            base.Refresh();

            variables["staticMesh"] = staticMesh.Name;
            variables["scaleX"] = scaleX.ToString();
            variables["scaleY"] = scaleY.ToString();
            variables["scaleZ"] = scaleZ.ToString();
        }

        public override object Clone()
        {
            return new UTStaticMesh(this);
        }
    }
}
