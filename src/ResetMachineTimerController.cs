/*
 * Runs the countdown to a machine's content reset and performs the reset. After initialization it
 * reads the current machine's deadline and resets at once if that deadline has passed; otherwise
 * it starts the TimerBehaviour and resets when the timer hits zero. A reset raises a reset-content
 * entity, counts the reset, and shows a resetting message with the buttons disabled for 3.5
 * seconds; it then calculates the next deadline. As a moving-phase listener, it also shows the
 * no-more-content animation and the tutorial arrow when the machine empties.
 */
using DG.Tweening;
using Entitas;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResetMachineTimerController : MonoBehaviour, IMovingPhaseListener
{
    [SerializeField] private TimerBehaviour timerBehaviour;

    [SerializeField] private Animator noMoreContentAnimator;
    [SerializeField] private Image tapMeIndicator;

    [SerializeField] private List<Button> resetButtons;
    [SerializeField] private RectTransform contentCanvas;

    [SerializeField] private GameObject tutorialObjectContainer;
    [SerializeField] private GameObject normalTextContainer;
    [SerializeField] private GameObject freeTextContainer;

    [SerializeField] private LocalizeMe TimerLabel;

    private const float resettingMessageWaitingTime = 3.5f;
    /// <summary>
    /// True from the start of a reset until the resetting message ends. While it is set,
    /// moving-phase checks only clear the indicator.
    /// </summary>
    private bool isResetting = false;

    private Entity listener;

    private IEnumerator Start()
    {
        while (!InitializationManager.Instance.IsReady())
        {
            yield return null;
        }

        CalculateResetTime();

        // CalculateResetTime above may already have reset the machine, and a reset creates the
        // listener entity, so this check keeps a second one from being made.
        if (listener == null)
        {
            listener = Contexts.sharedInstance.game.CreateEntity().AddMovingPhaseListener(this);
        }
    }

    private void CalculateResetTime()
    {
        string machineId = PlayerManager.Instance.GetCurrentMachine();
        DateTime limitDateTime = PlayerManager.Instance.GetTimeToResetMachine(machineId);

        if (limitDateTime <= DateTime.Now)
        {
            ResetMachine();
            return;
        }

        timerBehaviour.StartCountdown(limitDateTime);
        // Removing before adding keeps exactly one subscription when this runs again after a
        // reset.
        timerBehaviour.OnTimerReachedZero -= _ResetMachine;
        timerBehaviour.OnTimerReachedZero += _ResetMachine;
    }

    IEnumerator ShowResettingMessage(Action onFinish)
    {
        timerBehaviour.SetTimerText(LocalizationManager.Instance.GetLocalizationText("main_scene_reset_machine_resetting_message"));

        foreach (Button button in resetButtons)
        {
            button.enabled = false;
        }
        yield return new WaitForSeconds(resettingMessageWaitingTime);
        foreach (Button button in resetButtons)
        {
            button.enabled = true;
        }
        // The callback runs before the flag clears, so any work it starts still sees a reset in
        // progress.
        onFinish?.Invoke();
        isResetting = false;
    }

    private void _ResetMachine()
    {
        ResetMachine();
    }

    public void ResetMachine(Action executeOnFinish = null)
    {
        // ResetMachine can run from CalculateResetTime inside Start, before Start creates the
        // listener, so it makes one here.
        if (listener == null)
        {
            listener = Contexts.sharedInstance.game.CreateEntity().AddMovingPhaseListener(this);
        }
        isResetting = true;

        ResetIndicator();

        ShowHideTutorialArrow(false);

        timerBehaviour.StopTimer();

        Contexts.sharedInstance.game.CreateEntity().IsResetContent(true);
        PlayerManager.Instance.AddMachineResets();

        // The caller's action and the next deadline both wait until the 3.5-second message ends.
        StartCoroutine(ShowResettingMessage(() => {
            executeOnFinish?.Invoke();
            CalculateResetTime();
        }));

        TimerLabel.DoReplace();
    }

    public void MovingPhase()
    {
        CheckIfTheresMoreContent();
    }

    private void CheckIfTheresMoreContent()
    {
        if (isResetting)
        {
            ResetIndicator();
            return;
        }

        var items = ItemsHelper.GetItems();
        // Disabled first, so the animation only runs while the machine is empty.
        noMoreContentAnimator.enabled = false;
        // A missing or empty item list enables the animation. It also adds one to the
        // CLEAR_MACHINE daily task on each moving phase that finds the machine empty.
        if (items == null || items.Count < 1)
        {
            noMoreContentAnimator.enabled = true;

            PlayerManager.Instance.IncreaseDailyTaskWithType("CLEAR_MACHINE", 1);
        }

        bool showArrow = PlayerManager.Instance.IsTutorialReadyForMachineCleaned();
        if(items != null && items.Count == 1)
        {
            Util.ClawbertSpeak(LocalizationManager.Instance.GetLocalizationText("tutorial_reset_machine_before_cleaning_content"), 11);
        }
        ShowHideTutorialArrow(showArrow);
    }

    public void ShowHideTutorialArrow(bool show)
    {
        if (freeTextContainer != null)
        {
            freeTextContainer.SetActive(show);
        }

        if (normalTextContainer != null)
        {
            normalTextContainer.SetActive(!show);
        }

        if (show)
        {
            tutorialObjectContainer.transform.localScale = Vector3.zero;
            tutorialObjectContainer.SetActive(true);
            tutorialObjectContainer.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
        }
        else
        {
            tutorialObjectContainer.transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(() => tutorialObjectContainer.SetActive(false));
        }
    }

    private void ResetIndicator()
    {
        if (tapMeIndicator)
        {
            var col = tapMeIndicator.color;
            col.a = 0;
            tapMeIndicator.color = col;
        }
        noMoreContentAnimator.enabled = false;
        contentCanvas.DORotate(Vector3.zero, 0.1f, RotateMode.Fast);
    }
}
