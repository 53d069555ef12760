/*
 * Drives HopIn through Play with typed commands (touch, wait, enter, hit, click, load) and checks
 * the printed screens, sounds and scene objects after each. Every test begins with Play.Start,
 * which clears PlayerPrefs, so any prefs a test needs are set after that call. Several checks pad
 * a value with spaces, as in " Score=2 ", so that a longer number such as Score=20 cannot match.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rounds of HopIn as the example plays them: scoring, records, restarts, the loop, sound,
/// characters and the camera.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Kept in one constant so both tests that hit this piece use the same escaped name.
    /// </summary>
    private const string CirclePartDown = "\u0421irclePartDown";

    [Fact]
    public void ARoundScoresCrossingsAndAcornsAndEndsOnAnObstacle()
    {
        Play.Start("HopIn");
        // The first touch plays the hop sound; 0.3 seconds later the hint is gone and the body is
        // no longer kinematic.
        Assert.Contains("Sound: Hop", Play.Do("touch", "wait 0.3"));
        Rigidbody2D body = GameObject.Find("Player").GetComponent<Rigidbody2D>();
        Assert.Null(GameObject.Find("TapToJump"));
        Assert.False(body.isKinematic);
        Assert.True(body.transform.position.x > -3 && body.velocity.y < 5);

        // Passing above and then under the circle is a downward crossing, worth 2.
        Assert.Contains(" Score=2 ", Play.Do("enter AboveCircle", "enter UnderCircle"));
        GameObject circle = GameObject.Find("Circle1");
        Assert.False(circle.transform.Find("UnderCircle").gameObject.activeSelf);
        // The colour goes through Color's implicit conversion, which rounds each channel times
        // 255, so it compares as the bytes 255, 160, 0, 255.
        Assert.Equal(new Color32(255, 160, 0, 255), (Color32)circle.GetComponent<SpriteRenderer>().color);

        // An acorn adds 1 to the score and to the saved acorns, and is then no longer found, since
        // Find skips inactive objects.
        Assert.Contains(" Score=3 AcornQty=1 ", Play.Do("enter Acorn1"));
        Assert.Equal(1, PlayerPrefs.GetInt("acorns"));
        Assert.Null(GameObject.Find("Acorn1"));
        Assert.Contains("Sound: Bounce", Play.Do("hit " + CirclePartDown));

        string end = Play.Do("hit Line1");
        Assert.Contains("Sound: GameOver", end);
        Assert.Contains("[HopIn] PanelEnd:", end);
        Assert.True(GameObject.Find("HurtsEffect").GetComponent<SpriteRenderer>().enabled);
        // By the end the camera has left y 0, which it holds during play (see the restart test).
        Assert.NotEqual(0f, Camera.main.transform.position.y);
    }

    [Fact]
    public void CrossingUpwardScoresThreeAndTheCameraEdgeEndsTheRound()
    {
        Play.Start("HopIn");
        // Passing under and then above is an upward crossing, worth 3.
        Assert.Contains(" Score=3 ", Play.Do("touch", "enter UnderCircle", "enter AboveCircle"));
        Assert.Contains("PanelEnd:", Play.Do("enter CameraEdge"));
    }

    [Fact]
    public void BeatingTheBestScoreSavesItAndShowsTheRecordAfterAPause()
    {
        Play.Start("HopIn");
        string round = Play.Do("touch", "enter AboveCircle", "enter UnderCircle", "enter Acorn1");
        // The best score is saved at once, but the record image only shows after 0.4 more seconds.
        Assert.Equal(3, PlayerPrefs.GetInt("BestScore"));
        Assert.Null(GameObject.Find("ImgBestScore"));
        round += Play.Do("wait 0.4");
        Assert.NotNull(GameObject.Find("ImgBestScore"));
        // The score beats the best twice in this round, at 2 and at 3, yet the record sound plays
        // once.
        Assert.Single(Regex.Matches(round, "Sound: NewRecord"));

        Play.Do("hit Line1");
        Animator animator = GameObject.Find("BestScoreEnd").GetComponent<Animator>();
        Assert.Equal("最高分: 3", animator.GetComponent<Text>().text);
        Assert.True(animator.GetBool("IsNewBest"));
        // A second round with no new best leaves the end animator disabled.
        Play.Do("click BtnPlay", "touch", "hit Line1");
        Assert.False(animator.enabled);
    }

    [Fact]
    public void BtnPlayRestartsInPlaceAndTheCameraFollowsAgain()
    {
        Play.Start("HopIn");
        // The wait lets the camera follow before the round ends, so cameraX is where the camera
        // stopped.
        Play.Do("touch", "enter AboveCircle", "enter UnderCircle", "wait 0.5", "hit Line1");
        float cameraX = Camera.main.transform.position.x;

        Assert.Contains("PanelGamePlay: TapToJump=Tap to hop Score=0 ", Play.Do("click BtnPlay"));
        // The player goes back 3 left of the stopped camera and Circle1 2 right of it: with the
        // camera at 5, the player lands at 2 and the circle at 7.
        Assert.Equal(cameraX - 3, GameObject.Find("Player").transform.position.x, 3);
        Transform circle = GameObject.Find("Circle1").transform;
        Assert.Equal(2 + cameraX, circle.position.x, 3);
        Assert.True(circle.Find("UnderCircle").gameObject.activeSelf);

        // One touch gives exactly one hop sound, so no handler was doubled, and the camera again
        // sits 3 right of the player at y 0.
        Assert.Single(Regex.Matches(Play.Do("touch", "wait 0.5"), "Sound: Hop"));
        Assert.Equal(GameObject.Find("Player").transform.position.x + 3, Camera.main.transform.position.x, 3);
        Assert.Equal(0f, Camera.main.transform.position.y);
    }

    [Fact]
    public void OnReStartPlayLoadsHopInAnewWithNoHandlerDoubled()
    {
        Play.Start("HopIn");
        Play.Do("hit Line1");
        string reloaded = Play.Do("click OnReStartPlay", "touch", "enter AboveCircle", "enter UnderCircle");
        // A single hop sound and a score of 2 show that no handler from the first load fires after
        // the reload.
        Assert.Single(Regex.Matches(reloaded, "Sound: Hop"));
        Assert.Contains(" Score=2 ", reloaded);
    }

    [Fact]
    public void ReachingLoopColliderItemsBringsThePassedPiecesAheadAsNew()
    {
        Play.Start("HopIn");
        Play.Do("touch", "enter AboveCircle", "enter UnderCircle", "enter Acorn1", "enter LoopColliderItems");
        Transform circle = GameObject.Find("Circle1").transform;
        // Entering the loop collider moves the passed circle and acorn ahead, to x 14 and 16, with
        // the trigger back on and the tint reset to white.
        Assert.Equal(14f, circle.position.x, 3);
        Assert.Equal(16f, GameObject.Find("Acorn1").transform.position.x, 3);
        Assert.True(circle.Find("UnderCircle").gameObject.activeSelf);
        Assert.Equal(Color.white, circle.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void BtnSoundMutesAndTheSettingHoldsAcrossAReload()
    {
        Play.Start("HopIn");
        Play.Do("hit Line1");
        Assert.Contains("BtnSound(IconSoundOff)", Play.Do("click BtnSound"));
        // No sound plays even after a reload, so the muted setting outlives the scene.
        Assert.DoesNotContain("Sound:", Play.Do("click OnReStartPlay", "touch", "hit Line1"));

        Assert.Contains("BtnSound(IconSoundOn)", Play.Do("click BtnSound"));
        Assert.Contains("Sound: Hop", Play.Do("click BtnPlay", "touch"));
    }

    [Fact]
    public void AcornsUnlockCharactersAtTheGameOverAndTheNewOneCanBeSelected()
    {
        Play.Start("HopIn");
        PlayerPrefs.SetInt("acorns", 250);
        // The game over spends 200 of the 250 acorns on unlocking the new character.
        Assert.Contains("BtnNewCharacter(BtnNewCharacter) ImgNewCharacter(OwlMovedEye)", Play.Do("hit Line1"));
        Assert.Equal(50, PlayerPrefs.GetInt("acorns"));

        Play.Do("click BtnNewCharacterSelect");
        Assert.Equal("OwlMovedEye", GameObject.Find("Player").GetComponent<SpriteRenderer>().sprite.name);
        Assert.NotNull(GameObject.Find("Eye"));
    }

    [Fact]
    public void TheCharacterPanelSelectsUnlockedCharactersOnly()
    {
        Play.Start("HopIn");
        PlayerPrefs.SetInt("acorns", 100);
        Play.Do("hit Line1");
        // Char2 keeps the panel open while Char1 returns to the end panel; each click changes the
        // player's sprite.
        Assert.Contains("Char1(Hedgehog) Char2(BtnLocked) Lock(Lock)", Play.Do("click BtnCharacterChoose"));

        Assert.Contains("PanelCharacters:", Play.Do("click BtnInCharacterPanel Char2"));
        Assert.Equal("Squirrel", GameObject.Find("Player").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Contains("PanelEnd:", Play.Do("click BtnInCharacterPanel Char1"));
        Assert.Equal("Hedgehog", GameObject.Find("Player").GetComponent<SpriteRenderer>().sprite.name);

        Play.Do("click BtnCharacterChoose");
        Assert.Contains("PanelEnd:", Play.Do("click BtnClose"));
    }

    [Fact]
    public void AMovedEyeCharactersEyeMovesOnAHopAndHidesAtTheGameOver()
    {
        Play.Start("HopIn");
        // The choice is saved after Play.Start has loaded the scene, so the scene is loaded again
        // to pick it up.
        PlayerPrefs.SetString("SelectedCharacter", "OwlMovedEye");
        Play.Do("load HopIn");
        Transform eye = GameObject.Find("Eye").transform;
        Vector3 center = eye.localPosition;

        Play.Do("touch");
        // A hop moves the eye off its centre, scoring puts it back, the game over hides it and
        // BtnPlay shows it again, centred.
        Assert.NotEqual(center, eye.localPosition);
        Play.Do("enter AboveCircle", "enter UnderCircle");
        Assert.Equal(center, eye.localPosition);
        Play.Do("touch", "hit Line1");
        Assert.False(eye.gameObject.activeSelf);
        Play.Do("click BtnPlay");
        Assert.True(eye.gameObject.activeSelf);
        Assert.Equal(center, eye.localPosition);
    }

    [Fact]
    public void TheCameraFollowsThePlayerToTheRightOnly()
    {
        Play.Start("HopIn");
        Play.Do("touch", "enter Acorn1");
        float followed = Camera.main.transform.position.x;
        // The camera keeps 3 right of the player while the player moves right, and the bounce off
        // the lower piece leaves it where it was.
        Assert.Equal(GameObject.Find("Player").transform.position.x + 3, followed, 3);

        Play.Do("hit " + CirclePartDown);
        Assert.Equal(followed, Camera.main.transform.position.x);
    }
}
