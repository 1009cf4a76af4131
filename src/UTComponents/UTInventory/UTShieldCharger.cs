/*
 * Defines a shield charger pickup. It differs from other inventory objects only by its template
 * file and by one static mesh description, which every instance made with the public constructor
 * shares. Clone builds the copy through the base copy constructor.
 */
using System;

namespace UT2004MapsGenerator.UTComponents.UTInventory
{
    class UTShieldCharger : UTInventoryObject
    {
        private static readonly UTStaticMeshInfo ShieldCharger = new UTStaticMeshInfo("XGame_rc.ShieldChargerMesh", 90, 80, 12);

        public override String TemplateFileName
        {
            get { return @"UTTemplates\UTInventory\ShieldChargerTemplate.txt"; }
        }

        public UTShieldCharger()
            : base()
        {
            staticMesh = ShieldCharger;
        }

        protected UTShieldCharger(UTShieldCharger original) : base(original) { }

        public override object Clone()
        {
            return new UTShieldCharger(this);
        }
    }
}
