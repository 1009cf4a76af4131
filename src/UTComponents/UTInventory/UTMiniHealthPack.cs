namespace UT2004MapsGenerator.UTComponents.UTInventory
{
    /// <summary>
    /// Class that represents a pickup which gives small amount of health to its picker.
    /// </summary>
    class UTMiniHealthPack : UTInventoryObject
    {
        /// <summary>
        /// The mesh name is given as the literal text None, since the mini pack's look comes from
        /// its template and not from a charger mesh.
        /// </summary>
        private static readonly UTStaticMeshInfo MiniHealthPack = new UTStaticMeshInfo
            (
                "None",                // static mesh which is used for the item 
                6,
                6,
                30
            );

        public override string TemplateFileName { get { return "UTTemplates\\UTInventory\\MiniHealthPackTemplate.txt"; } }

        public UTMiniHealthPack()
            : base()
        {
            // This shared static mesh info is assigned to every mini health pack.
            staticMesh = MiniHealthPack;
        }

        protected UTMiniHealthPack(UTMiniHealthPack original) : base(original)
        {
        }
        
        public override object Clone()
        {
            return new UTMiniHealthPack(this);
        }
    }

}
