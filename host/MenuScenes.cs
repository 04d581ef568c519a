/*
 * Builds each menu scene from code: every public method is one scene's builder. Most builders
 * start with Menu, which adds the Steam start-up object, the audio, the MenuDestroyer and a fresh
 * MenuHandler. Each builder then creates Texts, Buttons and Sliders through the small helpers at
 * the bottom and wires them into the fields of the scene's own component, such as Shop, Help or
 * GameOver. Buttons get closures that call into that component or into the MenuHandler. The array
 * stored in menu.menuButtons fixes which buttons the MenuHandler is given, and in what order.
 * Loading is the one builder that skips Menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The menu scenes. Objects are named as a user sees them: buttons by what they do, each with a
/// label Text of the same name, texts by what they show.
/// </summary>
public static class MenuScenes
{
    /// <summary>
    /// AudioManagement.sounds: MenuHandler.ChangeMusic treats entries 0, 1 and 30 to 32 as music.
    /// </summary>
    static readonly string[] soundNames = {
        "Menu", "In_Game_Loop",
        "Clic", "Shield_Hit", "RocketExplo", "Hit", "Enemy_Explo", "Shield_Down", "Overcharge",
        "Overcharge_Ready", "Item", "Bonus", "Level_Up", "Countdown", "Go", "Boss_Zorg", "Boss_Occam",
        "Boss_Veno", "Boss_Apex", "Boss_Lux", "Boss_Nox", "Boss_Explosion", "Repair", "Credits",
        "Life_Up", "Combo", "Warning", "Game_Over", "Pause", "Laser",
        "In_Game_Loop_2", "In_Game_Loop_3", "In_Game_Loop_4"
    };

    /// <summary>
    /// Play comes first and Quit last in the array handed to the MenuHandler. The Play button is
    /// labelled "Endless". Story runs StartStory before it loads StoryZorg, the first story level.
    /// </summary>
    public static void MainMenu()
    {
        MenuHandler menu = Menu();
        menu.menuButtons = new[] {
            MakeButton("Play", "Endless", menu.Play),
            MakeButton("Story", "Story", () => { menu.StartStory(); menu.GoToScene("StoryZorg"); }),
            GoTo(menu, "Tutorial"),
            GoTo(menu, "Shop"),
            GoTo(menu, "Options"),
            GoTo(menu, "Help"),
            GoTo(menu, "Stats"),
            GoTo(menu, "Highscores"),
            GoTo(menu, "Leaderboard"),
            GoTo(menu, "LevelSelection"),
            MakeButton("Quit", "Quit", menu.Quit)
        };
    }

    public static void Shop()
    {
        MenuHandler menu = Menu();
        Shop shop = new GameObject("Shop").AddComponent<Shop>();
        // Copies: Shop.Start appends the unlocked boss skins to its skins list.
        shop.unlockables = new List<Item>(ItemPrefabs.Upgrades);
        shop.passiveUnlockables = new List<Item>(ItemPrefabs.Perks);
        shop.skins = new List<Item>(ItemPrefabs.Skins);
        shop.unlockablesSkins = new List<Item>(ItemPrefabs.BossSkins);
        // creditsText starts empty.
        shop.creditsText = MakeText("Credits", "");
        // One frame per tab, in the order Upgrades, Perks, Skins; all three objects are named
        // "Tab".
        shop.frames = new[] { Frame("Upgrades"), Frame("Perks"), Frame("Skins") };

        // The three cards, left to right.
        Image[] logos = new Image[3];
        Text[][] cardTexts = new Text[3][];
        GameObject[][] locks = new GameObject[3][];
        // For each card k from 0 to 2, this makes a logo, three Texts (name, description, price)
        // and five state objects. Every name carries the card number, so card 1's texts are
        // "Name1", "Description1" and "Price1".
        for (int k = 0; k < 3; k++)
        {
            logos[k] = new GameObject("Logo" + k).AddComponent<Image>();
            cardTexts[k] = new[] { MakeText("Name" + k, ""), MakeText("Description" + k, ""), MakeText("Price" + k, "") };
            // Shop's lock states: locked, owned (two marks), affordable, too expensive.
            locks[k] = new[] { State(k, "Locked"), State(k, "Owned"), State(k, ""), State(k, "Affordable"), State(k, "Too expensive") };
        }
        // Index k of each array goes to the Shop field numbered k + 1: logos[0] becomes logo1, and
        // locks[2] becomes lock3.
        shop.logo1 = logos[0];
        shop.logo2 = logos[1];
        shop.logo3 = logos[2];
        shop.name1 = cardTexts[0][0];
        shop.name2 = cardTexts[1][0];
        shop.name3 = cardTexts[2][0];
        shop.description1 = cardTexts[0][1];
        shop.description2 = cardTexts[1][1];
        shop.description3 = cardTexts[2][1];
        shop.price1 = cardTexts[0][2];
        shop.price2 = cardTexts[1][2];
        shop.price3 = cardTexts[2][2];
        shop.lock1 = locks[0];
        shop.lock2 = locks[1];
        shop.lock3 = locks[2];

        // Each tab shows its own buy buttons under a card, so the name tells the card.
        Button[] perkButtons = {
            MakeButton("Buy0", "Buy", shop.UnlockPassiveN1Item),
            MakeButton("Buy1", "Buy", shop.UnlockPassiveN2Item),
            MakeButton("Buy2", "Buy", shop.UnlockPassiveN3Item)
        };
        for (int k = 0; k < 3; k++)
        {
            // modif is k - 1, so Buy0, Buy1 and Buy2 on the Perks tab get -1, 0 and 1.
            perkButtons[k].gameObject.AddComponent<PassiveShopLock>().modif = k - 1;
        }
        // Order of buyButtons: indexes 0 to 2 buy upgrades and 3 and 4 are the first two perk
        // buttons. Indexes 5 to 7 buy skins, 8 to 10 equip skins, and 11 is the third perk button.
        // Names such as "Buy0" repeat, once per tab.
        shop.buyButtons = new[] {
            MakeButton("Buy0", "Buy", shop.UnlockN1Item).gameObject,
            MakeButton("Buy1", "Buy", shop.UnlockN2Item).gameObject,
            MakeButton("Buy2", "Buy", shop.UnlockN3Item).gameObject,
            perkButtons[0].gameObject,
            perkButtons[1].gameObject,
            MakeButton("Buy0", "Buy", shop.UnlockN1SkinItem).gameObject,
            MakeButton("Buy1", "Buy", shop.UnlockN2SkinItem).gameObject,
            MakeButton("Buy2", "Buy", shop.UnlockN3SkinItem).gameObject,
            MakeButton("Equip0", "Equip", shop.EquipN1Skin).gameObject,
            MakeButton("Equip1", "Equip", shop.EquipN2Skin).gameObject,
            MakeButton("Equip2", "Equip", shop.EquipN3Skin).gameObject,
            perkButtons[2].gameObject
        };
        // The names and labels run in opposite directions: "Up" is labelled Next and runs shop.Up,
        // and "Down" is labelled Previous and runs shop.Down.
        menu.menuButtons = new[] {
            MakeButton("Up", "Next", shop.Up),
            MakeButton("Down", "Previous", shop.Down),
            MakeButton("Back", "Back", shop.Back)
        };
    }

    public static void Help()
    {
        MenuHandler menu = Menu();
        Help help = new GameObject("Help").AddComponent<Help>();
        // The five pages are Texts all named "Page", stored as GameObjects in page order, so
        // images[0] is page 1/5.
        help.images = new[] {
            MakeText("Page", "1/5 Move the ship with the stick; its guns fire on their own.").gameObject,
            MakeText("Page", "2/5 Every kill adds to the combo; keep killing before the chain runs out.").gameObject,
            MakeText("Page", "3/5 Level up to choose an item: fly over it and press Fire2.").gameObject,
            MakeText("Page", "4/5 A full overcharge gauge: Fire2 blasts around the ship, but breaks it and spends its bonus.").gameObject,
            MakeText("Page", "5/5 Runs earn credits: spend them in the shop.").gameObject
        };
        // The arrow buttons stay out of menuButtons. Only Back is in it, and help.b is that same
        // Button.
        MakeButton("Previous", "<", help.SwitchLeft);
        MakeButton("Next", ">", help.SwitchRight);
        help.b = ToMenu(menu, "Back");
        menu.menuButtons = new[] { help.b };
    }

    public static void Stats()
    {
        MenuHandler menu = Menu();
        Stats stats = new GameObject("Stats").AddComponent<Stats>();
        string[] names = { "GamesPlayed", "EnemiesKilled", "BossesKilled", "BossRecord", "Recons", "MaxRecons",
            "MaxReconsLife", "CreditsEarned", "ItemsCollected", "BonusesCollected", "MaxCombo", "MaxDifficulty" };
        // stats.stats gets one empty Text per name, 12 in all, at that name's position:
        // stats.stats[0] is "GamesPlayed" and stats.stats[11] is "MaxDifficulty".
        stats.stats = new Text[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            stats.stats[i] = MakeText(names[i], "");
        }
        menu.menuButtons = new[] { ToMenu(menu, "Back") };
    }

    public static void Highscores()
    {
        MenuHandler menu = Menu();
        GameObject board = new GameObject("Highscores");
        // The display and the Highscores component share one object. The ten row Texts from Rows
        // are all named "Highscore".
        DisplayHighscores display = board.AddComponent<DisplayHighscores>();
        board.AddComponent<Highscores>();
        display.highscoreFields = Rows("Highscore");
        menu.menuButtons = new[] { ToMenu(menu, "Back") };
    }

    public static void LevelSelection()
    {
        MenuHandler menu = Menu();
        LevelSelectionScreen screen = new GameObject("LevelSelection").AddComponent<LevelSelectionScreen>();
        // The start level of each bonus type, in the HUD's column order.
        string[] names = { "Speed", "BaseShot", "FireRate", "Damage", "MultiShot", "Combo", "Shield" };
        screen.levels = new Text[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // The for variable i is one variable shared by every pass, so lambdas that read it
            // after the loop would all see 7. slot is a fresh copy on each pass, so the "+" beside
            // "Combo" calls AddLevel(5).
            int slot = i;
            screen.levels[i] = MakeText(names[i], "");
            MakeButton(names[i] + "+", "+", () => screen.AddLevel(slot));
            MakeButton(names[i] + "-", "-", () => screen.DecreaseLevel(slot));
        }
        // Max and Reset, like the + and - buttons, stay out of menuButtons, which holds only Back.
        MakeButton("Max", "Max", screen.Max);
        MakeButton("Reset", "Reset", screen.ResetLevels);
        menu.menuButtons = new[] { ToMenu(menu, "Back") };
    }

    public static void Loading()
    {
        // No MenuHandler or audio is added here. The scene holds only the Loading component, aimed
        // at TestSelravex (the endless scene), and a "Loading..." Text.
        new GameObject("Loading").AddComponent<Loading>().sceneName = "TestSelravex";
        MakeText("Loading", "Loading...");
    }

    /// <summary>
    /// Build index 7: MenuHandler moves through its buttons with Vertical and goes back on Cancel.
    /// </summary>
    public static void Options()
    {
        MenuHandler menu = Menu();
        // MakeSlider drops the slider's new value, so ChangeMusic and ChangeSFX are called with no
        // argument. The sliders themselves are kept on the MenuHandler in musicSlider and
        // effectsSlider.
        menu.musicSlider = MakeSlider("Music", "Music volume", menu.ChangeMusic);
        menu.effectsSlider = MakeSlider("Effects", "Effects volume", menu.ChangeSFX);
        OptionsMusic music = new GameObject("OptionsMusic").AddComponent<OptionsMusic>();
        // combatTheme starts empty. The ThemeLeft and ThemeRight buttons below call music.Left and
        // music.Right.
        music.combatTheme = MakeText("CombatTheme", "");
        // This button only calls menu.Warning. The actual reset, ResetShop, is wired to the
        // confirm button inside the Warning group.
        Button reset = MakeButton("ResetShop", "Reset shop", menu.Warning);
        // The Warning object holds the warning text and the confirm and cancel buttons as
        // children. Those two buttons are also listed in menuButtons.
        menu.warning = new GameObject("Warning");
        Parent(MakeText("WarningText", "Reset the shop? Every purchase will be lost.").gameObject, menu.warning);
        Button confirm = MakeButton("ConfirmReset", "Reset", menu.ResetShop);
        Button cancel = MakeButton("CancelReset", "Cancel", menu.NotReset);
        Parent(confirm.gameObject, menu.warning);
        Parent(cancel.gameObject, menu.warning);
        // Order given to the MenuHandler: theme left, theme right, reset, confirm, cancel, unlock
        // everything, back.
        menu.menuButtons = new[] {
            MakeButton("ThemeLeft", "<", music.Left),
            MakeButton("ThemeRight", ">", music.Right),
            reset,
            confirm,
            cancel,
            MakeButton("UnlockEverything", "Unlock everything", menu.UnlockEverything),
            ToMenu(menu, "Back")
        };
    }

    /// <summary>
    /// The ScoreKeeper is the one the run left; a scene started on its own gets an empty one.
    /// </summary>
    public static void GameOver()
    {
        MenuHandler menu = Menu();
        GameParts.Keeper();
        GameOver over = new GameObject("GameOver").AddComponent<GameOver>();
        over.gameOverText = MakeText("Score", "");
        over.creditsText = MakeText("Credits", "");
        MakeText("Prompt", "Type your name, then Save.");
        // The InputField's text.
        over.t = MakeText("Name", "");
        // Restart runs menu.PlayGameOver, and Menu reaches MainMenu through GoToSceneGameOver
        // rather than GoToScene.
        over.restartButton = MakeButton("Restart", "Restart", menu.PlayGameOver);
        over.menuButton = MakeButton("Menu", "Menu", () => menu.GoToSceneGameOver("MainMenu"));
        // A run saves one highscore: Save is spent once clicked.
        Button save = null;
        // save is declared first because C# rejects a lambda that reads a local inside that
        // local's own initializer. By the time a click runs the lambda, save already holds the
        // button.
        save = MakeButton("Save", "Save", () => { over.SaveScore(); save.interactable = false; });
        // GameOver's Horizontal navigation runs left to right.
        menu.menuButtons = new[] { over.restartButton, save, over.menuButton };
    }

    /// <summary>
    /// The Steam leaderboard (LeaderboardLeft/Right switch the view), and the developers' test post.
    /// </summary>
    public static void Leaderboard()
    {
        MenuHandler menu = Menu();
        StLeaderboard board = new GameObject("Leaderboard").AddComponent<StLeaderboard>();
        // Three view Texts, all named "View", in the order Global, Around me, Friends. namesTmp
        // gets ten rows named "Entry".
        board.frames = new[] { MakeText("View", "Global").gameObject, MakeText("View", "Around me").gameObject, MakeText("View", "Friends").gameObject };
        board.namesTmp = Rows("Entry");
        // The TestLeaderboard object is created here and not referenced again in this method.
        new GameObject("TestLeaderboard").AddComponent<TestLeaderboard>();
        menu.menuButtons = new[] { ToMenu(menu, "Back") };
    }

    /// <summary>
    /// Keeps the dead story player, whose lives UseContinue restores.
    /// </summary>
    public static void Continue()
    {
        MenuHandler menu = Menu();
        // The flag is set on the MenuHandler before any button exists. The second button is a
        // ToMenu named "Menu", so it loads MainMenu.
        menu.continueScreen = true;
        MakeText("Title", "Continue?");
        menu.menuButtons = new[] { MakeButton("Continue", "Continue", menu.UseContinue), ToMenu(menu, "Menu") };
    }

    /// <summary>
    /// StoryLose and TutoLose: retry (StartStory refills the continues, the tutorial ignores
    /// them) or back to the menu.
    /// </summary>
    public static void Lose(string retryScene)
    {
        MenuHandler menu = Menu();
        MakeText("Title", "Game over");
        // The Retry closure captures retryScene, so StoryLose reloads StoryZorg and TutoLose
        // reloads Tutorial. Both run StartStory first.
        menu.menuButtons = new[] {
            MakeButton("Retry", "Retry", () => { menu.StartStory(); menu.GoToScene(retryScene); }),
            ToMenu(menu, "Menu")
        };
    }

    /// <summary>
    /// Every menu's base: the Steam start-up (a copy met again removes itself), the sounds, the
    /// MenuDestroyer and the MenuHandler.
    /// </summary>
    static MenuHandler Menu()
    {
        // A new SteamStartup object is added on every menu load.
        new GameObject("SteamStartup").AddComponent<SteamStartup>();
        AddAudio();
        GameParts.MenuDestroyer();
        return new GameObject("MenuHandler").AddComponent<MenuHandler>();
    }

    /// <summary>
    /// An AudioManagement with every sound of the game; each clip bears its sound's name.
    /// </summary>
    public static AudioManagement AddAudio()
    {
        AudioManagement audio = new GameObject("AudioManagement").AddComponent<AudioManagement>();
        // One Sound per name, in soundNames order, so sounds[i] is named soundNames[i]. Each clip
        // is a new AudioClip named after its sound, at volume 1.
        audio.sounds = new AudioManagement.Sound[soundNames.Length];
        for (int i = 0; i < soundNames.Length; i++)
        {
            audio.sounds[i] = new AudioManagement.Sound { name = soundNames[i], clip = new AudioClip(soundNames[i]), volume = 1 };
        }
        return audio;
    }

    /// <summary>
    /// The scene string serves as object name, label and target: GoTo(menu, "Shop") makes a "Shop"
    /// button that loads Shop.
    /// </summary>
    static Button GoTo(MenuHandler menu, string scene)
    {
        return MakeButton(scene, scene, () => menu.GoToScene(scene));
    }

    /// <summary>
    /// name only names and labels the button; the button always loads MainMenu.
    /// </summary>
    static Button ToMenu(MenuHandler menu, string name)
    {
        return MakeButton(name, name, () => menu.GoToScene("MainMenu"));
    }

    /// <summary>
    /// Every button gets its click listener and a child Text with the button's own name, holding
    /// the label.
    /// </summary>
    static Button MakeButton(string name, string label, UnityAction onClick)
    {
        Button button = new GameObject(name).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        Parent(MakeText(name, label).gameObject, button.gameObject);
        return button;
    }

    static Text MakeText(string name, string text)
    {
        Text t = new GameObject(name).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// The float the slider passes is dropped, since onChange takes no argument.
    /// </summary>
    static Slider MakeSlider(string name, string label, UnityAction onChange)
    {
        Slider slider = new GameObject(name).AddComponent<Slider>();
        slider.onValueChanged.AddListener(value => onChange());
        Parent(MakeText(name, label).gameObject, slider.gameObject);
        return slider;
    }

    /// <summary>
    /// Frame and State only make Texts. Every frame is named "Tab", and all five states of a card
    /// share the name "State" plus the card number.
    /// </summary>
    static GameObject Frame(string tab)
    {
        return MakeText("Tab", tab).gameObject;
    }

    static GameObject State(int card, string state)
    {
        return MakeText("State" + card, state).gameObject;
    }

    /// <summary>
    /// Always makes ten Texts, all with the same name and empty text.
    /// </summary>
    static Text[] Rows(string name)
    {
        Text[] rows = new Text[10];
        for (int i = 0; i < rows.Length; i++)
        {
            rows[i] = MakeText(name, "");
        }
        return rows;
    }

    /// <summary>
    /// With worldPositionStays false, the child keeps its local position, rotation and scale under
    /// the new parent instead of keeping its world ones.
    /// </summary>
    static void Parent(GameObject child, GameObject parent)
    {
        child.transform.SetParent(parent.transform, false);
    }
}
