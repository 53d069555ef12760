/// <summary>
/// The Service of the current scene, which registers itself here when it wakes.
/// </summary>
public static class Modules
{
    public static Service service;
}
