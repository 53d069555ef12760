/*
 * Runs the HopIn interface, switching between the gameplay, end and character panels and reacting
 * to buttons for replay, sound, video ads and character choice. It shows the score, the acorn
 * count and the best score. Acorns, best score and unlocked characters live in PlayerPrefs and are
 * read back whenever text is refreshed, while the current round's score lives on QGameManager. Its
 * ShowScore and ShowGameOverMenu handlers are driven by player events wired in QEventManager.
 * BtnPlay raises OnRestart so the other components reset for a new round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace HopIn
{
    public class QMenuManager : MonoBehaviour
    {
        public static QMenuManager instance = null;
        public GameObject HopInVideoIsReward;
        public Service service;
        public GameObject panelGamePlay;
        public GameObject panelEnd;
        public GameObject panelCharacters;
        public GameObject tapToJump;
        public GameObject imgBestScore;
        public GameObject score;
        public GameObject acornQty;
        public GameObject acornQtyEnd;
        public GameObject bestScoreEnd;
        public GameObject bestScoreGame;
        public GameObject plusAcornsVideoAd;
        public GameObject addedAcorns;
        public GameObject btnVideoAdd;
        public GameObject iconSound;
        public GameObject btnNewCharacter;
        public Sprite iconSoundOn;
        public Sprite iconSoundOff;



        private Image imgNewCharacter;
        private Image imgSound;
        private Text txtScore;
        private Text txtAcornQty;
        private Text txtAcornQtyEnd;
        private Text txtBestScoreEnd;
        private Text txtBestScoreGame;
        private Text txtPlusAcorns;
        private Text txtAddedAcorns;
        private QGameManager gameManager;
        private Animator animBestScoreEnd;
        /// <summary>
        /// Best score seen at the last end panel; compared with the stored value to decide whether
        /// to play the new-best animation.
        /// </summary>
        private int lastBestScore;
        /// <summary>
        /// Times a new best was reached this round; the record sound plays only on the first, and
        /// BtnPlay resets it.
        /// </summary>
        private int bestScoreTimesHit;
        private int gamesCount;
        private Color32 colorBestScoreEnd;
        private CharactersCtrl characterCtrl;
        
        public List<Sprite> characterSprites = new List<Sprite>();
        public int priceForOneCharacter = 100;
        public GameObject comment;
        public GameObject video;
        public Service maincamera;
        
        /// <summary>
        /// Possible acorn rewards offered on the end panel, filled in Awake.
        /// </summary>
        List<int> acornsAfterVideoAd = new List<int>();
        List<GameObject> childPanelChar = new List<GameObject>();

        public int AcornsToAdd { get; private set; }

        private readonly string strBestScoreAnim = "IsNewBest";

        public delegate void Action();
        /// <summary>
        /// Raised by BtnPlay; QEventManager subscribes the player, looper and audio reset handlers
        /// to it.
        /// </summary>
        public static event Action OnRestart;

        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }

            txtScore = score.GetComponent<Text>();
            txtAcornQty = acornQty.GetComponent<Text>();
            txtAcornQtyEnd = acornQtyEnd.GetComponent<Text>();
            txtBestScoreEnd = bestScoreEnd.GetComponent<Text>();
            txtBestScoreGame = bestScoreGame.GetComponent<Text>();
            txtPlusAcorns = plusAcornsVideoAd.GetComponent<Text>();
            txtAddedAcorns = addedAcorns.GetComponent<Text>();
            animBestScoreEnd = bestScoreEnd.GetComponent<Animator>();
            imgSound = iconSound.GetComponent<Image>();
            colorBestScoreEnd = txtBestScoreEnd.color;

            // Alpha is forced to 255 so that, when the best-score animator is disabled, the
            // restored text color is fully opaque.
            colorBestScoreEnd = new Color32(colorBestScoreEnd.r, colorBestScoreEnd.g, colorBestScoreEnd.b, 255);

            characterCtrl = GetComponent<CharactersCtrl>();

            // Collected in hierarchy order; ShowUnlockCharacter pairs each entry with
            // characterSprites at the same index.
            foreach (RectTransform child in panelCharacters.GetComponent<RectTransform>().transform)
            {
                if (child.name.Contains("Char"))
                {
                    childPanelChar.Add(child.gameObject);
                }
            }

            foreach (RectTransform child in btnNewCharacter.GetComponent<RectTransform>().transform)
            {
                if (child.name == "ImgNewCharacter")
                {
                    imgNewCharacter = child.GetComponent<Image>();
                }
            }

            acornsAfterVideoAd.Add(20);
            acornsAfterVideoAd.Add(25);
            acornsAfterVideoAd.Add(30);
            acornsAfterVideoAd.Add(35);
            acornsAfterVideoAd.Add(40);
            acornsAfterVideoAd.Add(45);

        }

        private void Start()
        {
            
            // The GlobalValue flags show or hide the comment and video objects once here; Update
            // keeps re-applying the video flag.
            if (GlobalValue.CommentAppear == 1)
            {
                Debug.Log("comment+++++++");
                comment.SetActive(true);
            }
            else
            {
                Debug.Log("comment-------");
                comment.SetActive(false);
            }
            if (GlobalValue.VideoAppear == 1)
            {
                Debug.Log("video+++++++");

                video.SetActive(true);
            }
            else
            {
                Debug.Log("video_______");
                video.SetActive(false);
            }
            gameManager = QGameManager.instance;

            bestScoreTimesHit = 0;
            gamesCount = 0;

            imgBestScore.SetActive(false);
            tapToJump.SetActive(true);
            addedAcorns.SetActive(false);

            // Kept so ShowGameOverMenu can tell whether this round beat it.
            lastBestScore = PlayerPrefs.GetInt(gameManager.strBestScore);
            txtBestScoreGame.text = "最高分:" + lastBestScore;

            if (PlayerPrefsX.GetBool(gameManager.strIsSoundOn))
            {
                imgSound.sprite = iconSoundOn;
            }
            else
            {
                imgSound.sprite = iconSoundOff;
            }
            ShowScore();

            PanelsActivity(true, false, false);
        }

        private void Update()
        {
            // Re-evaluated every frame, so a flag change elsewhere shows or hides the video
            // buttons without a scene reload.
            if (GlobalValue.VideoAppear == 1)
            {

                video.SetActive(true);

                HopInVideoIsReward.SetActive(true);
            }
            else
            {

                video.SetActive(false);
                HopInVideoIsReward.SetActive(false);



            }
        }

        public void OnCommentBtnClick()
        {
            maincamera.CallComment(1);
        }
        public void OnVideoBtnClick()
        {
            maincamera.CallVideo(1);
        }
        public void OnVideoIsRewardBtnClick()

        {
            // This only starts the reward video; CallBackOnVideoIsRewardBtnClick is the follow-up
            // that checks for unlocks and refreshes the character panel.
            service.CallVideo(Service.RewardVideoCode);

        }
       


        public void UpdatextAcornQty()
        {
            txtAcornQty.text = string.Empty + PlayerPrefs.GetInt(gameManager.strAcorn);
            // The end panel shows current acorns over the price, for example 40/100.
            txtAcornQtyEnd.text = PlayerPrefs.GetInt(gameManager.strAcorn) + "/" + priceForOneCharacter;
        }
        public void CallBackOnVideoIsRewardBtnClick()
        {
            Check4NewCharacter();
            ShowUnlockCharacter();

        }
        public void BtnCharacterChoose()
        {
            PanelsActivity(false, false, true);
            ShowUnlockCharacter();
        }

        /// <summary>
        /// Indexes characterSprites with the child index, so characterSprites needs at least as
        /// many entries as childPanelChar.
        /// </summary>
        public void ShowUnlockCharacter()
        {
            for (int i = 0; i < childPanelChar.Count; i++)
            {
                // A slot is shown unlocked when its earned flag, keyed by the prefix plus the
                // sprite name, is true; other slots are left as they are.
                if (PlayerPrefsX.GetBool(gameManager.strIsEarned + characterSprites[i].name))
                {
                    childPanelChar[i].transform.GetChild(0).gameObject.SetActive(false);

                    Image imgChar = childPanelChar[i].GetComponent<Image>();
                    imgChar.color = Color.white;
                    imgChar.sprite = characterSprites[i];
                }
            }

        }
        public void BtnPlay()
        {
            PanelsActivity(true, false, false);
            tapToJump.SetActive(true);
            // Clears the best-score animation flag and re-enables the animator, which
            // ShowGameOverMenu disables when no record was set.
            animBestScoreEnd.SetBool(strBestScoreAnim, false);
            animBestScoreEnd.enabled = true;
            gameManager.Score = 0;
            txtScore.text = string.Empty + gameManager.Score;
            imgBestScore.SetActive(false);
            bestScoreGame.SetActive(true);
            txtBestScoreGame.text = "最高分: " + PlayerPrefs.GetInt(gameManager.strBestScore);
            bestScoreTimesHit = 0;
            ShowScore();

            // OnRestart runs its handlers while IsGameOver is still true; the flag is cleared only
            // after they return.
            if (OnRestart != null)
                OnRestart();

            gameManager.IsGameOver = false;
        }

        public void OnReStartPlay()
        {


            SceneManager.LoadScene("HopIn");

        }

        public void BtnSound()
        {
           

            // The icon is set from the stored flag before SoundCtrl runs, so it shows the opposite
            // of the value just read.
            if (PlayerPrefsX.GetBool(gameManager.strIsSoundOn))
            {
                imgSound.sprite = iconSoundOff;
            }
            else
            {
                imgSound.sprite = iconSoundOn;
            }

            QAudioManager.instance.SoundCtrl();
        }

        public void BtnFavorite()
        {
            Application.OpenURL("https://twitter.com/ExampleStudio");
        }
        public void BtnVideoAd()
        {
            service.CallVideo(Service.AcornsVideoCode);
        }

        /// <summary>
        /// Does not add acorns itself: it refreshes the end-panel count from PlayerPrefs, hides the
        /// ad button, and shows "+AcornsToAdd" only if Check4NewCharacter did not unlock a
        /// character.
        /// </summary>
        public void AfterVideoAd()
        {
            txtAcornQtyEnd.text = PlayerPrefs.GetInt(gameManager.strAcorn) + "/" + priceForOneCharacter;
            btnVideoAdd.SetActive(false);

            Check4NewCharacter();

            if (!btnNewCharacter.activeInHierarchy)
            {
                addedAcorns.SetActive(true);
                print("After AcornsToAdd-> " + AcornsToAdd);
                txtAddedAcorns.text = "+" + AcornsToAdd;
            }
        }

        public void BtnInCharacterPanel(GameObject obj)
        {
            addedAcorns.SetActive(false);
            // A sprite whose name contains Btn is ignored; any other sprite name is passed to
            // SetCharacter and the end panel is shown.
            string objSprite = obj.GetComponent<Image>().sprite.name;

            if (!objSprite.Contains("Btn"))
            {
                characterCtrl.SetCharacter(objSprite);
                PanelsActivity(false, true, false);
            }
        }

        public void BtnNewCharacterSelect()
        {
            characterCtrl.SetCharacter(imgNewCharacter.sprite.name);
            // Reloads the scene so the newly set character is used from scene start.
            SceneManager.LoadScene("HopIn");
        }

        IEnumerator WaitAndBtnPlay(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            BtnPlay();
        }

        public void BtnClose()
        {
            print("Cross");

            PanelsActivity(false, true, false);
        }

        /// <summary>
        /// score and acorn
        /// </summary>
        public void ShowScore(int addedScore, GameObject obj)
        {
            gameManager.Score += addedScore;
            txtScore.text = string.Empty + gameManager.Score;

            // A new best is saved at once, so the end panel reads it; WaitAndShowNewRecord shows it
            // 0.4 s later.
            if (gameManager.Score > PlayerPrefs.GetInt(gameManager.strBestScore))
            {
                PlayerPrefs.SetInt(gameManager.strBestScore, gameManager.Score);
                StartCoroutine(WaitAndShowNewRecord(0.4f));
            }

            /// acorn
            if (obj.name.Contains("Acorn"))
            {
                PlayerPrefs.SetInt(gameManager.strAcorn, PlayerPrefs.GetInt(gameManager.strAcorn) + 1);
                txtAcornQty.text = string.Empty + PlayerPrefs.GetInt(gameManager.strAcorn);
            }
        }

        IEnumerator WaitAndShowNewRecord(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            // Each new best starts one coroutine, so passing the record three times in a round
            // gives three runs; the record sound plays only on the first.
            bestScoreTimesHit++;

            imgBestScore.SetActive(true);

            if (bestScoreTimesHit == 1)
            {
                QAudioManager.instance.NewRecord();
            }

            bestScoreGame.SetActive(false);
        }

        public void ShowScore()
        {
            txtScore.text = string.Empty + gameManager.Score;
            txtAcornQty.text = string.Empty + PlayerPrefs.GetInt(gameManager.strAcorn);
        }

        public void ShowGameOverMenu()
        {
            // An ad is requested through the Service object except when running in the editor.
            if (!Service.UnityEditor)
            {
                maincamera.CallShowAds();
            }
            gamesCount++;
            PanelsActivity(false, true, false);
            addedAcorns.SetActive(false);
            txtBestScoreEnd.text = "最高分: " + PlayerPrefs.GetInt(gameManager.strBestScore);
            txtAcornQtyEnd.text = PlayerPrefs.GetInt(gameManager.strAcorn) + "/" + priceForOneCharacter;
            // Random.Range with int bounds excludes the upper one, so the index is 0 to 5 and the
            // offer is 20, 25, 30, 35, 40 or 45.
            AcornsToAdd = acornsAfterVideoAd[Random.Range(0, acornsAfterVideoAd.Count)];
            txtPlusAcorns.text = "+" + AcornsToAdd;

            // Play best score animation only if just beated record
            if (lastBestScore < PlayerPrefs.GetInt(gameManager.strBestScore))
            {
                animBestScoreEnd.SetBool(strBestScoreAnim, true);
                lastBestScore = PlayerPrefs.GetInt(gameManager.strBestScore);
            }
            else if (lastBestScore >= PlayerPrefs.GetInt(gameManager.strBestScore))
            {
                // No record this round: the animator is stopped and the text takes the opaque
                // color saved in Awake.
                animBestScoreEnd.enabled = false;
                txtBestScoreEnd.color = colorBestScoreEnd;
            }

            Check4NewCharacter();
        }

        /// <summary>
        /// Starts at index 1, so characterSprites[0] is never unlocked here. Each locked character
        /// is unlocked while the stored acorns still cover the price, and each unlock deducts the
        /// price. Example: with 250 acorns and a price of 100, two characters unlock, 50 acorns
        /// remain, and the new-character button shows the last one. If none unlock, the button is
        /// hidden.
        /// </summary>
        private void Check4NewCharacter()
        {
            int openedCharactersCount = 0;

            for (int i = 1; i < characterSprites.Count; i++)
            {
                if (PlayerPrefs.GetInt(gameManager.strAcorn) >= priceForOneCharacter && !PlayerPrefsX.GetBool(gameManager.strIsEarned + characterSprites[i].name))
                {
                    openedCharactersCount++;

                    PlayerPrefsX.SetBool(gameManager.strIsEarned + characterSprites[i].name, true);

                    btnNewCharacter.SetActive(true);
                    imgNewCharacter.sprite = characterSprites[i];
                    PlayerPrefs.SetInt(gameManager.strAcorn, PlayerPrefs.GetInt(gameManager.strAcorn) - priceForOneCharacter);
                    btnVideoAdd.SetActive(false);
                }
            }

            if (openedCharactersCount == 0)
            {
                btnNewCharacter.SetActive(false);
            }
        }

        /// <summary>
        /// Each panel is set to exactly its flag, so callers choose which panels are visible.
        /// </summary>
        private void PanelsActivity(bool isPanelGamePlayOn, bool isPanelEndOn, bool isPanelCharactersOn)
        {
            panelGamePlay.SetActive(isPanelGamePlayOn);
            panelEnd.SetActive(isPanelEndOn);
            panelCharacters.SetActive(isPanelCharactersOn);
        }
    }
}
