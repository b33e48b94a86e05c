/*
 * Shows the daily or weekly achievement tasks as a list of pooled rows under one parent, reusing
 * rows already on screen. Register wires the two tab buttons, and each tab first flips the
 * selected background and then rebuilds the list from three static-data groups in turn: unclaimed,
 * locked, then claimed. Rows live in the _currShow queue. A rebuild dequeues an existing row for
 * an entry while enough remain, takes a new one from the pool otherwise, re-enqueues it, and hands
 * rows left over back to the pool. Close returns every row and saves achievement data.
 */
using System.Collections.Generic;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 活跃任务
/// </summary>
public class ActiveTaskListUI : UIBase
{
    [SerializeField, BoxGroup("每日任务")] private Button _dayTask;
    [SerializeField, BoxGroup("每周任务")] private Button _weekTask;
    [SerializeField, BoxGroup("UI对象池")] private TaskUIPool _uiPool;
    [SerializeField, BoxGroup("展示位置")] private RectTransform _uiShowPos;
    [SerializeField, BoxGroup("日任务选中背景")] private GameObject _dayBg;
    [SerializeField, BoxGroup("周任务选中背景")] private GameObject _weekBg;

    private TaskType _currShowTaskType;
    /// <summary>
    /// Rows currently on screen in display order; the front is the row the next rebuild takes
    /// first. It is created in Register, so the tabs need Register to have run.
    /// </summary>
    private Queue<AchievementUiItem> _currShow;

    protected override void Register()
    {
        MonoSingle<UIManager>.I.Register(this);
        _dayTask.onClick.AddListener(SwitchToDaily);
        _weekTask.onClick.AddListener(SwitchToWeekly);
        _currShow = new Queue<AchievementUiItem>();
    }

    /// <summary>
    /// 活跃列表展开时打开每日
    /// </summary>
    public void DefaultShowDaily()
    {
        SwitchToDaily();
    }

    private void SwitchToDaily()
    {
        SwitchUIType(TaskType.Daily);
        SwitchTaskShowType(TaskType.Daily);
    }

    private void SwitchToWeekly()
    {
        SwitchUIType(TaskType.Weekly);
        SwitchTaskShowType(TaskType.Weekly);
    }

    /// <summary>
    /// Returns rows from the front of the queue to the pool until only showCount remain; newShow is
    /// not read. With 5 rows shown and a daily list of 3 unclaimed, 2 locked and 1 claimed, the
    /// first group reuses 3 rows and this call returns the other 2. The later groups then take 3
    /// rows from the pool, because the queue holds exactly index rows.
    /// </summary>
    private void CloseCurrShow(TaskType newShow, int showCount)
    {
        while (_currShow.Count > showCount)
        {
            _uiPool.BackPool(_currShow.Dequeue());
        }
    }

    private void SwitchUIType(TaskType taskType)
    {
        switch (taskType)
        {
            case TaskType.Daily:
                SetDayBg(true);
                break;
            default:
                SetDayBg(false);
                break;
        }

        // Exactly one of the two selected backgrounds is active; any type other than Daily selects
        // the weekly one.
        void SetDayBg(bool canShow)
        {
            _dayBg.SetActive(canShow);
            _weekBg.SetActive(!canShow);
        }
    }

    private void SwitchTaskShowType(TaskType taskType)
    {
        //索引
        int index = 0;
        // index is captured once and shared by all three ShowTask calls, so slots and numbering
        // continue across the groups instead of restarting.
        void ShowTask(List<Achievement> achievements)
        {
            foreach (var achievement in achievements)
            {
                // A queued row is reused only while the queue holds more rows than the running
                // index; once a group has trimmed the queue, later groups draw from the pool.
                AchievementUiItem ui = _currShow.Count > index ? _currShow.Dequeue() : _uiPool.GetChild();

                ui.gameObject.SetActive(true);

                ui.Rect.SetParent(_uiShowPos);
                // The sibling index follows the running index, so the groups appear one after
                // another in call order, whatever order rows left the queue.
                ui.Rect.SetSiblingIndex(index);
                ui.Rect.localScale = Vector3.one;
                ui.UpdateShowData(index, achievement);
                _currShow.Enqueue(ui);
                index += 1;
            }

            CloseCurrShow(taskType, index);
        }

        // The daily or the weekly group is shown; the order is unclaimed rewards, then locked, then
        // claimed.
        switch (taskType)
        {
            //每日
            case TaskType.Daily:
                _currShowTaskType = TaskType.Daily;
                ShowTask(TKDataManager.Instance.StaticData.AllUnLockNotGetAchievements[GameConst.DayTask]);
                ShowTask(TKDataManager.Instance.StaticData.AllNotUnlockAchievements[GameConst.DayTask]);
                ShowTask(TKDataManager.Instance.StaticData.AllUnLockAndGetAchievements[GameConst.DayTask]);
                break;
            //每周
            default:
                _currShowTaskType = TaskType.Weekly;
                ShowTask(TKDataManager.Instance.StaticData.AllUnLockNotGetAchievements[GameConst.WeekTask]);
                ShowTask(TKDataManager.Instance.StaticData.AllNotUnlockAchievements[GameConst.WeekTask]);
                ShowTask(TKDataManager.Instance.StaticData.AllUnLockAndGetAchievements[GameConst.WeekTask]);
                break;
        }
    }

    protected override void Close()
    {
        // Rows are returned to the pool and leave _currShow, so the next opening takes them from the
        // pool.
        foreach (AchievementUiItem ui in _currShow)
        {
            _uiPool.BackPool(ui);
        }
        _currShow.Clear();

        TKDataManager.Instance.SaveAchievementOrWeekRank();
        base.Close();
    }
}
