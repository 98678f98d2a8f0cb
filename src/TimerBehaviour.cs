/*
 * Counts down to a wall-clock deadline and displays it. StartCountdown stores the deadline and
 * total, stops any earlier countdown, and runs a coroutine that writes the formatted remaining
 * time to one text element every half second. With a positive total, the coroutine also moves a
 * slider or image fill. When time is up it clears the text and raises OnTimerReachedZero.
 * ForceFinish and the remaining-time property read the same deadline field.
 */
using DG.Tweening;
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TimerBehaviour : MonoBehaviour
{

    public Text countdownText;
    public TextMeshProUGUI countdownTextTMProUI;
    public TextMeshPro countdownTextTMPro;

    public Slider timerFillingSlider;
    public Image imageFiller;

    /// <summary>
    /// MinValue acts as no deadline, so IsFinished is true until a countdown starts.
    /// </summary>
    private DateTime whenShouldItFinish = DateTime.MinValue;
    private float totalTimeInSeconds;

    private MonoBehaviour coroutineHolder;
    private Coroutine countdown;

    public delegate void TimerReachedZeroHandler();
    public event TimerReachedZeroHandler OnTimerReachedZero;

    public TimeSpan remainingTimeSpan
    {
        get
        {
            // Clamped so that a passed deadline gives zero rather than a negative span.
            if (DateTime.Now >= this.whenShouldItFinish)
            {
                return TimeSpan.Zero;
            }

            return this.whenShouldItFinish - DateTime.Now;
        }
    }

    public void StartCountdownWithoutFillingBar(DateTime whenShouldItFinish)
    {
        // A zero total makes the countdown skip the filling step.
        this.totalTimeInSeconds = 0;
        this.StartCountdown(whenShouldItFinish, this.totalTimeInSeconds);
    }

    public void StartCountdown(DateTime whenShouldItFinish, float totalTimeInSeconds = 1.0f, GameObject _coroutineHolder = null)
    {
        this.whenShouldItFinish = whenShouldItFinish;
        this.totalTimeInSeconds = totalTimeInSeconds;

        // A restart stops the running countdown first, so the zero event fires once.
        if(countdown != null && coroutineHolder != null)
        {
            coroutineHolder.StopCoroutine(countdown);
        }

        // The coroutine runs on the first MonoBehaviour found on the given object, or on this one,
        // which may be a different component than this timer.
        if(_coroutineHolder == null)
        {
            coroutineHolder = GetComponent<MonoBehaviour>();
        }
        else
        {
            coroutineHolder = _coroutineHolder.GetComponent<MonoBehaviour>();
        }
        countdown = coroutineHolder.StartCoroutine(ManageCountdown());
    }

    public void StopTimer()
    {
        if(coroutineHolder != null)
        {
            // Stops every coroutine on the holder, not only the countdown, and raises no zero
            // event.
            coroutineHolder.StopAllCoroutines();
        }
    }

    public void SetTimerText(string initialText)
    {
        // Only the first non-null element is written, checked in the order TextMeshPro,
        // TextMeshProUGUI, Text.
        if (countdownTextTMPro != null)
        {
            countdownTextTMPro.text = initialText;
        }
        else if (countdownTextTMProUI != null)
        {
            countdownTextTMProUI.text = initialText;
        }
        else if (countdownText != null)
        {
            countdownText.text = initialText;
        }
    }

    public void ChangeTimerTextElement(Text text)
    {
        this.countdownText = text;
    }
    public void ChangeTimerTextElement(TextMeshPro textTMPro)
    {
        this.countdownTextTMPro = textTMPro;
    }
    public void ChangeTimerTextElement(TextMeshProUGUI textTMPro)
    {
        this.countdownTextTMProUI = textTMPro;
    }

    public void ChangeTimerTextElement(GameObject textGO)
    {
        // TextMeshProUGUI is checked first. Because of SetTimerText's order, a Text assigned here
        // is only written while both TextMeshPro fields are null.
        if(textGO.GetComponent<TextMeshProUGUI>() != null)
        {
            ChangeTimerTextElement(textGO.GetComponent<TextMeshProUGUI>());
        }
        else if (textGO.GetComponent<TextMeshPro>() != null)
        {
            ChangeTimerTextElement(textGO.GetComponent<TextMeshPro>());
        }
        else if (textGO.GetComponent<Text>() != null)
        {
            ChangeTimerTextElement(textGO.GetComponent<Text>());
        }
    }

    public void SetTimerFilling(float fillingPercentage)
    {
        if(timerFillingSlider != null)
        {
            timerFillingSlider.DOValue(Mathf.Clamp01(fillingPercentage), 0.15f).SetEase(Ease.OutElastic);
        }

        if (imageFiller != null)
        {
            imageFiller.DOFillAmount(Mathf.Clamp01(fillingPercentage), 0.15f).SetEase(Ease.OutElastic);
        }
    }

    public bool IsFinished()
    {
        return this.remainingTimeSpan <= TimeSpan.Zero;
    }

    public void ForceFinish()
    {
        // The running loop sees the deadline as passed within half a second and raises the zero
        // event.
        this.whenShouldItFinish = DateTime.Now;
    }

    private void CleanTimers()
    {
        if (countdownTextTMPro != null)
        {
            countdownTextTMPro.text = string.Empty;
        }
        else if (countdownTextTMProUI != null)
        {
            countdownTextTMProUI.text = string.Empty;
        }
        else if (countdownText != null)
        {
            countdownText.text = string.Empty;
        }
    }

    private IEnumerator ManageCountdown()
    {
        while (!this.IsFinished())
        {
            CleanTimers();
            if (totalTimeInSeconds > 0)
            {
                // Remaining seconds are rounded before dividing: 29.6 of 60 gives 30/60 = 0.5.
                // With the default total of 1, the fill stays at 1 until less than half a second
                // remains.
                var filling = Mathf.Round((float)remainingTimeSpan.TotalSeconds) / totalTimeInSeconds;
                SetTimerFilling(filling);
            }

            this.SetTimerText(Util.FormatTime(this.remainingTimeSpan));
            yield return new WaitForSeconds(0.5f);
        }

        CleanTimers();
        if (OnTimerReachedZero != null)
        {
            OnTimerReachedZero();
        }
        yield break;
    }

    public void UnsubscribeAllTimerReachedZeroEvents()
    {
        OnTimerReachedZero = null;
    }
}
