/*
 * Plays a scale pop on each enable. Normally the object grows from zero to full size over
 * tadaDuration with the chosen ease; when inverted, it shrinks from full size to zero.
 */
using DG.Tweening;
using UnityEngine;

public class TadaAnimationBehaviour : MonoBehaviour
{
    public bool inverted;
    public float tadaDuration = 0.8f;
    public Ease ease = Ease.InBounce;

    void OnEnable()
    {
        TriggerTadaAnimation(inverted);
    }

    public void TriggerTadaAnimation(bool _inverted)
    {
        Vector3 startSize;
        Vector3 endSize;

        if (_inverted)
        {
            startSize = Vector3.one; endSize = Vector3.zero;
        }
        else
        {
            startSize = Vector3.zero; endSize = Vector3.one;
        }

        transform.localScale = startSize;
        transform.DOScale(endSize, tadaDuration).SetEase(ease);
    }
}
