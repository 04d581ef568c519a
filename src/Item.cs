using UnityEngine;

/// <summary>
/// Base pickup. Subclasses override Equip, DestroyShip, Repair and Unlock, and each default does
/// nothing.
/// </summary>
public class Item : MonoBehaviour {
	public Sprite icon;
	public TextMesh tm;
	public string description;
	public GameObject AButton;
	public bool weapon;
	public string itemType;
	public int id;
	public string inGameDescription;
	public string shopName;
	public int price;
	protected PlayerController player;
	protected UIManager ui;
	protected LevelManager lm;
	protected bool repaired;
	bool playerNear;

	// Use this for initialization
	void Start () {
		player = FindObjectOfType<PlayerController> ();
		ui = FindObjectOfType<UIManager> ();
		lm = FindObjectOfType<LevelManager> ();
		tm.text = string.Empty;
		AButton.SetActive (false);
		repaired = false;
		// Kept across scene loads, so the cached ui can point at an old scene until ResetUI
		// replaces it.
		DontDestroyOnLoad (gameObject);
	}

	// The press is read once a frame: physics can step zero or several times in one.
	void Update () {
		// Equip runs on the frame Fire2 is pressed while a Player-tagged collider overlaps, unless
		// the game is paused.
		if (playerNear && !lm.GetPause () && Input.GetButtonDown ("Fire2")) {
			Equip ();
		}
	}

	public virtual void Equip(){

	}

	public virtual void DestroyShip(){

	}

	public virtual void Repair(){

	}

	public virtual void Unlock(){

	}

	void OnTriggerStay(Collider other){
		if (other.gameObject.tag == "Player") {
			AButton.SetActive (true);
			tm.text = inGameDescription;
			playerNear = true;
		}
	}

	void OnTriggerExit(Collider other){
		// Clears the prompt when any collider leaves, not only the player.
		AButton.SetActive (false);
		tm.text = string.Empty;
		if (other.gameObject.tag == "Player") {
			playerNear = false;
		}
	}

	public void Destruction () {
		repaired = false;
	}

	public void Reparation(){
		repaired = true;
	}

	public bool IsRepaired(){
		return repaired;
	}

	public void ResetUI(UIManager u){
		ui = u;
	}
}
