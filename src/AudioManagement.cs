using UnityEngine;

/// <summary>
/// Plays the game's sounds by name. Each entry of sounds gets an AudioSource whose clip bears the
/// entry's name, which is how MenuHandler finds them to change volumes. It applies the saved music
/// and SFX volumes and starts the scene's music: in a level the combat theme chosen in the options,
/// elsewhere the menu theme.
/// </summary>
public class AudioManagement : MonoBehaviour {

    [System.Serializable]
    public class Sound
    {
        public string name;
        public AudioClip clip;

        /// <summary>
        /// Base volume, scaled by the SFX setting. For music it is the music setting itself.
        /// </summary>
        public float volume;
    }

    public Sound[] sounds;

    const string menuMusic = "Menu";

    // Indexed by PlayerPrefsManager.GetCombatMusic (0 to 3).
    static readonly string[] combatMusics = { "In_Game_Loop", "In_Game_Loop_2", "In_Game_Loop_3", "In_Game_Loop_4" };

    AudioSource[] sources;

    // Awake, so the sources and their volumes are there when MenuHandler's Start reads them.
    void Awake () {
        sources = new AudioSource[sounds.Length];
        for (int i = 0; i < sounds.Length; i++)
        {
            sources[i] = gameObject.AddComponent<AudioSource>();
            sources[i].clip = sounds[i].clip;
            if (IsMusic(sounds[i].name))
            {
                // Same volumes as MenuHandler.ChangeMusic gives: the combat themes 2 to 4 play at
                // 1.5 times the setting.
                sounds[i].volume = PlayerPrefsManager.GetMusic();
                sources[i].volume = sounds[i].volume;
                if (sounds[i].name != combatMusics[0] && sounds[i].name != menuMusic)
                {
                    sources[i].volume = sounds[i].volume * 1.5f;
                }
                sources[i].loop = true;
            }
            else
            {
                sources[i].volume = sounds[i].volume * PlayerPrefsManager.GetSFX();
            }
        }
    }

    void Start () {
        if (FindObjectOfType<LevelManager>() != null)
        {
            Play(combatMusics[PlayerPrefsManager.GetCombatMusic()]);
        }
        else
        {
            Play(menuMusic);
        }
    }

    public void Play (string name)
    {
        for (int i = 0; i < sounds.Length; i++)
        {
            if (sounds[i].name == name)
            {
                sources[i].Play();
                return;
            }
        }
        Debug.Log("Sound not found: " + name);
    }

    bool IsMusic (string name)
    {
        return name == menuMusic || System.Array.IndexOf(combatMusics, name) >= 0;
    }
}
