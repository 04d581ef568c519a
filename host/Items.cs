/*
 * Builds the shared item prefabs on first use and keeps them in six static lists, one per role in
 * the game. Every public property calls Build before it returns its list, so callers never need to
 * build first. Build fills each list through Add in a fixed order, and Add gives each item its
 * index in that list as its id. The order of the calls below therefore decides every id and any
 * key built from it. Build runs again only once the first upgrade reads as destroyed, and then it
 * replaces all six lists at once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Item prefabs, one per Item subclass, as the Shop and the levels use them. Built once after
/// each engine reset (prefabs survive scene loads).
/// </summary>
public static class ItemPrefabs
{
    /// <summary>
    /// All six lists are null until the first Build. Each later Build assigns fresh lists to all of
    /// them, so a list fetched before a rebuild still points at the old, destroyed items.
    /// </summary>
    static List<Item> upgrades;
    static List<Item> basics;
    static List<Item> perks;
    static List<Item> skins;
    static List<Item> bossSkins;
    static List<Item> passes;

    /// <summary>
    /// The shop's upgrades and LevelManager.unlockableItems: id k is key item_k, at index k.
    /// Index 14 is AllStatsUp, which the shop ties to the all-stats achievement.
    /// </summary>
    public static List<Item> Upgrades { get { Build(); return upgrades; } }

    /// <summary>
    /// Items every endless run offers without a purchase (ids unused).
    /// </summary>
    public static List<Item> Basics { get { Build(); return basics; } }

    /// <summary>
    /// The shop's passive perks, id k is key passive_item_k: 0 and 1 are the third and fourth item
    /// slots LevelManager reads; 5 to 9 are the boss combo steps that PassiveShopLock chains.
    /// </summary>
    public static List<Item> Perks { get { Build(); return perks; } }

    /// <summary>
    /// The default skins; bossSkins follow them in the shop once unlocked, in boss id order.
    /// </summary>
    public static List<Item> Skins { get { Build(); return skins; } }
    /// <summary>
    /// Like the other properties, this builds first. bossSkins is its own list, so its ids restart
    /// at 0: Zorg is 0 and Nox is 5.
    /// </summary>
    public static List<Item> BossSkins { get { Build(); return bossSkins; } }

    /// <summary>
    /// LevelManager.passItemPool: a score bonus, then credits (also the boss's credit drop).
    /// </summary>
    public static List<Item> Passes { get { Build(); return passes; } }

    /// <summary>
    /// Builds every list at once, or does nothing while the first upgrade prefab is alive. Only
    /// that one item is tested, so the six lists are treated as alive or destroyed together.
    /// </summary>
    static void Build()
    {
        // Engine.Reset destroys prefabs, and a destroyed object equals null.
        if (upgrades != null && upgrades[0] != null)
        {
            return;
        }
        // From here the call order is the id order: RocketLauncher is 0 and LaserWeapon 1.
        // Counting on, ComboMinUp is 13 and AllStatsUp 14, and the list ends with OverchargeUp at
        // 40, making 41 items. A line inserted above any item shifts the id of every item after
        // it.
        upgrades = new List<Item>();
        // Add returns the component as its own type, so a field can be set on the same line.
        // weapon is set on RocketLauncher and LaserWeapon here, and on BulletGun among the basics.
        Add<RocketLauncher>(upgrades, 3000, "Rocket Launcher", "Rockets that explode on impact").weapon = true;
        Add<LaserWeapon>(upgrades, 3000, "Laser", "A beam that burns through enemies").weapon = true;
        Add<BackCannon>(upgrades, 1500, "Back Cannon", "A cannon that fires backwards");
        Add<LateralCannon>(upgrades, 1500, "Lateral Cannons", "Cannons that fire to the sides");
        Add<PiercingShot>(upgrades, 2000, "Piercing Shot", "Bullets go through enemies");
        Add<DoubleChainTime>(upgrades, 2000, "Double Chain", "Twice the time to keep a combo");
        Add<IEMShield>(upgrades, 1500, "EMP Shield", "Electric hits no longer jam the ship");
        // The tuning values below are written onto the prefab's component after Add, so the prefab
        // itself carries them. ComboToDamage, for example, holds damageUp 1 and comboDown 0.5.
        ComboToDamage comboToDamage = Add<ComboToDamage>(upgrades, 1000, "Combo To Damage", "More damage, shorter chain");
        comboToDamage.damageUp = 1;
        comboToDamage.comboDown = 0.5f;
        DamageToFireRate damageToFireRate = Add<DamageToFireRate>(upgrades, 1000, "Damage To Fire Rate", "Faster fire, less damage");
        damageToFireRate.fireRateUp = 1;
        damageToFireRate.damageDown = 0.5f;
        FireRateToDamage fireRateToDamage = Add<FireRateToDamage>(upgrades, 1000, "Fire Rate To Damage", "More damage, slower fire");
        fireRateToDamage.fireRateDown = 1;
        fireRateToDamage.damageUp = 1;
        ShieldToDamage shieldToDamage = Add<ShieldToDamage>(upgrades, 1000, "Shield To Damage", "More damage, slower ship and shield");
        shieldToDamage.damageUp = 1;
        shieldToDamage.shieldDown = 5;
        shieldToDamage.speedDown = 0.5f;
        SpeedToShield speedToShield = Add<SpeedToShield>(upgrades, 1000, "Speed To Shield", "Faster shield, slower ship");
        speedToShield.speedDecrease = 0.5f;
        speedToShield.shieldIncrese = 10;
        Add<DoubleFireRate>(upgrades, 2500, "Double Fire Rate", "Fire much faster for less damage").damageLoss = 0.5f;
        ComboMinUp comboMinUp = Add<ComboMinUp>(upgrades, 1500, "Combo Floor", "A higher minimal combo, and harder enemies");
        comboMinUp.comboMinUp = 10;
        comboMinUp.difficultyUp = 1;
        AllStatsUp allStatsUp = Add<AllStatsUp>(upgrades, 5000, "All Stats Up", "Damage, fire rate, speed and shield up");
        allStatsUp.damageUp = 0.5f;
        allStatsUp.fireRateUp = 0.5f;
        allStatsUp.speedUp = 0.5f;
        allStatsUp.shieldUp = 3;
        Add<ComboOverchargeUp>(upgrades, 1500, "Overcharge Combo", "The overcharge adds to the combo").comboUp = 10;
        Add<BonusToCombo>(upgrades, 2000, "Bonus To Combo", "Every bonus adds to the combo");
        Add<CleanOnDeath>(upgrades, 2000, "Clean On Death", "A destroyed ship clears the screen");
        Add<ComboDamage>(upgrades, 2500, "Combo Damage", "Damage grows with the combo");
        Add<ComboFireRate>(upgrades, 2500, "Combo Fire Rate", "Fire rate grows with the combo");
        Add<ComboShield>(upgrades, 2500, "Combo Shield", "The shield recharges faster with the combo");
        Add<ComboLoseReduction>(upgrades, 2000, "Combo Keeper", "A lost chain keeps half the combo");
        Add<ComboMinBonusZero>(upgrades, 2000, "Wreck Floor", "A destroyed ship keeps the minimal combo");
        Add<ComboMinLife>(upgrades, 2000, "Life Floor", "Losing a life keeps the minimal combo");
        Add<ComboMinOvercharge>(upgrades, 2000, "Overcharge Floor", "The overcharge keeps the minimal combo");
        Add<ComboSlowDown>(upgrades, 2000, "Combo Slow Down", "The chain runs out more slowly");
        Add<ComboToShield>(upgrades, 2500, "Double Shield", "The shield takes two hits");
        Add<CreditsMultiplier>(upgrades, 4000, "Credits Multiplier", "The run awards 1.5 times the credits").multiplier = 1.5f;
        Add<DamageLife>(upgrades, 2500, "Damage Life", "Damage grows with your lives");
        Add<DifficultyDamage>(upgrades, 2500, "Difficulty Damage", "Damage grows with the difficulty");
        Add<DifficultyShield>(upgrades, 2500, "Difficulty Shield", "The shield recharges faster with the difficulty");
        Add<DoubleScore>(upgrades, 4000, "Double Score", "Twice the score, but the shield never recharges");
        Add<ShieldLife>(upgrades, 2500, "Shield Life", "The shield recharges faster with your lives");
        Add<ShieldOnDeath>(upgrades, 2000, "Shield On Death", "The ship comes back shielded");
        Add<SlowMotion>(upgrades, 3000, "Slow Motion", "Time slows while the ship is broken");
        Add<OverchargeCleanScreen>(upgrades, 3000, "Overcharge Clean Screen", "The overcharge clears every enemy shot");
        Add<OverchargeDontKill>(upgrades, 2000, "Overcharge Without Kill", "The overcharge spares the ship, but charges slower").overchargeTimerUp = 5;
        Add<OverchargeWithoutBonus>(upgrades, 2000, "Overcharge Without Bonus", "The overcharge keeps the bonus, but charges slower").overchargeTimerUp = 5;
        Add<OverchargeChargeUp>(upgrades, 1500, "Overcharge Charge", "The overcharge charges faster").overchargeChargeUp = 2;
        Add<OverchargeDamageUp>(upgrades, 1500, "Overcharge Damage", "The overcharge hurts bosses more").overchargeDamageUp = 50;
        Add<OverchargeUp>(upgrades, 1500, "Overcharge Radius", "A wider overcharge blast").overchargeRadiusUp = 0.5f;

        // Every basic costs 0. By call order their ids run from DamageUp at 0 to OneUp at 7.
        basics = new List<Item>();
        Add<DamageUp>(basics, 0, "Damage Up", "More damage").damageUp = 0.5f;
        Add<FireRateUp>(basics, 0, "Fire Rate Up", "Faster fire").fireRateUp = 0.5f;
        Add<SpeedUp>(basics, 0, "Speed Up", "A faster ship").speedUp = 0.5f;
        Add<ShieldUp>(basics, 0, "Shield Up", "The shield recharges faster").shieldUp = 3;
        Add<ChainUp>(basics, 0, "Chain Up", "More time to keep a chain").chainUp = 0.5f;
        Add<BulletGun>(basics, 0, "Bullet Gun", "Back to the standard gun").weapon = true;
        Add<Combo>(basics, 0, "Combo", "Adds to the combo").combos = 20;
        Add<OneUp>(basics, 0, "1 Up", "One more life");

        // Score is id 0 and Money id 1, giving the order the Passes summary states; both cost 0.
        passes = new List<Item>();
        Add<Score>(passes, 0, "Score", "Points").score = 1000;
        Add<Money>(passes, 0, "Credits", "Credits for the shop").credits = 100;

        perks = new List<Item>();
        // Perk ids by call order: ThreeItemChoice 0, FourItemChoice 1, Continue 2, StoryLifeUp 3,
        // EndlessLifeUp 4, the five BossComboUp steps 5 to 9, and SameBonusCombo 10.
        Add<ThreeItemChoice>(perks, 5000, "Third Choice", "A third item to choose from");
        Add<FourItemChoice>(perks, 10000, "Fourth Choice", "A fourth item to choose from");
        Add<Continue>(perks, 5000, "Continue", "Continue a story level once after dying");
        Add<StoryLifeUp>(perks, 5000, "Story Life", "One more life in the story");
        Add<EndlessLifeUp>(perks, 5000, "Endless Life", "One more life in endless runs");
        // i runs from 1 to 5, so the steps cost 2000, 4000, 6000, 8000 and 10000 and are named
        // "Boss Combo 1" to "Boss Combo 5". Each has comboUp 10, and its id is 4 + i.
        for (int i = 1; i <= 5; i++)
        {
            Add<BossComboUp>(perks, 2000 * i, "Boss Combo " + i, "A killed boss leaves a higher minimal combo").comboUp = 10;
        }
        Add<SameBonusCombo>(perks, 5000, "Same Bonus Combo", "Picking the same bonus again adds to the combo");

        // Standard is skin 0 at no cost, and Crimson is skin 1 at 5000.
        skins = new List<Item>();
        Add<Skin>(skins, 0, "Standard", "The standard ship");
        Add<Skin>(skins, 5000, "Crimson", "A red paint job");
        bossSkins = new List<Item>();
        // Each boss skin costs 10000 and takes its id from this array's order. For "Veno" the id
        // is 2 and the description reads "The colours of Veno, for beating it".
        foreach (string boss in new[] { "Zorg", "Occam", "Veno", "Apex", "Lux", "Nox" })
        {
            Add<Skin>(bossSkins, 10000, boss, "The colours of " + boss + ", for beating it");
        }
    }

    /// <summary>
    /// Adds to list a pickup whose id is its index: a trigger box, the prompt TextMesh under it, its
    /// name label and the hidden A button sign.
    /// </summary>
    static T Add<T>(List<Item> list, int price, string shopName, string description) where T : Item
    {
        // The GameObject takes the component's class name, so the laser prefab is named
        // "LaserWeapon" and every skin is named "Skin".
        GameObject go = GameObject.CreatePrefab(typeof(T).Name);
        T item = go.AddComponent<T>();
        // The id is read before the item is appended, so it equals the index the item ends up at.
        // The first item in a fresh list gets 0.
        item.id = list.Count;
        list.Add(item);
        item.price = price;
        item.shopName = shopName;
        item.description = description;
        // Joins the two texts, e.g. "Piercing Shot: Bullets go through enemies".
        item.inGameDescription = shopName + ": " + description;
        // The icon is a bare Sprite that carries only the shop name.
        item.icon = new Sprite { name = shopName };
        // A trigger box one unit on each side, centred on the pickup. As a trigger, it reports
        // overlaps without a physical collision.
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(1, 1, 1);
        GameObject prompt = new GameObject("Item");
        prompt.transform.SetParent(go.transform, false);
        // The offset is set after parenting, so the prompt sits 0.8 units below the pickup
        // wherever the pickup is.
        prompt.transform.localPosition = new Vector3(0, -0.8f, 0);
        // tm is the TextMesh on the prompt child, not on the pickup object itself.
        item.tm = prompt.AddComponent<TextMesh>();
        // Its icon: Item writes only tm.
        GameParts.Label(go, "Pickup", shopName);
        // The AButton object is created with no components of its own and is only parented here.
        item.AButton = new GameObject("AButton");
        item.AButton.transform.SetParent(go.transform, false);
        return item;
    }
}
