using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    /// <summary>
    /// The round's message window: shows a message on its Text, either until it is closed or for a
    /// few seconds.
    /// </summary>
    public class MessageWindow : MonoBehaviour
    {
        private const float ShowSeconds = 3f;
        private static MessageWindow _current;

        public Text MessageText;

        private float _secondsLeft;

        void Start()
        {
            _current = this;
        }

        public static void ShowMessage(string message, bool staysUntilClosed)
        {
            _current.MessageText.text = message;
            _current.MessageText.gameObject.SetActive(true);
            _current._secondsLeft = staysUntilClosed ? float.PositiveInfinity : ShowSeconds;
        }

        public void Close()
        {
            MessageText.gameObject.SetActive(false);
        }

        void Update()
        {
            _secondsLeft -= Time.deltaTime;
            if (_secondsLeft <= 0)
            {
                Close();
            }
        }
    }
}
