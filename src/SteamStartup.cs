using UnityEngine;
using Facepunch.Steamworks;

/// <summary>
/// Sits in the first scene: creates the Steam client once, keeps itself across scenes and pumps
/// the client every frame. A copy met again when that scene reloads removes itself. It is also the
/// launch step that fills in the default volumes (PlayerPrefsManager.DefaultSetup).
/// </summary>
public class SteamStartup : MonoBehaviour {

    // Steam's public test application.
    const uint appId = 480;

    static SteamStartup instance;

    // Awake, so the client exists before any Start uses Client.Instance, and the volumes are set
    // before AudioManagement's Awake reads them.
    void Awake () {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        PlayerPrefsManager.DefaultSetup();
        if (Client.Instance == null)
        {
            new Client(appId);
        }
    }

    void Update () {
        Client.Instance.Update();
    }

    void OnDestroy () {
        if (instance == this && Client.Instance != null)
        {
            Client.Instance.Dispose();
        }
    }
}
