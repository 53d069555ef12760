/*
 * Wires the game's static events to handlers on components of this GameObject, the camera and the
 * player. This lets the player script and menu raise events without holding references to those
 * handlers. Awake caches the components, OnEnable subscribes, and OnDisable removes the same
 * subscriptions. Multicast handlers run in subscription order, so on game over the menu is shown
 * before the looper and the camera shake react.
 */
using UnityEngine;

namespace HopIn
{
    public class QEventManager : MonoBehaviour
    {
        private Looper looper;
        private QMenuManager menuManager;
        private QGameManager gameManager;
        private QMovePlayer moveBall;
        private QMoveCamera moveCamera;
        private CharactersCtrl charCtrl;
        private QAudioManager audioManager;

        private void Awake()
        {
            looper = GetComponent<Looper>();
            menuManager = GetComponent<QMenuManager>();
            gameManager = GetComponent<QGameManager>();
            audioManager = GetComponent<QAudioManager>();
            moveCamera = gameManager.mainCamera.GetComponent<QMoveCamera>();
            moveBall = gameManager.Player.GetComponent<QMovePlayer>();
            charCtrl = GetComponent<CharactersCtrl>();
        }

        /// <summary>
        /// Runs after Awake on the same object, so every cached reference used here is already set.
        /// </summary>
        private void OnEnable()
        {
            QMovePlayer.OnLoopItems += looper.NewLoopObjPos;

            QMovePlayer.OnScoreUp += menuManager.ShowScore;
            QMovePlayer.OnGameOver += menuManager.ShowGameOverMenu;
            QMovePlayer.OnGameOver += looper.GameOver;
            QMovePlayer.OnGameOver += moveCamera.ShakeCamera;

            QMovePlayer.OnHop += charCtrl.Hop;

            QMenuManager.OnRestart += charCtrl.MoveBallReload;
            QMenuManager.OnRestart += looper.GameObjInitPos;
            QMenuManager.OnRestart += audioManager.ReloadPlayerAudio;

            // The eye handlers are added only when the stored selected-character name contains
            // MovedEye.
            if (PlayerPrefs.GetString(gameManager.strSelectedCharacter).Contains("MovedEye"))
            {
                QMovePlayer.OnGameOver += charCtrl.EyeDeactive;
                QMovePlayer.OnEyeInCircle += charCtrl.EyeInCenter;
                QMenuManager.OnRestart += charCtrl.EyeSetUpInitProperties;
            }
        }

        /// <summary>
        /// The events are static and outlive this object, so each handler added in OnEnable is
        /// removed here; otherwise a disabled or destroyed component would still be called.
        /// </summary>
        private void OnDisable()
        {
            QMovePlayer.OnLoopItems -= looper.NewLoopObjPos;

            QMovePlayer.OnScoreUp -= menuManager.ShowScore;
            QMovePlayer.OnHop -= charCtrl.Hop;
            QMovePlayer.OnGameOver -= menuManager.ShowGameOverMenu;
            QMovePlayer.OnGameOver -= looper.GameOver;
            QMovePlayer.OnGameOver -= moveCamera.ShakeCamera;

            QMenuManager.OnRestart -= charCtrl.MoveBallReload;
            QMenuManager.OnRestart -= looper.GameObjInitPos;
            QMenuManager.OnRestart -= audioManager.ReloadPlayerAudio;

            if (PlayerPrefs.GetString(gameManager.strSelectedCharacter).Contains("MovedEye"))
            {
                QMovePlayer.OnGameOver -= charCtrl.EyeDeactive;
                QMovePlayer.OnEyeInCircle -= charCtrl.EyeInCenter;
                QMenuManager.OnRestart -= charCtrl.EyeSetUpInitProperties;
            }
        }
    }
}
