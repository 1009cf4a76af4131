/*
 * Models a box-shaped level brush whose three dimensions, CSG operation and six per-face textures
 * are turned into named template variables by Refresh, which UTLevel calls just before translating
 * each stored object to T3D text. UTLevel stores clones, so the copy constructor duplicates every
 * field, including a fresh texture list, keeping later edits to the source brush out of the saved
 * level.
 */
namespace UT2004MapsGenerator.UTComponents.UTGeometry
{
    using System.Collections.Generic;

    /// <summary>
    /// Class, which represents a cube brush, a 3D object with a texture on each of its faces.
    /// </summary>
    class UTCubeBrush : UT3DObject
    {
        public enum BrushCSGOper { CSG_Subtract, CSG_Add };
        /// <summary>
        /// Members are in the same order as the texture list, so casting a side gives its index: Up
        /// is 4.
        /// </summary>
        public enum CubeSides { Left, Front, Right, Back, Up, Down };

        private double breadth;
        private double width;
        private double height;

        private BrushCSGOper csgOper;

        /// <summary>
        /// An array of textures to apply onto the faces of the cube. The order is: left, front, right, back, up, down
        /// </summary>
        private List<string> textures;

        public override double Breadth
        {
            get { return breadth; }
            set { breadth = value; }
        }

        public override double Width
        {
            get { return width; }
            set { width = value; }
        }

        public override double Height
        {
            get { return height; }
            set { height = value; }
        }

        public BrushCSGOper CSGOper
        {
            get { return csgOper; }
            set { csgOper = value; }
        }

        public override string TemplateFileName { get { return "UTTemplates\\UTGeometry\\CubeBrushTemplate.txt"; } }

        /// <summary>
        /// Every face starts with the given texture; all three sides default to 128 and the brush
        /// subtracts.
        /// </summary>
        public UTCubeBrush(string texture)
        {
            breadth = 128;
            width = 128;
            height = 128;
            csgOper = BrushCSGOper.CSG_Subtract;

            textures = new List<string>();
            for (int i = 0; i < 6; i++)
                textures.Add(texture);
        }

        protected UTCubeBrush(UTCubeBrush original) : base(original)
        {
            breadth = original.breadth;
            width = original.width;
            height = original.height;
            
            csgOper = original.csgOper;

            textures = new List<string>();
            for (int i = 0; i < 6; i++)
                textures.Add(original.textures[i]);
        }

        public override void Refresh()
        {
            base.Refresh();
            // Turns the enum into the literal text placed in the template.
            switch (csgOper)
            {
                case BrushCSGOper.CSG_Add : variables["csgOper"] = "CSG_Add"; break;
                case BrushCSGOper.CSG_Subtract : variables["csgOper"] = "CSG_Subtract"; break;
            }

            // Keys are one-based: side index 0 (Left) becomes texture1 and Down (5) becomes
            // texture6.
            for (int i = 0; i < 6; i++)
                variables["texture" + (i+1)] = textures[i];
        }

        public string GetTexture(CubeSides side)
        {
            return textures[(int)side];
        }

        public void SetTexture(CubeSides side, string texture)
        {
            textures[(int)side] = texture;
        }

        /// <summary>
        /// Overwrites all six faces in place, unlike the constructor, which builds the list.
        /// </summary>
        public void SetTexture(string texture)
        {
            for (int i = 0; i < 6; i++)
                textures[i] = texture;
        }

        public override object Clone()
        {
            return new UTCubeBrush(this);
        }
    }
}
