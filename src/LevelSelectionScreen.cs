/*
 * Shows and edits the saved start level for seven slots held by PlayerPrefsManager. Each edit
 * changes the stored value first and then redraws every label, so the screen always shows what was
 * saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScreen : MonoBehaviour
{
    public Text[] levels;

    // Start is called before the first frame update
    void Start()
    {
        DisplayStartLevel();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void DisplayStartLevel()
    {
        // levels must hold at least seven Text entries; slot i is drawn in levels[i].
        for(int i = 0; i < 7; i++)
        {
            levels[i].text = PlayerPrefsManager.GetStartLevel(i).ToString();
        }
    }

    public void AddLevel(int l)
    {
        PlayerPrefsManager.AddTestStartLevel(l);
        DisplayStartLevel();
    }

    public void DecreaseLevel(int l)
    {
        PlayerPrefsManager.DecreaseTestStartLevel(l);
        DisplayStartLevel();
    }

    public void Max()
    {
        for (int i = 0; i < 7; i++)
        {
            PlayerPrefsManager.MaxStartLevel(i);
        }
        DisplayStartLevel();
    }

    public void ResetLevels()
    {
        for (int i = 0; i < 7; i++)
        {
            PlayerPrefsManager.ResetStartLevel(i);
        }
        DisplayStartLevel();
    }
}
