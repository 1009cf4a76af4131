namespace UT2004MapsGenerator.MapGenerators
{
    /// <summary>
    /// A point of a generated level: a maze cell's indices or a lava block's coordinates.
    /// </summary>
    struct Position
    {
        public int x;
        public int y;
        public int z;

        public Position(int x, int y, int z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }
}
