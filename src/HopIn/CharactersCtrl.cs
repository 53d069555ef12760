/*
 * Shows the player as the character whose name is saved in PlayerPrefs under QGameManager's key,
 * and moves the player's eye child for hops. Awake needs player to be set beforehand and its first
 * child to be the eye, and it also hands the player to QGameManager. The sprites come from
 * QMenuManager on the same object, so ShowCharacter needs both components beside this one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HopIn
{
    /// <summary>
    /// Hands the player to QGameManager, dresses it as the selected character and moves the eye of a
    /// "MovedEye" character.
    /// </summary>
    public class CharactersCtrl : MonoBehaviour
    {
        public GameObject player;
        public Vector3 eyeHopShift = new Vector3(0.1f, 0.1f, 0f);

        private GameObject eye;
        private Vector3 eyeCenter;
        private QGameManager gameManager;

        private void Awake()
        {
            gameManager = GetComponent<QGameManager>();
            gameManager.Player = player;
            // eyeCenter keeps the eye's resting place, which EyeInCenter returns to and Hop
            // offsets from.
            eye = player.transform.GetChild(0).gameObject;
            eyeCenter = eye.transform.localPosition;
        }

        private void Start()
        {
            ShowCharacter();
        }

        public void SetCharacter(string characterName)
        {
            PlayerPrefs.SetString(gameManager.strSelectedCharacter, characterName);
            ShowCharacter();
        }

        /// <summary>
        /// Shows the saved character, or the first one when none is saved.
        /// </summary>
        private void ShowCharacter()
        {
            string selected = PlayerPrefs.GetString(gameManager.strSelectedCharacter);
            List<Sprite> characterSprites = GetComponent<QMenuManager>().characterSprites;
            Sprite character = characterSprites.Find(sprite => sprite.name == selected);
            // A missing or unknown name falls back to the first sprite.
            if (character == null)
            {
                character = characterSprites[0];
            }

            player.GetComponent<SpriteRenderer>().sprite = character;
            // Only a sprite whose name contains MovedEye shows the eye: OwlMovedEye does, Squirrel
            // does not.
            eye.SetActive(character.name.Contains("MovedEye"));
        }

        public void MoveBallReload()
        {
            player.GetComponent<QMovePlayer>().SetUpInitProperties();
        }

        public void Hop()
        {
            // The offset is added to the resting place, not to the current position, so repeated
            // hops never drift; by default the eye moves 0.1 right and 0.1 up.
            eye.transform.localPosition = eyeCenter + eyeHopShift;
        }

        public void EyeInCenter()
        {
            eye.transform.localPosition = eyeCenter;
        }

        public void EyeDeactive()
        {
            eye.SetActive(false);
        }

        public void EyeSetUpInitProperties()
        {
            eye.SetActive(true);
            EyeInCenter();
        }
    }
}
