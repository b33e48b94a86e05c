/*
 * Turns the first touch into a swipe direction: the touch start is stored in CtrlInput and the end
 * point is passed to Check. It returns null on every other frame and must be polled each frame to
 * see the Began phase.
 */
using UnityEngine;

public class SwipeInput : MonoBehaviour, IInputDetector
{
    private CtrlInput m_CtrlInput = new CtrlInput();

    /// <summary>
    /// 检测滑动方向
    /// </summary>
    public InputDirection? DetectInputDirection()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                m_CtrlInput.Start(touch.position);
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                return m_CtrlInput.Check(touch.position);
            }
        }

        return null;
    }
}
