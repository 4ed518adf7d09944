/*
 * Exercises the upgrade shop scene. OpenShop builds the upgradesManager by reflecting over its
 * GameObject fields, gives each cost label a prepPurchase button, and sets the credits and power
 * nodes of the chosen ship. Press calls spawnDialog as a click would and returns the dialog, if
 * one opened. Buy then confirms through buyUpgrade and asserts that the dialog and screen shield
 * are gone. The tests read the results from PlayerManager, the WpnDataManager tables, the shop's
 * labels and the sounds the MusicManager's AudioSource played. Every helper depends on the fields
 * OpenShop sets, so it must run first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J8: the upgrade shop.</summary>
public class ShopTests : Stage
{
    /// <summary>
    /// Indexes into MusicManager.SFX; the tests compare played clips to SFX at these positions.
    /// </summary>
    const int NoFundsSnd = 7, PurchaseSnd = 3;
    upgradesManager shop;
    GameObject shield, credits, nodes;
    PlayerManager pm;
    WpnDataManager data;
    /// <summary>
    /// Keyed by the upgradesManager cost field name; filled by Sell inside OpenShop.
    /// </summary>
    readonly Dictionary<string, prepPurchase> buttons = new Dictionary<string, prepPurchase>();

    /// <summary>
    /// Builds the shop scene "07_Shop" for a ship: the upgradesManager with a label or slider for each
    /// field, one buy button per cost label, the currency labels; runs past the buttons' price read.
    /// </summary>
    void OpenShop(int ship, int credit, int node = 0)
    {
        // The managers come from earlier scenes, where their Start has run.
        Host.Build(TitleScene.BuildManagers);
        Host.Frames(1);
        pm = PlayerManager.playerManager;
        // activePlayer chooses whose rows the shop shows. Ship n's weapons start at
        // weaponStats[(n−1)*4].
        pm.activePlayer = ship;
        pm.playerCredits = credit;
        pm.playerNodes = node;
        StartScene("07_Shop", () =>
        {
            GameObject canvas = TitleScene.BuildCanvas();
            shield = canvas.transform.Find("ScreenShield").gameObject;
            GameObject dialog = Host.Prefab("PurchaseDialog");
            dialog.AddComponent<purchaseDialog>().purchaseSnd = PurchaseSnd;
            Host.Child(dialog, "Question").AddComponent<Text>();

            shop = Host.Child(canvas, "Upgrades").AddComponent<upgradesManager>();
            // The field's name suffix picks what is built: a Slider with three levels, a hidden
            // picture (shown once a module is owned), a bare button object, or otherwise a Text.
            foreach (FieldInfo f in typeof(upgradesManager).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            {
                GameObject go = Host.Child(shop.gameObject, f.Name);
                if (f.Name.EndsWith("Slider")) go.AddComponent<Slider>().maxValue = 3;
                else if (f.Name.EndsWith("Pic")) go.SetActive(false);
                else if (!f.Name.EndsWith("Btn")) go.AddComponent<Text>();
                f.SetValue(shop, go);
            }
            // Six description holders, modText1 to modText6, each with its own Text.
            shop.modTextHolders = Enumerable.Range(1, 6).Select(i => Host.Child(shop.gameObject, "modText" + i)).ToArray();
            foreach (GameObject holder in shop.modTextHolders) holder.AddComponent<Text>();

            // label names the upgradesManager cost field the button reads its price from. on is
            // the existing mod button for modules, or null to make a Buy_ child. Each entry in
            // kinds names a bool field on prepPurchase that is switched on.
            void Sell(string label, int order, GameObject on, params string[] kinds)
            {
                GameObject go = on ?? Host.Child(shop.gameObject, "Buy_" + label);
                go.AddComponent<Button>();
                prepPurchase p = go.AddComponent<prepPurchase>();
                p.pDialog = dialog;
                p.screenShield = shield;
                p.costGO = (GameObject)typeof(upgradesManager).GetField(label).GetValue(shop);
                p.noFundsSnd = NoFundsSnd;
                p.wpnOrder = order;
                foreach (string kind in kinds) typeof(prepPurchase).GetField(kind).SetValue(p, true);
                buttons[label] = p;
            }
            // Four primary weapons, each with damage, fire-rate and ammo rows plus a module at
            // order w.
            for (int w = 1; w <= 4; w++)
            {
                Sell("wpn" + w + "DCost", w, null, "isWpn", "isWpnD");
                Sell("wpn" + w + "FCost", w, null, "isWpn", "isWpnF");
                Sell("wpn" + w + "ACost", w, null, "isWpn", "isWpnA");
                Sell("wpn" + w + "UpgCost", w, Mod(w), "isMod");
            }
            // Missile and bomb rows use orders 1 and 2, and their modules use orders 5 and 6. Ship
            // rows use order 1, and the ship modules use 7 and 8, on mod7Btn and mod8Btn.
            string[] secondaries = { "msl1", "bmb1" };
            for (int m = 1; m <= 2; m++)
            {
                Sell(secondaries[m - 1] + "DCost", m, null, "isMsle", "isMsleD");
                Sell(secondaries[m - 1] + "ACost", m, null, "isMsle", "isMsleA");
                Sell(secondaries[m - 1] + "UpgCost", m + 4, Mod(m + 4), "isMod");
            }
            Sell("shCost", 1, null, "isShip", "isShipSh");
            Sell("arCost", 1, null, "isShip", "isShipAr");
            Sell("spCost", 1, null, "isShip", "isShipSp");
            Sell("shMod1Cost", 7, Mod(7), "isMod");
            Sell("shMod2Cost", 8, Mod(8), "isMod");

            currency purse = Host.Child(canvas, "Currency").AddComponent<currency>();
            purse.credits = credits = Host.Child(purse.gameObject, "Credits");
            purse.nodes = nodes = Host.Child(purse.gameObject, "Nodes");
            credits.AddComponent<Text>();
            nodes.AddComponent<Text>();
        });
        // Found after the scene is loaded, so it is the persistent instance the shop writes to.
        data = Object.FindObjectOfType<WpnDataManager>();
        Host.Seconds(0.6f);
    }

    GameObject Mod(int n) { return Label("mod" + n + "Btn"); }

    GameObject Label(string field) { return (GameObject)typeof(upgradesManager).GetField(field).GetValue(shop); }

    string Text(string field) { return Label(field).GetComponent<Text>().text; }

    List<AudioClip> Sounds() { return Object.FindObjectOfType<MusicManager>().GetComponent<AudioSource>().oneShots; }

    /// <summary>Presses a buy button; returns the dialog it opened, or null.</summary>
    purchaseDialog Press(string label)
    {
        // A null return means no dialog opened, for example when the price is more than the
        // credits.
        buttons[label].spawnDialog();
        Host.Frames(1);
        return Object.FindObjectOfType<purchaseDialog>();
    }

    /// <summary>Presses a buy button and confirms in the dialog, as its buttons would; the dialog closes.</summary>
    void Buy(string label, purchaseDialog open = null)
    {
        (open ?? Press(label)).buyUpgrade();
        // Gives the dialog 0.3 s to close before the asserts.
        Host.Seconds(0.3f);
        Assert.Null(Object.FindObjectOfType<purchaseDialog>());
        Assert.False(shield.activeSelf);
    }

    [Fact]
    public void WeaponDamageBoughtToItsLastLevelShowsMaxed()
    {
        OpenShop(2, 5000);
        // Ship 2's first weapon is weaponStats[4]; column 0 of wpnUpgrades holds its damage level.
        WpnDataManager.weapon pulse = data.weaponStats[4];
        Assert.Equal("Pulse Gun", Text("wpn1Name"));
        Assert.Equal("1200", Text("wpn1DCost"));

        purchaseDialog dialog = Press("wpn1DCost");
        Assert.True(shield.activeSelf);
        Assert.Equal("Upgrade this weapon damage to level 2 ?", dialog.GetComponentInChildren<Text>().text);
        // 5000 − 1200 = 3800. The slider shows level + 1, so 2 after the first purchase, and the
        // next price is 2400.
        Buy("wpn1DCost", dialog);
        Assert.Equal(3800, pm.playerCredits);
        Assert.Equal(1, pulse.dmgLv);
        Assert.Equal("30", Text("wpn1Dmg"));
        Assert.Equal("2400", Text("wpn1DCost"));
        Assert.Equal(2, Label("wpn1DSlider").GetComponent<Slider>().value);

        // 3800 − 2400 = 1400 at damage level 2, the last level. The label reads MAXED and only
        // this row's button is disabled.
        Buy("wpn1DCost");
        Assert.Equal(1400, pm.playerCredits);
        Assert.Equal("1400", credits.GetComponent<Text>().text);
        Assert.Equal(2, pulse.dmgLv);
        Assert.Equal(2, data.wpnUpgrades[4, 0]);
        Assert.Equal(2, pm.stUpgrades);
        Assert.Equal("40", Text("wpn1Dmg"));
        Assert.Equal("MAXED", Text("wpn1DCost"));
        Assert.False(buttons["wpn1DCost"].GetComponent<Button>().interactable);
        Assert.True(buttons["wpn1FCost"].GetComponent<Button>().interactable);

        // Buying another row refreshes the labels, but the maxed row stays maxed and disabled;
        // only the purchase sound was played.
        Buy("shCost");
        Assert.Equal("MAXED", Text("wpn1DCost"));
        Assert.False(buttons["wpn1DCost"].GetComponent<Button>().interactable);
        Assert.Equal(new AudioClip[] { Object.FindObjectOfType<MusicManager>().SFX[PurchaseSnd] }, Sounds().Distinct());
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void TooFewCreditsPlaysTheNoFundsSoundAndOpensNothing()
    {
        OpenShop(1, 999);
        // 999 is below the 1200 price, so no dialog and no shield appear, only the no-funds sound
        // plays, and nothing changes.
        Assert.Null(Press("wpn1DCost"));
        Assert.False(shield.activeSelf);
        Assert.Equal(new[] { Object.FindObjectOfType<MusicManager>().SFX[NoFundsSnd] }, Sounds());
        Assert.Equal(999, pm.playerCredits);
        Assert.Equal(0, data.weaponStats[0].dmgLv);

        // The fire-rate row still sells: 999 − 199 shows it costs 800.
        Buy("wpn1FCost");
        Assert.Equal(199, pm.playerCredits);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void EachKindOfPurchaseReachesTheActiveShipsTable(int ship)
    {
        OpenShop(ship, 100000);
        // Index map: weapons from (ship−1)*4, missile at ship−1, bomb at ship+2, ship and module
        // stats at ship−1. For ship 2: w=4, m=1, b=4, s=1.
        int w = (ship - 1) * 4, m = ship - 1, b = ship + 2, s = ship - 1;
        Assert.Equal(new[] { 0, 1, 2, 3 }.Select(i => data.weaponStats[w + i].name), new[] { 1, 2, 3, 4 }.Select(i => Text("wpn" + i + "Name")));
        Assert.Equal(data.msleBombStats[m].name, Text("msl1NameUp"));
        Assert.Equal(data.msleBombStats[b].name, Text("bmb1Name"));
        Assert.Equal(data.shipModStats[s].name2, Text("shMod2Name"));
        Assert.StartsWith(new[] { "Adds auxiliary", "Enhances pulse", "Projectiles consume" }[s], shop.modTextHolders[0].GetComponent<Text>().text);
        Assert.Equal(data.weaponStats[w + 1].cdCost[0].ToString(), Text("wpn2FCost"));
        Assert.Equal(data.shipStats[s].spCost[0].ToString(), Text("spCost"));

        // The sum of the level-0 prices of the ten rows bought below. The wpnUpgrades columns are
        // 0 damage, 1 fire rate, 2 ammo; the msleBmbUpgrades columns are 0 damage, 1 ammo; the
        // shipUpgrades columns are 0 shields, 1 armour, 2 speed.
        int spent = data.weaponStats[w + 1].cdCost[0] + data.weaponStats[w + 2].ammoCost[0] + data.weaponStats[w + 3].dmgCost[0]
            + data.msleBombStats[m].dmgCost[0] + data.msleBombStats[m].ammoCost[0] + data.msleBombStats[b].dmgCost[0] + data.msleBombStats[b].ammoCost[0]
            + data.shipStats[s].shCost[0] + data.shipStats[s].arCost[0] + data.shipStats[s].spCost[0];
        foreach (string label in new[] { "wpn2FCost", "wpn3ACost", "wpn4DCost", "msl1DCost", "msl1ACost", "bmb1DCost", "bmb1ACost", "shCost", "arCost", "spCost" })
            Buy(label);

        Assert.Equal(100000 - spent, pm.playerCredits);
        Assert.Equal(10, pm.stUpgrades);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { data.weaponStats[w + 1].cdLv, data.weaponStats[w + 2].ammoLv, data.weaponStats[w + 3].dmgLv });
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { data.msleBombStats[m].dmgLv, data.msleBombStats[m].ammoLv, data.msleBombStats[b].dmgLv, data.msleBombStats[b].ammoLv });
        Assert.Equal(new[] { 1, 1, 1 }, new[] { data.shipStats[s].shLv, data.shipStats[s].arLv, data.shipStats[s].spLv });
        Assert.Equal(new[] { 1, 1, 1 }, new[] { data.wpnUpgrades[w + 1, 1], data.wpnUpgrades[w + 2, 2], data.wpnUpgrades[w + 3, 0] });
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { data.msleBmbUpgrades[m, 0], data.msleBmbUpgrades[m, 1], data.msleBmbUpgrades[b, 0], data.msleBmbUpgrades[b, 1] });
        Assert.Equal(new[] { 1, 1, 1 }, new[] { data.shipUpgrades[s, 0], data.shipUpgrades[s, 1], data.shipUpgrades[s, 2] });
        // All three tables add up to exactly ten, so no row other than those bought was touched.
        Assert.Equal(3 + 4 + 3, data.wpnUpgrades.Cast<int>().Sum() + data.msleBmbUpgrades.Cast<int>().Sum() + data.shipUpgrades.Cast<int>().Sum());

        // The labels now show level-1 values, with fire rate formatted to two decimals and the
        // speed price moved on to spCost[1].
        Assert.Equal(data.weaponStats[w + 1].cd[1].ToString("F2"), Text("wpn2CD"));
        Assert.Equal(data.weaponStats[w + 2].ammo[1].ToString(), Text("wpn3Ammo"));
        Assert.Equal(data.msleBombStats[b].damage[1].ToString(), Text("bmb1Dmg"));
        Assert.Equal(data.shipStats[s].armor[1].ToString(), Text("armor"));
        Assert.Equal(data.shipStats[s].spCost[1].ToString(), Text("spCost"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void ModuleTakesAPowerNodeAndIsShownOwned()
    {
        // Ship 3's modules are shipModStats[2], and its first module's flag is spcUpgrades[22].
        OpenShop(3, 10000, 1);
        purchaseDialog dialog = Press("shMod1Cost");
        Assert.Equal("To install this module, a power node is also required. Proceed?", dialog.GetComponentInChildren<Text>().text);
        Buy("shMod1Cost", dialog);
        Assert.Equal(10000 - data.shipModStats[2].upg1Cost, pm.playerCredits);
        Assert.Equal(0, pm.playerNodes);
        Assert.Equal("0", nodes.GetComponent<Text>().text);
        // Flag 22 is the only one of the 24 set.
        Assert.Equal(new[] { 22 }, Enumerable.Range(0, 24).Where(i => data.spcUpgrades[i]));
        // An owned module shows its picture and hides its price and button, while the other
        // module's button stays.
        Assert.True(Label("mod7Pic").activeSelf);
        Assert.False(Label("shMod1Cost").activeSelf);
        Assert.False(Label("mod7Btn").activeSelf);
        Assert.True(Label("mod8Btn").activeSelf);

        // With the only node spent, the second module opens no dialog, plays the no-funds sound
        // and leaves flag 23 false.
        Assert.Null(Press("shMod2Cost"));
        Assert.Equal(Object.FindObjectOfType<MusicManager>().SFX[NoFundsSnd], Sounds().Last());
        Assert.False(data.spcUpgrades[23]);
    }

    [Fact]
    public void ArrowScrollsThePanelWhileThePointerIsOverIt()
    {
        OpenShop(1, 0);
        GameObject arrow = new GameObject("DownArrow");
        arrow.AddComponent<BoxCollider2D>();
        upgradeScroll scroll = arrow.AddComponent<upgradeScroll>();
        scroll.panel = shop.gameObject;
        scroll.scrollDown = true;
        scroll.maxY = 0.25f;
        scroll.delta = 0.1f;
        // The arrow's collider is at (5,5), where the pointer is placed below.
        arrow.transform.position = new Vector3(5, 5, 0);

        Host.Frames(2);
        Assert.Equal(0f, shop.transform.position.y);
        Host.mousePosition = new Vector2(5, 5);
        Host.Frames(2);
        // Without the pointer over the arrow nothing moves. With it there, the panel moves 0.1 per
        // frame while below maxY: 0.2 after two frames, then it stops at 0.3, the first step past
        // 0.25.
        Assert.Equal(0.2f, shop.transform.position.y, 4);
        Host.Frames(5);
        Assert.Equal(0.3f, shop.transform.position.y, 4);
    }
}
