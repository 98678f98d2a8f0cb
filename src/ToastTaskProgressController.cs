/*
 * Queues task and world-progress toasts and shows them one at a time. After initialization it
 * subscribes to daily-task completion and increase and to machine unlock progress, and a swipe on
 * either toast hides both. Events are ignored until the tutorial is done, and world events are
 * also ignored for unlocked machines. Each event enqueues an entry and starts a coroutine when no
 * toast is showing. The coroutine waits out toasts, open popups and Clawbert talking, shows one
 * entry, then calls itself until its queue is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ToastTaskProgressController : MonoBehaviour {

    [SerializeField] FloatingNotifyTasksBehaviour floatingNotifyTasksBehaviour;
    [SerializeField] FloatingNotifyWorldsBehaviour floatingNotifyWorldsBehaviour;
    [SerializeField] GameObject debugObjects;

    /// <summary>
    /// Together with the active state of the two toast objects, this decides IsToastShowing.
    /// </summary>
    private bool showingAToast = false;
    private Queue<string> tasksToShow = new Queue<string>();
    private Queue<(string machineId, int ownedToys, int totalNeededToys)> machinesProgressToShow = new Queue<(string, int, int)>();

    private IEnumerator Start() {
        while (!InitializationManager.Instance.IsReady()) {
            yield return null;
        }

        PlayerManager.Instance.OnCompletedDailyTask += _ShowFloatingTasksNotify;
        PlayerManager.Instance.OnDailyTaskIncreased += _ShowFloatingTasksNotify;
        MachineManager.Instance.OnMachineUnlockProgress += _ShowFloatingWorldsNotify;

        SwipeDetectorController sdc1 = floatingNotifyTasksBehaviour.GetComponent<SwipeDetectorController>();
        SwipeDetectorController sdc2 = floatingNotifyWorldsBehaviour.GetComponent<SwipeDetectorController>();

        if (sdc1 != null) {
            sdc1.OnSwipeEvent += DismissToast;
        }
        if (sdc2 != null) {
            sdc2.OnSwipeEvent += DismissToast;
        }

        if (debugObjects != null) {
            debugObjects.SetActive(false);
        }
    }

    /// <summary>
    /// Either swipe hides both toasts, so the loops of any waiting coroutines can go on.
    /// </summary>
    private void DismissToast(SwipeDetectorController.Direction direction) {
        floatingNotifyWorldsBehaviour.gameObject.SetActive(false);
        floatingNotifyTasksBehaviour.gameObject.SetActive(false);
    }

    private void _ShowFloatingWorldsNotify(string machineId, int ownedToys, int totalNeededToys) {
        if (!PlayerManager.Instance.IsTutorialDone()) {
            return;
        }

        if (PlayerManager.Instance.IsMachineUnlocked(machineId)) {
            return;
        }

        machinesProgressToShow.Enqueue((machineId, ownedToys, totalNeededToys));

        // When a toast is showing, no coroutine starts here and the entry waits for a coroutine of
        // the same kind that is already running or for a later event.
        if (!IsToastShowing()) {
            StartCoroutine(ShowFloatingWorldsNotify(machineId, ownedToys, totalNeededToys));
        }
    }

    private void _ShowFloatingTasksNotify(string taskId) {
        if (!PlayerManager.Instance.IsTutorialDone()) {
            return;
        }

        tasksToShow.Enqueue(taskId);

        if (!IsToastShowing()) {
            StartCoroutine(ShowFloatingTasksNotify());
        }
    }

    private IEnumerator ShowFloatingWorldsNotify(string machineId, int ownedToys, int totalNeededToys) {
        // The short delay gives other events in the same moment time to enqueue before the wait
        // starts.
        yield return new WaitForSeconds(0.1f);

        while (IsToastShowing() || PopupManager.Instance.GetOpenPopupsAmount() > 0 || (Util.GetClawbertSpeakObject().isClawbertTalking)) {
            yield return null;
        }
        // An empty queue ends the chain and clears showingAToast, which makes IsToastShowing false
        // even if a toast object is still active.
        if (machinesProgressToShow == null || machinesProgressToShow.Count == 0) {
            showingAToast = false;
            yield break;
        }

        showingAToast = true;
        var progress = machinesProgressToShow.Dequeue();
        // The displayed machine and numbers come from the dequeued event, so each queued world
        // toast shows its own values.
        floatingNotifyWorldsBehaviour.Init(progress.machineId, progress.ownedToys, progress.totalNeededToys);
        floatingNotifyWorldsBehaviour.gameObject.SetActive(true);

        // The toast has been active for 0.15 s before the recursive call, whose loop then waits
        // while it stays active.
        yield return new WaitForSeconds(0.15f);

        // Yielding the nested enumerator runs the next round inside this one, so the chain
        // continues until its queue is empty.
        yield return ShowFloatingWorldsNotify(machineId, ownedToys, totalNeededToys);
    }

    private IEnumerator ShowFloatingTasksNotify() {
        yield return new WaitForSeconds(0.1f);

        while (IsToastShowing() || PopupManager.Instance.GetOpenPopupsAmount() > 0 || Util.GetClawbertSpeakObject().isClawbertTalking) {
            yield return null;
        }
        if (tasksToShow == null || tasksToShow.Count == 0) {
            showingAToast = false;
            yield break;
        }
        showingAToast = true;

        string taskID = tasksToShow.Dequeue();
        Task theTask = DailyTaskManager.Instance.GetTaskById(taskID);

        // An unknown task id is dequeued and skipped while showingAToast stays true, so the next
        // round waits only on whichever toast object is active.
        if (theTask != null) { 
            floatingNotifyTasksBehaviour.gameObject.SetActive(true);
            floatingNotifyTasksBehaviour.Init(theTask);
        }

        yield return new WaitForSeconds(0.15f);

        yield return ShowFloatingTasksNotify();
    }

    /// <summary>
    /// Either toast's active state counts, so queued toasts wait for the one on screen.
    /// </summary>
    private bool IsToastShowing() {
        return showingAToast && (this.floatingNotifyTasksBehaviour.gameObject.activeSelf || this.floatingNotifyWorldsBehaviour.gameObject.activeSelf);
    }

    /// <summary>
    /// The handlers stay while the object is disabled, as Start subscribes them only once.
    /// Stopping coroutines here leaves showingAToast as it was.
    /// </summary>
    private void OnDestroy() {
        StopAllCoroutines();

        if (PlayerManager.Instance != null) {
            PlayerManager.Instance.OnCompletedDailyTask -= _ShowFloatingTasksNotify;
            PlayerManager.Instance.OnDailyTaskIncreased -= _ShowFloatingTasksNotify;
        }
        if (MachineManager.Instance != null) {
            MachineManager.Instance.OnMachineUnlockProgress -= _ShowFloatingWorldsNotify;
        }
    }

    public void DebugShowWorldsToast () {
    }
}
