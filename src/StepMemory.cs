/*
 * Fixed-size undo history of moves, each step a stack of ItemMovementDetail. The last slot holds
 * the newest step; adding shifts older steps toward slot 0 and pools the items of the step that
 * falls out, while taking a step shifts the rest back toward the end. ClearOldStep pools every
 * stored item and empties the history.
 */
using System.Collections.Generic;

public class StepMemory
{
    private Stack<ItemMovementDetail>[] _stepMemory;

    public int StepRecordCount { get; private set; }


    /// <summary>
    /// backCount sets how many steps can be kept; it must be at least 1, since every method indexes
    /// the last slot, and all slots start null.
    /// </summary>
    public StepMemory(int backCount)
    {
        _stepMemory = new Stack<ItemMovementDetail>[backCount];
    }


    /// <summary>
    /// Pushes onto the newest step; does nothing when no step is stored there.
    /// </summary>
    public void AddDestroyAndAdd(ItemMovementDetail destroyStep)
    {
        if (_stepMemory[_stepMemory.Length - 1] == null)
            return;
        _stepMemory[_stepMemory.Length - 1].Push(destroyStep);
    }

    /// <summary>
    /// With 2 slots holding A and B, adding C pools A's items and leaves B, C.
    /// </summary>
    public void AddLastStep(Stack<ItemMovementDetail> newStep)
    {
        if (_stepMemory[0] != null)
        {
            foreach (var item in _stepMemory[0])
                item.BackPool();
        }
        for (int i = 1; i < _stepMemory.Length; i++)
            _stepMemory[i - 1] = _stepMemory[i];
        // The count stops at the number of slots, as the oldest step has fallen out.
        StepRecordCount = System.Math.Min(StepRecordCount + 1, _stepMemory.Length);
        _stepMemory[_stepMemory.Length - 1] = newStep;
    }

    /// <summary>
    /// From B, C this returns C and leaves null, B; the caller now owns the returned stack, and its
    /// items are not pooled here.
    /// </summary>
    public bool TryGetLastStep(out Stack<ItemMovementDetail> step)
    {
        if (_stepMemory[_stepMemory.Length - 1] == null)
        {
            step = null;
            return false;
        }

        step = _stepMemory[_stepMemory.Length - 1];
        for (int i = _stepMemory.Length - 1; i > 0; i--)
            _stepMemory[i] = _stepMemory[i - 1];
        --StepRecordCount;
        _stepMemory[0] = null;
        return true;
    }

    /// <summary>
    /// 当玩家成功添加了新的方块时
    /// 原来的数据需要清空掉（无法回退）
    /// </summary>
    public void ClearOldStep()
    {
        // Every stored item goes back to its pool before the slot is cleared.
        for (int i = 0; i < _stepMemory.Length; i++)
        {
            if (_stepMemory[i] != null)
            {
                foreach (var item in _stepMemory[i])
                    item.BackPool();
                _stepMemory[i] = null;
            }
        }
        StepRecordCount = 0;
    }
}
