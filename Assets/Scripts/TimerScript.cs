/*
 * Shows a countdown from countDownSeconds as MM:SS in the attached GUIText and loads scene
 * sceneToLoad when it reaches zero. Awake fixes the start time and the base font size. OnGUI
 * recomputes restSeconds from elapsed time. FixedUpdate reads that shared value to enlarge the
 * text at the one-minute mark and in the final seconds, then shrinks it back.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class TimerScript : MonoBehaviour
{
    private float startTime;

    private int restSeconds;

    private int roundedRestSeconds;

    private int displaySeconds, displayMinutes;

    private float defaultFontSize;

    private int previousRestSeconds;

    public int sceneToLoad;

    public int countDownSeconds;

    public TimerScript()
    {
        sceneToLoad = 4;
    }

    public virtual void Awake()
    {
        startTime = Time.time;
        // Kept as the size that MakeTimerPop enlarges from and decays back to.
        defaultFontSize = guiText.fontSize;
    }

    /// <summary>
    /// Example: countDownSeconds 130 and t 5.4 give restSeconds 125, shown as "02:05".
    /// </summary>
    public virtual void OnGUI()
    {
        float t = Time.time - startTime;
        // Rounded up, so restSeconds reaches 0 only when the time is up.
        restSeconds = Mathf.CeilToInt(countDownSeconds - t);
        if (restSeconds == 60)
            print("One Minute Left");
        if (restSeconds == 0)
            LoadNextScene();
        roundedRestSeconds = Mathf.CeilToInt(restSeconds);
        displaySeconds = roundedRestSeconds % 60;
        displayMinutes = roundedRestSeconds / 60;
        gameObject.guiText.text = string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds);
    }

    public virtual void LoadNextScene()
    {
        print("Time is Over");
        Application.LoadLevel(sceneToLoad);
    }

    public virtual void MakeTimerPop()
    {
        // A pop fires only on the step where restSeconds first changes to 60, or to 5 through 1,
        // found by comparing with the value from the previous physics step. At 0 it fires on every
        // step.
        if (restSeconds == 60 && previousRestSeconds == 61 || restSeconds == 5 && previousRestSeconds == 6 || restSeconds == 4 && previousRestSeconds == 5 || restSeconds == 3 && previousRestSeconds == 4 || restSeconds == 2 && previousRestSeconds == 3 || restSeconds == 1 && previousRestSeconds == 2 || restSeconds == 0)
            guiText.fontSize = (int)(defaultFontSize * 1.35f);
        if (guiText.fontSize > defaultFontSize)
            guiText.fontSize = (int)(guiText.fontSize + (defaultFontSize - guiText.fontSize) * 0.05f);
        else if (guiText.fontSize < defaultFontSize)
            guiText.fontSize = (int)defaultFontSize;
        previousRestSeconds = restSeconds;
    }

    public virtual void FixedUpdate()
    {
        MakeTimerPop();
    }
}
