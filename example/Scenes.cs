/*
 * Builds the objects of a scene in code when Engine.Load calls Build through the sceneBuilder hook
 * that Program.Start sets; this runs after the old scene is cleared and before any Awake, so every
 * reference the scripts read in Awake and Start must be wired here. HopIn gets a camera carrying
 * Service and QMoveCamera, one GameManager object holding the game's controllers, the player, two
 * rounds of circle, acorn and line pieces handed to the Looper, and a canvas of three panels. Each
 * button goes into the buttons list with its handler and target, which is how Program.Click
 * presses it.
 */
using System;
using System.Collections.Generic;
using HopIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lays out the scenes that the scripts load by name, as the editor's scene files would: the loading
/// scene, HopIn, and Main, Main1 and Main2, the menu scenes that these files don't hold, empty.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The scene Program starts with when no name is given; Build compares against it.
    /// </summary>
    public const string Loading = "Loading";

    /// <summary>
    /// The buttons of the current scene, each with the object whose handler its click calls.
    /// </summary>
    public static readonly List<(GameObject button, GameObject target, string handler)> buttons = new List<(GameObject, GameObject, string)>();

    public static void Build(string sceneName)
    {
        // Without this the list would still hold the previous scene's buttons, and Program.Click
        // could pick one of those.
        buttons.Clear();
        if (sceneName == Loading)
        {
            // The loading scene also gets a camera named Main Camera with a Service, because the
            // app sends its answers to that name and Service registers itself in Modules when it
            // wakes.
            new GameObject("Main Camera", typeof(Camera), typeof(Service));
            new GameObject("LoadingUI", typeof(LoadingUIType));
        }
        else if (sceneName == "HopIn")
        {
            BuildHopIn();
        }
    }

    private static void BuildHopIn()
    {
        GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(Service));
        camera.transform.position = new Vector3(0, 0, -10);
        QMoveCamera moveCamera = camera.AddComponent<QMoveCamera>();
        moveCamera.shakeIntensityValue = 0.5f;
        moveCamera.shakeDecayValue = 0.05f;
        // CameraEdge is a child of the camera, so it stays 6 units under the camera's centre as
        // the camera moves.
        AddChild(camera, "CameraEdge", 0, -6).AddComponent<Collider2D>();

        // All controllers share this object. CharactersCtrl reaches QGameManager and QMenuManager
        // through GetComponent, QAudioManager finds its AudioSource here, and a handler sent to
        // this object reaches whichever component defines it.
        GameObject manager = new GameObject("GameManager", typeof(AudioSource));
        QGameManager gameManager = manager.AddComponent<QGameManager>();
        CharactersCtrl characters = manager.AddComponent<CharactersCtrl>();
        QMenuManager menu = manager.AddComponent<QMenuManager>();
        Looper looper = manager.AddComponent<Looper>();
        QAudioManager audio = manager.AddComponent<QAudioManager>();
        manager.AddComponent<QEventManager>();
        gameManager.mainCamera = camera;
        gameManager.generalColor = new Color32(255, 160, 0, 255);
        // Each clip's name is what AudioSource prints when that clip plays.
        audio.hop = new AudioClip { name = "Hop" };
        audio.bounce = new AudioClip { name = "Bounce" };
        audio.acornPickup = new AudioClip { name = "AcornPickup" };
        audio.gameOver = new AudioClip { name = "GameOver" };
        audio.inCircle = new AudioClip { name = "InCircle" };
        audio.newRecord = new AudioClip { name = "NewRecord" };

        GameObject player = new GameObject("Player", typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(CircleCollider2D));
        player.transform.position = new Vector3(-3, 0, 0);
        QMovePlayer movePlayer = player.AddComponent<QMovePlayer>();
        movePlayer.velocityX = 2;
        movePlayer.velocityY = 5;
        // The eye must be the player's first child, because CharactersCtrl.Awake takes child 0 as
        // the eye.
        AddChild(player, "Eye", 0, 0.2f).AddComponent<SpriteRenderer>();
        characters.player = player;
        gameManager.hurtsEffect = new GameObject("HurtsEffect", typeof(SpriteRenderer), typeof(Animator));

        // The level: a circle, an acorn and an obstacle every 6 units, passed pieces jumping 12 ahead.
        for (int i = 1; i <= 2; i++)
        {
            // For i = 1 the circle sits at x 2, the acorn at 4 and the line at 6; for i = 2 they
            // sit at 8, 10 and 12. With a loop distance of 12, a passed circle at x 2 moves to 14,
            // just beyond the last line.
            GameObject circle = AddPiece(looper, "Circle" + i, 6 * i - 4, typeof(SpriteRenderer), typeof(QCircle));
            // QCircle.Awake finds these two children by exactly these names.
            AddChild(circle, "AboveCircle", 0, 1).AddComponent<Collider2D>();
            AddChild(circle, "UnderCircle", 0, -1).AddComponent<Collider2D>();
            // Its name begins with the Cyrillic letter С, as QMovePlayer expects.
            AddChild(circle, "\u0421irclePartDown", 0, -1.2f).AddComponent<Collider2D>();
            AddPiece(looper, "Acorn" + i, 6 * i - 2, typeof(Collider2D));
            AddPiece(looper, "Line" + i, 6 * i, typeof(Collider2D));
        }
        // This piece is registered with the Looper like the others, so it also moves 12 ahead once
        // the player passes x 13.
        AddPiece(looper, "LoopColliderItems", 13, typeof(Collider2D));
        looper.loopDistance = 12;

        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        // The menu reaches the Android side through the same Service that the app answers on Main
        // Camera.
        menu.service = camera.GetComponent<Service>();
        menu.maincamera = menu.service;

        menu.panelGamePlay = AddUi(canvas, "PanelGamePlay");
        menu.tapToJump = AddText(menu.panelGamePlay, "TapToJump", "Tap to hop");
        menu.score = AddText(menu.panelGamePlay, "Score", "0");
        menu.acornQty = AddText(menu.panelGamePlay, "AcornQty", "0");
        menu.bestScoreGame = AddText(menu.panelGamePlay, "BestScoreGame", "");
        menu.imgBestScore = AddImage(menu.panelGamePlay, "ImgBestScore", "NewRecord");

        GameObject end = menu.panelEnd = AddUi(canvas, "PanelEnd");
        menu.bestScoreEnd = AddText(end, "BestScoreEnd", "");
        menu.bestScoreEnd.AddComponent<Animator>();
        menu.acornQtyEnd = AddText(end, "AcornQtyEnd", "");
        menu.addedAcorns = AddText(end, "AddedAcorns", "");
        // The button's name and its handler happen to match here; Program.Click looks buttons up
        // by the handler.
        menu.btnVideoAdd = AddButton(end, "BtnVideoAd", "BtnVideoAd", manager);
        // As a child of the button, this text hides whenever the button does.
        menu.plusAcornsVideoAd = AddText(menu.btnVideoAdd, "PlusAcornsVideoAd", "");
        menu.iconSound = AddButton(end, "BtnSound", "BtnSound", manager);
        menu.iconSoundOn = new Sprite { name = "IconSoundOn" };
        menu.iconSoundOff = new Sprite { name = "IconSoundOff" };
        menu.btnNewCharacter = AddButton(end, "BtnNewCharacter", "BtnNewCharacterSelect", manager);
        AddImage(menu.btnNewCharacter, "ImgNewCharacter", null);
        // Starts hidden, so Program.Click reports no button showing for BtnNewCharacterSelect
        // until a script activates it.
        menu.btnNewCharacter.SetActive(false);
        menu.comment = AddButton(end, "BtnComment", "OnCommentBtnClick", manager);
        menu.video = AddButton(end, "BtnVideo", "OnVideoBtnClick", manager);
        foreach (string handler in new[] { "BtnPlay", "OnReStartPlay", "BtnCharacterChoose", "BtnFavorite" })
        {
            AddButton(end, handler, handler, manager);
        }

        menu.panelCharacters = AddUi(canvas, "PanelCharacters");
        // CharactersCtrl matches the saved character against these names, and any name containing
        // MovedEye turns the player's eye on.
        menu.characterSprites = new List<Sprite> { new Sprite { name = "Squirrel" }, new Sprite { name = "Hedgehog" }, new Sprite { name = "OwlMovedEye" } };
        for (int i = 0; i < menu.characterSprites.Count; i++)
        {
            // The first character is always open; the others show the locked "Btn" sprite and a lock.
            GameObject character = AddButton(menu.panelCharacters, "Char" + i, "BtnInCharacterPanel", manager);
            character.GetComponent<Image>().sprite = i == 0 ? menu.characterSprites[0] : new Sprite { name = "BtnLocked" };
            AddImage(character, "Lock", "Lock").SetActive(i != 0);
        }
        AddButton(menu.panelCharacters, "BtnClose", "BtnClose", manager);
        menu.HopInVideoIsReward = AddButton(menu.panelCharacters, "BtnVideoIsReward", "OnVideoIsRewardBtnClick", manager);

        // With no target, the click goes to the button itself, whose BackManager is added on the
        // next line.
        GameObject back = AddButton(canvas, "BtnBack", "OnBackBtnClick", null);
        back.AddComponent<BackManager>().serviceObj = menu.service;
    }

    /// <summary>
    /// The position is local, so a child placed at (0, -1) sits one unit under its parent wherever
    /// that parent is.
    /// </summary>
    private static GameObject AddChild(GameObject parent, string name, float x, float y, params Type[] components)
    {
        GameObject child = new GameObject(name, components);
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(x, y, 0);
        return child;
    }

    /// <summary>
    /// Pieces are placed in world space on y 0 and added to the Looper in creation order;
    /// Looper.Start records their first positions in that same order.
    /// </summary>
    private static GameObject AddPiece(Looper looper, string name, float x, params Type[] components)
    {
        GameObject piece = new GameObject(name, components);
        piece.transform.position = new Vector3(x, 0, 0);
        looper.items.Add(piece);
        return piece;
    }

    private static GameObject AddUi(GameObject parent, string name)
    {
        return AddChild(parent, name, 0, 0, typeof(RectTransform));
    }

    private static GameObject AddText(GameObject parent, string name, string text)
    {
        GameObject ui = AddUi(parent, name);
        ui.AddComponent<Text>().text = text;
        return ui;
    }

    private static GameObject AddImage(GameObject parent, string name, string spriteName)
    {
        GameObject ui = AddUi(parent, name);
        // A null name leaves the image without a sprite, which Program.Screen prints as empty
        // parentheses.
        ui.AddComponent<Image>().sprite = spriteName == null ? null : new Sprite { name = spriteName };
        return ui;
    }

    /// <summary>
    /// A button whose click calls the handler on the target, or on the button itself without one.
    /// </summary>
    private static GameObject AddButton(GameObject parent, string name, string handler, GameObject target)
    {
        // The button's image takes a sprite named after the button.
        GameObject button = AddImage(parent, name, name);
        buttons.Add((button, target ?? button, handler));
        return button;
    }
}
