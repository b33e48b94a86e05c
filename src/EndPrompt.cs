/*
 * End-of-game panel that shows the final score and lets the player share it. Showing sets the
 * GameState pop-up flag and closing clears it. The share button starts a coroutine that pauses
 * this panel, shows the share overlay, waits, captures the screen under a timestamp name and
 * passes that name to the Android activity.
 */
using System.Collections;
using System.Threading.Tasks;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;

public class EndPrompt : UIBase
{
    [SerializeField,BoxGroup("分享")]
    private Button _share;

    [SerializeField, BoxGroup("最终得分")]
    private Text _lastScore;

    [SerializeField, BoxGroup("分享UI")]
    private Share _shareUI;
    [SerializeField, BoxGroup("分享UI")]
    private Button _shareUICloseButton;

    protected override void Register()
    {
        MonoSingle<UIManager>.I.Register(this);
        
        _share.onClick.AddListener(Share);
    }

    protected override void Show()
    {
        GameState.IsPopUpsPrompt = true;
        _lastScore.text = TKDataManager.Instance.PlayerData.Score.ToString();

        base.Show();
    }

    protected override void Close()
    {
        GameState.IsPopUpsPrompt = false;
        base.Close();
    }

    private void Share()
    {
        StartCoroutine(ShareScore());
    }

    private IEnumerator ShareScore()
    {
        // The overlay's close button stays disabled until the capture and the Android call have
        // finished, and it is re-enabled even when the call throws.
        _shareUICloseButton.interactable = false;
        string filename = TimeTool.GetTimeStamp(true).ToString();


        Task selfPause = OnPause(NextOperate.Show);
        yield return new WaitUntil(()=>selfPause.IsCompleted);

        Task showShare = _shareUI.OnShow();
        yield return new WaitUntil(()=>showShare.IsCompleted);

        yield return new WaitForSeconds(4);

        // The same timestamp string names the capture and is passed to onShareScore, so both refer
        // to one name.
        yield return ImageTool.GetCaptureScreen(filename);

        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("onShareScore", filename);
        }
        catch (System.Exception)
        {
            Debug.Log("share fail");
        }
        _shareUICloseButton.interactable = true;
    }
}
