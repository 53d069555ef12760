/// <summary>
/// The settings that the Android side answers with: the menu's UI type and whether the comment and
/// video buttons show (1) or not.
/// </summary>
public static class GlobalValue
{
    public static int UITypeAppear;
    public static int CommentAppear;
    public static int VideoAppear;
}
