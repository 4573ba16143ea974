/*
 * Pauses game time on Show and counts down on unscaled time at 1.5 times real speed, so a time of
 * 3 lasts 2 real seconds. It then unpauses the game and hides.
 */
using UnityEngine;

public class CountDown : UIElement
{
    [SerializeField]
    LocalizedText timer;
    [SerializeField]
    float time;

    float elapsed;

    public override void Show()
    {
        elapsed = 0;
        TimeManager.PauseGameTime();
        base.Show();
    }

    private void Update()
    {
        elapsed += Time.unscaledDeltaTime * 1.5f;
        if (elapsed >= time)
        {
            TimeManager.UnPauseGameTime();
            Hide();
        }
        else
        {
            // With time 3 and elapsed 0.2, this shows floor(2.8)+1 = 3. The scale pulses between
            // 0.5 and 1.
            timer.SetValues(Mathf.Floor(time - elapsed) + 1);
            timer.transform.localScale = Vector3.one * (0.5f + Mathf.PingPong(elapsed, 0.5f));
        }
    }
}
