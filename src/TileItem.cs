/*
 * A two-sided board tile card. The front shows the tile's level and the back is pre-filled with
 * the next level, so a flip reveals the upgrade. Icons and colours come from the GameTileManager
 * given to RegisterPool, which must be called before SetLevel or ResetToDefault. ToRotate turns
 * the card 90 degrees, swaps the visible face at that midpoint, then turns another 90. Each face
 * has a delete button that asks GameTileManager to destroy the linked Item.
 */
using DG.Tweening;
using NaughtyAttributes;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TileItem : MonoBehaviour
{
    #region Defin: 定义 -----
    [SerializeField,BoxGroup("前面")]
    private GameObject _front;
    [SerializeField, BoxGroup("前面")]
    private Image _frontSprite;
    [SerializeField, BoxGroup("前面")]
    private Image _frontBgSprite;
    [SerializeField, BoxGroup("前面")]
    private Text _frontLevel;
    [SerializeField, BoxGroup("前面")]
    private Button _frontDelete;

    [SerializeField, BoxGroup("背面")]
    private GameObject _back;
    [SerializeField, BoxGroup("背面")]
    private Image _backSprite;
    [SerializeField, BoxGroup("背面")]
    private Image _backBgSprite;
    [SerializeField, BoxGroup("背面")]
    private Text _backLevel;
    [SerializeField, BoxGroup("背面")]
    private Button _backDelete;

    /// <summary>
    /// Tracks which face is visible; SwitchToDelete and UpdateLevelImage rely on it, and ToRotate
    /// flips it at the half-turn.
    /// </summary>
    private CardState _cardState;
    public RectTransform Rect { get; private set; }
    /// <summary>
    /// The Item linked by SetData and passed to DestroyOne on delete; ResetToDefault clears it, and
    /// UpdateLevelImage needs it set.
    /// </summary>
    private Item Item { get; set; }
    public int Level { get; private set; }

    /// <summary>
    /// 旋转的向量
    /// 1 -> 顺时针 -1 -> 逆时针
    /// </summary>
    private int _rotateVector;

    /// <summary>
    /// A quarter turn about Y; at this angle the card is edge-on, which is when the faces swap.
    /// </summary>
    private Vector3 _rotateHalfAngle = new Vector3(0, 90f, 0);

    private GameTileManager _tileManagerPool;
    #endregion


    /// <summary>
    /// Both delete buttons share DeleteSelf, and Rect caches the RectTransform once.
    /// </summary>
    private void Awake()
    {
        _frontDelete.onClick.AddListener(DeleteSelf);
        _backDelete.onClick.AddListener(DeleteSelf);
        Rect = GetComponent<RectTransform>();
    }

    /// <summary>
    /// Returns the card to front-facing with no rotation and hidden delete buttons; at Level 0 the
    /// front images are left untouched.
    /// </summary>
    public void ResetToDefault()
    {
        DisAbleDelete();

        transform.eulerAngles = Vector3.zero;
        _cardState = CardState.Front;
        _front.SetActive(true);

        if (Level != 0)
        {
            // D2 pads to two digits: level 7 shows Lv.07.
            _frontLevel.text = $"Lv.{Level:D2}";
            _frontSprite.sprite = _tileManagerPool.LevelIconDict[Level];
            _frontBgSprite.color = _tileManagerPool.LevelColorDict[Level];
        }

        Item = null;
        // At the highest level in LevelIconDict the back keeps its previous content, as no next
        // level exists.
        if (Level < _tileManagerPool.LevelIconDict.Keys.Max())
        {
            _backLevel.text = $"Lv.{Level + 1:D2}";
            _backSprite.sprite = _tileManagerPool.LevelIconDict[Level + 1];
            _backBgSprite.color = _tileManagerPool.LevelColorDict[Level + 1];
        }
        _back.SetActive(false);
    }

    private void DeleteSelf() 
    {
        AudioManager.PlayUISfxAudio(UISfxType.DestroyTileActor);
        MonoSingle<GameTileManager>.I.DestroyOne(Item);
    }

    public void SetData(Item item)
    {
        Item = item;
    }

    private void DisAbleDelete()
    {
        _frontDelete.gameObject.SetActive(false);
        _backDelete.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only the button on the visible face is shown; leaving delete mode hides both.
    /// </summary>
    public void SwitchToDelete(bool isDeleteMode)
    {
        if (isDeleteMode)
        {
            if (_cardState == CardState.Front)
                _frontDelete.gameObject.SetActive(true);
            else
                _backDelete.gameObject.SetActive(true);
        }
        else
            DisAbleDelete();

    }

    /// <summary>
    /// 相同的卡片合并时使用
    /// 将背面卡片升级
    /// 被升级的情况必然是现在正面显示的卡片
    /// </summary>
    public void UpdateLevelImage()
    {
        // The images read Item.Level rather than Level, and only the hidden face is updated, so
        // the next flip shows the new level.
        ++Level;
        if (_cardState == CardState.Front)
        {
            _backLevel.text = $"Lv.{Item.Level:D2}";
            _backSprite.sprite = _tileManagerPool.LevelIconDict[Item.Level];
            _backBgSprite.color = _tileManagerPool.LevelColorDict[Item.Level];
        }
        else
        {
            _frontLevel.text = $"Lv.{Item.Level:D2}";
            _frontSprite.sprite = _tileManagerPool.LevelIconDict[Item.Level];
            _frontBgSprite.color = _tileManagerPool.LevelColorDict[Item.Level];
        }
    }

    /// <summary>
    /// 取数据时设置等级
    /// </summary>
    /// <param name="level"></param>
    public void SetLevel(int level)
    {
        // Level is stored before the check, so a zero or negative level is kept even though no
        // images are updated.
        Level = level;
        if(Level <= 0)
        {
            Debug.LogError("level is less then zero");
            return;
        }

        _frontSprite.sprite = _tileManagerPool.LevelIconDict[Level];
        _frontBgSprite.color = _tileManagerPool.LevelColorDict[Level];
        _frontLevel.text = $"Lv.{Level:D2}";

        // Pre-fills the back with the next level; e.g. level 3 gets Lv.04 on the back.
        if (Level < _tileManagerPool.LevelIconDict.Keys.Max())
        {
            _backLevel.text = $"Lv.{Level + 1:D2}";
            _backSprite.sprite = _tileManagerPool.LevelIconDict[Level + 1];
            _backBgSprite.color = _tileManagerPool.LevelColorDict[Level + 1];
        }
    }

    public void RegisterPool(GameTileManager gameTileManager)
    {
        _tileManagerPool = gameTileManager;
    }

    /// <summary>
    /// The return to the pool runs as a coroutine on this tile, so its GameObject must be active.
    /// </summary>
    public void BackPool()
    {
        StartCoroutine(_tileManagerPool.BackDictPool(this));
    }

    /// <summary>
    /// Shrinks to DisappearScale over AnimationDuration and pools the tile once the tween
    /// completes.
    /// </summary>
    public void DestroySelf()
    {
        transform.DOScale(GameConst.DisappearScale, GameConst.AnimationDuration)
            .onComplete += BackPool;
    }

    /// <summary>
    /// The caller gets the Sequence to chain or wait on.
    /// </summary>
    public Sequence ClockwiseRotate()
    {
        _rotateVector = 1;
        return ToRotate(_rotateVector);
    }

    public void CounterclockwiseRotate()
    {
        _rotateVector = -1;
    }

    /// <summary>
    /// 执行翻转动画的方法 旋转向量为1时顺时针旋转 -1时逆时针
    /// 使用这个方法的地方有两个方向
    /// 因为这里动画移动的距离比较短所以就使用简单的旋转动画
    /// </summary>
    /// <param name="rotateVector"> 旋转向量 </param>
    /// <returns></returns>
    private Sequence ToRotate(int rotateVector)
    {
        Sequence seq = DOTween.Sequence();

        // Both targets come from the current angles: starting at 0 with direction 1, the midpoint
        // is 90 and the end 180 degrees about Y.
        Vector3 frontHalfAngle = transform.eulerAngles + _rotateHalfAngle * rotateVector;
        Vector3 backHalfAngle = transform.eulerAngles + _rotateHalfAngle * rotateVector * 2;

        seq.Append(
            transform.DORotate(frontHalfAngle, GameConst.AnimationDuration / 2)
            .OnComplete(()=>
            {
                // The face swap happens when the first half completes, while the card is edge-on,
                // so the change is not visible.
                if(_cardState == CardState.Front)
                {
                    SetBack(false);
                    _cardState = CardState.Back;
                }
                else
                {
                    SetBack(true);
                    _cardState = CardState.Front;
                }
            }));
        // The second half uses the same duration, so a full flip takes AnimationDuration.
        seq.Append(
            transform.DORotate(backHalfAngle, GameConst.AnimationDuration / 2));

        return seq;
    }

    /// <summary>
    /// Passing true shows the front and hides the back; false does the reverse.
    /// </summary>
    private void SetBack(bool isFront)
    {
        _front.SetActive(isFront);
        _back.SetActive(!isFront);
    }

    private WaitForEndOfFrame _wait = new WaitForEndOfFrame();

}
