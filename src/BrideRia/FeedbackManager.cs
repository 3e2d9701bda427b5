/*
 * Opens a dialog from the assigned prefab when showFeedbackDialog is called.
 */
using UnityEngine;

namespace BrideRia
{
    public class FeedbackManager : MonoBehaviour
    {
        public GameObject dialogPrefab;

        public void showFeedbackDialog()
        {
            UI.ShowDialog(dialogPrefab);
        }
    }
}
