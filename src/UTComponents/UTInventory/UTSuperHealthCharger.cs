/*
 * Defines a super health charger pickup. Every instance made with the public constructor gets the
 * same shared HealthChargerMesh description and uses its own template file. Clone builds the copy
 * through the base copy constructor, so all copying is left to UTInventoryObject.
 */
using System;

namespace UT2004MapsGenerator.UTComponents.UTInventory
{
    class UTSuperHealthCharger : UTInventoryObject
    {
        private static readonly UTStaticMeshInfo SuperHealthCharger = new UTStaticMeshInfo("XGame_rc.HealthChargerMesh", 120, 120, 12);

        public override String TemplateFileName
        {
            get { return @"UTTemplates\UTInventory\NewSuperHealthChargerTemplate.txt"; }
        }
        
        public UTSuperHealthCharger()
            : base()
        {
            staticMesh = SuperHealthCharger;
        }

        protected UTSuperHealthCharger(UTSuperHealthCharger original) : base(original) { }

        public override object Clone()
        {
            return new UTSuperHealthCharger(this);
        }
    }
}
