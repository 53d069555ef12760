using EasyMobile;
using Xunit;

/// <summary>
/// The share plug-in hands one share to iOS's share sheet.
/// </summary>
public class ShareTests
{
    [Fact]
    public void ShareImageHandsTheMessageImageAndSubjectToTheShareSheet()
    {
        string shared = Play.Printed(() => iOSNativeShare.ShareImage("/tmp/score.png", "I hopped 12 circles", "HopIn"));

        Assert.Contains("text \"I hopped 12 circles\", url \"\", image \"/tmp/score.png\", subject \"HopIn\"", shared);
    }
}
