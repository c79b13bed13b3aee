using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Scripts.UI
{
    /// <summary>
    /// A rule message to the local player, shown for a few seconds.
    /// </summary>
    public class MessageView : MonoBehaviour
    {
        public Text Text;

        public void ShowMessage(string message)
        {
            Text.text = message;
            gameObject.SetActive(true);
            StopAllCoroutines();
            StartCoroutine(HideLater());
        }

        private IEnumerator HideLater()
        {
            yield return new WaitForSeconds(3);
            Hide();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
