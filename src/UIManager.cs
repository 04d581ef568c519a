/*
 * Keeps the on-screen display in step with the player state held in the static
 * PlayerController.player and with the LevelManager that Start finds. Start resets every text,
 * lock and icon, and in story mode it also links the player and the scene's Item objects to this
 * instance before redrawing everything. The public Display methods each redraw one part of the
 * display from the player's current values. Update refreshes the challenge text and the combo and
 * overcharge gauges every frame and drives the pause menu. Coroutines run the timed effects: menu
 * input throttling, overcharge blinking, short pop-up animations and letter-by-letter dialogue
 * text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//This script manages the User Interface of the game

public class UIManager : MonoBehaviour {

	//Texts
	public Text lifeText;
	public Text gameOverText;
	public Text scoreText;
	public Text currentScoreText;
	public Text comboText;
	public Text difficultyText;
	public Text playerLevelText;

	//UI objects that are displayed when functionnal / destroyed
	public Image[] notBrokenUI;
	/// <summary>
	/// Paired with notBrokenUI by index: each Repair method switches slot n of one array on and
	/// slot n of the other off, so both arrays need the same order and at least six entries.
	/// </summary>
	public Image[] brokenUI;

	//"MAX" UI objects that are displayed when level 5 is reached
	public Image max1;
	public Image max2;
	public Image max3;
	public Image max4;
	public Image max5;
	public Image max6;
	public Image max7;

	//"BONUS" UI objects show the current bonus level
	//"BONUS_LOCK" UI objects show locked bonus
	public Image[] bonus1;
	public Image[] bonus1Locked;
	public Image[] bonus2;
	public Image[] bonus2Locked;
	public Image[] bonus3;
	public Image[] bonus3Locked;
	public Image[] bonus4;
	public Image[] bonus4Locked;
	public Image[] bonus5;
	public Image[] bonus5Locked;
	public Image[] bonus6;
	public Image[] bonus6Locked;
	public Image[] bonus7;
	public Image[] bonus7Locked;

	public Image comboMultiplier; //UI object shows you are scorring combos
	public GameObject comboBar; //UI object shows time left before combo is reset
	private LevelManager lm;
	/// <summary>
	/// Index 0 is used while the HUD is intact and index 1 while it is broken with the combo
	/// locked, so both colour arrays need at least two entries.
	/// </summary>
	public Color[] comboTextColor; //Change color depending if player has broken combo locker
	public Color[] comboOutlineColor; //Same
	public Outline comboOutline; //Same

	//Changes values when you upgrade
	public Text fireRateText;
	public Text damageText;
	public Text speedText;
	public Text shieldText;

	//Animations for bonus text when locked
	public GameObject[] animsBonus;
	//Animations for gaining score
	public GameObject scoreAnim;

	public GameObject overchargeJauge; //UI object indicating when/how long player is overcharged
	public Image[] overchargeLights; //UI light indicating when player can overcharge
	/// <summary>
	/// Index 0 colours the gauge while the overcharge timer is below timeBeforeOvercharge and index
	/// 1 once it has reached it; OverchargeBlink alternates between the two.
	/// </summary>
	public Color[] overchargeColors; //Color for overcharge UI

	public Animator anim; //Animation for changing combo quantity
	public Animator textAnim; //Animation for changing combo quantity

	//Pause system
	public GameObject pausePanel;
	public Button[] pauseButtons;
	/// <summary>
	/// Index into pauseButtons of the highlighted button, kept between 0 and Length - 1 by
	/// ChangeMenu.
	/// </summary>
	private int pauseSelected;
	private int verticalInput;
	/// <summary>
	/// False for 0.1 s of real time after each menu move; see ChangeMenu.
	/// </summary>
	private bool canInteract;

	//Texts for current bonus level
	public Text bonus1Text;
	public Text bonus2Text;
	public Text bonus3Text;
	public Text bonus4Text;
	public Text bonus5Text;
	public Text bonus6Text;
	public Text bonus7Text;
	public Text currentBonus1Text;
	public Text currentBonus2Text;
	public Text currentBonus3Text;
	public Text currentBonus4Text;
	public Text currentBonus5Text;
	public Text currentBonus6Text;
	public Text currentBonus7Text;
	/// <summary>
	/// Four groups of seven, one column per bonus (speed 0, base shot 1, fire rate 2, damage 3,
	/// multishot 4, combo 5, shield 6): slot c marks no level at all, c + 7 a level that is not
	/// active, c + 14 the active bonus and c + 21 the last-chance state, so the array needs 28
	/// entries.
	/// </summary>
	public GameObject[] lockImages; //Locks that appear on bonus not locked

	//PNJ text animations
	public GameObject pnjFrame;
	public Text pnjtext;
	/// <summary>
	/// Text typed so far by AnimateText.
	/// </summary>
	private string shownText;

	private bool overchargeBlink;
	/// <summary>
	/// Handle of the running OverchargeBlink, kept so OverchargeNotReady can stop it.
	/// </summary>
	private Coroutine overchargeBlinkRoutine;

	public GameObject noBonusIcon;
	public GameObject noBulletIcon;
	public GameObject noExplodeIcon;
	/// <summary>
	/// Five frames for the combo tiers from 100 to 500; Start and DisplayCombo index 0 to 4
	/// directly.
	/// </summary>
	public GameObject[] comboFrames;
	public Item[] sceneItems;

	//Displaying certain UI elements based on current game parameters
	void Start () {
		// lm is read by the storyMode check below and later by Update, GameOver and AnimateText,
		// so a LevelManager must be in the scene.
		lm = FindObjectOfType<LevelManager>();

		pnjFrame.SetActive(false);
		pnjtext.text = string.Empty;

		DisplayLives();
		gameOverText.text = string.Empty;
		DisplayNotBrokenUI();
		// These starting values are overwritten a few lines below by the Display calls that read
		// the player's real stats.
		fireRateText.text = "1";
		damageText.text = "2";
		speedText.text = "3.5";
		shieldText.text = "15";

		pausePanel.SetActive(false);
		pauseSelected = 0;
		canInteract = true;

		difficultyText.text = string.Empty;

		bonus1Text.text = "0";
		bonus2Text.text = "0";
		bonus3Text.text = "0";
		bonus4Text.text = "0";
		bonus5Text.text = "0";
		bonus6Text.text = "0";
		bonus7Text.text = "0";
		currentBonus1Text.text = string.Empty;
		currentBonus2Text.text = string.Empty;
		currentBonus3Text.text = string.Empty;
		currentBonus4Text.text = string.Empty;
		currentBonus5Text.text = string.Empty;
		currentBonus6Text.text = string.Empty;
		currentBonus7Text.text = string.Empty;

		// Only the first group of seven locks, the no-level slot of each bonus, starts visible;
		// the bonus Display methods switch to another group when they run.
		for(int i = 0; i < lockImages.Length; i++)
		{
			if(i < 7)
			{
				lockImages[i].SetActive(true);
			}
			else
			{
				lockImages[i].SetActive(false);
			}
		}

		// These reads need PlayerController.player to be set before this Start runs.
		DisplayDamageText();
		DisplayFireRateText(PlayerController.player.GetTotalFireRate());
		DisplaySpeedText(PlayerController.player.GetSpeed() + PlayerController.player.GetItemSpeed());
		DisplayShieldText(PlayerController.player.GetShieldRegenerationRate());

		overchargeBlink = false;
		noBulletIcon.SetActive(false);
		noBonusIcon.SetActive(false);
		noExplodeIcon.SetActive(false);

		comboFrames[0].SetActive(false);
		comboFrames[1].SetActive(false);
		comboFrames[2].SetActive(false);
		comboFrames[3].SetActive(false);
		comboFrames[4].SetActive(false);

		if(lm.storyMode)
		{
			PlayerController.player.SetUI(this);
			PlayerController.player.SetLM(lm);
			// All active GameObjects are scanned for the two star systems by exact name; if
			// several share a name, the last one visited is kept.
			GameObject[] starsystemfollow = FindObjectsOfType<GameObject>();
			GameObject backg = null;
			GameObject frontg = null;
			foreach(GameObject g in starsystemfollow)
			{
				if(g.name == "StarSystemBack")
				{
					backg = g;
					Debug.Log("Back ok");
				}
				if(g.name == "StarSystemFront")
				{
					frontg = g;
					Debug.Log("Front ok");
				}
			}
			PlayerController.player.starSystemOne = backg.GetComponent<ParticleSystem>();
			PlayerController.player.starSystemTwo = frontg.GetComponent<ParticleSystem>();

			// Redraws every value from the player's current state in place of the defaults set
			// above.
			DisplayEverything();

			//Items needs to know UIManager
			Item[] itemsInScene = Resources.FindObjectsOfTypeAll<Item>();
			// Resources.FindObjectsOfTypeAll also returns inactive objects, so items that are
			// switched off in the scene are given this UIManager too.
			foreach(Item i in itemsInScene)
			{
				i.ResetUI(this);
			}
		}

	}

	//Display every UI element
	public void DisplayEverything()
	{
		// Redraws the whole HUD from the player state, including DisplayNotBrokenUI, which puts
		// every HUD part back to its intact image.
		DisplayBonus();
		DisplayNotBrokenUI();
		DisplayFireRateText(PlayerController.player.GetTotalFireRate());
		DisplayDamageText();
		DisplayCurrentScore();
		DisplayScore();
		DisplayCombo();
		DisplayLives();

		DisplaySpeedText(PlayerController.player.GetSpeed() + PlayerController.player.GetItemSpeed());
		DisplayShieldText(PlayerController.player.GetShieldRegenerationRate());

		// Example: with timeBeforeOvercharge at 10, a timer of 10 or more picks colour 1, while
		// 9.9 picks colour 0.
		if(PlayerController.player.GetOverchargeTimer() >= PlayerController.player.timeBeforeOvercharge)
		{
			overchargeJauge.GetComponent<Image>().color = overchargeColors[1];
		}
		else
		{
			overchargeJauge.GetComponent<Image>().color = overchargeColors[0];
		}
	}

	//When UI elements are active (not broken)
	public void DisplayNotBrokenUI()
	{
		// Shows every intact image, hides every broken one and puts the combo text back to its
		// first colours.
		foreach(Image i in notBrokenUI)
		{
			i.gameObject.SetActive(true);
		}

		foreach(Image i in brokenUI)
		{
			i.gameObject.SetActive(false);
		}

		comboText.color = comboTextColor[0];
		comboOutline.effectColor = comboOutlineColor[0];
	}

	//When UI elements are not active (broken)
	public void DisplayBrokenUI()
	{
		foreach(Image i in notBrokenUI)
		{
			i.gameObject.SetActive(false);
		}

		foreach(Image i in brokenUI)
		{
			i.gameObject.SetActive(true);
		}

		// The combo colours change only when the combo is locked; otherwise they keep whatever
		// they had before.
		if(PlayerController.player.GetComboLocked())
		{
			comboText.color = comboTextColor[1];
			comboOutline.effectColor = comboOutlineColor[1];
		}
	}

	//Display current fire rate
	public void DisplayFireRateText(float f)
	{
		float fireRate = f;

		// Values under 0.2 are shown as 0.2, so 0.15 prints 0.20; with double fire rate that
		// clamped 0.2 is then multiplied by doubleFireRateFactor.
		if(fireRate < 0.2f)
		{
			fireRate = 0.2f;
		}

		if(!PlayerController.player.GetDoubleFireRate())
		{
			// n2 gives two decimals with the current culture's group separator, so 1.5 prints as
			// 1.50.
			fireRateText.text = fireRate.ToString("n2");
		}
		else
		{
			fireRateText.text = (fireRate * PlayerController.doubleFireRateFactor).ToString("n2");
		}
	}

	//Display current bullet damage
	public void DisplayDamageText()
	{
		float damage = PlayerController.player.GetTotalDamage();
		// Damage of 1 or less is shown as 1.00; 2.5 prints 2.50.
		if(damage > 1)
		{
			damageText.text = damage.ToString("n2");
		}
		else
		{
			damageText.text = 1f.ToString("n2");
		}
	}

	//Display current speed
	public void DisplaySpeedText(float f)
	{
		speedText.text = f.ToString("n2");
	}

	//Display current shield regeneration
	public void DisplayShieldText(float f)
	{
		// While the player reports double score, f is ignored and a red x is shown; the other
		// branch turns the text white again, undoing that red.
		if(PlayerController.player.IsDoubleScore())
		{
			shieldText.text = "x";
			shieldText.color = Color.red;
		}
		else
		{
			shieldText.text = f.ToString("n2");
			shieldText.color = Color.white;
		}
	}

	//Hides every bonus level display
	private void InitializeBonusDisplay()
	{
		//Bonus Speed
		foreach(Image i in bonus1)
		{
			i.gameObject.SetActive(false);
		}

		foreach(Image i in bonus1Locked)
		{
			i.gameObject.SetActive(false);
		}

		//Bonus Base Shot
		foreach(Image i in bonus2)
		{
			i.gameObject.SetActive(false);
		}

		foreach(Image i in bonus2Locked)
		{
			i.gameObject.SetActive(false);
		}

		//Bonus Fire Rate
		foreach(Image i in bonus3)
		{
			i.gameObject.SetActive(false);
		}

		foreach(Image i in bonus3Locked)
		{
			i.gameObject.SetActive(false);
		}

		//Bonus Damage Up
		foreach(Image i in bonus4)
		{
			i.gameObject.SetActive(false);
		}

		foreach(Image i in bonus4Locked)
		{
			i.gameObject.SetActive(false);
		}

		//Bonus Multishot
		foreach(Image i in bonus5)
		{
			i.gameObject.SetActive(false);
		}

		foreach(Image i in bonus5Locked)
		{
			i.gameObject.SetActive(false);
		}

		//Bonus Combo Up
		foreach(Image i in bonus6)
		{
			i.gameObject.SetActive(false);
		}

		foreach(Image i in bonus6Locked)
		{
			i.gameObject.SetActive(false);
		}

		//Bonus Shield Up
		foreach(Image i in bonus7)
		{
			i.gameObject.SetActive(false);
		}

		foreach(Image i in bonus7Locked)
		{
			i.gameObject.SetActive(false);
		}

		// The seven MAX images are hidden as well, leaving every bonus image off.
		max1.gameObject.SetActive(false);
		max2.gameObject.SetActive(false);
		max3.gameObject.SetActive(false);
		max4.gameObject.SetActive(false);
		max5.gameObject.SetActive(false);
		max6.gameObject.SetActive(false);
		max7.gameObject.SetActive(false);

	}

	//Displaying all bonus from player file
	public void DisplayBonus()
	{
		// Runs the seven bonus redraws; each one reads the stored levels and the current bonus on
		// its own and writes separate texts and locks.
		DisplayBaseShot();
		DisplayFireRate();
		DisplayDamageUp();
		DisplaySpeedUp();
		DisplayMultiShot();
		DisplayComboUp();
		DisplayShieldUp();
	}

	//Displays current level of fire rate & which bonus is active (locked / unlocked)
	//Also displays if bonus are MAX (level = 5)
	void DisplayFireRate()
	{
		// The stored level comes from bonusesLocked: 0 if fire rate has no entry, and the last
		// matching entry if there are several. The current level is read only while fire rate is
		// the active bonus.
		int levelInFile = 0;
		int currentLevel = 0;

		foreach(PlayerController.BonusLock bl in PlayerController.player.bonusesLocked)
		{
			if(bl.bonusType == Bonus.BonusType.fireRate)
			{
				levelInFile = bl.level;
			}
		}

		if(PlayerController.player.GetCurrentBonusType() == Bonus.BonusType.fireRate)
		{
			currentLevel = PlayerController.player.GetCurrentBonusLevel();
			currentBonus3Text.text = currentLevel.ToString();
			currentBonus3Text.color = Color.white;
		}
		else
		{
			currentBonus3Text.text = string.Empty;
		}

		// Example: a stored level of 5 shows MAX in cyan; a stored 3 shows 3.
		if(levelInFile == 5)
		{
			bonus3Text.text = "MAX";
			bonus3Text.color = Color.cyan;
		}
		else
		{
			bonus3Text.text = levelInFile.ToString();
		}

		// A current level of 5 overrides the number written above with "MAX" in cyan.
		if(currentLevel == 5)
		{
			currentBonus3Text.text = "MAX";
			currentBonus3Text.color = Color.cyan;
		}

		// Picks one of the four locks in column 2. Slot 2 is used when there is no level at all
		// and slot 16 when fire rate is active; otherwise slot 23 on last chance or slot 9 without
		// it. Example: stored level 3, damage active, no last chance, gives slot 9.
		if((levelInFile == 0) && (currentLevel == 0))
		{
			lockImages[2].SetActive(true);
			lockImages[2+7].SetActive(false);
			lockImages[2+7+7].SetActive(false);
			lockImages[2+7+7+7].SetActive(false);
		}
		else
		{
			if(PlayerController.player.GetCurrentBonusType() == Bonus.BonusType.fireRate)
			{
				lockImages[2].SetActive(false);
				lockImages[2+7].SetActive(false);
				lockImages[2+7+7].SetActive(true);	
				lockImages[2+7+7+7].SetActive(false);
			}
			else
			{
				if(!PlayerController.player.GetLastChance())
				{
					lockImages[2].SetActive(false);
					lockImages[2+7].SetActive(true);
					lockImages[2+7+7].SetActive(false);
					lockImages[2+7+7+7].SetActive(false);
				}
				else
				{
					lockImages[2].SetActive(false);
					lockImages[2+7].SetActive(false);
					lockImages[2+7+7].SetActive(false);
					lockImages[2+7+7+7].SetActive(true);
				}
			}
		}
	}

	//Displays current level of damage up & which bonus is active (locked / unlocked)
	//Also displays if bonus are MAX (level = 5)
	void DisplayDamageUp()
	{
		// Same steps as DisplayFireRate for the damage bonus, with its texts numbered 4 and its
		// locks in column 3 (slots 3, 10, 17, 24).
		int levelInFile = 0;
		int currentLevel = 0;
		
		foreach(PlayerController.BonusLock bl in PlayerController.player.bonusesLocked)
		{
			if(bl.bonusType == Bonus.BonusType.damage)
			{
				levelInFile = bl.level;
			}
		}
		
		if(PlayerController.player.GetCurrentBonusType() == Bonus.BonusType.damage)
		{
			currentLevel = PlayerController.player.GetCurrentBonusLevel();
			currentBonus4Text.text = currentLevel.ToString();
			currentBonus4Text.color = Color.white;
		}
		else
		{
			currentBonus4Text.text = string.Empty;
		}

		if(levelInFile == 5)
		{
			bonus4Text.text = "MAX";
			bonus4Text.color = Color.cyan;
		}
		else
		{
			bonus4Text.text = levelInFile.ToString();
		}

		if(currentLevel == 5)
		{
			currentBonus4Text.text = "MAX";
			currentBonus4Text.color = Color.cyan;
		}
		
		// Example: stored 0 with damage active at level 2 makes currentLevel 2, so this first
		// branch is skipped and slot 17 is shown.
		if((levelInFile == 0) && (currentLevel == 0))
		{
			lockImages[3].SetActive(true);
			lockImages[3+7].SetActive(false);
			lockImages[3+7+7].SetActive(false);
			lockImages[3+7+7+7].SetActive(false);
		}
		else
		{
			if(PlayerController.player.GetCurrentBonusType() == Bonus.BonusType.damage)
			{
				lockImages[3].SetActive(false);
				lockImages[3+7].SetActive(false);
				lockImages[3+7+7].SetActive(true);	
				lockImages[3+7+7+7].SetActive(false);
			}
			else
			{
				if(!PlayerController.player.GetLastChance())
				{
					lockImages[3].SetActive(false);
					lockImages[3+7].SetActive(true);
					lockImages[3+7+7].SetActive(false);
					lockImages[3+7+7+7].SetActive(false);
				}
				else
				{
					lockImages[3].SetActive(false);
					lockImages[3+7].SetActive(false);
					lockImages[3+7+7].SetActive(false);
					lockImages[3+7+7+7].SetActive(true);
				}
			}
		}
	}

	//Displays current level of base shot & which bonus is active (locked / unlocked)
	//Also displays if bonus are MAX (level = 5)
	void DisplayBaseShot()
	{
		// Same steps for the base shot bonus, using the texts numbered 2 and lock column 1 (slots
		// 1, 8, 15, 22).
		int levelInFile = 0;
		int currentLevel = 0;
		
		foreach(PlayerController.BonusLock bl in PlayerController.player.bonusesLocked)
		{
			if(bl.bonusType == Bonus.BonusType.baseShot)
			{
				levelInFile = bl.level;
			}
		}
		
		if(PlayerController.player.GetCurrentBonusType() == Bonus.BonusType.baseShot)
		{
			currentLevel = PlayerController.player.GetCurrentBonusLevel();
			currentBonus2Text.text = currentLevel.ToString();
			currentBonus2Text.color = Color.white;
		}
		else
		{
			currentBonus2Text.text = string.Empty;
		}

		if(levelInFile == 5)
		{
			bonus2Text.text = "MAX";
			bonus2Text.color = Color.cyan;
		}
		else
		{
			bonus2Text.text = levelInFile.ToString();
		}
		
		if(currentLevel == 5)
		{
			currentBonus2Text.text = "MAX";
			currentBonus2Text.color = Color.cyan;
		}
		
		if((levelInFile == 0) && (currentLevel == 0))
		{
			lockImages[1].SetActive(true);
			lockImages[1+7].SetActive(false);
			lockImages[1+7+7].SetActive(false);
			lockImages[1+7+7+7].SetActive(false);
		}
		else
		{
			if(PlayerController.player.GetCurrentBonusType() == Bonus.BonusType.baseShot)
			{
				lockImages[1].SetActive(false);
				lockImages[1+7].SetActive(false);
				lockImages[1+7+7].SetActive(true);	
				lockImages[1+7+7+7].SetActive(false);
			}
			else
			{
				if(!PlayerController.player.GetLastChance())
				{
					lockImages[1].SetActive(false);
					lockImages[1+7].SetActive(true);
					lockImages[1+7+7].SetActive(false);
					lockImages[1+7+7+7].SetActive(false);
				}
				else
				{
					lockImages[1].SetActive(false);
					lockImages[1+7].SetActive(false);
					lockImages[1+7+7].SetActive(false);
					lockImages[1+7+7+7].SetActive(true);
				}
			}
		}
	}

	////Displays current level of speed up & which bonus is active (locked / unlocked)
	//Also displays if bonus are MAX (level = 5)
	void DisplaySpeedUp()
	{
		// Same steps for speed, using the texts numbered 1 and lock column 0.
		int levelInFile = 0;
		int currentLevel = 0;
		
		foreach(PlayerController.BonusLock bl in PlayerController.player.bonusesLocked)
		{
			if(bl.bonusType == Bonus.BonusType.speed)
			{
				levelInFile = bl.level;
			}
		}
		
		if(PlayerController.player.GetCurrentBonusType() == Bonus.BonusType.speed)
		{
			currentLevel = PlayerController.player.GetCurrentBonusLevel();
			currentBonus1Text.text = currentLevel.ToString();
			currentBonus1Text.color = Color.white;
		}
		else
		{
			currentBonus1Text.text = string.Empty;
		}

		if(levelInFile == 5)
		{
			bonus1Text.text = "MAX";
			bonus1Text.color = Color.cyan;
		}
		else
		{
			bonus1Text.text = levelInFile.ToString();
		}
		
		if(currentLevel == 5)
		{
			currentBonus1Text.text = "MAX";
			currentBonus1Text.color = Color.cyan;
		}
		
		if((levelInFile == 0) && (currentLevel == 0))
		{
			// The - 1 in each index shifts the usual 1-based pattern to column 0, giving slots 0,
			// 7, 14 and 21.
			lockImages[1-1].SetActive(true);
			lockImages[1+7-1].SetActive(false);
			lockImages[1+7+7-1].SetActive(false);
			lockImages[1+7+7+7-1].SetActive(false);
		}
		else
		{
			if(PlayerController.player.GetCurrentBonusType() == Bonus.BonusType.speed)
			{
				lockImages[1-1].SetActive(false);
				lockImages[1+7-1].SetActive(false);
				lockImages[1+7+7-1].SetActive(true);	
				lockImages[1+7+7+7-1].SetActive(false);
			}
			else
			{
				if(!PlayerController.player.GetLastChance())
				{
					lockImages[1-1].SetActive(false);
					lockImages[1+7-1].SetActive(true);
					lockImages[1+7+7-1].SetActive(false);
					lockImages[1+7+7+7-1].SetActive(false);
				}
				else
				{
					lockImages[1-1].SetActive(false);
					lockImages[1+7-1].SetActive(false);
					lockImages[1+7+7-1].SetActive(false);
					lockImages[1+7+7+7-1].SetActive(true);
				}
			}
		}
	}

	//Displays current level of multishot & which bonus is active (locked / unlocked)
	//Also displays if bonus are MAX (level = 5)
	void DisplayMultiShot()
	{
		// Same steps for multishot, using the texts numbered 5 and lock column 4 (slots 4, 11, 18,
		// 25).
		int levelInFile = 0;
		int currentLevel = 0;
		
		foreach(PlayerController.BonusLock bl in PlayerController.player.bonusesLocked)
		{
			if(bl.bonusType == Bonus.BonusType.multiShot)
			{
				levelInFile = bl.level;
			}
		}
		
		if(PlayerController.player.GetCurrentBonusType() == Bonus.BonusType.multiShot)
		{
			currentLevel = PlayerController.player.GetCurrentBonusLevel();
			currentBonus5Text.text = currentLevel.ToString();
			currentBonus5Text.color = Color.white;
		}
		else
		{
			currentBonus5Text.text = string.Empty;
		}

		if(levelInFile == 5)
		{
			bonus5Text.text = "MAX";
			bonus5Text.color = Color.cyan;
		}
		else
		{
			bonus5Text.text = levelInFile.ToString();
		}
		
		if(currentLevel == 5)
		{
			currentBonus5Text.text = "MAX";
			currentBonus5Text.color = Color.cyan;
		}
		
		if((levelInFile == 0) && (currentLevel == 0))
		{
			lockImages[4].SetActive(true);
			lockImages[4+7].SetActive(false);
			lockImages[4+7+7].SetActive(false);
			lockImages[4+7+7+7].SetActive(false);
		}
		else
		{
			if(PlayerController.player.GetCurrentBonusType() == Bonus.BonusType.multiShot)
			{
				lockImages[4].SetActive(false);
				lockImages[4+7].SetActive(false);
				lockImages[4+7+7].SetActive(true);	
				lockImages[4+7+7+7].SetActive(false);
			}
			else
			{
				if(!PlayerController.player.GetLastChance())
				{
					lockImages[4].SetActive(false);
					lockImages[4+7].SetActive(true);
					lockImages[4+7+7].SetActive(false);
					lockImages[4+7+7+7].SetActive(false);
				}
				else
				{
					lockImages[4].SetActive(false);
					lockImages[4+7].SetActive(false);
					lockImages[4+7+7].SetActive(false);
					lockImages[4+7+7+7].SetActive(true);
				}
			}
		}
	}

	//Displays current level of combo that doest not go down even when player doesn't score and & which bonus is active (locked / unlocked)
	//Also displays if bonus are MAX (level = 5)
	void DisplayComboUp()
	{
		// Same steps for the combo bonus, using the texts numbered 6 and lock column 5 (slots 5,
		// 12, 19, 26).
		int levelInFile = 0;
		int currentLevel = 0;
		
		foreach(PlayerController.BonusLock bl in PlayerController.player.bonusesLocked)
		{
			if(bl.bonusType == Bonus.BonusType.combo)
			{
				levelInFile = bl.level;
			}
		}
		
		if(PlayerController.player.GetCurrentBonusType() == Bonus.BonusType.combo)
		{
			currentLevel = PlayerController.player.GetCurrentBonusLevel();
			currentBonus6Text.text = currentLevel.ToString();
			currentBonus6Text.color = Color.white;
		}
		else
		{
			currentBonus6Text.text = string.Empty;
		}

		if(levelInFile == 5)
		{
			bonus6Text.text = "MAX";
			bonus6Text.color = Color.cyan;
		}
		else
		{
			bonus6Text.text = levelInFile.ToString();
		}
		
		if(currentLevel == 5)
		{
			currentBonus6Text.text = "MAX";
			currentBonus6Text.color = Color.cyan;
		}
		
		if((levelInFile == 0) && (currentLevel == 0))
		{
			lockImages[5].SetActive(true);
			lockImages[5+7].SetActive(false);
			lockImages[5+7+7].SetActive(false);
			lockImages[5+7+7+7].SetActive(false);
		}
		else
		{
			if(PlayerController.player.GetCurrentBonusType() == Bonus.BonusType.combo)
			{
				lockImages[5].SetActive(false);
				lockImages[5+7].SetActive(false);
				lockImages[5+7+7].SetActive(true);	
				lockImages[5+7+7+7].SetActive(false);
			}
			else
			{
				if(!PlayerController.player.GetLastChance())
				{
					lockImages[5].SetActive(false);
					lockImages[5+7].SetActive(true);
					lockImages[5+7+7].SetActive(false);
					lockImages[5+7+7+7].SetActive(false);
				}
				else
				{
					lockImages[5].SetActive(false);
					lockImages[5+7].SetActive(false);
					lockImages[5+7+7].SetActive(false);
					lockImages[5+7+7+7].SetActive(true);
				}
			}
		}
	}

	//Displays current level of shield up & which bonus is active (locked / unlocked)
	//Also displays if bonus are MAX (level = 5)
	void DisplayShieldUp()
	{
		// Same steps for the shield bonus, using the texts numbered 7 and lock column 6 (slots 6,
		// 13, 20, 27), whose last slot is the last entry of lockImages.
		int levelInFile = 0;
		int currentLevel = 0;
		
		foreach(PlayerController.BonusLock bl in PlayerController.player.bonusesLocked)
		{
			if(bl.bonusType == Bonus.BonusType.shield)
			{
				levelInFile = bl.level;
			}
		}
		
		if(PlayerController.player.GetCurrentBonusType() == Bonus.BonusType.shield)
		{
			currentLevel = PlayerController.player.GetCurrentBonusLevel();
			currentBonus7Text.text = currentLevel.ToString();
			currentBonus7Text.color = Color.white;
		}
		else
		{
			currentBonus7Text.text = string.Empty;
		}
		
		if(levelInFile == 5)
		{
			bonus7Text.text = "MAX";
			bonus7Text.color = Color.cyan;
		}
		else
		{
			bonus7Text.text = levelInFile.ToString();
		}
		
		// currentLevel stays 0 unless shield is active, so another bonus at level 5 never sets MAX
		// here.
		if(currentLevel == 5)
		{
			currentBonus7Text.text = "MAX";
			currentBonus7Text.color = Color.cyan;
		}
		
		if((levelInFile == 0) && (currentLevel == 0))
		{
			lockImages[6].SetActive(true);
			lockImages[6+7].SetActive(false);
			lockImages[6+7+7].SetActive(false);
			lockImages[6+7+7+7].SetActive(false);
		}
		else
		{
			if(PlayerController.player.GetCurrentBonusType() == Bonus.BonusType.shield)
			{
				lockImages[6].SetActive(false);
				lockImages[6+7].SetActive(false);
				lockImages[6+7+7].SetActive(true);	
				lockImages[6+7+7+7].SetActive(false);
			}
			else
			{
				if(!PlayerController.player.GetLastChance())
				{
					lockImages[6].SetActive(false);
					lockImages[6+7].SetActive(true);
					lockImages[6+7+7].SetActive(false);
					lockImages[6+7+7+7].SetActive(false);
				}
				else
				{
					lockImages[6].SetActive(false);
					lockImages[6+7].SetActive(false);
					lockImages[6+7+7].SetActive(false);
					lockImages[6+7+7+7].SetActive(true);
				}
			}
		}
	}
	
	//Every frame check current parameters and pause
	void Update () {
		// If the modifier is numeric, 100 and the modifier are added before the percent sign is
		// appended, so a modifier of 25 shows 125%.
		difficultyText.text = 100 + PlayerController.player.GetCurrentChallengeModifier() + "%";
		// The cast truncates toward zero, so only a full press (-1 or 1) counts; a stick pushed to
		// 0.7 reads as 0.
		verticalInput = (int)Input.GetAxisRaw("Vertical");
		// Bar width is the remaining combo time as a fraction of the chain time: a timer of 1.5
		// with a chain time of 3 draws the bar at half width.
		comboBar.transform.localScale = new Vector3(PlayerController.player.GetComboTimer()/PlayerController.player.GetChainTime(), 1, 1);
		// Only x is scaled, by the overcharge timer over timeBeforeOvercharge; y and z are kept
		// from the current scale.
		overchargeJauge.transform.localScale = new Vector3(PlayerController.player.GetOverchargeTimer()/PlayerController.player.timeBeforeOvercharge, overchargeJauge.transform.localScale.y, overchargeJauge.transform.localScale.z);

		if(lm.GetPause())
		{
			// The first button is selected, and the stick starts from it, only when the panel first
			// opens; the panel is closed every frame while the game is not paused.
			if(!pausePanel.activeInHierarchy)
			{
				pausePanel.SetActive(true);
				pauseButtons[0].Select();
				pauseSelected = 0;
			}
			Cursor.visible = true;
			// canInteract gates input so that a held direction moves the selection once every 0.1
			// s of real time, as the paused game's time stands still, instead of once every frame.
			if((verticalInput != 0) && canInteract)
			{
				StartCoroutine(ChangeMenu(verticalInput));
				// StartCoroutine runs ChangeMenu up to its first yield before returning, so
				// pauseSelected has already moved when Select is called here.
				pauseButtons[pauseSelected].Select();
			}
		}
		else
		{
			pausePanel.SetActive(false);
			// Cursor.visible is rewritten every frame from the pause state, so the cursor that
			// GameOver shows is hidden again on any frame where lm.GetPause() is false.
			Cursor.visible = false;
		}
	}

	//Coroutine that "animates" the Pause menu
	IEnumerator ChangeMenu(int i)
	{
		// Down (negative) moves to the next button and up (positive) to the previous one, stopping
		// at the ends; with four buttons, pressing down at index 3 leaves it at 3.
		canInteract = false;
		if(i<0)
		{
			if(pauseSelected < (pauseButtons.Length-1))
			{
				pauseSelected++;
			}
		}
		else if(i>0)
		{
			if(pauseSelected > 0)
			{
				pauseSelected--;
			}
		}
		// canInteract comes back only after this wait, so a held direction gives roughly ten moves
		// per second.
		yield return new WaitForSecondsRealtime(0.1f);
		canInteract = true;
	}

	//Blinks overcharge display to confirm it
	public void OverchargeReady()
	{
		// The announcement plays once per ready phase, because the player's flag stays set until
		// OverchargeNotReady clears it.
		if(!PlayerController.player.IsOverchargeAnnonced())
		{
			PlayerController.player.PlayOverchargeAnnonce();
			PlayerController.player.SetOverchargeAnnonced(true);
		}

		// overchargeBlink keeps repeated calls from starting overlapping blinks. Only
		// OverchargeNotReady clears it, so the gauge blinks once per ready phase.
		if(!overchargeBlink)
		{
			overchargeBlink = true;
			overchargeBlinkRoutine = StartCoroutine(OverchargeBlink());
		}
	}

	//Actuel blink coroutine
	public IEnumerator OverchargeBlink()
	{
		// Nineteen colour changes with eighteen 0.05 s waits, about 0.9 s of scaled time,
		// alternating between the ready and idle colours and ending on the ready colour.
		overchargeJauge.GetComponent<Image>().color = overchargeColors[1];
		yield return new WaitForSeconds(0.05f);
		overchargeJauge.GetComponent<Image>().color = overchargeColors[0];
		yield return new WaitForSeconds(0.05f);
		overchargeJauge.GetComponent<Image>().color = overchargeColors[1];
		yield return new WaitForSeconds(0.05f);
		overchargeJauge.GetComponent<Image>().color = overchargeColors[0];
		yield return new WaitForSeconds(0.05f);
		overchargeJauge.GetComponent<Image>().color = overchargeColors[1];
		yield return new WaitForSeconds(0.05f);
		overchargeJauge.GetComponent<Image>().color = overchargeColors[0];
		yield return new WaitForSeconds(0.05f);
		overchargeJauge.GetComponent<Image>().color = overchargeColors[1];
		yield return new WaitForSeconds(0.05f);
		overchargeJauge.GetComponent<Image>().color = overchargeColors[0];
		yield return new WaitForSeconds(0.05f);
		overchargeJauge.GetComponent<Image>().color = overchargeColors[1];
		yield return new WaitForSeconds(0.05f);
		overchargeJauge.GetComponent<Image>().color = overchargeColors[0];
		yield return new WaitForSeconds(0.05f);
		overchargeJauge.GetComponent<Image>().color = overchargeColors[1];
		yield return new WaitForSeconds(0.05f);
		overchargeJauge.GetComponent<Image>().color = overchargeColors[0];
		yield return new WaitForSeconds(0.05f);
		overchargeJauge.GetComponent<Image>().color = overchargeColors[1];
		yield return new WaitForSeconds(0.05f);
		overchargeJauge.GetComponent<Image>().color = overchargeColors[0];
		yield return new WaitForSeconds(0.05f);
		overchargeJauge.GetComponent<Image>().color = overchargeColors[1];
		yield return new WaitForSeconds(0.05f);
		overchargeJauge.GetComponent<Image>().color = overchargeColors[0];
		yield return new WaitForSeconds(0.05f);
		overchargeJauge.GetComponent<Image>().color = overchargeColors[1];
		yield return new WaitForSeconds(0.05f);
		overchargeJauge.GetComponent<Image>().color = overchargeColors[0];
		yield return new WaitForSeconds(0.05f);
		overchargeJauge.GetComponent<Image>().color = overchargeColors[1];
		// If the player is no longer ready when the blink ends, the gauge drops back to the idle
		// colour.
		if(!PlayerController.player.IsOverchargeReady())
		{
			overchargeJauge.GetComponent<Image>().color = overchargeColors[0];
		}
	}

	//Reset Overcharge annoncer & blink coroutine
	public void OverchargeNotReady()
	{
		// Clearing the flag lets the next OverchargeReady play the announcement again.
		PlayerController.player.SetOverchargeAnnonced(false);
		// A blink still running stops here, before the colour and the flag are reset.
		StopCoroutine(overchargeBlinkRoutine);
		overchargeJauge.GetComponent<Image>().color = overchargeColors[0];
		overchargeBlink = false;
	}

	//Display current lives
	public void DisplayLives()
	{
		// Zero or negative lives both print X 0, so the count never shows a minus sign.
		if(PlayerController.player.lives>0)
		{
			lifeText.text = "X " + PlayerController.player.lives;
		}
		else
		{
			lifeText.text = "X 0";
		}
	}

	//Game Over pops up on screen + pause the game
	public void GameOver()
	{
		// Shows the cursor and passes the game-over flag to the LevelManager; Update keeps the
		// cursor visible only while lm.GetPause() is true.
		Cursor.visible = true;
		lm.SetGameOver(true);
	}

	//Manages combo multiplier + changes frames colors based on frames
	public void DisplayCombo()
	{
		// A count of 0 or 1 hides the multiplier, the text and all frames. Above 1, both animators
		// get their Combo trigger on every call.
		if(PlayerController.player.GetComboCount() > 1)
		{
			comboMultiplier.gameObject.SetActive(true);
			anim.SetTrigger("Combo");
			textAnim.SetTrigger("Combo");
			comboText.text = PlayerController.player.GetComboCount().ToString();

			// Thresholds are checked from the top, so at most one frame is shown: 350 shows frame
			// 2, 99 shows none, and anything from 500 up keeps frame 4.
			if(PlayerController.player.GetComboCount() >= 500)
			{
				comboFrames[0].SetActive(false);
				comboFrames[1].SetActive(false);
				comboFrames[2].SetActive(false);
				comboFrames[3].SetActive(false);
				comboFrames[4].SetActive(true);
			}
			else if(PlayerController.player.GetComboCount() >= 400)
			{
				comboFrames[0].SetActive(false);
				comboFrames[1].SetActive(false);
				comboFrames[2].SetActive(false);
				comboFrames[3].SetActive(true);
				comboFrames[4].SetActive(false);
			}
			else if(PlayerController.player.GetComboCount() >= 300)
			{
				comboFrames[0].SetActive(false);
				comboFrames[1].SetActive(false);
				comboFrames[2].SetActive(true);
				comboFrames[3].SetActive(false);
				comboFrames[4].SetActive(false);
			}
			else if(PlayerController.player.GetComboCount() >= 200)
			{
				comboFrames[0].SetActive(false);
				comboFrames[1].SetActive(true);
				comboFrames[2].SetActive(false);
				comboFrames[3].SetActive(false);
				comboFrames[4].SetActive(false);
			}
			else if(PlayerController.player.GetComboCount() >= 100)
			{
				comboFrames[0].SetActive(true);
				comboFrames[1].SetActive(false);
				comboFrames[2].SetActive(false);
				comboFrames[3].SetActive(false);
				comboFrames[4].SetActive(false);
			}
			else
			{
				comboFrames[0].SetActive(false);
				comboFrames[1].SetActive(false);
				comboFrames[2].SetActive(false);
				comboFrames[3].SetActive(false);
				comboFrames[4].SetActive(false);
			}
		}
		else
		{
			comboMultiplier.gameObject.SetActive(false);
			comboText.text = string.Empty;
			comboFrames[0].SetActive(false);
			comboFrames[1].SetActive(false);
			comboFrames[2].SetActive(false);
			comboFrames[3].SetActive(false);
			comboFrames[4].SetActive(false);
		}
	}

	//Displays score + combo
	public void DisplayCurrentScore()
	{
		// A score of 0 or less leaves the text empty; n0 rounds to a whole number with group
		// separators, so 12345 prints as 12,345 in an English culture.
		if(PlayerController.player.GetCurrentScore() > 0)
		{
			currentScoreText.text = PlayerController.player.GetCurrentScore().ToString("n0");
		}
		else
		{
			currentScoreText.text = string.Empty;
		}
	}

	//Displays score
	public void DisplayScore()
	{
		// Unlike DisplayCurrentScore, a zero score is still printed, as 0.
		scoreText.text = PlayerController.player.GetScore().ToString("n0");
	}

	//Display repaired radar HUD
	public void RepairRadarWings()
	{
		// Each Repair method restores one HUD slot by the same index in both arrays (3 here, then
		// 2, 5 and 4), so the inspector order of notBrokenUI and brokenUI decides which part each
		// one shows as repaired.
		notBrokenUI[3].gameObject.SetActive(true);
		brokenUI[3].gameObject.SetActive(false);
	}

	public void RepairRadarShield()
	{
		notBrokenUI[2].gameObject.SetActive(true);
		brokenUI[2].gameObject.SetActive(false);
	}

	public void RepairRadarLeftReactor()
	{
		notBrokenUI[5].gameObject.SetActive(true);
		brokenUI[5].gameObject.SetActive(false);
	}

	public void RepairRadarRightReactor()
	{
		notBrokenUI[4].gameObject.SetActive(true);
		brokenUI[4].gameObject.SetActive(false);
	}

	//Play "Bonus" word animation
	public IEnumerator PlayScoreAnim(float time)
	{
		// Must be started with StartCoroutine and waits in scaled seconds; an earlier run still
		// waiting will hide scoreAnim when its own time ends.
		scoreAnim.SetActive(true);
		yield return new WaitForSeconds(time);
		scoreAnim.SetActive(false);
	}

	//Play "Bonus lock" word animation
	public void LockBonusAnim(Bonus.BonusType bt)
	{
		// Each type maps to one animsBonus entry in the same column order as lockImages (speed 0
		// through shield 6), so animsBonus needs seven entries; a type not listed plays nothing.
		switch(bt)
		{
			case Bonus.BonusType.speed:
				LockSpeed();
				break;
			case Bonus.BonusType.baseShot:
				LockBase();
				break;
			case Bonus.BonusType.fireRate:
				LockFireRate();
				break;
			case Bonus.BonusType.damage:
				LockDamage();
				break;
			case Bonus.BonusType.multiShot:
				LockMultiShot();
				break;
			case Bonus.BonusType.combo:
				LockComboUp();
				break;
			case Bonus.BonusType.shield:
				LockShieldUp();
				break;
		}
	}

	public void LockSpeed()
	{
		// Each Lock method shows its animsBonus entry for 0.33 s through PlayAnim.
		StartCoroutine(PlayAnim(animsBonus[0], 0.33f));
	}

	public void LockBase()
	{
		StartCoroutine(PlayAnim(animsBonus[1], 0.33f));
	}

	public void LockFireRate()
	{
		StartCoroutine(PlayAnim(animsBonus[2], 0.33f));
	}

	public void LockDamage()
	{
		StartCoroutine(PlayAnim(animsBonus[3], 0.33f));
	}

	public void LockMultiShot()
	{
		StartCoroutine(PlayAnim(animsBonus[4], 0.33f));
	}

	public void LockComboUp()
	{
		StartCoroutine(PlayAnim(animsBonus[5], 0.33f));
	}

	public void LockShieldUp()
	{
		StartCoroutine(PlayAnim(animsBonus[6], 0.33f));
	}


	public IEnumerator PlayAnim(GameObject g, float time)
	{
		// Overlapping runs share the object: for a second call 0.2 s after the first, the first
		// run hides the object at 0.33 s and the second hides it again at 0.53 s.
		g.SetActive(true);
		yield return new WaitForSeconds(time);
		g.SetActive(false);
	}

	//Animate text sent by Player File
	public IEnumerator AnimateText(string sentence)
	{
		// Adds one character per frame, so a 30-letter sentence takes 30 frames; the loop also
		// ends as soon as lm.GetTextFinished() returns true, leaving the text as typed so far.
		int letterIndex = 0;
		// shownText is a field, so starting a second AnimateText while one runs lets both append to
		// the same string.
		shownText = string.Empty;
		// The frame is shown here and stays shown when typing ends; in this class only Start hides
		// it.
		pnjFrame.SetActive(true);
		pnjtext.text = string.Empty;

		while(letterIndex < sentence.Length && !lm.GetTextFinished())
		{
			shownText += sentence[letterIndex];
			letterIndex++;
			pnjtext.text = shownText;
			yield return new WaitForEndOfFrame();
		}
	}
}
