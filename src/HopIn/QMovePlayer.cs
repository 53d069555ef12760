/*
 * Controls the player ball: a tap or the Space or D key sets a fixed velocity and tilts it.
 * Triggers and collisions decide scoring, item looping and game over, and each outcome is sent out
 * through static events that QEventManager connects to the menu, looper, camera and character
 * handlers. A two-step direction state records which side of a circle the ball entered from, so
 * only a full pass through a circle is scored. SetUpInitProperties returns the ball to its
 * starting state for another round.
 */
using UnityEngine;

namespace HopIn
{
    public class QMovePlayer : MonoBehaviour
    {
        /// <summary>
        /// None means no circle side entered yet; Down and Up record which side was crossed first.
        /// </summary>
        private enum Direction { None, Down, Up };
        private Direction BallFlyTo;

        public float velocityX;
        public float velocityY;

        private Rigidbody2D rigidPlayer;
        private SpriteRenderer spriteRenPlayer;
        private SpriteRenderer spriteRenHurtsEff;
        private CircleCollider2D circleCollPlayer;
        private QGameManager gameManager;
        private Quaternion targetRotation;
        private Animator animHurtsEff;
        private Vector3 initPlayerPos;
        /// <summary>
        /// Cleared on game over and set again when a circle is crossed or on reset; Update ignores
        /// input while it is false.
        /// </summary>
        private bool canPlay;
        private float gravityInit;
        /// <summary>
        /// Counts taps this round; the first one makes the body dynamic.
        /// </summary>
        private int tapCount;

        public delegate void GamePlayAction();
        public static event GamePlayAction OnLoopItems;
        public static event GamePlayAction OnHop;

        public delegate void GlobalGameAction();
        public static event GlobalGameAction OnGameOver;

        public delegate void MenuAction(int score, GameObject obj);
        public static event MenuAction OnScoreUp;
        public static event GamePlayAction OnEyeInCircle;

        private void Awake()
        {
            initPlayerPos = transform.position;
            rigidPlayer = GetComponent<Rigidbody2D>();
            spriteRenPlayer = GetComponent<SpriteRenderer>();
            circleCollPlayer = GetComponent<CircleCollider2D>();
            // Stored so resets can restore gravity after GameOver sets it to 0.
            gravityInit = rigidPlayer.gravityScale;
        }

        private void Start()
        {
            gameManager = QGameManager.instance;
            spriteRenHurtsEff = gameManager.hurtsEffect.GetComponent<SpriteRenderer>();
            animHurtsEff = gameManager.hurtsEffect.GetComponent<Animator>();
            rigidPlayer = GetComponent<Rigidbody2D>();
            spriteRenPlayer = GetComponent<SpriteRenderer>();
            circleCollPlayer = GetComponent<CircleCollider2D>();

            spriteRenHurtsEff.enabled = false;
            animHurtsEff.SetBool("IsHurt", false);
            circleCollPlayer.enabled = true;
            spriteRenPlayer.enabled = true;

            // Kinematic until the first tap, so the ball hangs still at the start.
            rigidPlayer.isKinematic = true;
            rigidPlayer.gravityScale = gravityInit;

            BallFlyTo = Direction.None;
            canPlay = true;
            tapCount = 0;

            // Places the ball Delta to the left of the camera, keeping the starting offset even
            // after the camera has moved right.
            float camDist = gameManager.mainCamera.transform.position.x - gameManager.Delta;
            transform.position = new Vector3(camDist, initPlayerPos.y, initPlayerPos.z);

            // If rotated, reset it to initial rotation
            transform.rotation = Quaternion.Euler(Vector3.zero);
            targetRotation = Quaternion.Euler(Vector3.zero);

            SetUpInitProperties();
        }

        /// <summary>
        /// Repeats the Start reset so another round can begin without reloading the scene; it
        /// relies on gameManager and the hurt-effect references cached in Start.
        /// </summary>
        public void SetUpInitProperties()
        {
            rigidPlayer = GetComponent<Rigidbody2D>();
            spriteRenPlayer = GetComponent<SpriteRenderer>();
            circleCollPlayer = GetComponent<CircleCollider2D>();

            spriteRenHurtsEff.enabled = false;
            animHurtsEff.SetBool("IsHurt", false);
            circleCollPlayer.enabled = true;
            spriteRenPlayer.enabled = true;

            rigidPlayer.isKinematic = true;
            rigidPlayer.gravityScale = gravityInit;

            BallFlyTo = Direction.None;
            canPlay = true;
            tapCount = 0;

            float camDist = gameManager.mainCamera.transform.position.x - gameManager.Delta;
            transform.position = new Vector3(camDist, initPlayerPos.y, initPlayerPos.z);
            
            // If rotated, reset it to initial rotation
            transform.rotation = Quaternion.Euler(Vector3.zero);
            targetRotation = Quaternion.Euler(Vector3.zero);
        }

        private void Update()
        {
            if (canPlay && !gameManager.IsGameOver)
            {
                // Keys are checked first; a touch counts only in the frame it begins, so holding a
                // finger gives one hop.
                if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.D))
                {
                    Movement();
                }
                else if (Input.touchCount > 0)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        Movement();
                    }
                }
            }
        }

        private void LateUpdate()
        {
            if (!QGameManager.instance.IsGameOver)
            {
                gameManager.hurtsEffect.transform.position = transform.position;
            }

            // targetRotation is identity after a reset, so no tilt is applied until the first hop.
            if (!Mathf.Approximately(targetRotation.z, 0))
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 5f);
            }
        }

        private void Movement()
        {
            if (tapCount == 0)
            {
                rigidPlayer.isKinematic = false;
                QMenuManager.instance.tapToJump.SetActive(false);
            }

            rigidPlayer.velocity = new Vector2(velocityX, velocityY);

            // Each hop aims 34 degrees clockwise from the current z angle; LateUpdate lerps toward
            // it at 5 times deltaTime per frame.
            var r = transform.eulerAngles.z - 34;

            targetRotation = Quaternion.Euler(0, 0, r);

            if (OnHop != null)
                OnHop();

            QAudioManager.instance.PlayHop();

            tapCount++;
        }

        private void OnCollisionEnter2D(Collision2D coll)
        {
            if (coll.collider.name == "СirclePartDown")
            {
                QAudioManager.instance.PlayBounce();
            }
            else if (coll.collider.name.Contains("Line"))
            {
                GameOver();
            }
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.name == "CameraEdge")
            {
                GameOver();
            }
            else if (other.name.Contains("LoopColliderItems"))
            {
                if (OnLoopItems != null)
                    OnLoopItems();
            }
            else if (other.name.Contains("Acorn"))
            {
                // The acorn is disabled before OnScoreUp so it cannot be collected twice;
                // QMenuManager.ShowScore adds 1 to the score and, because the name contains Acorn,
                // 1 to the stored acorns.
                other.gameObject.SetActive(false);
                QAudioManager.instance.PlayAcornPickup();
                if (OnScoreUp != null)
                    OnScoreUp(1, other.gameObject);
            }
            else if (other.name == "AboveCircle")
            {
                // Entering AboveCircle first means the ball came from above, and reaching
                // UnderCircle next while Down scores 2. Entering UnderCircle first and then
                // AboveCircle while Up scores 3.
                if (BallFlyTo == Direction.None)
                {
                    BallFlyTo = Direction.Down;
                }
                else if (BallFlyTo == Direction.Up)
                {
                    CircleCross(3, other.gameObject);
                }
            }
            else if (other.name == "UnderCircle")
            {
                if (BallFlyTo == Direction.None)
                {
                    BallFlyTo = Direction.Up;
                }
                else if (BallFlyTo == Direction.Down)
                {
                    CircleCross(2, other.gameObject);
                }
            }
        }

        /// <summary>
        /// Stops input and physics and swaps the ball sprite for the hurt effect; LateUpdate stops
        /// moving the effect, so it stays where the ball was.
        /// </summary>
        private void GameOver()
        {
            gameManager.IsGameOver = true;
            canPlay = false;
            circleCollPlayer.enabled = false;
            rigidPlayer.gravityScale = 0f;
            rigidPlayer.isKinematic = true;
            spriteRenPlayer.enabled = false;
            spriteRenHurtsEff.enabled = true;
            animHurtsEff.SetBool("IsHurt", true);

            QAudioManager.instance.PlayGameOver();

            if (OnGameOver != null)
                OnGameOver();
        }

        /// <summary>
        /// Resets the direction state so the next circle is tracked from scratch, and re-enables
        /// input.
        /// </summary>
        private void CircleCross(int scoresToAdd, GameObject circleObj)
        {
            if (OnScoreUp != null)
                OnScoreUp(scoresToAdd, circleObj);

            if (OnEyeInCircle != null)
                OnEyeInCircle();

            QAudioManager.instance.PlayInCircle();

            QCircle circle = circleObj.transform.parent.gameObject.GetComponent<QCircle>();
            circle.Hide();
            circle.CircleColorChange();
            BallFlyTo = Direction.None;
            canPlay = true;
        }
    }
}
