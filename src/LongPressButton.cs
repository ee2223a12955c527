/*
 * A SimpleButton that fires only after the touch has stayed on it for 1.5 seconds in a row; any
 * frame without the hold restarts the countdown.
 */
using UnityEngine;

public class LongPressButton : SimpleButton 
{
    /// <summary>
    /// 決定に必要な長押し時間。
    /// </summary>
    private const float LONG_PRESS_TIME = 1.5f;

    /// <summary>
    /// 経過した時間を記録しておく変数。
    /// </summary>
    private float longPressDuration = LONG_PRESS_TIME;

    protected override void hitTest()
    {
        if (!_execFlg)
        {
            // Only a tap result of 1 advances the countdown.
            int touchID = Util.tapTest(_camera, collider, false, _layerMask);

            if (touchID == 1)
            {
                // After firing, the countdown is left at its spent value until a frame without the
                // hold resets it.
                longPressDuration -= Time.deltaTime;
                if (longPressDuration <= 0)
                {
                    _execFlg = true;
                    exec();
                }
            }
            else
            {
                longPressDuration = LONG_PRESS_TIME;
            }

        }
        else
        {
            // スワイプされたか判定
            _execFlg = Util.swipeTest();
        }
    }

}
