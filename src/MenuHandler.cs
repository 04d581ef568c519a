/*
 * Runs keyboard and gamepad navigation and the button actions of the menu scenes. Start removes a
 * carried-over player, loads the current volumes into the sliders, selects the starting button and
 * looks for a connected XInput pad. Update reads the raw axes: scenes 0 and 7 move through buttons
 * vertically, GameOver moves horizontally, and a short coroutine lockout spaces out the moves. The
 * public handlers play the click sound through AudioManagement, change scenes and save settings
 * through PlayerPrefsManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using XInputDotNetPure;

public class MenuHandler : MonoBehaviour
{
    public Button[] menuButtons;
    public int originalSelection;
    public GameObject warning;
    public Slider musicSlider;
    public Slider effectsSlider;

    private bool canInteract;
    private int selected;
    private int verticalInput;
    private int horizontalInput;

    private bool playerIndexSet;
    private PlayerIndex playerIndex;
    private GamePadState state;
    private GamePadState prevState;

    public float vibrationTime;
    public bool continueScreen;


    /// <summary>
    /// vSync is turned off first because Unity ignores targetFrameRate while vSyncCount is
    /// non-zero.
    /// </summary>
    private void Awake()
    {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }

    private void Start () {
        PlayerController playerDestroyer = FindObjectOfType<PlayerController>();
        // A player object can carry over from a level; it is destroyed here except on the continue
        // screen, where UseContinue still needs it.
        if (playerDestroyer && !continueScreen)
        {
            Destroy(playerDestroyer.gameObject);
        }

        if(PlayerPrefsManager.GetCredits() < 0)
        {
            PlayerPrefsManager.LoseCredits(PlayerPrefsManager.GetCredits());
        }

        PlayerPrefsManager.TriggerAchievements();

        if (warning != null)
        {
            warning.SetActive(false);
        }
        if (musicSlider != null)
        {
            // The slider starts at the volume of a live menu or first combat loop, and the last
            // match found wins. Every AudioSource found must have a clip, since its name is read.
            AudioSource[] sources = FindObjectsOfType<AudioSource>();
            foreach (AudioSource source in sources)
            {
                if (source.clip.name == "In_Game_Loop" || source.clip.name == "Menu")
                {
                    musicSlider.value = source.volume;
                }
            }
        }
        if (effectsSlider != null)
        {
            effectsSlider.value = PlayerPrefsManager.GetSFX();
        }
        Cursor.visible = true;
        canInteract = true;
        // originalSelection must be a valid index into menuButtons whenever the array is not
        // empty.
        selected = originalSelection;

        if (menuButtons != null && menuButtons.Length > 0)
        {
            menuButtons[selected].Select();
        }

        if (!playerIndexSet || !prevState.IsConnected)
        {
            // All four XInput slots are checked with no early exit, so the highest connected slot
            // is the one kept.
            for (int i = 0; i < 4; ++i)
            {
                PlayerIndex testPlayerIndex = (PlayerIndex)i;
                GamePadState testState = GamePad.GetState(testPlayerIndex);
                if (testState.IsConnected)
                {
                    Debug.Log(string.Format("GamePad found {0}", testPlayerIndex));
                    playerIndex = testPlayerIndex;
                    playerIndexSet = true;
                }
            }
        }

        if (playerIndexSet)
        {
            GamePad.SetVibration(playerIndex, 0, 0);
        }
        PlayerPrefsManager.Initialization();
        PlayerPrefsManager.SetSkinItem(0, 1);
    }
	
	// Update is called once per frame
	void Update () {
        // The cast truncates toward zero, so only a full push counts: 0.7 gives 0, while 1 and -1
        // pass through.
        verticalInput = (int)Input.GetAxisRaw("Vertical");
        horizontalInput = (int)Input.GetAxisRaw("Horizontal");

        if (SceneManager.GetActiveScene().buildIndex == 0 || SceneManager.GetActiveScene().buildIndex == 7)
        {
            if (verticalInput != 0 && canInteract)
            {
                // The coroutine runs up to its first yield at once, so selected has already moved
                // when Select is called.
                StartCoroutine(ChangeMenu(verticalInput));
                menuButtons[selected].Select();
            }

            if (SceneManager.GetActiveScene().buildIndex == 7 && Input.GetButtonDown("Cancel"))
            {
                GoToScene("MainMenu");
            }
        }    
        else if (SceneManager.GetActiveScene().name == "GameOver")
        {
            if(horizontalInput != 0 && canInteract)
            {
                StartCoroutine(ChangeGameOverMenu(horizontalInput));
                menuButtons[selected].Select();
            }

        }
        else
        {
            if (Input.GetButtonDown("Cancel"))
            {
                GoToScene("MainMenu");
            }
        }

        
    }

    /// <summary>
    /// Down (negative input) moves to a higher index and up to a lower one, skipping buttons that
    /// are not active and enabled, and the scan stops at either end of the array. Example: from 0,
    /// with button 1 hidden, one press down lands on 2.
    /// </summary>
    IEnumerator ChangeMenu(int i)
    {
        canInteract = false;
        if (i < 0 && selected < menuButtons.Length -1)
        {
            selected++;
            while(!menuButtons[selected].isActiveAndEnabled && selected < menuButtons.Length -1)
            {
                selected++;
            }
        }
        else if(i > 0 && selected > 0)
        {
            selected--;
            while (!menuButtons[selected].isActiveAndEnabled && selected > 0)
            {
                selected--;
            }
        }

        // canInteract stays false for 0.1 s, so a held direction steps about ten times a second
        // rather than once per frame.
        yield return new WaitForSeconds(0.1f);
        canInteract = true;
    }

    /// <summary>
    /// Left lowers the index and right raises it, one step at a time within the array, with no
    /// skipping and a slower 0.3 s repeat.
    /// </summary>
    IEnumerator ChangeGameOverMenu(int i)
    {
        canInteract = false;
        if (i < 0 && selected > 0)
        {
            selected --;
        }
        else if (i > 0 && selected < menuButtons.Length - 1)
        {
            selected++;
        }
        yield return new WaitForSeconds(0.3f);
        canInteract = true;
    }

    public void Play()
    {
        AudioManagement audio = FindObjectOfType<AudioManagement>();
        audio.Play("Clic");
        SceneManager.LoadScene(6);
    }

    /// <summary>
    /// Acts only when the GameOver object allows clicks; it plays the click and loads the scene one
    /// second later.
    /// </summary>
    public void PlayGameOver()
    {
        GameOver gameOverCheck = FindObjectOfType<GameOver>();
        if (gameOverCheck.canClick)
        {
            AudioManagement audio = FindObjectOfType<AudioManagement>();
            audio.Play("Clic");
            StartCoroutine(WaitBeforeLoad("TestSelravex", 1f));
        }
    }

    public void Quit()
    {
        AudioManagement audio = FindObjectOfType<AudioManagement>();
        audio.Play("Clic");
        Application.Quit();
    }

    public void GoToScene(string sceneName)
    {
        AudioManagement audio = FindObjectOfType<AudioManagement>();
        audio.Play("Clic");
        SceneManager.LoadScene(sceneName);
    }

    public void GoToSceneGameOver(string sceneName)
    {
        GameOver gameOverCheck = FindObjectOfType<GameOver>();
        if (gameOverCheck.canClick)
        {
            AudioManagement audio = FindObjectOfType<AudioManagement>();
            audio.Play("Clic");
            StartCoroutine(WaitBeforeLoad(sceneName, 1f));
        }
    }

    public void Click()
    {
        AudioManagement audio = FindObjectOfType<AudioManagement>();
        audio.Play("Clic");
    }

    public IEnumerator WaitBeforeLoad(string n, float time)
    {
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene(n);
    }

    public void Warning()
    {
        warning.SetActive(true);
    }

    public void ResetShop()
    {
        PlayerPrefsManager.ResetShop();
        warning.SetActive(false);
    }

    public void NotReset()
    {
        warning.SetActive(false);
    }

    public void UnlockEverything()
    {
        PlayerPrefsManager.UnlockEverything();
    }

    /// <summary>
    /// Saves the slider value, writes it into AudioManagement entries 0, 1, 30, 31 and 32, so
    /// sounds needs at least 33 entries, and applies it to live music sources. The later combat
    /// loops get 1.5 times the value: a slider at 0.6 gives them 0.9.
    /// </summary>
    public void ChangeMusic()
    {
        PlayerPrefsManager.SetMusic(musicSlider.value);
        AudioManagement audio = FindObjectOfType<AudioManagement>();
        audio.sounds[0].volume = musicSlider.value;
        audio.sounds[1].volume = musicSlider.value;
        audio.sounds[30].volume = musicSlider.value;
        audio.sounds[31].volume = musicSlider.value;
        audio.sounds[32].volume = musicSlider.value;
        AudioSource[] sources = FindObjectsOfType<AudioSource>();
        foreach(AudioSource source in sources)
        {
            if(source.clip.name == "In_Game_Loop" || source.clip.name == "Menu")
            {
                source.volume = musicSlider.value;
            }
            if (source.clip.name == "In_Game_Loop_2" || source.clip.name == "In_Game_Loop_3" || source.clip.name == "In_Game_Loop_4")
            {
                source.volume = musicSlider.value * 1.5f;
            }
        }

    }

    /// <summary>
    /// Each non-music source is matched by clip name to an AudioManagement entry and set to that
    /// entry's base volume times the saved SFX level, for example 0.5 × 0.4 = 0.2. A source with no
    /// matching entry keeps its volume.
    /// </summary>
    public void ChangeSFX()
    {
        PlayerPrefsManager.SetSFX(effectsSlider.value);
        AudioManagement audio = FindObjectOfType<AudioManagement>();
        AudioSource[] sources = FindObjectsOfType<AudioSource>();
        string clipName;
        foreach (AudioSource source in sources)
        {
            if (source.clip.name != "In_Game_Loop" && source.clip.name != "Menu" && source.clip.name != "In_Game_Loop_2" && source.clip.name != "In_Game_Loop_3" && source.clip.name != "In_Game_Loop_4")
            {
                clipName = source.clip.name;
                for (int i = 0; i < audio.sounds.Length; i++)
                {
                    if (audio.sounds[i].name == clipName)
                    {
                        source.volume = audio.sounds[i].volume *PlayerPrefsManager.GetSFX(); 
                    }
                }
            }
        }
    }

    public void StartStory()
    {
        PlayerPrefsManager.SetCurrentContinues(PlayerPrefsManager.GetTotalContinues());
    }

    /// <summary>
    /// Spends one continue, resets the carried-over player's lives to 4 plus the story bonus, and
    /// reloads the story scene of the current level; levels 1 to 7 map to their own scenes and any
    /// other value falls back to the first.
    /// </summary>
    public void UseContinue()
    {
        PlayerPrefsManager.SetCurrentContinues(PlayerPrefsManager.GetCurrentContinues() - 1);

        PlayerController player = FindObjectOfType<PlayerController>();

        player.lives = 4 + PlayerPrefsManager.GetStoryLives();


        switch (PlayerPrefsManager.GetCurrentStoryLevel())
        {
            case 1: SceneManager.LoadScene("StoryZorg"); break;
            case 2: SceneManager.LoadScene("StoryOccam"); break;
            case 3: SceneManager.LoadScene("StoryVeno"); break;
            case 4: SceneManager.LoadScene("StoryApex"); break;
            case 5: SceneManager.LoadScene("StoryLux"); break;
            case 6: SceneManager.LoadScene("StoryNox"); break;
            case 7: SceneManager.LoadScene("StoryFinal"); break;
            default:SceneManager.LoadScene("StoryZorg"); break;
        }
    }
}
