/*
 * Loads and unloads scenes additively through coroutines run on this singleton, invoking start and
 * end delegates around each operation. LoadScene and UnLoadScene start the coroutines themselves,
 * while LoadGameScene is meant to be yielded inside a caller's coroutine. Each delegate starts as
 * an empty lambda, so it can be invoked without a null check and listeners can be added with +=.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 加载场景
/// </summary>
public class SceneLoad : MonoSingle<SceneLoad>
{
    /// <summary>
    /// Start listeners receive the isShowLoading argument that was passed to LoadScene.
    /// </summary>
    public Action<bool> SceneLoadStartEvent = e => { };
    public Action SceneLoadEndEvent = () => { };
    public Action SceneUnLoadStartEvent = () => { };
    public Action SceneUnLoadEndEvent = () => { };

    private bool _bLoading;
    private string _strLoadSceneName;
    WaitForEndOfFrame _wait = new WaitForEndOfFrame();
    private GameObject m_objLoadProgress;
    [SerializeField] private GameObject _uiCamera;

    //调用此方法开始游戏
    // ReSharper disable once UnusedMember.Global
    public IEnumerator LoadGameScene()
    {
        yield return LoadSceneHandler("Gaming", false);
    }

    public IEnumerator DownSceneFromCCD(Action<float, int> downProcessCallback)
    {
        yield break;
    }

    /// <summary>
    /// Passing false destroys the stored camera object rather than deactivating it.
    /// </summary>
    public void SetUICamer(bool canUse)
    {
        if (canUse)
        {
            _uiCamera.SetActive(canUse);
            return;
        }

        Destroy(_uiCamera);
    }

    public void LoadScene(string strLevelName, bool isShowLoading = true)
    {
        StartCoroutine(LoadSceneHandler(strLevelName, isShowLoading));
    }

    public void UnLoadScene(string strLevelName)
    {
        StartCoroutine(UnLoadSceneHandler(strLevelName));
    }

    /// <summary>
    /// 加载场景的具体操作流程
    /// </summary>
    private IEnumerator LoadSceneHandler(string sceneName, bool isShowLoading)
    {
        Debug.Log("scene load start " + sceneName);
        SceneLoadStartEvent(isShowLoading);

        _strLoadSceneName = sceneName;
        _bLoading = true;
        // Additive mode keeps the scenes already loaded; with allowSceneActivation true the load
        // completes on its own, and the loop checks it at the end of each frame.
        AsyncOperation loadPorcess = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
        loadPorcess.allowSceneActivation = true;
        while (!loadPorcess.isDone)
        {
            yield return _wait;
        }

        SceneLoadEndEvent();
        Debug.Log("scene load end " + sceneName);
    }

    private IEnumerator UnLoadSceneHandler(string sceneName)
    {
        Debug.Log("unload start " + sceneName);
        SceneUnLoadStartEvent();
        var unloadProcess = SceneManager.UnloadSceneAsync(sceneName);
        while (!unloadProcess.isDone)
        {
            yield return _wait;
        }

        SceneUnLoadEndEvent();
        Debug.Log("unload end " + sceneName);
    }
}
