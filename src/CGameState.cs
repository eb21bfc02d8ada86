/// <summary>
/// The session's settings; Clear sets them back to their defaults.
/// </summary>
internal static class CSession
{
    internal static bool SaveInDevMode;

    internal static void Clear()
    {
        SaveInDevMode = false;
    }
}

internal static class CSelection
{
    internal static int SelectedIndex = -1;
}

internal class CStadium
{
    internal enum ESurface
    {
        None,
        Hardcourt_indoor
    }
}

internal class CCoachCenter
{
}
