/*
 * Adrenaline pickup: an inventory object that points at its own template file and uses one shared
 * static-mesh record. Clone copies it through the protected constructor, which adds nothing to the
 * base copy.
 */
using System.IO;
using UT2004MapsGenerator.UTComponents;

namespace UT2004MapsGenerator.UTComponents.UTInventory
{
    class UTAdrenalinePickup:UTInventoryObject
    {
        /// <summary>
        /// Breadth 12, width 22, height 30, in the constructor's X, Y, Z order.
        /// </summary>
        private static readonly UTStaticMeshInfo AdrenalinePickup = new UTStaticMeshInfo("None", 12, 22, 30);

        public override string TemplateFileName
        {
            get
            {
                return "UTTemplates" + Path.DirectorySeparatorChar + "UTInventory" + Path.DirectorySeparatorChar + 
                    "AdrenalinePickupTemplate.txt";
            }
        }

        public UTAdrenalinePickup()
            : base()
        {
            this.staticMesh = AdrenalinePickup;
        }

        protected UTAdrenalinePickup(UTAdrenalinePickup original)
            : base(original)
        {
        }

        public override object Clone()
        {
            return new UTAdrenalinePickup(this);
        }
    }
}
