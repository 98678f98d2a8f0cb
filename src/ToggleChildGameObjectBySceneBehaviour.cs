/*
 * After any scene transition ends, sets the target's active state: activateGOInThatScene in a
 * listed scene, its opposite elsewhere. For example, with the list "Main" and the flag true, the
 * target is shown only in Main.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ToggleChildGameObjectBySceneBehaviour : ToggleChildGameObjectBehaviour
{
    [SerializeField] private List<string> scenesOfInterest = new List<string>();
    [SerializeField] private bool activateGOInThatScene = true;

    private IEnumerator Start()
    {
        while (TransitionSceneManager.Instance.isTransitioning)
        {
            yield return null;
        }

        gameObjectToToggle.SetActive(scenesOfInterest.IndexOf(SceneManager.GetActiveScene().name) != -1 ? activateGOInThatScene : !activateGOInThatScene);
    }
}
