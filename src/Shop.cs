/*
 * Runs a three-tab shop carousel over item, passive and skin lists, showing three neighbouring
 * entries with the middle one at the open tab's index. shopState picks the tab. Up and Down move
 * that tab's index with wraparound, then a Display*Shop method fills the three cards and a
 * Display*Buttons method shows only that tab's buy buttons. Purchase methods check credits and
 * ownership through PlayerPrefsManager, record the unlock, charge the price, may trigger Steam
 * achievements, then redraw. Update refreshes the credits label and handles tab switching and two
 * held-key shortcuts.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facepunch.Steamworks;

public class Shop : MonoBehaviour
{
    public Sprite voidSprite;
    /// <summary>
    /// Tab 0 catalogue; its positions are the indices passed to IsItemUnlocked and SetItem. Start
    /// sets id to 1 and DisplayShop reads unlockables[id], so the list needs at least two entries.
    /// </summary>
    public List<Item> unlockables;
    /// <summary>
    /// Tab 1 catalogue, indexed the same way through IsPassiveItemUnlocked and SetPassiveItem, with
    /// the same two-entry minimum.
    /// </summary>
    public List<Item> passiveUnlockables;
    /// <summary>
    /// Tab 2 list. Start appends every entry of unlockablesSkins whose IsSkinUnlocked value is at
    /// least 1, after any entries already set in the inspector.
    /// </summary>
    public List<Item> skins;
    /// <summary>
    /// Source pool for skins. Only entries at indices that IsSkinUnlocked reports as 1 or more are
    /// copied into skins.
    /// </summary>
    public List<Item> unlockablesSkins;
    public Text creditsText;

    public Image logo1;
    public Image logo2;
    public Image logo3;
    public Text name1;
    public Text name2;
    public Text name3;
    public Text description1;
    public Text description2;
    public Text description3;
    public Text price1;
    public Text price2;
    public Text price3;
    /// <summary>
    /// Per-card state objects, five per card. Index 0 is active only while locked, and 1 and 2 only
    /// when unlocked. While locked, 3 is active when credits cover the price and 4 when they don't.
    /// </summary>
    public GameObject[] lock1;
    public GameObject[] lock2;
    public GameObject[] lock3;

    /// <summary>
    /// Twelve buttons split by tab: 0-2 for item cards; 3, 4 and 11 for the left, middle and right
    /// passive cards; 5-7 for locked skin cards; and 8-10 for unlocked skin cards.
    /// </summary>
    public GameObject[] buyButtons;

    /// <summary>
    /// Wrapped left, middle and right indices, written only by the Display*Buttons methods. The
    /// other methods declare locals with the same names, which shadow these fields.
    /// </summary>
    private int t1;
    private int t2;
    private int t3;

    /// <summary>
    /// Middle-card index for each tab. It starts at 1, so the left card shows index 0 and the right
    /// card index 2.
    /// </summary>
    private int id;
    private int passiveId;
    private int skinId;

    /// <summary>
    /// Seconds the C and N keys have been held continuously. Each is reset to zero on any frame its
    /// key is up.
    /// </summary>
    private float cheatTimer;
    private float cheatCreditsTimer;

    private AudioManagement am;
    /// <summary>
    /// Each flag lets its held-key shortcut fire at most once per load of this component, since
    /// nothing clears them after Start.
    /// </summary>
    private bool soundPlayed;
    private bool creditsSoundPlayed;

    /// <summary>
    /// Active tab: 0 items, 1 passives, 2 skins. It selects the visible frame and which list Up,
    /// Down and SwitchShop work on.
    /// </summary>
    private int shopState;
    public GameObject[] frames;

    /// <summary>
    /// DisplayShop and DisplayButtons run before skins is filled, which only touches tab 0.
    /// CheckAchievements here catches item counts reached before the shop opened.
    /// </summary>
    void Start()
    {
        id = 1;
        passiveId = 1;
        skinId = 1;
        DisplayShop();
        DisplayButtons();
        CheckAchievements();
        cheatTimer = 0;
        cheatCreditsTimer = 0;

        am = FindObjectOfType<AudioManagement>();
        soundPlayed = false;
        creditsSoundPlayed = false;

        shopState = 0;

        // Tab 0 frame visible and the other two hidden, matching shopState 0.
        frames[0].SetActive(true);
        frames[1].SetActive(false);
        frames[2].SetActive(false);

        // Example: if IsSkinUnlocked returns 1 for indices 0 and 2 of three entries, skins gains
        // unlockablesSkins[0] then unlockablesSkins[2].
        for (int i = 0; i < unlockablesSkins.Count; i++)
        {
            if (PlayerPrefsManager.IsSkinUnlocked(i) >= 1)
            {
                skins.Add(unlockablesSkins[i]);
            }
        }
    }

    void Update()
    {
        // Redrawn every frame so credit changes from purchases or the shortcut show at once. "n0"
        // gives group separators and no decimals.
        creditsText.text = PlayerPrefsManager.GetCredits().ToString("n0");

        // CHEATINOONO
        if (Input.GetKey(KeyCode.C))
        {
            // Accumulates scaled frame time; the block below fires once five seconds of unbroken
            // hold is reached.
            cheatTimer += Time.deltaTime;
        }
        else
        {
            cheatTimer = 0;
        }

        if (Input.GetKey(KeyCode.N))
        {
            cheatCreditsTimer += Time.deltaTime;
        }
        else
        {
            cheatCreditsTimer = 0;
        }
        // END OF CHEATINOONO

        // CHEATINOONO
        if (cheatTimer >= 5.0f && !soundPlayed)
        {
            // Plays the click and unlocks all stored entries. soundPlayed stops this from
            // repeating on later frames while C stays held.
            am.Play("Clic");
            // The open tab is redrawn from its start.
            PlayerPrefsManager.UnlockEverything();
            SwitchShop();
            soundPlayed = true;
        }

        if (cheatCreditsTimer >= 5.0f && !creditsSoundPlayed)
        {
            am.Play("Clic");
            // Adds ten million credits once. SwitchShop follows so each locked card's affordable
            // or unaffordable object is recomputed against the new balance.
            PlayerPrefsManager.GainCredits(10000000);
            SwitchShop();
            creditsSoundPlayed = true;
        }
        // END OF CHEATINOONO

        if (Input.GetButtonDown("LeaderboardLeft"))
        {
            // Steps the tab left with wrap, so 0 goes to 2. SwitchShop then resets that tab's
            // index to 1 and swaps frames.
            shopState--;
            if (shopState < 0)
            {
                shopState = 2;
            }
            SwitchShop();
        }

        if (Input.GetButtonDown("LeaderboardRight"))
        {
            // Steps the tab right with wrap, so 2 goes to 0, then redraws through SwitchShop.
            shopState++;
            if (shopState > 2)
            {
                shopState = 0;
            }
            SwitchShop();
        }
    }

    /// <summary>
    /// Shows buttons 0-2 only for item cards still locked, and hides every other tab's buttons. Its
    /// wrap matches DisplayShop, so each button lines up with its card. Example with 20 items and
    /// id 0: t1 becomes 19, t2 is 0 and t3 is 1.
    /// </summary>
    public void DisplayButtons()
    {
        t1 = id - 1;
        t2 = id;
        t3 = id + 1;

        if (t1 < 0)
        {
            t1 = unlockables.Count - 1;
        }

        if (t3 >= unlockables.Count)
        {
            t3 = 0;
        }

        if (PlayerPrefsManager.IsItemUnlocked(t1))
        {
            buyButtons[0].SetActive(false);
        }
        else
        {
            buyButtons[0].SetActive(true);
        }

        if (PlayerPrefsManager.IsItemUnlocked(t2))
        {
            buyButtons[1].SetActive(false);
        }
        else
        {
            buyButtons[1].SetActive(true);
        }

        if (PlayerPrefsManager.IsItemUnlocked(t3))
        {
            buyButtons[2].SetActive(false);
        }
        else
        {
            buyButtons[2].SetActive(true);
        }

        // Buttons 3 to 11 belong to the passive and skin tabs.
        buyButtons[3].SetActive(false);
        buyButtons[4].SetActive(false);
        buyButtons[5].SetActive(false);
        buyButtons[6].SetActive(false);
        buyButtons[7].SetActive(false);
        buyButtons[8].SetActive(false);
        buyButtons[9].SetActive(false);
        buyButtons[10].SetActive(false);
        buyButtons[11].SetActive(false);
    }

    /// <summary>
    /// Same scheme for passives. Buttons 3, 4 and 11 map to the left, middle and right cards, each
    /// shown only while its entry is locked.
    /// </summary>
    public void DisplayPassiveButtons()
    {
        t1 = passiveId - 1;
        t2 = passiveId;
        t3 = passiveId + 1;

        if (t1 < 0)
        {
            t1 = passiveUnlockables.Count - 1;
        }

        if (t3 >= passiveUnlockables.Count)
        {
            t3 = 0;
        }

        if (PlayerPrefsManager.IsPassiveItemUnlocked(t1))
        {
            buyButtons[3].SetActive(false);
        }
        else
        {
            buyButtons[3].SetActive(true);
        }

        if (PlayerPrefsManager.IsPassiveItemUnlocked(t2))
        {
            buyButtons[4].SetActive(false);
        }
        else
        {
            buyButtons[4].SetActive(true);
        }

        if (PlayerPrefsManager.IsPassiveItemUnlocked(t3))
        {
            buyButtons[11].SetActive(false);
        }
        else
        {
            buyButtons[11].SetActive(true);
        }

        // Hides the item buttons and all skin buttons.
        buyButtons[0].SetActive(false);
        buyButtons[1].SetActive(false);
        buyButtons[2].SetActive(false);
        buyButtons[5].SetActive(false);
        buyButtons[6].SetActive(false);
        buyButtons[7].SetActive(false);
        buyButtons[8].SetActive(false);
        buyButtons[9].SetActive(false);
        buyButtons[10].SetActive(false);
    }

    /// <summary>
    /// Each skin card has a pair, a locked button (5, 6, 7) and an unlocked one (8, 9, 10). Exactly
    /// one of each pair is left active.
    /// </summary>
    public void DisplaySkinButtons()
    {
        t1 = skinId - 1;
        t2 = skinId;
        t3 = skinId + 1;

        if (t1 < 0)
        {
            t1 = skins.Count - 1;
        }

        if (t3 >= skins.Count)
        {
            t3 = 0;
        }

        if (PlayerPrefsManager.IsSkinItemUnlocked(t1))
        {
            buyButtons[8].SetActive(true);
            buyButtons[5].SetActive(false);
        }
        else
        {
            buyButtons[5].SetActive(true);
            buyButtons[8].SetActive(false);
        }

        if (PlayerPrefsManager.IsSkinItemUnlocked(t2))
        {
            buyButtons[9].SetActive(true);
            buyButtons[6].SetActive(false);
        }
        else
        {
            buyButtons[6].SetActive(true);
            buyButtons[9].SetActive(false);
        }

        if (PlayerPrefsManager.IsSkinItemUnlocked(t3))
        {
            buyButtons[10].SetActive(true);
            buyButtons[7].SetActive(false);
        }
        else
        {
            buyButtons[7].SetActive(true);
            buyButtons[10].SetActive(false);
        }

        // Hides the item and passive buttons, including 11.
        buyButtons[0].SetActive(false);
        buyButtons[1].SetActive(false);
        buyButtons[2].SetActive(false);
        buyButtons[3].SetActive(false);
        buyButtons[4].SetActive(false);
        buyButtons[11].SetActive(false);
    }

    public void Back()
    {
        // The scene must be in the build's scene list for LoadScene to find it by name.
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Advances the open tab's index by one, wrapping past the end to 0, then redraws cards and
    /// buttons. Example with 3 passives: passiveId 2 becomes 3 and wraps to 0, so the cards show 2,
    /// 0 and 1.
    /// </summary>
    public void Up()
    {
        if (shopState == 0)
        {
            id++;

            if (id >= unlockables.Count)
            {
                id = 0;
            }

            DisplayShop();
            DisplayButtons();
        }
        else if (shopState == 1)
        {
            passiveId++;

            if (passiveId >= passiveUnlockables.Count)
            {
                passiveId = 0;
            }

            DisplayPassiveShop();
            DisplayPassiveButtons();
        }
        else if (shopState == 2)
        {
            skinId++;

            if (skinId >= skins.Count)
            {
                skinId = 0;
            }

            DisplaySkinShop();
            DisplaySkinButtons();
        }
    }

    /// <summary>
    /// Mirror of Up: decrements and wraps below 0 to the last index of the open tab's list.
    /// </summary>
    public void Down()
    {
        if (shopState == 0)
        {
            id--;

            if (id < 0)
            {
                id = unlockables.Count - 1;
            }

            DisplayShop();
            DisplayButtons();
        }
        else if (shopState == 1)
        {
            passiveId--;

            if (passiveId < 0)
            {
                passiveId = passiveUnlockables.Count - 1;
            }

            DisplayPassiveShop();
            DisplayPassiveButtons();
        }
        else if (shopState == 2)
        {
            skinId--;

            if (skinId < 0)
            {
                skinId = skins.Count - 1;
            }

            DisplaySkinShop();
            DisplaySkinButtons();
        }
    }

    /// <summary>
    /// Fills the three cards from unlockables around id. t2 is id itself and isn't wrapped, so id
    /// must already be in range, which Up, Down and SwitchShop ensure.
    /// </summary>
    public void DisplayShop()
    {
        int t1 = id - 1;
        int t2 = id;
        int t3 = id + 1;

        if (t1 < 0)
        {
            t1 = unlockables.Count - 1;
        }

        if (t3 >= unlockables.Count)
        {
            t3 = 0;
        }

        logo1.sprite = unlockables[t1].icon;
        logo2.sprite = unlockables[t2].icon;
        logo3.sprite = unlockables[t3].icon;

        name1.text = unlockables[t1].shopName;
        name2.text = unlockables[t2].shopName;
        name3.text = unlockables[t3].shopName;

        description1.text = unlockables[t1].description;
        description2.text = unlockables[t2].description;
        description3.text = unlockables[t3].description;

        price1.text = unlockables[t1].price.ToString("n0");
        price2.text = unlockables[t2].price.ToString("n0");
        price3.text = unlockables[t3].price.ToString("n0");

        // Unlocked cards show objects 1 and 2 and hide the affordability pair. Locked cards show 0
        // and pick 3 or 4 by comparing the price with current credits.
        if (PlayerPrefsManager.IsItemUnlocked(t1))
        {
            lock1[0].SetActive(false);
            lock1[1].SetActive(true);
            lock1[2].SetActive(true);
            lock1[3].SetActive(false);
            lock1[4].SetActive(false);
        }
        else
        {
            lock1[0].SetActive(true);
            lock1[1].SetActive(false);
            lock1[2].SetActive(false);
            // >= counts an exact match as affordable. For example, 500 credits and a price of 500
            // turn on object 3.
            if (PlayerPrefsManager.GetCredits() >= unlockables[t1].price)
            {
                lock1[3].SetActive(true);
                lock1[4].SetActive(false);
            }
            else
            {
                lock1[3].SetActive(false);
                lock1[4].SetActive(true);
            }
        }

        if (PlayerPrefsManager.IsItemUnlocked(t2))
        {
            lock2[0].SetActive(false);
            lock2[1].SetActive(true);
            lock2[2].SetActive(true);
            lock2[3].SetActive(false);
            lock2[4].SetActive(false);
        }
        else
        {
            lock2[0].SetActive(true);
            lock2[1].SetActive(false);
            lock2[2].SetActive(false);
            if (PlayerPrefsManager.GetCredits() >= unlockables[t2].price)
            {
                lock2[3].SetActive(true);
                lock2[4].SetActive(false);
            }
            else
            {
                lock2[3].SetActive(false);
                lock2[4].SetActive(true);
            }
        }

        if (PlayerPrefsManager.IsItemUnlocked(t3))
        {
            lock3[0].SetActive(false);
            lock3[1].SetActive(true);
            lock3[2].SetActive(true);
            lock3[3].SetActive(false);
            lock3[4].SetActive(false);
        }
        else
        {
            lock3[0].SetActive(true);
            lock3[1].SetActive(false);
            lock3[2].SetActive(false);
            if (PlayerPrefsManager.GetCredits() >= unlockables[t3].price)
            {
                lock3[3].SetActive(true);
                lock3[4].SetActive(false);
            }
            else
            {
                lock3[3].SetActive(false);
                lock3[4].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Same card layout as DisplayShop, driven by passiveUnlockables, passiveId and
    /// IsPassiveItemUnlocked.
    /// </summary>
    public void DisplayPassiveShop()
    {
        int t1 = passiveId - 1;
        int t2 = passiveId;
        int t3 = passiveId + 1;

        if (t1 < 0)
        {
            t1 = passiveUnlockables.Count - 1;
        }

        if (t3 >= passiveUnlockables.Count)
        {
            t3 = 0;
        }

        logo1.sprite = passiveUnlockables[t1].icon;
        logo2.sprite = passiveUnlockables[t2].icon;
        logo3.sprite = passiveUnlockables[t3].icon;

        name1.text = passiveUnlockables[t1].shopName;
        name2.text = passiveUnlockables[t2].shopName;
        name3.text = passiveUnlockables[t3].shopName;

        description1.text = passiveUnlockables[t1].description;
        description2.text = passiveUnlockables[t2].description;
        description3.text = passiveUnlockables[t3].description;

        price1.text = passiveUnlockables[t1].price.ToString("n0");
        price2.text = passiveUnlockables[t2].price.ToString("n0");
        price3.text = passiveUnlockables[t3].price.ToString("n0");

        if (PlayerPrefsManager.IsPassiveItemUnlocked(t1))
        {
            lock1[0].SetActive(false);
            lock1[1].SetActive(true);
            lock1[2].SetActive(true);
            lock1[3].SetActive(false);
            lock1[4].SetActive(false);
        }
        else
        {
            lock1[0].SetActive(true);
            lock1[1].SetActive(false);
            lock1[2].SetActive(false);
            if (PlayerPrefsManager.GetCredits() >= passiveUnlockables[t1].price)
            {
                lock1[3].SetActive(true);
                lock1[4].SetActive(false);
            }
            else
            {
                lock1[3].SetActive(false);
                lock1[4].SetActive(true);
            }
        }

        if (PlayerPrefsManager.IsPassiveItemUnlocked(t2))
        {
            lock2[0].SetActive(false);
            lock2[1].SetActive(true);
            lock2[2].SetActive(true);
            lock2[3].SetActive(false);
            lock2[4].SetActive(false);
        }
        else
        {
            lock2[0].SetActive(true);
            lock2[1].SetActive(false);
            lock2[2].SetActive(false);
            if (PlayerPrefsManager.GetCredits() >= passiveUnlockables[t2].price)
            {
                lock2[3].SetActive(true);
                lock2[4].SetActive(false);
            }
            else
            {
                lock2[3].SetActive(false);
                lock2[4].SetActive(true);
            }
        }

        if (PlayerPrefsManager.IsPassiveItemUnlocked(t3))
        {
            lock3[0].SetActive(false);
            lock3[1].SetActive(true);
            lock3[2].SetActive(true);
            lock3[3].SetActive(false);
            lock3[4].SetActive(false);
        }
        else
        {
            lock3[0].SetActive(true);
            lock3[1].SetActive(false);
            lock3[2].SetActive(false);
            if (PlayerPrefsManager.GetCredits() >= passiveUnlockables[t3].price)
            {
                lock3[3].SetActive(true);
                lock3[4].SetActive(false);
            }
            else
            {
                lock3[3].SetActive(false);
                lock3[4].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Same card layout for skins. The indices are positions in the skins list, and those positions
    /// are what IsSkinItemUnlocked receives.
    /// </summary>
    public void DisplaySkinShop()
    {
        int t1 = skinId - 1;
        int t2 = skinId;
        int t3 = skinId + 1;

        if (t1 < 0)
        {
            t1 = skins.Count - 1;
        }

        if (t3 >= skins.Count)
        {
            t3 = 0;
        }

        logo1.sprite = skins[t1].icon;
        logo2.sprite = skins[t2].icon;
        logo3.sprite = skins[t3].icon;

        name1.text = skins[t1].shopName;
        name2.text = skins[t2].shopName;
        name3.text = skins[t3].shopName;

        description1.text = skins[t1].description;
        description2.text = skins[t2].description;
        description3.text = skins[t3].description;

        price1.text = skins[t1].price.ToString("n0");
        price2.text = skins[t2].price.ToString("n0");
        price3.text = skins[t3].price.ToString("n0");

        if (PlayerPrefsManager.IsSkinItemUnlocked(t1))
        {
            lock1[0].SetActive(false);
            lock1[1].SetActive(true);
            lock1[2].SetActive(true);
            lock1[3].SetActive(false);
            lock1[4].SetActive(false);
        }
        else
        {
            lock1[0].SetActive(true);
            lock1[1].SetActive(false);
            lock1[2].SetActive(false);
            if (PlayerPrefsManager.GetCredits() >= skins[t1].price)
            {
                lock1[3].SetActive(true);
                lock1[4].SetActive(false);
            }
            else
            {
                lock1[3].SetActive(false);
                lock1[4].SetActive(true);
            }
        }

        if (PlayerPrefsManager.IsSkinItemUnlocked(t2))
        {
            lock2[0].SetActive(false);
            lock2[1].SetActive(true);
            lock2[2].SetActive(true);
            lock2[3].SetActive(false);
            lock2[4].SetActive(false);
        }
        else
        {
            lock2[0].SetActive(true);
            lock2[1].SetActive(false);
            lock2[2].SetActive(false);
            if (PlayerPrefsManager.GetCredits() >= skins[t2].price)
            {
                lock2[3].SetActive(true);
                lock2[4].SetActive(false);
            }
            else
            {
                lock2[3].SetActive(false);
                lock2[4].SetActive(true);
            }
        }

        if (PlayerPrefsManager.IsSkinItemUnlocked(t3))
        {
            lock3[0].SetActive(false);
            lock3[1].SetActive(true);
            lock3[2].SetActive(true);
            lock3[3].SetActive(false);
            lock3[4].SetActive(false);
        }
        else
        {
            lock3[0].SetActive(true);
            lock3[1].SetActive(false);
            lock3[2].SetActive(false);
            if (PlayerPrefsManager.GetCredits() >= skins[t3].price)
            {
                lock3[3].SetActive(true);
                lock3[4].SetActive(false);
            }
            else
            {
                lock3[3].SetActive(false);
                lock3[4].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Buys the left item card. It goes through only when credits cover the price and the item
    /// isn't owned; otherwise only the redraw runs. The left index wraps as in DisplayShop, so it
    /// matches the card.
    /// </summary>
    public void UnlockN1Item()
    {
        int t1 = id - 1;
        if (t1 < 0)
        {
            t1 = unlockables.Count - 1;
        }

        if (PlayerPrefsManager.GetCredits() >= unlockables[t1].price && !PlayerPrefsManager.IsItemUnlocked(t1))
        {
            // Index 14 triggers ACHIEVEMENT_ALLSTATSUP at once if the Steam client reports it not
            // yet achieved. CheckAchievements below tests the same condition again.
            if (t1 == 14)
            {
                if (!Client.Instance.Achievements.Find("ACHIEVEMENT_ALLSTATSUP").State)
                {
                    Client.Instance.Achievements.Trigger("ACHIEVEMENT_ALLSTATSUP", true);
                }
            }
            // Ownership is stored before CheckAchievements runs, so the new item counts toward the
            // shop thresholds.
            PlayerPrefsManager.SetItem(t1, 1);
            PlayerPrefsManager.LoseCredits(unlockables[t1].price);
            CheckAchievements();
        }
        // The redraw runs even when nothing was bought, so buttons and lock objects reflect
        // current credits.
        DisplayButtons();
        DisplayShop();
    }

	/// <summary>
	/// Buys the middle card. id is already kept in range by Up, Down and SwitchShop, so no wrap is
	/// needed.
	/// </summary>
	public void UnlockN2Item()
    {
        int t1 = id;

        if (PlayerPrefsManager.GetCredits() >= unlockables[t1].price && !PlayerPrefsManager.IsItemUnlocked(t1))
        {
            if (t1 == 14)
            {
                if (!Client.Instance.Achievements.Find("ACHIEVEMENT_ALLSTATSUP").State)
                {
                    Client.Instance.Achievements.Trigger("ACHIEVEMENT_ALLSTATSUP", true);
                }
            }
            PlayerPrefsManager.SetItem(t1, 1);
            PlayerPrefsManager.LoseCredits(unlockables[t1].price);
            CheckAchievements();
        }
        DisplayButtons();
        DisplayShop();
    }

    public void UnlockN3Item()
    {
        // Buys the right card; the index wraps past the end to 0 as in DisplayShop.
        int t1 = id + 1;

        if (t1 >= unlockables.Count)
        {
            t1 = 0;
        }

        if (PlayerPrefsManager.GetCredits() >= unlockables[t1].price && !PlayerPrefsManager.IsItemUnlocked(t1))
        {
            if (t1 == 14)
            {
                if (!Client.Instance.Achievements.Find("ACHIEVEMENT_ALLSTATSUP").State)
                {
                    Client.Instance.Achievements.Trigger("ACHIEVEMENT_ALLSTATSUP", true);
                }
            }
            PlayerPrefsManager.SetItem(t1, 1);
            PlayerPrefsManager.LoseCredits(unlockables[t1].price);
            CheckAchievements();
        }
        DisplayButtons();
        DisplayShop();
    }

    /// <summary>
    /// Buys the left passive card with the same credit and ownership checks as item purchases. This
    /// path checks no achievements.
    /// </summary>
    public void UnlockPassiveN1Item()
    {
        int t1 = passiveId - 1;
        if (t1 < 0)
        {
            t1 = passiveUnlockables.Count - 1;
        }

        if (PlayerPrefsManager.GetCredits() >= passiveUnlockables[t1].price && !PlayerPrefsManager.IsPassiveItemUnlocked(t1))
        {
            PlayerPrefsManager.SetPassiveItem(t1, 1);
            PlayerPrefsManager.LoseCredits(passiveUnlockables[t1].price);
            // After the stored flag and the charge, Unlock is also called on the Item itself.
            passiveUnlockables[t1].Unlock();
        }
        DisplayPassiveButtons();
        DisplayPassiveShop();
    }

    /// <summary>
    /// Middle passive card; passiveId is already in range.
    /// </summary>
    public void UnlockPassiveN2Item()
    {
        int t1 = passiveId;

        if (PlayerPrefsManager.GetCredits() >= passiveUnlockables[t1].price && !PlayerPrefsManager.IsPassiveItemUnlocked(t1))
        {
            PlayerPrefsManager.SetPassiveItem(t1, 1);
            PlayerPrefsManager.LoseCredits(passiveUnlockables[t1].price);
            passiveUnlockables[t1].Unlock();
        }
        DisplayPassiveButtons();
        DisplayPassiveShop();
    }

    /// <summary>
    /// Right passive card, wrapping past the end to 0.
    /// </summary>
    public void UnlockPassiveN3Item()
    {
        int t1 = passiveId + 1;

        if (t1 >= passiveUnlockables.Count)
        {
            t1 = 0;
        }

        if (PlayerPrefsManager.GetCredits() >= passiveUnlockables[t1].price && !PlayerPrefsManager.IsPassiveItemUnlocked(t1))
        {
            PlayerPrefsManager.SetPassiveItem(t1, 1);
            PlayerPrefsManager.LoseCredits(passiveUnlockables[t1].price);
            passiveUnlockables[t1].Unlock();
        }
        DisplayPassiveButtons();
        DisplayPassiveShop();
    }

    /// <summary>
    /// Buys the left skin card, using the same wrap, credit and ownership checks as the other tabs.
    /// </summary>
    public void UnlockN1SkinItem()
    {
        int t1 = skinId - 1;
        if (t1 < 0)
        {
            t1 = skins.Count - 1;
        }

        if (PlayerPrefsManager.GetCredits() >= skins[t1].price && !PlayerPrefsManager.IsSkinItemUnlocked(t1))
        {
            // ACHIEVEMENT_SKIN_UNLOCKED fires on the first skin bought, before the flag is stored
            // and the price charged.
            if (!Client.Instance.Achievements.Find("ACHIEVEMENT_SKIN_UNLOCKED").State)
            {
                Client.Instance.Achievements.Trigger("ACHIEVEMENT_SKIN_UNLOCKED", true);
            }
            PlayerPrefsManager.SetSkinItem(t1, 1);
            PlayerPrefsManager.LoseCredits(skins[t1].price);
        }
        DisplaySkinButtons();
        DisplaySkinShop();
    }

    /// <summary>
    /// Middle skin card; skinId is already in range.
    /// </summary>
    public void UnlockN2SkinItem()
    {
        int t1 = skinId;

        if (PlayerPrefsManager.GetCredits() >= skins[t1].price && !PlayerPrefsManager.IsSkinItemUnlocked(t1))
        {
            if (!Client.Instance.Achievements.Find("ACHIEVEMENT_SKIN_UNLOCKED").State)
            {
                Client.Instance.Achievements.Trigger("ACHIEVEMENT_SKIN_UNLOCKED", true);
            }
            PlayerPrefsManager.SetSkinItem(t1, 1);
            PlayerPrefsManager.LoseCredits(skins[t1].price);
        }
        DisplaySkinButtons();
        DisplaySkinShop();
    }

    /// <summary>
    /// Right skin card, wrapping past the end of skins to 0.
    /// </summary>
    public void UnlockN3SkinItem()
    {
        int t1 = skinId + 1;

        if (t1 >= skins.Count)
        {
            t1 = 0;
        }

        if (PlayerPrefsManager.GetCredits() >= skins[t1].price && !PlayerPrefsManager.IsSkinItemUnlocked(t1))
        {
            if (!Client.Instance.Achievements.Find("ACHIEVEMENT_SKIN_UNLOCKED").State)
            {
                Client.Instance.Achievements.Trigger("ACHIEVEMENT_SKIN_UNLOCKED", true);
            }
            PlayerPrefsManager.SetSkinItem(t1, 1);
            PlayerPrefsManager.LoseCredits(skins[t1].price);
        }
        DisplaySkinButtons();
        DisplaySkinShop();
    }

    /// <summary>
    /// Passes the left card's index to SwitchSkin. The wrap matches DisplaySkinShop, so it names
    /// the skin shown there; nothing is redrawn afterward.
    /// </summary>
    public void EquipN1Skin()
    {
        int t1 = skinId - 1;
        if (t1 < 0)
        {
            t1 = skins.Count - 1;
        }

        PlayerPrefsManager.SwitchSkin(t1);
    }

    /// <summary>
    /// Middle card; skinId is passed through unchanged.
    /// </summary>
    public void EquipN2Skin()
    {
        int t1 = skinId;

        PlayerPrefsManager.SwitchSkin(t1);
    }

    /// <summary>
    /// Right card, wrapping past the end of skins to 0.
    /// </summary>
    public void EquipN3Skin()
    {
        int t1 = skinId + 1;

        if (t1 >= skins.Count)
        {
            t1 = 0;
        }

        PlayerPrefsManager.SwitchSkin(t1);
    }

    /// <summary>
    /// Counts owned entries of unlockables and triggers at most one of the three count achievements
    /// per call, highest tier first. Example: with 12 of 20 owned and none achieved,
    /// ACHIEVEMENT_10_SHOP fires; ACHIEVEMENT_5_SHOP waits for a later call because the else-if
    /// chain stops at the first match.
    /// </summary>
    public void CheckAchievements()
    {
        int itemCounts = 0;

        for (int i = 0; i < unlockables.Count; i++)
        {
            if (PlayerPrefsManager.IsItemUnlocked(i))
            {
                itemCounts++;
            }
        }

        // If everything is owned but ACHIEVEMENT_ALL_SHOP is already set, the chain falls through
        // to the 10 and 5 checks.
        if (itemCounts == unlockables.Count && !Client.Instance.Achievements.Find("ACHIEVEMENT_ALL_SHOP").State)
        {
            Client.Instance.Achievements.Trigger("ACHIEVEMENT_ALL_SHOP", true);
        }
        else if (itemCounts >= 10 && !Client.Instance.Achievements.Find("ACHIEVEMENT_10_SHOP").State)
        {
            Client.Instance.Achievements.Trigger("ACHIEVEMENT_10_SHOP", true);
        }
        else if (itemCounts >= 5 && !Client.Instance.Achievements.Find("ACHIEVEMENT_5_SHOP").State)
        {
            Client.Instance.Achievements.Trigger("ACHIEVEMENT_5_SHOP", true);
        }

        // Independent of the chain above, so it can fire on the same call as a count achievement.
        if (PlayerPrefsManager.IsItemUnlocked(14) && !Client.Instance.Achievements.Find("ACHIEVEMENT_ALLSTATSUP").State)
        {
            Client.Instance.Achievements.Trigger("ACHIEVEMENT_ALLSTATSUP", true);
        }
    }

    /// <summary>
    /// Resets the open tab's index to 1, redraws its cards and buttons, and shows only its frame.
    /// Tab changes and both shortcuts call it, so it also serves as a full refresh of the open tab.
    /// </summary>
    public void SwitchShop()
    {
        if (shopState == 0)
        {
            id = 1;
            DisplayShop();
            DisplayButtons();

            frames[0].SetActive(true);
            frames[1].SetActive(false);
            frames[2].SetActive(false);
        }
        else if (shopState == 1)
        {
            passiveId = 1;
            DisplayPassiveButtons();
            DisplayPassiveShop();

            frames[0].SetActive(false);
            frames[1].SetActive(true);
            frames[2].SetActive(false);
        }
        else if (shopState == 2)
        {
            skinId = 1;
            DisplaySkinButtons();
            DisplaySkinShop();

            frames[0].SetActive(false);
            frames[1].SetActive(false);
            frames[2].SetActive(true);
        }
    }

    /// <summary>
    /// Current middle index of the passive carousel, for other components.
    /// </summary>
    public int GetPassiveID()
    {
        return passiveId;
    }

    /// <summary>
    /// Size of the passive catalogue, the bound that passiveId wraps within.
    /// </summary>
    public int GetPassiveUnlockablesCount()
    {
        return passiveUnlockables.Count;
    }
}
