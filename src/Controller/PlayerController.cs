/*
 * The spawned player: while Playing it moves by the Joystick's direction, kept inside GameManager's
 * limits, and throws papers to the left or right, at most one per TimePerThrowPaper.
 */
using Extensions;
using UnityEngine;

namespace Controller
{
    public class PlayerController : MonoBehaviour
    {
        /// <summary>
        /// Scenes fills this by reflection. The prefab must carry a Rigidbody2D, because ThrowPaper
        /// sets its velocity.
        /// </summary>
        [SerializeField] private GameObject _paperPrefab;
        [SerializeField] private float _moveSpeed = 5f;
        [SerializeField] private float _paperSpeed = 20f;
        [SerializeField] private float _paperLifeTime = 1f;

        /// <summary>
        /// It starts at 0, so the first throw is allowed at once.
        /// </summary>
        private float _nextThrowTime;

        private void Update()
        {
            if (GameManager.GameState != GameState.Playing)
                return;

            var gameManager = Singleton<GameManager>.Instance;
            // Direction has length at most 1, so the player moves at most _moveSpeed units per
            // second. Full right at 1/60 s moves about 0.083 units.
            var position = transform.position + (Vector3)(gameManager.Joystick.Direction * (_moveSpeed * Time.deltaTime));
            position.x = Mathf.Clamp(position.x, gameManager.LimitMoveHorizontal.x, gameManager.LimitMoveHorizontal.y);
            // Each limit vector holds the minimum in x and the maximum in y.
            position.y = Mathf.Clamp(position.y, gameManager.LimitMoveVertical.x, gameManager.LimitMoveVertical.y);
            transform.position = position;
        }

        public void LeftFire()
        {
            ThrowPaper(Vector2.left);
        }

        public void RightFire()
        {
            ThrowPaper(Vector2.right);
        }

        private void ThrowPaper(Vector2 direction)
        {
            if (GameManager.GameState != GameState.Playing || Time.time < _nextThrowTime)
                return;

            // For example, a throw at time 2.0 with TimePerThrowPaper 0.5 blocks further throws
            // until 2.5.
            _nextThrowTime = Time.time + Singleton<GameManager>.Instance.TimePerThrowPaper;
            var paper = Instantiate(_paperPrefab, transform.position, Quaternion.identity, null);
            paper.GetComponent<Rigidbody2D>().velocity = direction * _paperSpeed;
            // At speed 20 a paper flies about 20 units before removal, unless a mailbox destroys
            // it first.
            Destroy(paper, _paperLifeTime);
            Singleton<GameManager>.Instance.SoundEffect.Play();
        }
    }
}
