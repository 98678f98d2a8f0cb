// Stand-in for the ads service (UnityEngine.Advertisements): ads are always ready and a shown ad
// ends watched; the offer wall only prints that it opened.
using System;

namespace UnityEngine.Advertisements {
    public static class Advertisement {
        public static bool IsReady() => true;

        public static void Show(Action onFinished) {
            Debug.Log("Ad: shown and watched");
            onFinished();
        }

        public static void ShowOfferWall() => Debug.Log("Ad: offer wall opened");
    }
}
