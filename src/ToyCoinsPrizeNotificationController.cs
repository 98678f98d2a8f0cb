/*
 * Shows the toys-with-prizes indicator when the countdown to the next free coins reaches zero.
 * After initialization it uses the TimerBehaviour on the same object, subscribing once and
 * starting the countdown. HideIndicator hides the indicator again.
 */
using System;
using System.Collections;
using UnityEngine;

public class ToyCoinsPrizeNotificationController : MonoBehaviour
{
    [SerializeField] private GameObject ToysWithPrizes;
    private TimerBehaviour tb;

    private IEnumerator Start()
    {
        while(!InitializationManager.Instance.IsReady())
        {
            yield return null;
        }

        tb = gameObject.GetComponent<TimerBehaviour>();

        Init();
    }

    public void Init()
    {
        if(tb != null)
        {
            tb.OnTimerReachedZero -= TimerFinished;
            tb.OnTimerReachedZero += TimerFinished;

            DateTime next = PlayerManager.Instance.GetNextTimerWithFreeCoins();

            // MaxValue and MinValue are treated as no upcoming timer, so no countdown starts.
            if(next != DateTime.MaxValue && next != DateTime.MinValue)
            {
                tb.StartCountdown(next, 1);
            }
        }
    }

    public void HideIndicator()
    {
        ToysWithPrizes.SetActive(false);
    }

    private void TimerFinished()
    {
        ToysWithPrizes.SetActive(true);
    }
}
