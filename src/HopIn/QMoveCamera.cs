/*
 * Keeps the camera level with the player as it moves right. Once game over is routed to
 * ShakeCamera, it shakes the camera vertically with a decaying strength.
 */
using UnityEngine;

namespace HopIn
{
    public class QMoveCamera : MonoBehaviour
    {
        public float shakeDecayValue;
        public float shakeIntensityValue;

        private float shakeDecay;
        private float shakeIntensity;
        private float lastX;
        private Vector3 orgPos;
        private QGameManager gameManager;

        private void Start()
        {
            gameManager = QGameManager.instance;

            // Disables the follow script when there is no player.
            if (gameManager.Player == null)
            {
                GetComponent<QMoveCamera>().enabled = false;
                return;
            }

            orgPos = transform.position;

            lastX = QGameManager.instance.Player.transform.position.x;
        }

        private void LateUpdate()
        {
            // Move camera horizontally on right to keep up with Player position, until game over
            if (!QGameManager.instance.IsGameOver && gameManager.Player.transform.position.x >= lastX)
            {
                transform.position = new Vector3(gameManager.Player.transform.position.x + QGameManager.instance.Delta, transform.position.y, transform.position.z);
                lastX = gameManager.Player.transform.position.x;
            }

            // Shaking
            if (shakeIntensity > 0 && QGameManager.instance.IsGameOver)
            {
                Vector3 randVector = orgPos + Random.insideUnitSphere * shakeIntensity;

                transform.position = new Vector3(transform.position.x, randVector.y, transform.position.z);

                shakeIntensity -= shakeDecay;
            }

            // Outside game over the y is pinned to orgPos.y, undoing any leftover shake offset.
            if (!QGameManager.instance.IsGameOver)
            {
                transform.position = new Vector3(transform.position.x, orgPos.y, transform.position.z);
            }
        }

        public void ShakeCamera()
        {
            // orgPos is retaken here so the shake centres on where the camera stopped.
            orgPos = transform.position;
            shakeIntensity = shakeIntensityValue;
            shakeDecay = shakeDecayValue;
        }
    }
}
