/*
 * Models an ammo pickup whose kind comes from a fixed enum, and keeps two things in step with that
 * kind: a static mesh that fixes the object's size, and a class name written to the template. The
 * constructor and the AmmoClass setter both run updateStaticMesh, so the mesh, and with it the
 * Breadth, Width and Height from UTInventoryObject, follows the kind at once. Refresh maps the
 * same enum to the ammoClass template variable. Adding an ammo kind takes a new enum member, a
 * mesh entry, and a case in both switches.
 */
namespace UT2004MapsGenerator.UTComponents.UTInventory
{
    internal class UTAmmoPickup : UTInventoryObject
    {
        /// <summary>
        /// Shared mesh descriptions, each built once in a static readonly field. Each entry names a
        /// mesh in its package and gives three size figures to UTStaticMeshInfo. UTInventoryObject
        /// reads the chosen entry's Breadth, Width and Height back as the pickup's size.
        /// </summary>
        private static class AmmoStaticMeshes
        {
            public readonly static UTStaticMeshInfo AssaultAmmoPickup = new UTStaticMeshInfo(@"WeaponStaticMesh.AssaultAmmoPickup", 24, 32, 24);
            public readonly static UTStaticMeshInfo BioAmmoPickup = new UTStaticMeshInfo(@"WeaponStaticMesh.BioAmmoPickup", 16, 16, 32);
            public readonly static UTStaticMeshInfo FlakAmmoPickup = new UTStaticMeshInfo(@"WeaponStaticMesh.FlakAmmoPickup", 42, 26, 20);
            public readonly static UTStaticMeshInfo LinkAmmoPickup = new UTStaticMeshInfo(@"WeaponStaticMesh.LinkAmmoPickup", 24, 18, 20);
            public readonly static UTStaticMeshInfo MinigunAmmoPickup = new UTStaticMeshInfo(@"WeaponStaticMesh.MinigunAmmoPickup", 64, 34, 30);
            public readonly static UTStaticMeshInfo RocketAmmoPickup = new UTStaticMeshInfo(@"WeaponStaticMesh.RocketAmmoPickup", 30, 44, 30);
            public readonly static UTStaticMeshInfo ShockAmmoPickup = new UTStaticMeshInfo(@"WeaponStaticMesh.ShockAmmoPickup", 30, 20, 64);
            public readonly static UTStaticMeshInfo SniperAmmoPickup = new UTStaticMeshInfo(@"WeaponStaticMesh.SniperAmmoPickup", 20, 20, 40);

            /// <summary>
            /// The ONS kinds and ClassicSniperAmmo use meshes whose names differ from their enum
            /// names, so only updateStaticMesh records which mesh belongs to which kind.
            /// </summary>
            public readonly static UTStaticMeshInfo AVRILammo = new UTStaticMeshInfo(@"ONSWeapons-SM.AVRILammo", 80, 50, 84);
            public readonly static UTStaticMeshInfo GrenadeLauncherAmmo = new UTStaticMeshInfo(@"ONSWeapons-SM.GrenadeLauncherAmmo", 50, 64, 128);
            public readonly static UTStaticMeshInfo MineLayerAmmo = new UTStaticMeshInfo(@"ONSWeapons-SM.MineLayerAmmo", 50, 100, 100);

            public readonly static UTStaticMeshInfo ClassicSniperAmmo = new UTStaticMeshInfo(@"NewWeaponStatic.ClassicSniperAmmoM", 30, 30, 30);
        }
        /// <summary>
        /// The declared order plays no part in any lookup. Both switches match each member by name.
        /// </summary>
        public enum AmmoClasses
        {
            AssaultAmmo,
            BioAmmo,
            ClassicSniperAmmo,
            FlakAmmo,
            LinkAmmo,
            MinigunAmmo,
            ONSAVRiLAmmo,
            ONSGrenadeAmmo,
            ONSMineAmmo,
            RocketAmmo,
            ShockAmmo,
            SniperAmmo,
        }

        
        /// <summary>
        /// Assigning this field directly skips updateStaticMesh and leaves the previous mesh, and
        /// so the previous sizes, in place. The setter and the constructor both refresh the mesh.
        /// </summary>
        AmmoClasses ammoClass;
        public AmmoClasses AmmoClass
        {
            get
            {
                return ammoClass;
            }

            set
            {
                ammoClass = value;
                updateStaticMesh();
            }
        }


        public override string TemplateFileName
        {
            get
            {
                return @"UTTemplates\UTInventory\AmmoPickupTemplate.txt";
            }
        }


        public UTAmmoPickup()
        {
            // AssaultAmmo is the default kind. Its mesh is picked right away, so size reads work
            // straight after construction.
            ammoClass = AmmoClasses.AssaultAmmo;
            updateStaticMesh();
        }
        protected UTAmmoPickup(UTAmmoPickup original)
            : base(original)
        {
            // The mesh is not recomputed here. The UTInventoryObject copy constructor already took
            // the original's staticMesh, which matches this ammoClass.
            ammoClass = original.ammoClass;
        }


        public override void Refresh()
        {
            base.Refresh();

            // Maps the kind to a pickup class name, for example ONSMineAmmo to
            // "ONSMineAmmoPickup". A value outside the enum matches no case, so the ammoClass
            // entry stays as it was before, or is never created.
            switch (ammoClass)
            {
                case AmmoClasses.AssaultAmmo:
                    variables["ammoClass"] = "AssaultAmmoPickup";
                    break;
                case AmmoClasses.BioAmmo:
                    variables["ammoClass"] = "BioAmmoPickup";
                    break;
                case AmmoClasses.ClassicSniperAmmo:
                    variables["ammoClass"] = "ClassicSniperAmmoPickup";
                    break;
                case AmmoClasses.FlakAmmo:
                    variables["ammoClass"] = "FlakAmmoPickup";
                    break;
                case AmmoClasses.LinkAmmo:
                    variables["ammoClass"] = "LinkAmmoPickup";
                    break;
                case AmmoClasses.MinigunAmmo:
                    variables["ammoClass"] = "MinigunAmmoPickup";
                    break;
                case AmmoClasses.ONSAVRiLAmmo:
                    variables["ammoClass"] = "ONSAVRiLAmmoPickup";
                    break;
                case AmmoClasses.ONSGrenadeAmmo:
                    variables["ammoClass"] = "ONSGrenadeAmmoPickup";
                    break;
                case AmmoClasses.ONSMineAmmo:
                    variables["ammoClass"] = "ONSMineAmmoPickup";
                    break;
                case AmmoClasses.RocketAmmo:
                    variables["ammoClass"] = "RocketAmmoPickup";
                    break;
                case AmmoClasses.ShockAmmo:
                    variables["ammoClass"] = "ShockAmmoPickup";
                    break;
                case AmmoClasses.SniperAmmo:
                    variables["ammoClass"] = "SniperAmmoPickup";
                    break;
            }
        }
        private void updateStaticMesh()
        {
            // Selects the shared mesh for the current kind, so the size changes with the kind.
            // Switching from AssaultAmmo to MinigunAmmo takes the first size figure from 24 to 64.
            // An undefined enum value matches no case and keeps the previous mesh.
            switch (ammoClass)
            {
                case AmmoClasses.AssaultAmmo:
                    staticMesh = AmmoStaticMeshes.AssaultAmmoPickup;
                    break;
                case AmmoClasses.BioAmmo:
                    staticMesh = AmmoStaticMeshes.BioAmmoPickup;
                    break;
                case AmmoClasses.ClassicSniperAmmo:
                    staticMesh = AmmoStaticMeshes.ClassicSniperAmmo;
                    break;
                case AmmoClasses.FlakAmmo:
                    staticMesh = AmmoStaticMeshes.FlakAmmoPickup;
                    break;
                case AmmoClasses.LinkAmmo:
                    staticMesh = AmmoStaticMeshes.LinkAmmoPickup;
                    break;
                case AmmoClasses.MinigunAmmo:
                    staticMesh = AmmoStaticMeshes.MinigunAmmoPickup;
                    break;
                case AmmoClasses.ONSAVRiLAmmo:
                    staticMesh = AmmoStaticMeshes.AVRILammo;
                    break;
                case AmmoClasses.ONSGrenadeAmmo:
                    staticMesh = AmmoStaticMeshes.GrenadeLauncherAmmo;
                    break;
                case AmmoClasses.ONSMineAmmo:
                    staticMesh = AmmoStaticMeshes.MineLayerAmmo;
                    break;
                case AmmoClasses.RocketAmmo:
                    staticMesh = AmmoStaticMeshes.RocketAmmoPickup;
                    break;
                case AmmoClasses.ShockAmmo:
                    staticMesh = AmmoStaticMeshes.ShockAmmoPickup;
                    break;
                case AmmoClasses.SniperAmmo:
                    staticMesh = AmmoStaticMeshes.SniperAmmoPickup;
                    break;
            }
        }
        /// <summary>
        /// Copies through the protected constructor, so the clone keeps this pickup's name,
        /// location, pivot, kind and mesh.
        /// </summary>
        public override object Clone()
        {
            return new UTAmmoPickup(this);
        }
    }
}
