/*
 * Models a weapon pickup base placed in a level: a fixed charger static mesh plus a selectable
 * weapon class. GetInventory in UTLevelInventory creates one per requested weapon, setting
 * WeaponClass by casting a loop index, so enum order matters there. Refresh translates the class
 * into the fully qualified game class name stored under the weaponClass template variable, and
 * Clone copies the class so the copy UTLevel stores is independent.
 */
namespace UT2004MapsGenerator.UTComponents.UTInventory
{
    /// <summary>
    /// Class, that represents a weapon charger, which represents a pickup for weapons. I.e. after touching this object,
    /// player recives a weapon spawned by this charger. The type of weapon spawned by this charger is selected in 
    /// constructor of this object.
    /// </summary>
    class UTWeaponBase : UTInventoryObject
    {
        /// <summary>
        /// One mesh description shared by every weapon base, assigned in the constructor.
        /// </summary>
        private static readonly UTStaticMeshInfo WeaponCharger = new UTStaticMeshInfo
            (
                "2k4ChargerMeshes.ChargerMeshes.WeaponChargerMesh-DS", 
                160, 
                160, 
                8
            );

        /// <summary>
        /// UTLevelInventory sizes its per-weapon counts from this enum's length and indexes them by
        /// the cast value, so adding or reordering members shifts which count maps to which weapon.
        /// </summary>
        public enum WeaponClasses 
        {
            AssaultRifle, 
            BioRifle, 
            ONSAVRiL,
            ONSGrenadeLauncher,
            ClassicSniperRifle,
            FlakCannon,
            ONSMineLayer,
            ONSPainter,
            LinkGun, 
            Minigun, 
            Painter, 
            Redeemer,
            RocketLauncher,
            ShockRifle,
            SniperRifle
        };

        private WeaponClasses weaponClass;
        public WeaponClasses WeaponClass
        {
            get { return weaponClass; }
            set { weaponClass = value; }
        }

        public override string TemplateFileName { get { return "UTTemplates\\UTInventory\\NewWeaponBaseTemplate.txt"; } }

        /// <summary>
        /// Defaults to the assault rifle until WeaponClass is set.
        /// </summary>
        public UTWeaponBase()
            : base()
        {
            weaponClass = WeaponClasses.AssaultRifle;
            staticMesh = WeaponCharger;
        }

        /// <summary>
        /// Only weaponClass is copied here; everything inherited is left to base(original).
        /// </summary>
        protected UTWeaponBase(UTWeaponBase original) : base(original)
        {
            weaponClass = original.weaponClass;
        }

        public override void Refresh()
        {
            base.Refresh();
            // Each member maps to a package-qualified class name; the case order here need not
            // follow the enum. A value outside the enum hits default and leaves whatever
            // weaponClass entry the variables already hold.
            switch (weaponClass)
            {
                case WeaponClasses.AssaultRifle: variables["weaponClass"] = "XWeapons.AssaultRifle"; break;
                case WeaponClasses.BioRifle: variables["weaponClass"] = "XWeapons.BioRifle"; break;
                case WeaponClasses.ClassicSniperRifle: variables["weaponClass"] = "UTClassic.ClassicSniperRifle"; break;
                case WeaponClasses.FlakCannon: variables["weaponClass"] = "XWeapons.FlakCannon"; break;
                case WeaponClasses.LinkGun: variables["weaponClass"] = "XWeapons.LinkGun"; break;
                case WeaponClasses.Minigun: variables["weaponClass"] = "XWeapons.Minigun"; break;
                case WeaponClasses.ONSAVRiL: variables["weaponClass"] = "Onslaught.ONSAVRiL"; break;
                case WeaponClasses.ONSGrenadeLauncher: variables["weaponClass"] = "Onslaught.ONSGrenadeLauncher"; break;
                case WeaponClasses.ONSMineLayer: variables["weaponClass"] = "Onslaught.ONSMineLayer"; break;
                case WeaponClasses.ONSPainter: variables["weaponClass"] = "OnslaughtFull.ONSPainter"; break;
                case WeaponClasses.Painter: variables["weaponClass"] = "XWeapons.Painter"; break;
                case WeaponClasses.Redeemer: variables["weaponClass"] = "XWeapons.Redeemer"; break;
                case WeaponClasses.RocketLauncher: variables["weaponClass"] = "XWeapons.RocketLauncher"; break;
                case WeaponClasses.ShockRifle: variables["weaponClass"] = "XWeapons.ShockRifle"; break;
                case WeaponClasses.SniperRifle: variables["weaponClass"] = "XWeapons.SniperRifle"; break;
                default : break;
            }
        }

        public override object Clone()
        {
            return new UTWeaponBase(this);
        }
    }
}
