/*
 * Models a flat fluid surface of water, lava or acid. Refresh picks a texture name and texture
 * kind for the surface type and writes them, along with breadth and width, into template variables
 * used when UTLevel translates the object; Clone copies all three fields so stored level copies
 * stay independent.
 */
namespace UT2004MapsGenerator.UTComponents.UTVolumes
{
    class UTFluidSurface : UTPlacableObject
    {
        private const string WaterTexture = "AWGlobal.Shaders.OceanGlass";
        private const string LavaTexture = "SC_Volcano_T.Lava.TexOscillator1";
        private const string AcidTexture = "AWGlobal.Shaders.SlimeShader";

        public enum SurfaceTypes { Acid, Water, Lava };

        /// <summary>
        /// Integer sizes, unlike the double dimensions of the cube brush; both default to 10.
        /// </summary>
        int breadth;
        int width;
        SurfaceTypes surfaceType;

        public int Breadth
        {
            get { return breadth; }
            set { breadth = value; }
        }
        public int Width
        {
            get { return width; }
            set { width = value; }
        }
        public SurfaceTypes SurfaceType
        {
            get { return surfaceType; }
            set { surfaceType = value; }
        }

        public override string TemplateFileName { get { return "UTTemplates\\UTVolumes\\FluidSurfaceTemplate.txt"; } }

        public UTFluidSurface()
            : base()
        {
            breadth = 10;
            width = 10;

            // Water unless SurfaceType is set.
            surfaceType = SurfaceTypes.Water;
        }

        protected UTFluidSurface(UTFluidSurface original)
            : base(original)
        {
            breadth = original.breadth;
            width = original.width;
            surfaceType = original.surfaceType;
        }

        public override void Refresh()
        {
            base.Refresh();
            // Water and acid both use a shader, lava uses an oscillating texture; a value outside
            // the three members writes neither key here.
            switch (surfaceType)
            {
                case SurfaceTypes.Water :
                    variables["textureType"] = "Shader";
                    variables["texture"] = WaterTexture;
                    break;
                case SurfaceTypes.Lava :
                    variables["textureType"] = "TexOscillator";
                    variables["texture"] = LavaTexture;
                    break;
                case SurfaceTypes.Acid :
                    variables["textureType"] = "Shader";
                    variables["texture"] = AcidTexture;
                    break;
            }
            // Sizes are written unconditionally, whatever the surface type.
            variables["breadth"] = breadth.ToString();
            variables["width"] = width.ToString();
        }

        public override object Clone()
        {
            return new UTFluidSurface(this);
        }
    }
}
