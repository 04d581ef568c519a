using UnityEngine;

/// <summary>
/// Carries no effect of its own; Start and Update are empty.
/// </summary>
public class Skin : Item
{
    public Skin()
    {

    }
	// Use this for initialization
    void Start()
    {

    }
	
	// Update is called once per frame
    void Update()
    {
	
	}
}
