/*
 * Animates a popup. Show activates it, fades the overlay up and springs the panel from 0.8 scale
 * to full size. Hide fades the overlay and shrinks the panel to zero, and only when that shrink
 * ends is the object deactivated and the controller's hide callback run.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class PopupAnimationsBehaviour : MonoBehaviour
{
    [SerializeField] private CanvasGroup _overlay;
    [SerializeField] private RectTransform _panel;

    private float originalAlpha;
    private Tween hideTween;


    private void Awake()
    {
        // Read once, so Show restores the authored alpha (for example 0.6) rather than the 0 that
        // a finished Hide leaves.
        originalAlpha = _overlay.alpha;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // A hide still running is killed, so it cannot deactivate the popup shown again.
        hideTween?.Kill();
        _overlay.alpha = 0f;
        DOTween.To(() => this._overlay.alpha, x => this._overlay.alpha = x, originalAlpha, 0.1f);

        _panel.localScale = Vector3.one * 0.8f;
        _panel.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
    }

    public void Hide(PopupBaseController pbc)
    {
        DOTween.To(() => this._overlay.alpha, x => this._overlay.alpha = x, 0f, 0.1f);
        hideTween = _panel.DOScale(Vector3.zero, 0.15f).SetEase(Ease.InBack).OnComplete(() => DeactivatePopup(pbc));
    }

    private void DeactivatePopup(PopupBaseController pbc)
    {
        gameObject.SetActive(false);
        pbc.CallHideCallback();
    }
}
