/*
 * Loading page that drives the startup hot update and shows its progress. StartCheckUpdate starts
 * a fill spinner, then either runs CheckUpdate at once or, with no network, shows NetPrompt, which
 * calls CheckUpdate back once the connection returns. CheckUpdate gives DownCallBack to
 * AssetBundleManager.CheckAsset as the progress sink. On completion it hides the bar, raises
 * FrameWorkEvent.CheckUpdateEnd and sets GameState.HotUpdateEnd. Prompt text arrives through the
 * StartInitSequence.LoadPrompt event.
 */
using System;
using System.Collections;
using UnityEngine.SceneManagement;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

public class InitLoadPage : UIBase
{
    [SerializeField] [BoxGroup("加载中提示")]
    private Text _downPrompt;
    [SerializeField] [BoxGroup("下载进度提示")]
    private Text _downProcess;
    [SerializeField] [BoxGroup("下载进度条")]
    private Image _downProcessBar;
    [SerializeField] [BoxGroup("下载进度条")] 
    private GameObject _downProcessGo;
    [SerializeField] [BoxGroup("下载中")]
    private Image _loading;
    
    [SerializeField] [BoxGroup("网络检测")]
    private NetPrompt _netPrompt;


    [SerializeField] 
    AssetBundleManager assetBundleManager;

    private float _downCountSize;

    private WaitForEndOfFrame _wait = new WaitForEndOfFrame();
    
    protected override void Register()
    {
        MonoSingle<UIManager>.I.Register(this);
        
        // Paired with the removal in OnDestroy, so a destroyed page is not left subscribed.
        StartInitSequence.LoadPrompt += UpdatePrompt;
        
        // NetPrompt holds one callback, so this call and the one in StartCheckUpdate both leave
        // CheckUpdate as the target.
        _netPrompt.RegisterNetWorkConnect(CheckUpdate);
    }

    private void OnDestroy()
    {
        StartInitSequence.LoadPrompt -= UpdatePrompt;
    }


    private void UpdatePrompt(string prompt)
    {
        _downPrompt.text = prompt;
    }

    

    public void DownCallBack(float downProcess, int downLength)
    {
        if (!_downProcessGo.activeSelf) _downProcessGo.SetActive(true);

        
        _downProcessBar.fillAmount = Mathf.Clamp01(downProcess);
        // The total is estimated as bytes so far divided by progress. For example, 524288 bytes at
        // 0.25 shows "512.00Kb / 2.00Mb".
        _downProcess.text = GetFileSize(downLength) +" / " + GetFileSize((long)(downLength/_downProcessBar.fillAmount));
    }

    public static string GetFileSize(long size)
    {
        // Each unit is 1024 times the previous one, so 1023 gives "1023B" and 1024 gives "1.00Kb".
        var bSize = 1024d;
        if (size < bSize)
            return size + "B";
        if (size < Math.Pow(bSize, 2))
            return (size / bSize).ToString("f2") + "Kb";
        if (size < Math.Pow(bSize, 3))
            return (size / Math.Pow(bSize,2)).ToString("f2") + "Mb";
        if (size < Math.Pow(bSize, 4))
            return (size / Math.Pow(bSize, 3)).ToString("f2") + "G";
        return (size / Math.Pow(bSize, 4)).ToString("f2") + "T";
    }


    private IEnumerator LoadingRotate()
    {
        // Starts full and drains counterclockwise.
        float process = 1;
        int addOrReduce = -1;
        
        _loading.fillClockwise = false;
        // Runs once per frame and stops after the page is no longer showing.
        do
        {
            _loading.fillAmount = process;
            yield return _wait;
            process += Time.deltaTime * addOrReduce;
            // Repeat keeps the value in [0, 1).
            process = Mathf.Repeat(process, 1);

            // At the empty end it switches to filling clockwise, and at the full end below it
            // switches back, so the ring alternately empties and fills.
            if (process <= 0.01f && !_loading.fillClockwise)
            {
                addOrReduce = 1;
                _loading.fillClockwise = true;
            }
            
            if(process >= 0.99f && _loading.fillClockwise)
            {
                addOrReduce = -1;
                _loading.fillClockwise = false;
            }

        } while (IsShowing);
    }

    public void HideDownProcess()
    {
        _downProcessGo.SetActive(false);
    }

    public async void StartCheckUpdate()
    {
        StartCoroutine(LoadingRotate());

        _netPrompt.RegisterNetWorkConnect(CheckUpdate);
        if (NetworkTool.CheckNetState() == NetState.None)
        {
            // Waits for the prompt to show. CheckUpdate then runs only through the prompt's
            // recheck button.
            await _netPrompt.OnShow();
        }
        else
        {
            CheckUpdate();
        }

    }

    protected override async void Show()
    {
        base.Show();
        _downProcessGo.SetActive(false);
    }

    public override void Start()
    {
        base.Start();
        _downProcessBar.fillAmount = 0;
    }

    private void CheckUpdate()
    {
        // Shown here even before the first progress report; DownCallBack also reactivates it.
        _downProcessGo.SetActive(true);
        assetBundleManager.CheckAsset(async () =>
        {
            _downProcessGo.SetActive(false);

            FrameWorkEvent.CheckUpdateEnd();

            GameState.HotUpdateEnd = true;

        }, DownCallBack);
    }
}
