namespace UT2004MapsGenerator.UTComponents.UTInventory
{
    /// <summary>
    /// Class, that represents a health charger, which represents a pickup for health. I.e. after touching this object,
    /// player recives additional health. This object has all advantages and drawbacks of UTInventoryObject object.
    /// </summary>
    class UTHealthCharger : UTInventoryObject
    {
        /// <summary>
        /// This mesh info is one shared static instance, and every health charger refers to it.
        /// </summary>
        private static readonly UTStaticMeshInfo HealthCharger = new UTStaticMeshInfo
        (
            "2k4ChargerMeshes.ChargerMeshes.HealthChargerMESH-DS",   // static mesh which is used for the item
            180,
            180,
            8
        );

        public override string TemplateFileName { get { return "UTTemplates\\UTInventory\\NewHealthChargerTemplate.txt"; } }

        public UTHealthCharger()
            : base()
        {
            // Only the mesh differs from a plain inventory object; the template file supplies the
            // rest.
            staticMesh = HealthCharger;
        }

        protected UTHealthCharger(UTHealthCharger original) : base(original)
        {
        }

        public override object Clone()
        {
            return new UTHealthCharger(this);
        }
    }
}
