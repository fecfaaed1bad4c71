/*
 * A mailbox: while Playing it scrolls down at GameManager's Speed. The first paper that hits it
 * delivers it; below the bottom limit it is destroyed, and counts as a miss if never delivered.
 * DestroyEvent tells SpawnMailBox that a slot is free.
 */
using Extensions;
using UnityEngine;

namespace Controller
{
    public class BoxController : MonoBehaviour
    {
        public delegate void BoxControllerEventHandler();

        public event BoxControllerEventHandler DestroyEvent;

        private bool _isDelivered;

        private void Update()
        {
            if (GameManager.GameState != GameState.Playing)
                return;

            transform.position += Vector3.down * (Singleton<GameManager>.Instance.Speed * Time.deltaTime);
            if (transform.position.y >= Singleton<GameManager>.Instance.LimitMoveVertical.x)
                return;

            if (!_isDelivered)
                Singleton<GameManager>.Instance.OnMissMailBoxEvent();
            Destroy(gameObject);
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (_isDelivered || !other.CompareTag("Paper"))
                return;

            _isDelivered = true;
            Destroy(other.gameObject);
            Singleton<GameManager>.Instance.OnCompleteMailBoxEvent();
        }

        private void OnDestroy()
        {
            if (DestroyEvent != null)
                DestroyEvent();
        }
    }
}
