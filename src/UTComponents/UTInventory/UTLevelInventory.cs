namespace UT2004MapsGenerator.UTComponents.UTInventory
{
    using System.Collections.Generic;

    /// <summary>
    /// UTLevelInventory is an object, that represents a collection of items, that should be filled into the level.
    /// </summary>
    class UTLevelInventory
    {
        /// <summary>
        /// The counts are taken from the enums once, so a new enum member automatically grows the
        /// amount arrays.
        /// </summary>
        private static int numWeaponTypes;
        private static int numAmmoTypes;

        /// <summary>
        /// Amount of weapons of a specified type to be placed in the level
        /// </summary>
        private int[] weaponsAmount;
        /// <summary>
        /// Amount of ammo pickups of aspecified type to be placed in the level
        /// </summary>
        private int[] ammosAmount;
        /// <summary>
        /// Amount of mini health packs to be placed in the level
        /// </summary>
        private int miniHealthPackAmount;
        /// <summary>
        /// Amount of health chargers to be placed in the level
        /// </summary>
        private int healthChargersAmount;
        /// <summary>
        /// Amount of super health chargers to be placed in the level
        /// </summary>
        private int superHealthChargersAmount;
        /// <summary>
        /// Amount of shield chargers to be placed in the level
        /// </summary>
        private int shieldChargersAmount;
        /// <summary>
        /// Amount of adrenaline pickups to be placed in the level
        /// </summary>
        private int adrenalinePickupAmount;

        // class initialization
        static UTLevelInventory()
        {
            numWeaponTypes  = System.Enum.GetValues(typeof(UTWeaponBase.WeaponClasses)).Length;
            numAmmoTypes    = System.Enum.GetValues(typeof(UTAmmoPickup.AmmoClasses)).Length;
        }

        public UTLevelInventory()
        {
            // Every amount starts at zero, so an empty inventory produces an empty list.
            weaponsAmount = new int[numWeaponTypes];
            ammosAmount = new int[numAmmoTypes];

            miniHealthPackAmount = 0;
            healthChargersAmount = 0;
            superHealthChargersAmount = 0;
            shieldChargersAmount = 0;
            adrenalinePickupAmount = 0;
        }

        /// <summary>
        /// Returns a collectio of items that should be filled into a generated level.
        /// 
        /// By the term "item" I refer to: 
        ///     - wepons,
        ///     - ammos,
        ///     - health packages,
        ///     - and other pickups.
        /// </summary>
        /// <returns>Collection of inventory objects.</returns>
        public List<UTInventoryObject> GetInventory()
        {
            // Each call builds new objects, in this order: weapons, ammo, mini health, health
            // chargers, super health chargers, shield chargers, adrenaline. For example, 2 assault
            // rifles and 1 flak cannon give three weapon bases first.
            List<UTInventoryObject> inventory = new List<UTInventoryObject>();

            /* Filling weapons into inventory */
            for (int i = 0; i < numWeaponTypes; i++)
            {
                // A zero or negative amount adds nothing.
                for (int j = 0; j < weaponsAmount[i]; j++)
                {
                    inventory.Add(new UTWeaponBase
                    {
                        WeaponClass = (UTWeaponBase.WeaponClasses) i
                    });
                }
            }

            /* Filling ammos into inventory */
            for (int i = 0; i < numAmmoTypes; i++)
            {
                for (int j = 0; j < ammosAmount[i]; j++)
                {
                    inventory.Add(new UTAmmoPickup
                    {
                        AmmoClass = (UTAmmoPickup.AmmoClasses)i
                    });
                }
            }

            /* Filling mini health packages into inventory */
            for (int j = 0; j < miniHealthPackAmount; j++)
            {
                inventory.Add(new UTMiniHealthPack());
            }

            /* Filling health chargers into inventory */
            for (int j = 0; j < healthChargersAmount; j++)
            {
                inventory.Add(new UTHealthCharger());
            }

            /* Filling super health chargers into inventory */
            for (int j = 0; j < superHealthChargersAmount; j++)
            {
                inventory.Add(new UTSuperHealthCharger());
            }

            /* Filling shield chargers into inventory */
            for (int j = 0; j < shieldChargersAmount; j++)
            {
                inventory.Add(new UTShieldCharger());
            }

            /* Filling adrenaline pickups into inventory */
            for (int j = 0; j < adrenalinePickupAmount; j++)
            {
                inventory.Add(new UTAdrenalinePickup());
            }

            return inventory;
        }

        /// <summary>
        /// Sets amount of pick-ups with a specified weapon class.
        /// </summary>
        public void SetWeapons(UTWeaponBase.WeaponClasses weapon, int amount)
        {
            // The enum value is used directly as the array index, so a value cast from outside the
            // enum range throws IndexOutOfRangeException.
            weaponsAmount[(int) weapon] = amount;
        }

        public int GetWeapons(UTWeaponBase.WeaponClasses weapon)
        {
            return weaponsAmount[(int)weapon];
        }

        public void SetAmmos(UTAmmoPickup.AmmoClasses ammo, int amount)
        {
            ammosAmount[(int)ammo] = amount;
        }

        public int GetAmmos(UTAmmoPickup.AmmoClasses ammo)
        {
            return ammosAmount[(int)ammo];
        }

        public void SetMiniHealthPacks(int amount)
        {
            miniHealthPackAmount = amount;
        }

        public int GetMiniHealthPacks()
        {
            return miniHealthPackAmount;
        }

        public void SetHealthChargers(int amount)
        {
            healthChargersAmount = amount;
        }

        public int GetHealthChargers()
        {
            return healthChargersAmount;
        }

        public void SetSuperHealthChargers(int amount)
        {
            superHealthChargersAmount = amount;
        }

        public int GetSuperHealthChargers()
        {
            return superHealthChargersAmount;
        }

        public void SetShieldChargers(int amount)
        {
            shieldChargersAmount = amount;
        }

        public int GetShieldChargers()
        {
            return shieldChargersAmount;
        }

        public void SetAdrenalinePickups(int amount)
        {
            adrenalinePickupAmount = amount;
        }

        public int GetAdrenalinePickups()
        {
            return adrenalinePickupAmount;
        }

        public static int NumWeaponTypes
        {
            get { return numWeaponTypes; }
        }

        public static int NumAmmoTypes
        {
            get { return numAmmoTypes; }
        }
    }
}
