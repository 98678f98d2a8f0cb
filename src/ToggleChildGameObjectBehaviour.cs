/*
 * Toggles one target GameObject: the override field when it is set, otherwise the first child,
 * cached on first lookup. Awake records the target's initial state, and Toggle flips it and
 * returns the new state, or false when there is no target.
 */
using UnityEngine;

public class ToggleChildGameObjectBehaviour : MonoBehaviour
{
    [SerializeField] private GameObject overrideGameObjectToToggle;
    private GameObject _gameObjectToToggle;
    private bool isActive;

    protected GameObject gameObjectToToggle
    {
        get
        {
            if(overrideGameObjectToToggle != null)
            {
                _gameObjectToToggle = overrideGameObjectToToggle;
            }
            else if(_gameObjectToToggle == null && gameObject.transform.childCount > 0)
            {
                _gameObjectToToggle = gameObject.transform.GetChild(0).gameObject;
            }
            return _gameObjectToToggle;
        }
    }

    private void Awake()
    {
        if(gameObjectToToggle == null)
        {
            isActive = false;
            return;
        }

        isActive = gameObjectToToggle.activeSelf;
    }

    public bool Toggle()
    {
        if (gameObjectToToggle == null)
        {
            return false;
        }

        // Toggle flips the target's own state, so SetActive calls made elsewhere are seen.
        isActive = !gameObjectToToggle.activeSelf;

        gameObjectToToggle.SetActive(isActive);

        return isActive;
    }
}
