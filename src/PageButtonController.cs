/*
 * A page's button that shows or hides its new-content marker when asked.
 */
using UnityEngine;

public class PageButtonController : MonoBehaviour {
    public int pageNum;
    [SerializeField] GameObject newContent;

    public void ShowNewContent() => newContent.SetActive(true);

    public void HideNewContent() => newContent.SetActive(false);
}
