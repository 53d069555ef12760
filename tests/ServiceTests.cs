/*
 * Starts the loading scene or HopIn with given Android-side settings, then checks which scene
 * loads, which end-panel buttons show and what the Android calls print. A null setting counts as
 * 1, so Play.Start with no settings shows every button.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The loading screen, the back button and the end panel's calls to the Android side through
/// Service.
/// </summary>
public class ServiceTests
{
    [Theory]
    [InlineData("1", "Main")]
    [InlineData("2", "Main1")]
    [InlineData("3", "Loading")]
    public void TheLoadingSceneLoadsTheMenuOfTheUiTypeAfterThreeSeconds(string uiType, string menu)
    {
        // At 2.9 seconds the loading scene is still up; 0.1 more reaches 3 seconds and loads that
        // UI type's menu, type 3 giving Loading again.
        Play.Start("Loading", uiType);
        Assert.Contains("[Loading]", Play.Do("wait 2.9"));
        Assert.Contains("[" + menu + "]", Play.Do("wait 0.1"));
    }

    [Fact]
    public void TheLoadingSceneWaitsForALateUiType()
    {
        // A UI type of 0 keeps the scene waiting past 3 seconds, until the callback sent to the
        // main camera brings "2,1,1" (UI type, comment, video) and Main1 loads.
        Play.Start("Loading", "0");
        Assert.Contains("[Loading]", Play.Do("wait 3"));
        GameObject.Find("Main Camera").SendMessage("CallBackUIType", "2,1,1");
        Assert.Contains("[Main1]", Play.Do("wait 1"));
    }

    [Fact]
    public void EscapeInHopInLoadsMain()
    {
        Play.Start("HopIn");
        Assert.Contains("[Main]", Play.Do("key Escape"));
    }

    [Theory]
    [InlineData("1", "Main")]
    [InlineData("2", "Main2")]
    public void TheBackButtonAsksForTheUiTypeAndLoadsItsMenu(string uiType, string menu)
    {
        Play.Start("HopIn", uiType);
        // From HopIn, type 2 leads to Main2, while the loading scene gives Main1 for it.
        Assert.Contains("[" + menu + "]", Play.Do("click OnBackBtnClick"));
    }

    [Fact]
    public void CommentAndVideoButtonsShowWhileTheirSettingsAreOne()
    {
        Play.Start(Scenes.Loading);
        Play.Do("load HopIn", "hit Line1");
        Assert.Contains("Android: the store's rating page (comment 1)", Play.Do("click OnCommentBtnClick"));
        Assert.Contains("Android: video 1 played", Play.Do("click OnVideoBtnClick"));
        // Turning the video setting off hides its button on the next screen, with no reload.
        GlobalValue.VideoAppear = 0;
        Assert.DoesNotContain("BtnVideo(", Play.Do("wait 0.1"));

        Play.Start(Scenes.Loading, "1", "0");
        Assert.DoesNotContain("BtnComment(", Play.Do("load HopIn", "hit Line1"));
    }

    [Fact]
    public void AWatchedRewardVideoChecksForANewCharacter()
    {
        Play.Start(Scenes.Loading);
        Play.Do("load HopIn", "hit Line1", "click BtnCharacterChoose");
        // With 100 acorns set, the rewarded video leaves the open panel showing Char1 unlocked.
        PlayerPrefs.SetInt("acorns", 100);
        string rewarded = Play.Do("click OnVideoIsRewardBtnClick");
        Assert.Contains("Android: video 21 played", rewarded);
        Assert.Contains("Char1(Hedgehog)", rewarded);
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(90, true)]
    public void AWatchedVideoAdAddsTheAcornsShownOnItsButton(int acorns, bool unlocks)
    {
        Play.Start("HopIn");
        PlayerPrefs.SetInt("acorns", acorns);
        Play.Do("hit Line1");
        string shown = GameObject.Find("PlusAcornsVideoAd").GetComponent<Text>().text;

        string watched = Play.Do("click BtnVideoAd");
        Assert.Contains("Android: video 22 played", watched);
        Assert.Null(GameObject.Find("BtnVideoAd"));
        // The button text is one leading sign and then the amount, so Substring(1) gives N; from
        // 90 acorns the total passes 100, an unlock takes 100, and no AddedAcorns line is printed.
        Assert.Equal(acorns + int.Parse(shown.Substring(1)) - (unlocks ? 100 : 0), PlayerPrefs.GetInt("acorns"));
        Assert.Equal(!unlocks, watched.Contains("AddedAcorns=" + shown + " "));
    }

    [Fact]
    public void TheGameOverShowsAnInterstitial()
    {
        Play.Start("HopIn");
        Assert.Contains("Android: interstitial ad shown", Play.Do("hit Line1"));
    }

    [Fact]
    public void BtnFavoriteOpensItsLink()
    {
        Play.Start("HopIn");
        Play.Do("hit Line1");
        Assert.Contains("Opening https://twitter.com/ExampleStudio", Play.Do("click BtnFavorite"));
    }
}
