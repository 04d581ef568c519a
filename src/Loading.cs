using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    /// <summary>
    /// Must match a scene name in the build settings, or the load fails.
    /// </summary>
    public string sceneName;
    AsyncOperation async;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LoadLevel(sceneName));
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Yielding the AsyncOperation keeps the coroutine alive until the scene has finished loading.
    /// </summary>
    IEnumerator LoadLevel(string Level)
    {
        async = SceneManager.LoadSceneAsync(Level);
        yield return async;
    }
}
