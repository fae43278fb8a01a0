/*
 * Loads scenes asynchronously through one static instance, keeping its GameObject active until at
 * least _minLoadingTime seconds have passed, then runs the optional callback and hides it; Start
 * loads _firstSceneToLoad if set.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public static SceneLoader Instance => _instance;

    [SerializeField]
    private float _minLoadingTime;
    
    [SerializeField]
    private string _firstSceneToLoad;

    private static SceneLoader _instance;

    public void LoadSceneAsync(string sceneName, Action afterLoad = null)
    {
        // Must come before StartCoroutine, which fails on an inactive GameObject.
        gameObject.SetActive(true);
        StartCoroutine(waitForSceneLoading(sceneName, afterLoad));
    }

    private IEnumerator waitForSceneLoading(string sceneName, Action afterLoad)
    {
        var time = Time.time;
        var asyncOperation = SceneManager.LoadSceneAsync(sceneName);
        yield return asyncOperation;

        // Time counts from before the load began, so a 0.5 s load with a 2 s minimum waits 1.5 s
        // more here.
        while (Time.time - time < _minLoadingTime)
        {
            yield return null;
        }

        
        yield return new WaitWhile(() => Time.time - time < _minLoadingTime);
        Debug.LogError("Asasadsdasd");
        afterLoad?.Invoke();
        gameObject.SetActive(false);
    }

    private void Awake()
    {
        _instance = this;
    }

    private void Start()
    {
        if (!string.IsNullOrEmpty(_firstSceneToLoad))
        {
            LoadSceneAsync(_firstSceneToLoad);
        }
    }
}
