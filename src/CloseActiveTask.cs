using UnityEngine;

/// <summary>
/// 关闭活跃列表
/// </summary>
public class CloseActiveTask : CloseToggle<ActiveTaskListUI>
{
}
