/*
 * Rotates an object in four quarter-turn steps with an elastic ease, looping forever. The sequence
 * is rebuilt and played on each enable, and it can be stopped or started from outside.
 */
using DG.Tweening;
using UnityEngine;

public class RotateAnimationBehaviour : MonoBehaviour
{
    [SerializeField] private bool clockwise = true;
    [SerializeField] private GameObject objectToRotate;
    [SerializeField] private float rotationDuration = 1f;

    private Sequence infiniteSequence;

    /// <summary>
    /// Each enable kills the previous sequence and builds a new one, as a started or killed
    /// sequence takes no more rotations.
    /// </summary>
    private void OnEnable()
    {
        infiniteSequence?.Kill();
        infiniteSequence = DOTween.Sequence();
        infiniteSequence.SetLoops(-1);

        // Negative z angles turn clockwise in Unity's 2D view, so clockwise steps subtract 90
        // degrees.
        float rotationMultiplier = clockwise ? -90f : 90f;

        // Targets are fixed from the angle at enable time. Starting from 0, clockwise gives -90,
        // -180 and -270, and the fourth step returns to 0, completing one full turn.
        var firstRotation = objectToRotate.transform.DOLocalRotate(
              new Vector3(0, 0, objectToRotate.transform.localEulerAngles.z + rotationMultiplier),
              rotationDuration)
            .SetEase(Ease.InOutElastic);
        var secondRotation = objectToRotate.transform.DOLocalRotate(
                    new Vector3(0, 0, objectToRotate.transform.localEulerAngles.z + rotationMultiplier * 2),
                    rotationDuration)
                .SetEase(Ease.InOutElastic);
        var thirdRotation = objectToRotate.transform.DOLocalRotate(
                    new Vector3(0, 0, objectToRotate.transform.localEulerAngles.z + rotationMultiplier * 3),
                    rotationDuration)
                .SetEase(Ease.InOutElastic);
        var fourthRotation = objectToRotate.transform.DOLocalRotate(
                    new Vector3(0, 0, 0),
                    rotationDuration)
                .SetEase(Ease.InOutElastic);

        infiniteSequence.Append(firstRotation);
        // Each pause pads a step out to one second: a duration of 0.6 leaves a 0.4 pause, and the
        // default of 1 leaves none.
        infiniteSequence.AppendInterval(1- rotationDuration);

        infiniteSequence.Append(secondRotation);
        infiniteSequence.AppendInterval(1 - rotationDuration);

        infiniteSequence.Append(thirdRotation);
        infiniteSequence.AppendInterval(1 - rotationDuration);

        infiniteSequence.Append(fourthRotation);
        infiniteSequence.AppendInterval(1 - rotationDuration);

        StartRotation();
    }

    public void StopRotation()
    {
        if(infiniteSequence != null)
        {
            // A killed sequence stays non-null, so StartRotation cannot play it again until the
            // object is enabled again.
            infiniteSequence.Kill();
        }
    }

    public void StartRotation()
    {
        // Resumes the sequence when it is paused; a sequence that is already playing carries on.
        if(infiniteSequence != null)
        {
            infiniteSequence.Play();
        }
    }
}
