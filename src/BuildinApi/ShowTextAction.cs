using System.Collections;
using UnityEngine;

namespace BuildinApi
{
    /// <summary>
    /// Shows a message on its text mesh for a while; a newer message replaces the shown one.
    /// </summary>
    public class ShowTextAction : MonoBehaviour
    {
        public static ShowTextAction Instance;

        public tk2dTextMesh Text;

        void Awake()
        {
            Instance = this;
            if (Text == null)
            {
                Text = GetComponent<tk2dTextMesh>();
            }
        }

        public void Invoke(string text, float seconds, Color color)
        {
            StopAllCoroutines();
            StartCoroutine(Show(new ShowTextMessage {Message = text, Time = seconds, Color = color}));
        }

        private IEnumerator Show(ShowTextMessage message)
        {
            Text.text = message.Message;
            Text.color = message.Color;
            Text.Commit();

            yield return new WaitForSeconds(message.Time);

            Text.text = string.Empty;
            Text.Commit();
        }
    }
}
