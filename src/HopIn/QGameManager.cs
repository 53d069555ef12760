/*
 * Holds shared scene state: the PlayerPrefs key names, the round's score, the acorn count, the
 * game-over flag, and the camera-to-player horizontal offset that the camera and player scripts
 * use to place themselves.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HopIn
{
    public class QGameManager : MonoBehaviour
    {
        public static QGameManager instance = null;
        public GameObject mainCamera;
        public GameObject hurtsEffect;

        public Color32 generalColor;

        public readonly string strIsToTransparent = "IsToTransparent";
        public readonly string strIsScaleDown = "IsScaleDown";
        public readonly string strBestScore = "BestScore";
        public readonly string strIsSoundOn = "IsSoundOn";
        public readonly string strSessionCount = "SessionCount";
        public readonly string strAcorn = "acorns";
        public readonly string strSelectedCharacter = "SelectedCharacter";
        public readonly string strIsEarned = "IsEarned";

        public List<string> CharactersEarned { get; set; }
        public GameObject ClassKeeper { get; private set; }
        public CharactersCtrl CharacterCtrlSc { get; private set; }
        public GameObject Player { get; set; }
        public int Score { get; set; }
        public int AcornQty { get; set; }
        public float Delta { get; set; }
        public float LineWidth { get; set; }
        public Color32 HurtRaysColor { get; set; }
        public bool IsGameOver { get; set; }



        private void Awake()
        {
            // Only the first instance is stored; a later one still runs the rest of Awake but is
            // not reachable through instance.
            if (instance == null)
            {
                instance = this;
            }

            Score = 0;
            ClassKeeper = gameObject;
            CharacterCtrlSc = GetComponent<CharactersCtrl>();
            CharactersEarned = new List<string>();
            AcornQty = PlayerPrefs.GetInt(strAcorn);

            // PlayerPrefs.GetInt returns 0 for a missing key, so on a first run the session count
            // becomes 1 and sound defaults to on; afterwards this branch is skipped.
            if (PlayerPrefs.GetInt(strSessionCount) == 0)
            {
                PlayerPrefs.SetInt(strSessionCount, PlayerPrefs.GetInt(strSessionCount) + 1);
                PlayerPrefsX.SetBool(strIsSoundOn, true);
            }
        }

        private void Start()
        {
            Application.targetFrameRate = 60;
            IsGameOver = false;
            // Example: camera x 2 and player x -1 give Delta 3, which QMoveCamera adds to the
            // player's x and QMovePlayer subtracts from the camera's x.
            Delta = mainCamera.transform.position.x - Player.transform.position.x;
        }
    }
}
