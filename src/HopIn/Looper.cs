using System.Collections.Generic;
using UnityEngine;

namespace HopIn
{
    /// <summary>
    /// Moves the level's pieces that the player has passed a loop distance ahead, and puts them all
    /// back at a restart.
    /// </summary>
    public class Looper : MonoBehaviour
    {
        public List<GameObject> items = new List<GameObject>();
        public float loopDistance;

        private readonly List<Vector3> initPositions = new List<Vector3>();
        private float initCameraX;
        private bool isGameOver;
        private QGameManager gameManager;

        private void Start()
        {
            gameManager = QGameManager.instance;
            initCameraX = gameManager.mainCamera.transform.position.x;

            foreach (GameObject item in items)
            {
                initPositions.Add(item.transform.position);
            }
        }

        public void NewLoopObjPos()
        {
            if (isGameOver)
            {
                return;
            }

            float playerX = gameManager.Player.transform.position.x;
            foreach (GameObject item in items)
            {
                if (item.transform.position.x <= playerX)
                {
                    item.transform.position += new Vector3(loopDistance, 0, 0);
                    ShowAsNew(item);
                }
            }
        }

        public void GameOver()
        {
            isGameOver = true;
        }

        /// <summary>
        /// The camera stays where the round ended, so every piece goes back to its first place
        /// shifted by the distance the camera has travelled.
        /// </summary>
        public void GameObjInitPos()
        {
            Vector3 shift = new Vector3(gameManager.mainCamera.transform.position.x - initCameraX, 0, 0);
            for (int i = 0; i < items.Count; i++)
            {
                items[i].transform.position = initPositions[i] + shift;
                ShowAsNew(items[i]);
            }

            isGameOver = false;
        }

        private void ShowAsNew(GameObject item)
        {
            item.SetActive(true);
            QCircle circle = item.GetComponent<QCircle>();
            if (circle != null)
            {
                circle.Show();
            }
        }
    }
}
