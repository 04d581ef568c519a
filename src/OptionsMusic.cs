/*
 * Lets the player cycle the saved combat music choice with Left and Right, each of which updates
 * PlayerPrefsManager first and then redraws the label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OptionsMusic : MonoBehaviour
{
    public Text combatTheme;

    // Start is called before the first frame update
    void Start()
    {
        UpdateMusicText();
    }

    void UpdateMusicText()
    {
        // Values 0 to 3 have a label; any other value leaves the text as it was.
        switch (PlayerPrefsManager.GetCombatMusic())
        {
            case 0: combatTheme.text = "Combat Theme"; break;
            case 1: combatTheme.text = "Combat Theme 2"; break;
            case 2: combatTheme.text = "Combat Theme 3"; break;
            case 3: combatTheme.text = "Combat Theme 4"; break;
        }
    }

    public void Left()
    {
        PlayerPrefsManager.DecreaseCombatMusic();
        UpdateMusicText();

    }

    public void Right()
    {
        PlayerPrefsManager.IncreaseCombatMusic();
        UpdateMusicText();
    }

}
