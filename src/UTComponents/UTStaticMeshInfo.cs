namespace UT2004MapsGenerator.UTComponents
{
    /// <summary>
    /// An immutable mesh description. Its sizes are the unscaled extents that movers and inventory
    /// objects scale from.
    /// </summary>
    class UTStaticMeshInfo
    {
        private string name;
        private double width;
        private double breadth;
        private double height;

        public string Name { get { return name; } }
        /// <summary>
        /// Property referring to static mesh's width (size along Y-axis).
        /// </summary>
        public double Width { get { return width; } }
        /// <summary>
        /// Property referring to static mesh's breadth (size along X-axis).
        /// </summary>
        public double Breadth { get { return breadth; } }
        /// <summary>
        /// Property referring to static mesh's height (size along Z-axis).
        /// </summary>
        public double Height { get { return height; } }

        /// <summary>
        /// The arguments are ordered breadth (X), width (Y), height (Z), which differs from the
        /// property order.
        /// </summary>
        public UTStaticMeshInfo(string name, double breadth, double width, double height)
        {
            this.name = name;
            this.breadth = breadth;
            this.width = width;
            this.height = height;
        }
    }
}
