/*
 * A help screen that shows one image at a time. The horizontal axis, SwitchLeft and SwitchRight
 * move through the images and wrap at both ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class Help : MonoBehaviour {

    public GameObject[] images;
    public Button b;

    int current;

    bool canSwitch;

    // Use this for initialization
    void Start () {
        b.Select();
        // Start shows image 0 and hides indexes 1 to 4 directly, so images needs at least five
        // entries.
        images[0].SetActive(true);
        images[1].SetActive(false);
        images[2].SetActive(false);
        images[3].SetActive(false);
        images[4].SetActive(false);
        current = 0;
        canSwitch = true;
    }

    // Update is called once per frame
    void Update () {
        // Moves one step per push. A step clears canSwitch, and it only returns once the axis
        // reads exactly 0, so holding the stick does not scroll.
        if(Input.GetAxis("Horizontal") > 0 && canSwitch)
        {
            SwitchRight();
            canSwitch = false;
        }else if(Input.GetAxis("Horizontal") < 0 && canSwitch)
        {
            SwitchLeft();
            canSwitch = false;
        }else if(Input.GetAxis("Horizontal") == 0)
        {
            canSwitch = true;
        }
    }

    public void SwitchLeft()
    {
        if(current == 0)
        { 
            current = images.Length - 1;
        }
        else
        {
            current--;
        }

        for(int i = 0; i < images.Length; i++)
        {
            if (i == current)
            {
                images[i].SetActive(true);
            }
            else
            {
                images[i].SetActive(false);
            }
        }
    }

    public void SwitchRight()
    {
        // With five images, moving right from index 4 returns to 0, and SwitchLeft moves from 0 to
        // 4.
        if (current == images.Length - 1)
        {
            current = 0;
        }
        else
        {
            current++;
        }

        for (int i = 0; i < images.Length; i++)
        {
            if (i == current)
            {
                images[i].SetActive(true);
            }
            else
            {
                images[i].SetActive(false);
            }
        }
    }
}
