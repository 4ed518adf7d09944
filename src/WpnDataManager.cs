/*
 * Holds the stat tables for weapons, missiles and bombs, ships and ship modules, plus the level
 * arrays that travel through save files. Awake allocates the arrays and zeroes them. Start and
 * genAllData rebuild the stat lists from hard-coded tables, then copy each level array's rows onto
 * the matching entries. The upd methods copy levels from an array into the lists and the save
 * methods copy them back, so arrays and lists agree only after one of these runs. PlayerManager
 * saves and restores the arrays and calls genAllData after a load.
 */
using System.Collections.Generic;
using UnityEngine;

public class WpnDataManager : MonoBehaviour {

    public GameObject[] weapons;
    public GameObject[] msleBombs;

    /// <summary>
    /// The row index is the item's id and its position in its list. For weapons the columns are
    /// damage, cooldown and ammo levels; for missiles and bombs, damage and ammo; for ships,
    /// shield, armor and speed levels.
    /// </summary>
    public int[,] wpnUpgrades;
    public int[,] msleBmbUpgrades;
    public int[,] shipUpgrades;

    /// <summary>
    /// 24 flags, cleared by resetAll and carried through save files by PlayerManager.
    /// </summary>
    public bool[] spcUpgrades;

    /// <summary>
    /// damage, cd and ammo hold one value per level, three in every entry built here, so dmgLv,
    /// cdLv and ammoLv index them within 0–2. Each cost array also has three entries, with 0 as the
    /// last.
    /// </summary>
    [System.Serializable]
    public class weapon {
        public int id;
        public int dmgLv;
        public int cdLv;
        public int ammoLv;
        public int upgCost;
        public string name;
        public float[] damage;
        public float[] cd;
        public int[] ammo;
        public int[] dmgCost;
        public int[] cdCost;
        public int[] ammoCost;
        public bool upgraded;
        public float speed;

        public weapon(int _id, string _name, int _dmgLv, int _cdLv, int _ammoLv, float _speed,
            float[] _damage, float[] _cd, int[] _ammo, bool _upgraded, int[] _dmgCost, int[] _cdCost, int[] _ammoCost, int _upgCost) {

            id = _id;
            name = _name;
            dmgLv = _dmgLv;
            damage = _damage;
            cdLv = _cdLv;
            cd = _cd;
            ammoLv = _ammoLv;
            ammo = _ammo;
            speed = _speed;
            upgraded = _upgraded;
            dmgCost = _dmgCost;
            cdCost = _cdCost;
            ammoCost = _ammoCost;
            upgCost = _upgCost;

        }

    } //End of weapon class

    /// <summary>
    /// Filled by genWpnData in id order, so weaponStats[i].id equals i. genAllData clears it first.
    /// </summary>
    public List<weapon> weaponStats;

    private weapon wpn1;
    private weapon wpn2;
    private weapon wpn3;
    private weapon wpn4;
    private weapon wpn5;
    private weapon wpn6;
    private weapon wpn7;
    private weapon wpn8;
    private weapon wpn9;
    private weapon wpn10;
    private weapon wpn11;
    private weapon wpn12;


    /// <summary>
    /// Missiles and bombs share this type and one list. cd is a single value rather than one per
    /// level, while damage and ammo are indexed by dmgLv and ammoLv.
    /// </summary>
    [System.Serializable]
    public class msleBomb {
        public int id;
        public int dmgLv;
        public int ammoLv;
        public int upgCost;
        public string name;
        public float[] damage;
        public int[] ammo;
        public int[] dmgCost;
        public int[] ammoCost;
        public bool upgraded;
        public float cd;

        public msleBomb(int _id, string _name, int _dmgLv, int _ammoLv, float _cd,
            float[] _damage, int[] _ammo, bool _upgraded, int[] _dmgCost, int[] _ammoCost, int _upgCost) {

            id = _id;
            name = _name;
            dmgLv = _dmgLv;
            damage = _damage;
            cd = _cd;
            ammoLv = _ammoLv;
            ammo = _ammo;
            upgraded = _upgraded;
            dmgCost = _dmgCost;
            ammoCost = _ammoCost;
            upgCost = _upgCost;

        }

    } //End of msleBomb class

    /// <summary>
    /// Ids 0–2 are missiles and ids 3–5 are bombs, each with one row in msleBmbUpgrades.
    /// </summary>
    public List<msleBomb> msleBombStats;

    private msleBomb msle1;
    private msleBomb msle2;
    private msleBomb msle3;
    private msleBomb bomb1;
    private msleBomb bomb2;
    private msleBomb bomb3;

    /// <summary>
    /// shields, armor and speed hold one value per level, indexed by shLv, arLv and spLv.
    /// </summary>
    [System.Serializable]
    public class ship {
        public int id;
        public int shLv;
        public int arLv;
        public int spLv;
        public int upg1Cost;
        public int upg2Cost;
        public string name;
        public string desc1;
        public string desc2;
        public int[] shields;
        public int[] armor;
        public int[] shCost;
        public int[] arCost;
        public int[] spCost;
        public float[] speed;
        public bool upgraded1;
        public bool upgraded2;

        public ship(int _id, string _name, int _shLv, int _arLv, int _spLv,
           int[] _shields, int[] _armor, float[] _speed, bool _upgraded1, bool _upgraded2, int[] _shCost, int[] _arCost, int[] _spCost) {

            id = _id;
            name = _name;
            shLv = _shLv;
            arLv = _arLv;
            spLv = _spLv;
            shields = _shields;
            armor = _armor;
            speed = _speed;
            upgraded1 = _upgraded1;
            upgraded2 = _upgraded2;
            shCost = _shCost;
            arCost = _arCost;
            spCost = _spCost;

        }

    } //End of ship class

    public List<ship> shipStats;

    private ship ship1;
    private ship ship2;
    private ship ship3;

    /// <summary>
    /// Each entry describes two separate upgrades. The first uses name1, desc1, upg1 and upg1Cost;
    /// the second uses the matching fields ending in 2.
    /// </summary>
    [System.Serializable]
    public class shipMod {
        public int id;
        public int upg1Cost;
        public int upg2Cost;
        public string name1;
        public string name2;
        public string desc1;
        public string desc2;
        public bool upg1;
        public bool upg2;

        public shipMod(int _id, string _name1, string _name2,
           string _desc1, string _desc2, bool _upg1, bool _upg2, int _upg1Cost, int _upg2Cost) {

            id = _id;
            name1 = _name1;
            name2 = _name2;
            desc1 = _desc1;
            desc2 = _desc2;
            upg1 = _upg1;
            upg2 = _upg2;
            upg1Cost = _upg1Cost;
            upg2Cost = _upg2Cost;

        }

    } //End of shipMod class

    public List<shipMod> shipModStats;

    private shipMod shipMod1;
    private shipMod shipMod2;
    private shipMod shipMod3;

    private PlayerManager playerManager;

    /// <summary>
    /// The arrays must exist before resetAll runs. Because Awake precedes Start, the first
    /// genAllData finds them allocated and zeroed, so every level starts at 0.
    /// </summary>
    private void Awake () {

        DontDestroyOnLoad(gameObject);

        wpnUpgrades = new int[12, 3];
        msleBmbUpgrades = new int[6, 2];
        shipUpgrades = new int[3, 3];
        spcUpgrades = new bool[24];
 
        resetAll();

    }

    /// <summary>
    /// Clears the arrays in place; after a Load these are the arrays read from the file. resetStats
    /// then zeroes levels on the entries the lists already hold, without rebuilding the lists.
    /// </summary>
    public void resetAll() {

        fakeFill(wpnUpgrades);
        fakeFill(msleBmbUpgrades);
        fakeFill(shipUpgrades);
        fakeFillBool(spcUpgrades);

        resetStats();

    }

    /// <summary>
    /// Builds the lists when the object starts. PlayerManager.Load calls genAllData again later.
    /// </summary>
    private void Start() {
        playerManager = FindObjectOfType<PlayerManager>();
        genAllData();
    }

    public void genAllData() {

        // Load calls this again after Start, so the entries are rebuilt, not added a second time.
        weaponStats.Clear();
        msleBombStats.Clear();
        shipStats.Clear();
        shipModStats.Clear();

        // Each gen method adds its entries and then applies its level array. shipModStats has no
        // level array to apply.
        genWpnData();
        genMsleBmbData();
        genShipData();
        genShipModuleData();

    }

    private void genWpnData() {

        // Argument order is id, name, three starting levels and speed, then damage, cd and ammo
        // per level, the upgraded flag, the three cost arrays and upgCost.
        wpn1 = new weapon(0, "Laser Gun", 0, 0, 0, 14f, new float[] { 30, 40, 50 }, new float[] { 0.15f, 0.125f, 0.1f }, new int[] { 360, 540, 720 }, false,
            new int[] {1000,2000,0}, new int[] { 800, 1600, 0 }, new int[] { 900, 1800, 0 }, 3500);

        wpn2 = new weapon(1, "Thermal Laser", 0, 0, 0, 30, new float[] { 60, 90, 120 }, new float[] { 0.35f, 0.30f, 0.25f }, new int[] { 180, 270, 360 }, false,
            new int[] { 1100, 2200, 0 }, new int[] { 1200, 2400, 0 }, new int[] { 950, 1900, 0 }, 3000);

        wpn3 = new weapon(2, "Particle Gun", 0, 0, 0, 25f, new float[] { 9, 10, 11 }, new float[] { 0.15f, 0.125f, 0.1f }, new int[] { 240, 360, 480 }, false,
            new int[] { 900, 1800, 0 }, new int[] { 1000, 2000, 0 }, new int[] { 1200, 2400, 0 }, 3000);

        wpn4 = new weapon(3, "Light Beam", 0, 0, 0, 35f, new float[] { 200, 250, 300 }, new float[] { 1.2f, 1f, 0.8f }, new int[] { 60, 90, 120 }, false,
            new int[] { 1500, 3000, 0 }, new int[] { 700, 1400, 0 }, new int[] { 800, 1600, 0 }, 4500);

        wpn5 = new weapon(4, "Pulse Gun", 0, 0, 0, 14f, new float[] { 20, 30, 40 }, new float[] { 0.094f, 0.08f, 0.066f }, new int[] { 540, 810, 1080 }, false,
            new int[] { 1200, 2400, 0 }, new int[] { 900, 1800, 0 }, new int[] { 1000, 2000, 0 }, 3700);

        wpn6 = new weapon(5, "Wave Gun", 0, 0, 0, 16f, new float[] { 10, 15, 20 }, new float[] { 0.051f, 0.043f, 0.035f }, new int[] { 960, 1440, 1920 }, false,
            new int[] { 800, 1600, 0 }, new int[] { 1000, 2000, 0 }, new int[] { 1200, 2400, 0 }, 3800);

        wpn7 = new weapon(6, "Scrapper Gun", 0, 0, 0, 18f, new float[] { 40, 60, 80 }, new float[] { 0.30f, 0.25f, 0.20f }, new int[] { 240, 360, 480 }, false,
            new int[] { 1100, 2200, 0 }, new int[] { 800, 1600, 0 }, new int[] { 1400, 2800, 0 }, 2500);

        wpn8 = new weapon(7, "Spliter Gun", 0, 0, 0, 20f, new float[] { 20, 25, 30 }, new float[] { 0.60f, 0.50f, 0.40f }, new int[] { 120, 180, 240 }, false,
            new int[] { 900, 1800, 0 }, new int[] { 1100, 2200, 0 }, new int[] { 1000, 2000, 0 }, 4000);

        wpn9 = new weapon(8, "Machine Gun", 0, 0, 0, 18f, new float[] { 10, 12, 14 }, new float[] { 0.0666f, 0.0555f, 0.0444f }, new int[] { 1080, 1620, 2160 }, false,
            new int[] { 800, 1600, 0 }, new int[] { 1000, 2000, 0 }, new int[] { 1200, 2400, 0 }, 2400);

        wpn10 = new weapon(9, "Vulcan Gun", 0, 0, 0, 15f, new float[] { 15, 20, 25 }, new float[] { 0.18f, 0.15f, 0.12f }, new int[] { 420, 630, 840 }, false,
            new int[] { 1200, 2400, 0 }, new int[] { 900, 1800, 0 }, new int[] { 1100, 2200, 0 }, 3300);

        wpn11 = new weapon(10, "Spread Gun", 0, 0, 0, 14f, new float[] { 8, 10, 12 }, new float[] { 0.15f, 0.125f, 0.1f }, new int[] { 480, 720, 960 }, false,
            new int[] { 1000, 2000, 0 }, new int[] { 800, 1600, 0 }, new int[] { 1200, 2400, 0 }, 3500);

        wpn12 = new weapon(11, "Spark Gun", 0, 0, 0, 30f, new float[] { 100, 150, 200 }, new float[] { 0.9f, 0.8f, 0.7f }, new int[] { 60, 90, 120 }, false,
            new int[] { 700, 1400, 0 }, new int[] { 1200, 2400, 0 }, new int[] { 1500, 3000, 0 }, 4200);

        // The add order sets the list index and must match ids 0–11, because updWpnUpdates pairs
        // array row i with weaponStats[i].
        weaponStats.Add(wpn1);     //Laser Gun
        weaponStats.Add(wpn2);     //Thermal Laser
        weaponStats.Add(wpn3);     //Particle Gun
        weaponStats.Add(wpn4);     //Light Beam
        weaponStats.Add(wpn5);     //Pulse Gun
        weaponStats.Add(wpn6);     //Wave Gun
        weaponStats.Add(wpn7);     //Scrapper Gun
        weaponStats.Add(wpn8);     //Spliter Gun
        weaponStats.Add(wpn9);     //Machine Gun
        weaponStats.Add(wpn10);    //Vulcan Gun
        weaponStats.Add(wpn11);    //Spread Gun
        weaponStats.Add(wpn12);    //Spark Gun


        // For example, if wpnUpgrades[3,0] is 2, Light Beam's dmgLv becomes 2, and its damage
        // entry at that index is 300.
        updWpnUpdates(wpnUpgrades);

    }

    private void genMsleBmbData() {

        // Argument order is id, name, dmgLv and ammoLv, then cd, damage and ammo per level, the
        // upgraded flag, the two cost arrays and upgCost.
        msle1 = new msleBomb(0, "Expansive Missile", 0, 0, 2f, new float[] { 22.5f, 27f, 31.5f }, new int[] { 4, 6, 8 }, false,
           new int[] { 1500, 3000, 0 }, new int[] { 1400, 2800, 0 }, 4000);

        msle2 = new msleBomb(1, "Corrosive Missile", 0, 0, 2f, new float[] { 34f, 41f, 48f }, new int[] { 4, 6, 8 }, false,
           new int[] { 1400, 2800, 0 }, new int[] { 1500, 3000, 0 }, 3000);

        msle3 = new msleBomb(2, "Power Missile", 0, 0, 2f, new float[] { 335, 402, 469 }, new int[] { 8, 12, 16 }, false,
            new int[] { 1000, 2000, 0 }, new int[] { 1900, 3800, 0 }, 3500);

        bomb1 = new msleBomb(3, "Laser Barrage", 0, 0, 5f, new float[] { 12f, 14.5f, 17f }, new int[] { 4, 6, 8 }, false,
           new int[] { 1600, 3200, 0 }, new int[] { 1400, 2800, 0 }, 3000);

        bomb2 = new msleBomb(4, "Fire Wall", 0, 0, 5f, new float[] { 80f, 95f, 110f }, new int[] { 4, 6, 8 }, false,
            new int[] { 1800, 3600, 0 }, new int[] { 1100, 2200, 0 }, 3500);

        bomb3 = new msleBomb(5, "M.O.A.B.", 0, 0, 5f, new float[] { 235, 280, 330 }, new int[] { 4, 6, 8 }, false,
            new int[] { 1500, 3000, 0 }, new int[] { 1200, 2400, 0 }, 3000);

        msleBombStats.Add(msle1);
        msleBombStats.Add(msle2);
        msleBombStats.Add(msle3);
        msleBombStats.Add(bomb1);
        msleBombStats.Add(bomb2);
        msleBombStats.Add(bomb3);

        updMsleBombUpdates(msleBmbUpgrades);

    }

    private void genShipData() {

        // Argument order is id, name and three starting levels, then shields, armor and speed per
        // level, two upgraded flags, and the shield, armor and speed cost arrays.
        ship1 = new ship(0, "Red Ship", 0, 0, 0, new int[] { 150, 225, 300 }, new int[] { 50, 75, 100 }, new float[] { 7.7f, 8.1f, 8.5f }, false, false,
            new int[] { 1200, 2400, 0 }, new int[] { 1500, 3000, 0 }, new int[] { 800, 1600, 0 });

        ship2 = new ship(1, "Green Ship", 0, 0, 0, new int[] { 50, 100, 150}, new int[] { 180, 270, 360 }, new float[] { 7.3f, 7.6f, 7.9f }, false, false,
            new int[] { 1300, 2600, 0 }, new int[] { 1000, 2000, 0 }, new int[] { 1000, 2000, 0 });

        ship3 = new ship(2, "Blue Ship", 0, 0, 0, new int[] { 100, 150, 200 }, new int[] { 100, 150, 200 }, new float[] { 8.5f, 9f, 9.5f }, false, false,
            new int[] { 1400, 2800, 0 }, new int[] { 1400, 2800, 0 }, new int[] { 800, 1600, 0 });

        shipStats.Add(ship1);
        shipStats.Add(ship2);
        shipStats.Add(ship3);

        updShipUpdates(shipUpgrades);

    }

    private void genShipModuleData() {

        // Module ids 0–2 line up with positions in shipModStats.
        shipMod1 = new shipMod(0, "Shield Regenerator", "Cryostabilizer", "Slowly regenerates ship shields after receiving no damage.",
            "+10% fire rate for all weapons.", false, false, 4500, 3500);

        shipMod2 = new shipMod(1, "Titanium Plating", "Expanded Cargo", "Slowly regenerates ship armor after receiving no damage.",
            "+10% ammo capacity for all weapons.", false, false, 5000, 3500);

        shipMod3 = new shipMod(2, "Kinetic Drive", "Advanced Ballistics", "Increases ship movement speed by 15%.",
            "+20% movement speed for all weapon projectiles.", false, false, 3000, 4500);

        shipModStats.Add(shipMod1);
        shipModStats.Add(shipMod2);
        shipModStats.Add(shipMod3);

    }

    /// <summary>
    /// Writes 0 into every cell of the given array rather than allocating a new one, so the
    /// caller's reference stays valid. A 12x3 array gets 36 writes.
    /// </summary>
    private void fakeFill(int[,] array) {

        for ( int i = 0; i < array.GetLength(0); i++ ) {

            for ( int j = 0; j < array.GetLength(1); j++ ) {

                array[i,j] = 0;

            }

        }

    }

    /// <summary>
    /// GetLength(0) on a one-dimensional array equals its Length, so all 24 flags become false.
    /// </summary>
    private void fakeFillBool(bool[] array) {

        for ( int i = 0; i < array.GetLength(0); i++ ) {

            array[i] = false;

        }

    }

    /// <summary>
    /// Walks the array rows, not the list. More rows than weaponStats.Count makes the list indexer
    /// throw ArgumentOutOfRangeException; fewer rows leave the remaining weapons unchanged.
    /// </summary>
    public void updWpnUpdates(int[,] array) {

        for ( int i = 0; i < array.GetLength(0); i++ ) {

            weaponStats[i].dmgLv = array[i, 0];
            weaponStats[i].cdLv = array[i, 1];
            weaponStats[i].ammoLv = array[i, 2];
        }

    }

    /// <summary>
    /// Column 0 is the damage level and column 1 the ammo level, and row i goes to
    /// msleBombStats[i].
    /// </summary>
    public void updMsleBombUpdates(int[,] array) {

        for ( int i = 0; i < array.GetLength(0); i++ ) {

            msleBombStats[i].dmgLv = array[i, 0];
            msleBombStats[i].ammoLv = array[i, 1];
        }

    }

    /// <summary>
    /// Columns 0, 1 and 2 are the shield, armor and speed levels for shipStats[i].
    /// </summary>
    public void updShipUpdates(int[,] array) {

        for ( int i = 0; i < array.GetLength(0); i++ ) {

            shipStats[i].shLv = array[i, 0];
            shipStats[i].arLv = array[i, 1];
            shipStats[i].spLv = array[i, 2];
        }

    }

    /// <summary>
    /// Works in reverse of updWpnUpdates, writing each weapon's levels into the given array with
    /// the same column order. A save followed by an upd therefore leaves the levels unchanged.
    /// </summary>
    public void saveWpnUpdates(int[,] array) {

        for ( int i = 0; i < array.GetLength(0); i++ ) {

            array[i, 0] = weaponStats[i].dmgLv;
            array[i, 1] = weaponStats[i].cdLv;
            array[i, 2] = weaponStats[i].ammoLv;

        }

    }

    public void saveMsleBmbUpdates(int[,] array) {

        for ( int i = 0; i < array.GetLength(0); i++ ) {

            array[i, 0] = msleBombStats[i].dmgLv;
            array[i, 1] = msleBombStats[i].ammoLv;

        }

    }

    /// <summary>
    /// Uses the same row and column layout as updShipUpdates, copying in the other direction.
    /// </summary>
    public void saveShipDataUpdates(int[,] array) {

        for ( int i = 0; i < array.GetLength(0); i++ ) {

            array[i, 0] = shipStats[i].shLv;
            array[i, 1] = shipStats[i].arLv;
            array[i, 2] = shipStats[i].spLv;

        }

    }

    /// <summary>
    /// Zeroes only the levels in the lists. The arrays keep their values, so a later genAllData or
    /// upd call applies them again.
    /// </summary>
    public void resetStats() {

        for ( int i = 0; i < weaponStats.Count; i++ ) {
            weaponStats[i].ammoLv = 0;
            weaponStats[i].dmgLv = 0;
            weaponStats[i].cdLv = 0;
        }

        for ( int i = 0; i < msleBombStats.Count; i++ ) {
            msleBombStats[i].ammoLv = 0;
            msleBombStats[i].dmgLv = 0;
        }

        for ( int i = 0; i < shipStats.Count; i++ ) {
            shipStats[i].shLv = 0;
            shipStats[i].arLv = 0;
            shipStats[i].spLv = 0;
        }

    }

}
