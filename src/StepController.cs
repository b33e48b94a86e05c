/*
 * Drives the board's destroy, step-back and restart buttons. Destroy and step-back each use a
 * stored count from player data. At zero, the button shows an ad icon and preloads a rewarded ad,
 * and pressing it asks the player to watch one. As the ad callback target, the controller records
 * the requested prop in _propType, marks the reward in OnGetReward, and on ad close grants one
 * count and runs the action. Destroy mode starts at once but ends after a two-frame delay, and
 * both changes are broadcast through DeleteMode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;

public class StepController : MonoSingle<StepController>,IGetRewardCallback
{
   [SerializeField][BoxGroup("摧毁单元格")] private Button _destroyButton;
   [SerializeField][BoxGroup("摧毁单元格")] private GameObject _destroyAdIcon;
   [SerializeField][BoxGroup("摧毁单元格")] private Text _destroyCountPrompt;

   [SerializeField][BoxGroup("撤退步骤")] private Button _backButton;
   [SerializeField][BoxGroup("撤退步骤")] private GameObject _backAdIcon;
   [SerializeField][BoxGroup("撤退步骤")] private Text _backCountPrompt;

   [SerializeField][BoxGroup("重新开始")] private Button _reStartButton;

   private CsjBannerAndReward _stepBackRewardAd;
   private CsjBannerAndReward _destroyRewardAd;
   /// <summary>
   /// Evaluated on each access, so it always reads the data manager's current PlayerData.
   /// </summary>
   private PlayerDataTK _playerData => TKDataManager.Instance.PlayerData;
   /// <summary>
   /// Both events start with a no-op handler, so invoking them with no subscribers does not throw.
   /// </summary>
   public Action<bool> DeleteMode = new (e => {});
   public Action<PropType> UsePropEvent = new(e=>{ }); 

   /// <summary>
   /// One cached instance, reused by SwitchNotDestroyRun for both of its yields.
   /// </summary>
   private WaitForEndOfFrame _wait = new WaitForEndOfFrame();
   /// <summary>
   /// These two fields carry state across the ad flow: they are set before the ad prompt and read
   /// when the ad closes.
   /// </summary>
   private PropType _propType;
   private bool _isGetReward;

   public void UnLoadAllAd()
   {
      if (GameState.GameMode == GameMode.Normal)
      {
         _stepBackRewardAd.DisposeAllAd(false);
         _destroyRewardAd.DisposeAllAd(false);
      }
   }
   
   private void Start()
   {
      // Passing this as the callback is what routes OnGetReward and OnRewardAdClose back to this
      // controller.
      _stepBackRewardAd = new CsjBannerAndReward(this,MonoSingle<SDKManager>.I.StepBackBanner, MonoSingle<SDKManager>.I.StepBackReward,ByteDance.Union.AdOrientation.Vertical, "step back");
      _destroyRewardAd = new CsjBannerAndReward(this,MonoSingle<SDKManager>.I.DestroyBanner, MonoSingle<SDKManager>.I.DestroyReward,ByteDance.Union.AdOrientation.Vertical, "destroy");
      
      _destroyButton.onClick.AddListener(SwitchDestroyMode);
      _backButton.onClick.AddListener(StepBack);
      _reStartButton.onClick.AddListener(Restart);
      FrameWorkEvent.StartNewGame += OnStartNewGame;
   }

   private void OnDestroy()
   {
      // StartNewGame is reached through the type, so it outlives this component; unsubscribing
      // stops it from calling into a destroyed object.
      FrameWorkEvent.StartNewGame -= OnStartNewGame;
   }

   private void OnStartNewGame()
   {
     // Counts are reset first so the refreshes below see the new values. The final UpdateCanBack
     // runs last, so the step records decide whether the back button is interactable; for example,
     // zero records leaves it disabled.
     TKDataManager.Instance.PlayerData.ResetDestroyAndBackItemCount();
     UpdateItemState();
     UpdateCanBack();
   }
   
   public void UpdateItemState()
   {
     UpdateBackItemState();
     UpdateDestroyItemState();
   }

   public void UpdateCanBack()
   {
     if (MonoSingle<GameInput>.I.StepMemory.StepRecordCount > 0)
     {
       _backButton.interactable = true;
     }
     else
     {
       _backButton.interactable = false;
     }
   }
   
   public void UpdateBackItemState()
   {
     UpdateCanBack();
     // Both branches below set the button interactable again, replacing what UpdateCanBack just
     // set. A count of 1 or more shows the number badge (the text's parent) and hides the ad icon.
     if (_playerData.BackCount >= 1)
     {
       _backCountPrompt.text = _playerData.BackCount.ToString();
       _backCountPrompt.transform.parent.gameObject.SetActive(true);
       _backButton.interactable = true;
       _backAdIcon.SetActive(false);
     }
     else if(_playerData.BackCount == 0)
     {
       // At zero, the badge hides, the ad icon shows and the step-back reward ad is loaded ahead
       // of a press.
       _backCountPrompt.transform.parent.gameObject.SetActive(false);
       _backButton.interactable = true;
       _backAdIcon.SetActive(true);
       _stepBackRewardAd.LoadAd();
     }
   }
   
   public void UpdateDestroyItemState()
   {
     // Same badge and ad-icon logic as the back item, but for the destroy count and without the
     // step-record check.
     if (_playerData.DestroyCount >= 1)
     {
       _destroyCountPrompt.text = _playerData.DestroyCount.ToString();
       _destroyCountPrompt.transform.parent.gameObject.SetActive(true);
       _destroyButton.interactable = true;
       _destroyAdIcon.SetActive(false);
     }
     else if(_playerData.DestroyCount == 0)
     {
       _destroyCountPrompt.transform.parent.gameObject.SetActive(false);
       _destroyButton.interactable = true;
       _destroyAdIcon.SetActive(true);
       _destroyRewardAd.LoadAd();
     }
   }
   
   private void SwitchDestroyMode()
   {
    
     AudioManager.PlayUISfxAudio(UISfxType.ClickDestroyAndStepBackAndRestart);
     
     // Leaving destroy mode needs no count; only entering it checks DestroyCount.
     if (GameState.IsDestroyMode)
     {
       SetState(false);
     }
     else
     {
       if (TKDataManager.Instance.PlayerData.DestroyCount == 0)
       {
         // Clear the reward flag and remember the prop, so OnRewardAdClose knows what to grant if
         // the ad pays out.
         _isGetReward = false;
         _propType = PropType.Destroy;

         if (MonoSingle<UIManager>.I.TryGetUI(out AdQuestionTip adQuestionTip))
         {
           adQuestionTip.ShowPlayAdQuestion(_destroyRewardAd,"本次操作需要观看广告");
         }
       }
       else
       {
         // Destroy mode is off on this path, so SwitchToDestroy enters it.
         SwitchToDestroy();
       }
     }
   }
   
   private void SetState(bool isDestroyMode)
   {
     // Entering sets the flag and notifies listeners at once; leaving goes through the delayed
     // coroutine.
     if (isDestroyMode)
     {
       GameState.IsDestroyMode = isDestroyMode;
       DeleteMode(isDestroyMode);
     }
     else
     {
       StartCoroutine(SwitchNotDestroyRun());
     }
   }

   private void SwitchToDestroy()
   {
     if (!GameState.IsDestroyMode)
     {
       SetState(true);
     }
     else
     {
       SetState(false);
     }
   }
   
   private void StepBack()
   {
     AudioManager.PlayUISfxAudio(UISfxType.ClickDestroyAndStepBackAndRestart);
     
     // With no stored step-backs the player is offered an ad; otherwise the step is undone at
     // once.
     if(TKDataManager.Instance.PlayerData.BackCount == 0)
     {
       _isGetReward = false;
       _propType = PropType.StepBack;

       if (MonoSingle<UIManager>.I.TryGetUI(out AdQuestionTip adQuestionTip))
       {
         adQuestionTip.ShowPlayAdQuestion(_stepBackRewardAd,"本次操作需要观看广告");
       }
     }
     else
     {
       StepBackControl();
     }
   }
   
   private void StepBackControl()
   {
     GameInput.StepBackAction();
   }

   public void SwitchNotDestroy()
   {
     StartCoroutine(SwitchNotDestroyRun());
   }
  
   private IEnumerator SwitchNotDestroyRun()
   {
     // The two end-of-frame waits keep IsDestroyMode true until the end of the next frame, so code
     // running in this frame and the next still sees destroy mode.
     yield return _wait;
     yield return _wait;
     GameState.IsDestroyMode = false;
     DeleteMode(false);
   }

   private void Restart()
   {
     // The click sound and confirmation only happen if the tip UI is found. Confirming calls
     // GameTileManager.Restart, and null is passed for the cancel action.
     if (MonoSingle<UIManager>.I.TryGetUI(out PublicQuestionTip restartQuestionTip))
     {
       AudioManager.PlayUISfxAudio(UISfxType.ClickDestroyAndStepBackAndRestart);
       restartQuestionTip.ShowQuestionTip("确定重新开始吗？",MonoSingle<GameTileManager>.I.Restart, null);
     }
   }

   public void OnGetReward()
   {
     // Only marks the reward; the grant waits until the ad closes.
     _isGetReward = true;
   }
   
   public void OnRewardAdClose()
   {
     // Nothing is granted if the ad closed without a reward. With a reward, the requested prop's
     // count goes up by one before its action runs. For either prop, the watch counter and ad
     // achievements are then updated.
     if (_isGetReward)
     {
       switch (_propType)
       {
         case PropType.Destroy:
           _playerData.DestroyCount += 1;
           SwitchToDestroy();
           break;
         case PropType.StepBack:
           _playerData.BackCount += 1;
           StepBackControl();
           break;
       }
       TKDataManager.Instance.PlayerData.WatchAdCount++;
       SingleBase<AchievementCheck>.I.CheckAchievementAfterWatchAd();
     }
   }
}
