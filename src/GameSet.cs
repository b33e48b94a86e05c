/*
 * Settings panel that mirrors three volume channels held by AudioManager. Awake copies the stored
 * levels into the sliders, and Start then wires slider changes back to AudioManager. It also opens
 * two fixed web pages from buttons and shows the game version. Show and Close keep
 * GameState.GameSetting true only while the panel is open. The back button appears only when the
 * panel is opened during a game.
 */
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;

public class GameSet : UIBase
{
    [SerializeField, BoxGroup("音效设置")]
    private Slider _mainSfxSlider;

    [SerializeField, BoxGroup("音效设置")]
    private Slider _musicSlider;
    
    [SerializeField, BoxGroup("音效设置")]
    private Slider _uiSfxSlider;

    [SerializeField, BoxGroup("返回按钮")] 
    private Button _backButton;

    [SerializeField, BoxGroup("隐私协议")]
    private Button _privacyButton;

    [SerializeField, BoxGroup("用户协议")]
    private Button _userPrivacyButton;

    [SerializeField, BoxGroup("版本号")]
    private Text _versionText;

    protected override void Awake()
    {
        base.Awake();
        // Runs before Start attaches the slider listeners, so writing the stored values here does
        // not send them straight back to AudioManager.
        ReadSetOrDefault();

        if (_versionText != null)
            _versionText.text = $"游戏版本 : {ApplicationConst.AppVersion}";

        _privacyButton?.onClick.AddListener(OpenPrivacyWeb);
        _userPrivacyButton?.onClick.AddListener(OpenUserPrivacy);

    }

    void OpenPrivacyWeb()
    {
        Application.OpenURL("http://game-site.example/other/Privacy_Policy.html");
    }
    
    void OpenUserPrivacy()
    {
        Application.OpenURL("http://game-site.example/other/User_Agreement.html");
    }

    public override void Start()
    {
        base.Start();

        // Each slider change is forwarded at once, so the volume updates while dragging rather
        // than on release.
        _mainSfxSlider.onValueChanged.AddListener(SetMainSfx);
        _musicSlider.onValueChanged.AddListener(SetMusic);
        _uiSfxSlider.onValueChanged.AddListener(SetUISfx);
    }

    void ReadSetOrDefault()
    {
        _mainSfxSlider.value = AudioManager.GetSoundSet(AudioType.Main);
        _musicSlider.value = AudioManager.GetSoundSet(AudioType.Music);
        _uiSfxSlider.value = AudioManager.GetSoundSet(AudioType.UISFX);
    }

    void SetMainSfx(float value)
    {
        AudioManager.SetAudioEvent(AudioType.Main, value);
    }

    void SetMusic(float value)
    {
        AudioManager.SetAudioEvent(AudioType.Music, value);
    }

    void SetUISfx(float value)
    {
        AudioManager.SetAudioEvent(AudioType.UISFX, value);
    }
    
    protected override void Register()
    {
        MonoSingle<UIManager>.I.Register(this);
    }

    protected override void Show()
    {
        base.Show();
        // Cleared again in Close, so other code can use this flag to tell whether the settings
        // panel is open.
        GameState.GameSetting = true;

        // When opened from the menu, outside a game, the back button is hidden.
        if (GameState.IsGaming)
        {
            _backButton.gameObject.SetActive(true);
        }
        else
            _backButton.gameObject.SetActive(false);
    }

    protected override void Close()
    {
        base.Close();
        GameState.GameSetting = false;
    }
}
