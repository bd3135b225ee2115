// Stand-in for the Android custom URL scheme plug-in: the host hands it the URL the app was
// launched with.
public static class CustomUrlSchemeAndroid
{
    static string launchedUrl;

    /// <summary>Stand-in only: the URL the app was launched with (null for none).</summary>
    public static void SetLaunchedUrl(string url) { launchedUrl = url; }

    public static string GetLaunchedUrl(bool forget)
    {
        string url = launchedUrl;
        if (forget) launchedUrl = null;
        return url;
    }
}
