using UnityEngine;

/// <summary>
/// Tip that rises to a target height, then fades out. While rising, its speed eases from 3 to 5
/// rect heights per show time. After the show time it fades over the hide time, then returns to the
/// pool. WhenAddTip raises the target by one height for each newer tip.
/// </summary>
public class TipSlider:TipItem
{
    [SerializeField]
    private float _animShowTime = 1;

    [SerializeField]
    private float _animHideTime = 2;

    private Vector3 _hidePos;
    private Vector3 _startSpeed;
    private Vector3 _upSpeed;
    private Vector3 _targetPos;
    private float _hideProcess;

    public void WhenAddTip(int lastIndex)
    {
        if (lastIndex > _index)
        {
            Vector3 UpdateLastPos(int difference)
            {
                return new Vector3(0, _hidePos.y + _rect.rect.height * difference, 0);
            }
            // Example: with _index 2, lastIndex 4 and height 60, the target y is 100 + 120 = 220.
            _targetPos = UpdateLastPos(lastIndex - _index);
        }   
    }

    protected override void Awake()
    {
         base.Awake();
        _hidePos = new Vector3(0,100, 0);
        // Example: with height 60 and show time 1, the speed starts at 180 and rises to 300 units
        // per second.
        _startSpeed = new Vector3(0, _rect.rect.height * 3 / _animShowTime, 0);
        _upSpeed = new Vector3(0, _rect.rect.height * 5 / _animShowTime, 0);
    }

    protected override void Update()
    {
        base.Update();
        MoveAndHide();
    }

    public override void Show(int index, string content)
    {
        base.Show(index, content);
        // base.Show does not store the index, so it is kept here for WhenAddTip.
        _index = index;
        _targetPos = _hidePos;
    }

    void MoveAndHide()
    {
        if (_rect.localPosition.y < _targetPos.y)
        {
            _rect.localPosition += Vector3.Lerp(_startSpeed, _upSpeed,
                Mathf.SmoothStep(0, 1, _showTime / _animShowTime)) * Time.deltaTime;
        }

        if (_showTime > _animShowTime)
        {
            // Example: at showTime 2 with show time 1 and hide time 2, progress is 0.5 and alpha
            // is 0.5. The tip returns to the pool once showTime reaches 3.
            _hideProcess = Mathf.Clamp((_showTime - _animShowTime) / _animHideTime, 0, 1);
            _canvasGroup.alpha = 1 - _hideProcess;

            if (_hideProcess >= 1)
            {
                BackPool(this);
            }
        }
    }
}
