/*
 * On NotificationCanvas: shows a message in its Text, activates the canvas and hides it again
 * after _showTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificaitonController : MonoBehaviour
{
    [SerializeField] private Text _messageText;
    [SerializeField] private float _showTime = 2f;

    private float _hideTime;

    public void OnNotifyEvent(string message)
    {
        _messageText.text = message;
        _hideTime = Time.time + _showTime;
        gameObject.SetActive(true);
    }

    private void Update()
    {
        if (Time.time >= _hideTime)
            gameObject.SetActive(false);
    }
}
