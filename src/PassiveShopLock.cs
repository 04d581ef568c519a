/*
 * Enables or disables a shop button on every frame, depending on the passive item it leads to.
 * modif offsets the shop's current passive ID to the item this button points at, and some items
 * need the item before them to be unlocked first.
 */
using UnityEngine;
using UnityEngine.UI;

public class PassiveShopLock : MonoBehaviour
{
    public int modif;

    Shop shop;
    Button b;

    // Start is called before the first frame update
    void Start()
    {
        shop = FindObjectOfType<Shop>();
        b = GetComponent<Button>();
    }

    // Update is called once per frame
    void Update()
    {
        int index = shop.GetPassiveID() + modif;

        // Wraps around the list: below 0 goes to the last item, past the last to 0.
        if(index < 0)
        {
            // Only one step wraps: with 10 items an index of 10 becomes 0, and -3 also becomes 9,
            // not 7.
            index = shop.GetPassiveUnlockablesCount() - 1;
        }
        if(index >= shop.GetPassiveUnlockablesCount())
        {
            index = 0;
        }

        // Items 1, 6, 7, 8 and 9 each need the item just before them: for index 7 the button is
        // interactable only when item 6 is unlocked. Every other index, including 0 and 2 to 5, is
        // always interactable.
        switch (index)
        {
            case 1:
                if (!PlayerPrefsManager.IsPassiveItemUnlocked(0))
                {
                    b.interactable = false;
                }
                else
                {
                    b.interactable = true;
                }
                break;

            case 6:
                if (!PlayerPrefsManager.IsPassiveItemUnlocked(5))
                {
                    b.interactable = false;
                }
                else
                {
                    b.interactable = true;
                }
                break;
            case 7:
                if (!PlayerPrefsManager.IsPassiveItemUnlocked(6))
                {
                    b.interactable = false;
                }
                else
                {
                    b.interactable = true;
                }
                break;
            case 8:
                if (!PlayerPrefsManager.IsPassiveItemUnlocked(7))
                {
                    b.interactable = false;
                }
                else
                {
                    b.interactable = true;
                }
                break;
            case 9:
                if (!PlayerPrefsManager.IsPassiveItemUnlocked(8))
                {
                    b.interactable = false;
                }
                else
                {
                    b.interactable = true;
                }
                break;

            default:
                b.interactable = true;
                break;
        }
    }
}
