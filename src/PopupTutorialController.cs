/*
 * When the tutorial story popup closes, creates the tutorial egg for tutorial steps 0 to 2, logs
 * the close and has Clawbert speak for 6 seconds.
 */
using System.Linq;
using UnityEngine;

public class PopupTutorialController : PopupBaseController {
    public override void ToggleVisibility() {
        // Base toggling runs first, so IsVisible already holds the new state and the block runs
        // only on closing.
        base.ToggleVisibility();
        if (!IsVisible()) {
            
            if (PlayerManager.Instance.GetTutorialStep() >= 0 && PlayerManager.Instance.GetTutorialStep() < 3) {
                //generate an egg
                Egg tutorialEgg = DAO.Instance.data.Items.Egg.FirstOrDefault(x => x.id == "EGG_TUTORIAL");
                ItemsHelper.CreateEgg(tutorialEgg, Entitas.Contexts.sharedInstance.game);
            }
            AnalyticsManager.Instance.TutorialSteps("TUTORIAL_STORY_POPUP_CLOSE");
            Util.ClawbertSpeak(LocalizationManager.Instance.GetLocalizationText("tutorial_clawbert_look_an_egg"), 6f);
        }
    }
}
