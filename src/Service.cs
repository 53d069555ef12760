using HopIn;
using UnityEngine;

/// <summary>
/// Bridge to the Android app around the game: asks its services through the current activity, and
/// takes their answers, which the app sends to "Main Camera" by method name.
/// </summary>
public class Service : MonoBehaviour
{
    public const int RewardVideoCode = 21;
    public const int AcornsVideoCode = 22;

    public static bool UnityEditor
    {
        get { return Application.isEditor; }
    }

    private void Awake()
    {
        Modules.service = this;
    }

    public void CallUIType()
    {
        CallActivity("CallUIType");
    }

    public void CallComment(int code)
    {
        CallActivity("CallComment", code);
    }

    public void CallVideo(int code)
    {
        CallActivity("CallVideo", code);
    }

    public void CallShowAds()
    {
        CallActivity("CallShowAds");
    }

    /// <summary>
    /// Answer to CallUIType: "uiType,commentAppear,videoAppear".
    /// </summary>
    public void CallBackUIType(string settings)
    {
        string[] values = settings.Split(',');
        GlobalValue.UITypeAppear = int.Parse(values[0]);
        GlobalValue.CommentAppear = int.Parse(values[1]);
        GlobalValue.VideoAppear = int.Parse(values[2]);
    }

    /// <summary>
    /// Answer to CallVideo: the code of the video that was watched.
    /// </summary>
    public void CallBackVideo(string code)
    {
        int watched = int.Parse(code);
        if (watched == RewardVideoCode)
        {
            QMenuManager.instance.CallBackOnVideoIsRewardBtnClick();
        }
        else if (watched == AcornsVideoCode)
        {
            string strAcorn = QGameManager.instance.strAcorn;
            PlayerPrefs.SetInt(strAcorn, PlayerPrefs.GetInt(strAcorn) + QMenuManager.instance.AcornsToAdd);
            QMenuManager.instance.AfterVideoAd();
        }
    }

    private void CallActivity(string method, params object[] args)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call(method, args);
    }
}
