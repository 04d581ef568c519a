/*
 * Keeps the game's persistent settings, shop unlocks, statistics and progress in Unity PlayerPrefs
 * through static methods, so callers never build key strings themselves. Initialization applies
 * defaults in two blocks. Each block is guarded by its own flag, which it stores as 1 when it
 * finishes. Getters return raw stored values, and a missing key reads as 0. Most setters save at
 * once, but the statistics counters only write and depend on a later Save. Kill counts and the
 * endless-mode unlock trigger Steam achievements through the Facepunch.Steamworks client, which
 * checks each achievement's State first.
 */
using UnityEngine;

public class PlayerPrefsManager : MonoBehaviour
{
    /// <summary>
    /// Loop bounds for ResetShop and UnlockEverything. Those methods touch only item ids 0 to 40,
    /// passive item ids 0 to 10 and skin item ids 0 to 7.
    /// </summary>
    const int itemNumber = 41;
    const int passiveItemNumber = 11;
    const int skinItemNumber = 8;

    const string ENDLESS_MODE_UNLOCKED_KEY = "endless_mode_unlocked";
    const string CREDITS_KEYS = "credits";
    const string ROCKET_KEY = "rocket";
    const string LASER_KEY = "laser";
    /// <summary>
    /// Prefix keys: the numeric id is appended, so item 7 is stored under "item_7". Every key
    /// ending in an underscore follows the same pattern.
    /// </summary>
    const string ITEM_KEY = "item_";
    const string PASSIVE_ITEM_KEY = "passive_item_";
    const string SKIN_ITEM_KEY = "skin_item_";
    const string MUSIC_KEY = "music";
    const string SFX_KEY = "sfx";
    const string ENEMY_KILL_KEY = "enemy_kill";
    const string FIRST_LAUNCH_KEY = "first_launch";
    const string CREDITS_MULTIPLIER_KEY = "credits_multiplier";
    const string GAMES_PLAYED_KEY = "games_played";
    const string BOSS_KILLED_KEY = "boss_killed";
    const string BOSS_KILLED_SAME_GAME_KEY = "boss_killed_same_game";
    const string TOTAL_RECONS_KEY = "total_recons";
    const string MAX_RECONS_KEY = "max_recons";
    const string MAX_RECONS_LIFE_KEY = "max_recons_life";
    const string CREDITS_EARNED_KEY = "credits_earned";
    const string ITEMS_COLLECTED_KEY = "items_collected";
    const string BONUS_COLLECTED_KEY = "bonus_collected";
    const string COMBO_MAX_KEY = "combo_max";
    const string DIFFICULTY_MAX_KEY = "difficulty_max";
    const string FIRST_LAUNCH_MAJ2_KEY = "first_launch_maj2";
    const string SKIN_EQUIPPED_KEY = "skin_equipped";
    const string BOSS_UNLOCKED_KEY = "boss_unlocked_";
    /// <summary>
    /// These keys are separate from the skin_item_ keys. ResetShop and UnlockEverything change only
    /// the skin_item_ set, and UnlockSkin changes only this set.
    /// </summary>
    const string SKIN_UNLOCKED_KEY = "skin_unlocked_";
    const string COMBO_MIN_BOSS_KEY = "combo_min_boss";
    const string ENDLESS_LIVES_KEY = "endless_lives";
    const string STORY_LIVES_KEY = "story_lives";
    const string SAME_BONUS_COMBO_KEY = "same_bonus_combo";
    /// <summary>
    /// Start level per index, cycled through 0 to 5 by AddTestStartLevel and
    /// DecreaseTestStartLevel.
    /// </summary>
    const string TEST_START_LEVEL_KEY = "test_start_level_";
    const string TOTAL_CONTINUES_KEY = "total_continues";
    const string CONTINUES_KEY = "continues";
    const string CURRENT_STORY_LEVEL_KEY = "current_story_key";
    const string COMBAT_MUSIC_KEY = "combat_music";

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Can be called on every start. Each block runs only while its flag reads 0 or less, which is
    /// the case when the key was never written, and it sets the flag to 1 at its end.
    /// </summary>
    public static void Initialization() {
        if(PlayerPrefs.GetInt(FIRST_LAUNCH_KEY) <= 0) {
            // Passing 0 keeps SetUnlockEndlessMode from querying or triggering the endless
            // achievement.
            SetUnlockEndlessMode(0);
            SetDefaultCredits();
            ResetShop();
            SetMusic(0.1f);
            SetSFX(1f);
            PlayerPrefs.SetInt(ENEMY_KILL_KEY, 0);
            PlayerPrefs.SetInt(FIRST_LAUNCH_KEY, 1);
        }
        // This block does not depend on the first flag. A profile that already has first_launch
        // set still gets its statistics zeroed once, while this flag is unset.
        if(PlayerPrefs.GetInt(FIRST_LAUNCH_MAJ2_KEY) <= 0) {
            PlayerPrefs.SetInt(GAMES_PLAYED_KEY, 0);
            PlayerPrefs.SetInt(BOSS_KILLED_KEY, 0);
            PlayerPrefs.SetInt(BOSS_KILLED_SAME_GAME_KEY, 0);
            PlayerPrefs.SetInt(TOTAL_RECONS_KEY, 0);
            PlayerPrefs.SetInt(MAX_RECONS_KEY, 0);
            PlayerPrefs.SetInt(MAX_RECONS_LIFE_KEY, 0);
            PlayerPrefs.SetInt(CREDITS_EARNED_KEY, 0);
            PlayerPrefs.SetInt(BONUS_COLLECTED_KEY, 0);
            PlayerPrefs.SetInt(ITEMS_COLLECTED_KEY, 0);
            PlayerPrefs.SetInt(COMBO_MAX_KEY, 0);
            PlayerPrefs.SetInt(DIFFICULTY_MAX_KEY, 0);
            PlayerPrefs.SetInt(FIRST_LAUNCH_MAJ2_KEY, 1);
        }
    }

    /// <summary>
    /// Each threshold is checked on its own, so a kill count past several thresholds gets all the
    /// matching achievements in one call. For example, 150000 kills triggers the 100000, 10000 and
    /// 1000 achievements but not the 1000000 one.
    /// </summary>
    public static void TriggerAchievements() {
        int enemyKills = PlayerPrefs.GetInt(ENEMY_KILL_KEY);
        if(enemyKills >= 1000000) {
            if(!Facepunch.Steamworks.Client.Instance.Achievements.Find("ACHIEVEMENT_1000000_ENEMIES").State) {
                Facepunch.Steamworks.Client.Instance.Achievements.Trigger("ACHIEVEMENT_1000000_ENEMIES", true);
            }
        }
        if(enemyKills >= 100000) {
            if(!Facepunch.Steamworks.Client.Instance.Achievements.Find("ACHIEVEMENT_100000_ENEMIES").State) {
                Facepunch.Steamworks.Client.Instance.Achievements.Trigger("ACHIEVEMENT_100000_ENEMIES", true);
            }
        }
        if(enemyKills >= 10000) {
            if(!Facepunch.Steamworks.Client.Instance.Achievements.Find("ACHIEVEMENT_10000_ENEMIES").State) {
                Facepunch.Steamworks.Client.Instance.Achievements.Trigger("ACHIEVEMENT_10000_ENEMIES", true);
            }
        }
        if(enemyKills >= 1000) {
            if(!Facepunch.Steamworks.Client.Instance.Achievements.Find("ACHIEVEMENT_1000_ENEMIES").State) {
                Facepunch.Steamworks.Client.Instance.Achievements.Trigger("ACHIEVEMENT_1000_ENEMIES", true);
            }
        }
    }

    /// <summary>
    /// The value is written and saved before Steam is queried. The achievement fires only for a
    /// positive value and only when it is not already achieved.
    /// </summary>
    public static void SetUnlockEndlessMode(int i) {
        PlayerPrefs.SetInt(ENDLESS_MODE_UNLOCKED_KEY, i);
        PlayerPrefs.Save();
        if(i > 0) {
            if(!Facepunch.Steamworks.Client.Instance.Achievements.Find("ACHIEVEMENT_ENDLESS").State) {
                Facepunch.Steamworks.Client.Instance.Achievements.Trigger("ACHIEVEMENT_ENDLESS", true);
            }
        }
    }

    /// <summary>
    /// Any positive stored value counts as unlocked; a missing key reads 0 and so counts as locked.
    /// </summary>
    public static bool IsEndlessModeUnlocked() {
        if(PlayerPrefs.GetInt(ENDLESS_MODE_UNLOCKED_KEY) > 0) {
            return true;
        }
        return false;
    }

    public static void SetDefaultCredits() {
        PlayerPrefs.SetInt(CREDITS_KEYS, 0);
    }

    /// <summary>
    /// The balance is capped at 1000000000: with 999999990 credits, gaining 50 stores 1000000000.
    /// StoreCreditsStats still receives the full c, not the amount actually added.
    /// </summary>
    public static void GainCredits(int c) {
        int credits = PlayerPrefs.GetInt(CREDITS_KEYS) + c;
		if(credits >= 1000000000) {
			PlayerPrefs.SetInt (CREDITS_KEYS, 1000000000);	
		} else {
			PlayerPrefs.SetInt (CREDITS_KEYS, credits);
		}
        StoreCreditsStats(c);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The balance never goes below 0: with 30 credits, losing 50 stores 0. The lifetime
    /// credits_earned total is not changed.
    /// </summary>
    public static void LoseCredits(int c) {
        int credits = PlayerPrefs.GetInt(CREDITS_KEYS) - c;
        if(credits <= 0) {
            credits = 0;
        }
        PlayerPrefs.SetInt(CREDITS_KEYS, credits);
        PlayerPrefs.Save();
    }

    public static int GetCredits() {
        return PlayerPrefs.GetInt(CREDITS_KEYS);
    }

    /// <summary>
    /// Rocket and laser each use a single key, and any positive value means unlocked.
    /// </summary>
    public static void SetRocket(int i) {
        PlayerPrefs.SetInt(ROCKET_KEY, i);
        PlayerPrefs.Save();
    }
    public static bool IsRocketUnlocked() {
        if(PlayerPrefs.GetInt(ROCKET_KEY) > 0) {
            return true;
        }
        return false;
    }
    public static void SetLaser(int i) {
        PlayerPrefs.SetInt(LASER_KEY, i);
        PlayerPrefs.Save();
    }
    public static bool IsLaserUnlocked() {
        if(PlayerPrefs.GetInt(LASER_KEY) > 0) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each call saves, so ResetShop and UnlockEverything perform one Save per id they write.
    /// </summary>
    public static void SetItem(int id, int i) {
        PlayerPrefs.SetInt(ITEM_KEY + id.ToString(), i);
        PlayerPrefs.Save();
    }

    public static bool IsItemUnlocked(int id) {
        if(PlayerPrefs.GetInt(ITEM_KEY + id.ToString()) > 0) {
            return true;
        }
        return false;
    }

    public static void SetPassiveItem(int id, int i) {
        PlayerPrefs.SetInt(PASSIVE_ITEM_KEY + id.ToString(), i);
        PlayerPrefs.Save();
    }

    public static bool IsPassiveItemUnlocked(int id) {
        if(PlayerPrefs.GetInt(PASSIVE_ITEM_KEY + id.ToString()) > 0) {
            return true;
        }
        return false;
    }

    public static void SetSkinItem(int id, int i) {
        PlayerPrefs.SetInt(SKIN_ITEM_KEY + id.ToString(), i);
        PlayerPrefs.Save();
    }

    public static bool IsSkinItemUnlocked(int id) {
        if(PlayerPrefs.GetInt(SKIN_ITEM_KEY + id.ToString()) > 0) {
            return true;
        }
        return false;
    }

    //Reset the shop
    public static void ResetShop() {
        // Writes 0 for the rocket, the laser and every item, passive item and skin item id, then
        // equips skin 0. Credits, statistics, endless mode and the skin_unlocked_ keys keep their
        // values.
        SetRocket(0);
        SetLaser(0);
        for(int k = 0; k < itemNumber; k++) {
            SetItem(k, 0);
        }
        for(int k = 0; k < passiveItemNumber; k++) {
            SetPassiveItem(k, 0);
        }
        for(int k = 0; k < skinItemNumber; k++) {
            SetSkinItem(k, 0);
        }
        SwitchSkin(0);
        PlayerPrefs.Save();
    }

    //Unlock Everything
    public static void UnlockEverything() {
        // Writes 1 wherever ResetShop writes 0, and also unlocks endless mode, which may trigger
        // its achievement. The equipped skin stays as it is.
        SetRocket(1);
        SetLaser(1);
        for(int k = 0; k < itemNumber; k++) {
            SetItem(k, 1);
        }
        for(int k = 0; k < passiveItemNumber; k++) {
            SetPassiveItem(k, 1);
        }
        for(int k = 0; k < skinItemNumber; k++) {
            SetSkinItem(k, 1);
        }
        SetUnlockEndlessMode(1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// SFX volume is stored as a float; Initialization and DefaultSetup use 1 as its default.
    /// </summary>
    public static void SetSFX(float f) {
        PlayerPrefs.SetFloat(SFX_KEY, f);
        PlayerPrefs.Save();
    }

    public static float GetSFX() {
        return PlayerPrefs.GetFloat(SFX_KEY);
    }

    public static void SetMusic(float f) {
        PlayerPrefs.SetFloat(MUSIC_KEY, f);
        PlayerPrefs.Save();
    }

    public static float GetMusic() {
        return PlayerPrefs.GetFloat(MUSIC_KEY);
    }

    /// <summary>
    /// Restores a volume that is missing or not positive. A music level set to 0 comes back as 0.1
    /// on the next call, and an SFX level of 0 comes back as 1.
    /// </summary>
    public static void DefaultSetup() {
        if(!PlayerPrefs.HasKey(MUSIC_KEY) || GetMusic() <= 0) {
            SetMusic(0.1f);
        }
        if(!PlayerPrefs.HasKey(SFX_KEY) || GetSFX() <= 0) {
            SetSFX(1f);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The else-if chain fires at most one achievement per kill: the highest threshold reached
    /// whose achievement is not yet set. At 10000 kills with that achievement unset, only the 10000
    /// achievement triggers. Below 1000 kills, Steam is never queried because the first condition
    /// fails first.
    /// </summary>
    public static void KillEnemy() {
        int kill = PlayerPrefs.GetInt(ENEMY_KILL_KEY) + 1;
        PlayerPrefs.SetInt(ENEMY_KILL_KEY, kill);
        if(kill >= 1000000 && !Facepunch.Steamworks.Client.Instance.Achievements.Find("ACHIEVEMENT_1000000_ENEMIES").State) {
            Facepunch.Steamworks.Client.Instance.Achievements.Trigger("ACHIEVEMENT_1000000_ENEMIES", true);
        } else if(kill >= 100000 && !Facepunch.Steamworks.Client.Instance.Achievements.Find("ACHIEVEMENT_100000_ENEMIES").State) {
            Facepunch.Steamworks.Client.Instance.Achievements.Trigger("ACHIEVEMENT_100000_ENEMIES", true);
        } else if(kill >= 10000 && !Facepunch.Steamworks.Client.Instance.Achievements.Find("ACHIEVEMENT_10000_ENEMIES").State) {
            Facepunch.Steamworks.Client.Instance.Achievements.Trigger("ACHIEVEMENT_10000_ENEMIES", true);
        } else if(kill >= 1000 && !Facepunch.Steamworks.Client.Instance.Achievements.Find("ACHIEVEMENT_1000_ENEMIES").State) {
            Facepunch.Steamworks.Client.Instance.Achievements.Trigger("ACHIEVEMENT_1000_ENEMIES", true);
        }
        PlayerPrefs.Save();
    }

    public static int GetEnemyKilled() {
        return PlayerPrefs.GetInt(ENEMY_KILL_KEY);
    }

    /// <summary>
    /// Not saved here; the value persists only when a later Save runs.
    /// </summary>
    public static void SetCreditsMultiplier(float m) {
        PlayerPrefs.SetFloat(CREDITS_MULTIPLIER_KEY, m);
    }

    public static float GetCreditsMultiplier() {
        return PlayerPrefs.GetFloat(CREDITS_MULTIPLIER_KEY);
    }

    public static int GetGamesPlayed() {
        return PlayerPrefs.GetInt(GAMES_PLAYED_KEY);
    }

    /// <summary>
    /// The counters from here down to CollectBonus only write their key and do not call Save.
    /// </summary>
    public static void NewGame() {
        PlayerPrefs.SetInt(GAMES_PLAYED_KEY, GetGamesPlayed() + 1);
    }

    public static int GetBossKilled() {
        return PlayerPrefs.GetInt(BOSS_KILLED_KEY);
    }

    public static void KillABoss() {
        PlayerPrefs.SetInt(BOSS_KILLED_KEY, GetBossKilled() + 1);
    }

    public static int GetBossKilledRecord() {
        return PlayerPrefs.GetInt(BOSS_KILLED_SAME_GAME_KEY);
    }

    /// <summary>
    /// Keeps the highest value seen: with a record of 3, r = 3 leaves it unchanged and r = 4 stores
    /// 4. IsMaxReconsRecord, IsMaxReconsLifeRecord, IsComboMax and IsDifficultyMax follow the same
    /// rule, and none of them returns a result.
    /// </summary>
    public static void IsBossKilledRecord(int r) {
        if(r > GetBossKilledRecord()) {
            PlayerPrefs.SetInt(BOSS_KILLED_SAME_GAME_KEY, r);
        }
    }

    public static int GetTotalRecons() {
        return PlayerPrefs.GetInt(TOTAL_RECONS_KEY);
    }

    public static void Recons() {
        PlayerPrefs.SetInt(TOTAL_RECONS_KEY, GetTotalRecons() + 1);
    }

    public static int GetMaxRecons() {
        return PlayerPrefs.GetInt(MAX_RECONS_KEY);
    }

    public static void IsMaxReconsRecord(int r) {
        if(r > GetMaxRecons()) {
            PlayerPrefs.SetInt(MAX_RECONS_KEY, r);
        }
    }

    public static int GetMaxReconsLife() {
        return PlayerPrefs.GetInt(MAX_RECONS_LIFE_KEY);
    }

    public static void IsMaxReconsLifeRecord(int r) {
        if(r > GetMaxReconsLife()) {
            PlayerPrefs.SetInt(MAX_RECONS_LIFE_KEY, r);
        }
    }
    
    public static int GetCreditsEarned() {
        return PlayerPrefs.GetInt(CREDITS_EARNED_KEY);
    }

    /// <summary>
    /// Adds c to the running lifetime total; GainCredits passes the requested amount here.
    /// </summary>
    public static void StoreCreditsStats(int c) {
        PlayerPrefs.SetInt(CREDITS_EARNED_KEY, GetCreditsEarned() + c);
    }

    public static int GetItemsCollected() {
        return PlayerPrefs.GetInt(ITEMS_COLLECTED_KEY);
    }

    public static void CollectItem() {
        PlayerPrefs.SetInt(ITEMS_COLLECTED_KEY, GetItemsCollected() + 1);
    }
    
    public static int GetBonusCollected() {
        return PlayerPrefs.GetInt(BONUS_COLLECTED_KEY);
    }

    public static void CollectBonus() {
        PlayerPrefs.SetInt(BONUS_COLLECTED_KEY, GetBonusCollected() + 1);
    }
    
    public static int GetComboMax() {
        return PlayerPrefs.GetInt(COMBO_MAX_KEY);
    }

    public static void IsComboMax(int c) {
        if(c > GetComboMax()) {
            PlayerPrefs.SetInt(COMBO_MAX_KEY, c);
        }
    }

    public static int GetDifficultyMax() {
        return PlayerPrefs.GetInt(DIFFICULTY_MAX_KEY);
    }

    public static void IsDifficultyMax(int d) {
        if(d > GetDifficultyMax()) {
            PlayerPrefs.SetInt(DIFFICULTY_MAX_KEY, d);
        }
    }

    public static int GetSkinEquipped() {
        return PlayerPrefs.GetInt(SKIN_EQUIPPED_KEY);
    }

    /// <summary>
    /// Only logs and records the index. It does not check any unlock key and does not save.
    /// </summary>
    public static void SwitchSkin(int s) {
        Debug.Log("Equip skin n° " + s);
        PlayerPrefs.SetInt(SKIN_EQUIPPED_KEY, s);
    }

    /// <summary>
    /// The int is appended to the prefix, so boss 2 is stored under "boss_unlocked_2" with the
    /// value 1.
    /// </summary>
    public static void UnlockBoss(int b) {
        PlayerPrefs.SetInt(BOSS_UNLOCKED_KEY + b, 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns the raw stored int, 1 once unlocked and 0 if never unlocked, rather than a bool.
    /// </summary>
    public static int IsBossUnlocked(int b) {
        return PlayerPrefs.GetInt(BOSS_UNLOCKED_KEY + b);
    }

    public static void UnlockSkin(int s) {
        PlayerPrefs.SetInt(SKIN_UNLOCKED_KEY + s, 1);
        PlayerPrefs.Save();
    }

    public static int IsSkinUnlocked(int s) {
        return PlayerPrefs.GetInt(SKIN_UNLOCKED_KEY + s);
    }
    
    public static void SetComboMinBoss(int c) {
        PlayerPrefs.SetInt(COMBO_MIN_BOSS_KEY, c);
        PlayerPrefs.Save();
    }

    public static int GetComboMinBoss() {
        return PlayerPrefs.GetInt(COMBO_MIN_BOSS_KEY);
    }

    /// <summary>
    /// Returns the stored life count, or 0 if SetEndlessLife was never called.
    /// </summary>
    public static int GetEndlessLives() {
        return PlayerPrefs.GetInt(ENDLESS_LIVES_KEY);
    }
    public static int GetStoryLives() {
        return PlayerPrefs.GetInt(STORY_LIVES_KEY);
    }

    public static void SetEndlessLife(int l) {
        PlayerPrefs.SetInt(ENDLESS_LIVES_KEY, l);
        PlayerPrefs.Save();
    }
    public static void SetStoryLife(int l) {
        PlayerPrefs.SetInt(STORY_LIVES_KEY, l);
        PlayerPrefs.Save();
    }

    public static int GetSameBonusCombo() {
        return PlayerPrefs.GetInt(SAME_BONUS_COMBO_KEY);
    }

    public static void SetSameBonusCombo(int s) {
        PlayerPrefs.SetInt(SAME_BONUS_COMBO_KEY, s);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Cycles the start level of index l forward through 0 to 5, so 5 becomes 0.
    /// DecreaseTestStartLevel goes the other way, turning 0 into 5.
    /// </summary>
    public static void AddTestStartLevel(int l) {
        int level = PlayerPrefs.GetInt(TEST_START_LEVEL_KEY + l.ToString());
        level++;
        if(level > 5) {
            level = 0;
        }
        PlayerPrefs.SetInt(TEST_START_LEVEL_KEY + l.ToString(), level);
        PlayerPrefs.Save();
    }
    public static void DecreaseTestStartLevel(int l) {
        int level = PlayerPrefs.GetInt(TEST_START_LEVEL_KEY + l.ToString());
        level--;
        if(level < 0) {
            level = 5;
        }
        PlayerPrefs.SetInt(TEST_START_LEVEL_KEY + l.ToString(), level);
        PlayerPrefs.Save();
    }
    public static int GetStartLevel(int l) {
        return PlayerPrefs.GetInt(TEST_START_LEVEL_KEY + l.ToString());
    }

    /// <summary>
    /// Sets the top value 5 directly. Unlike the cycling methods, this method and ResetStartLevel
    /// do not save.
    /// </summary>
    public static void MaxStartLevel(int l) {
        PlayerPrefs.SetInt(TEST_START_LEVEL_KEY + l.ToString(), 5);
    }
    
    public static void ResetStartLevel(int l) {
        PlayerPrefs.SetInt(TEST_START_LEVEL_KEY + l.ToString(), 0);
    }
    
    public static int GetTotalContinues() {
        return PlayerPrefs.GetInt(TOTAL_CONTINUES_KEY);
    }

    public static void SetTotalContinues(int c) {
        PlayerPrefs.SetInt(TOTAL_CONTINUES_KEY, c);
        PlayerPrefs.Save();
    }

    public static int GetCurrentContinues() {
        return PlayerPrefs.GetInt(CONTINUES_KEY);
    }

    public static void SetCurrentContinues(int c) {
        PlayerPrefs.SetInt(CONTINUES_KEY, c);
        PlayerPrefs.Save();
    }

    public static int GetCurrentStoryLevel() {
        return PlayerPrefs.GetInt(CURRENT_STORY_LEVEL_KEY);
    }

    public static void SetCurrentStoryLevel(int l) {
        PlayerPrefs.SetInt(CURRENT_STORY_LEVEL_KEY, l);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Cycles the combat music index through 0 to 3, so 3 becomes 0. DecreaseCombatMusic turns 0
    /// into 3.
    /// </summary>
    public static void IncreaseCombatMusic() {
        int k = PlayerPrefs.GetInt(COMBAT_MUSIC_KEY);
        k++;
        if(k > 3) {
            k = 0;
        }
        PlayerPrefs.SetInt(COMBAT_MUSIC_KEY, k);
        PlayerPrefs.Save();
    }

    public static void DecreaseCombatMusic() {
        int k = PlayerPrefs.GetInt(COMBAT_MUSIC_KEY);
        k--;
        if(k < 0) {
            k = 3;
        }
        PlayerPrefs.SetInt(COMBAT_MUSIC_KEY, k);
        PlayerPrefs.Save();
    }

    public static int GetCombatMusic() {
        return PlayerPrefs.GetInt(COMBAT_MUSIC_KEY);
    }
}
