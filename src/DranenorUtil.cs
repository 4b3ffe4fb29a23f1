/// <summary>
/// The client's build and platform helpers: the build's version (sent to the server for its version
/// check, shown on the login screen) and the clipboard.
/// </summary>
public class DranenorUtil
{
    /// <summary>
    /// The build's version code; the server accepts a client whose code it knows.
    /// </summary>
    public const int VERSION_CODE = 1;
    public const string VERSION_NAME = "1.0.0";

    private static string _clipboard = string.Empty;

    public static int getVersionCode()
    {
        return VERSION_CODE;
    }

    /// <summary>
    /// The version as the login screen shows it: "v1.0.0(1)".
    /// </summary>
    public static string getVersionInfo()
    {
        return "v" + VERSION_NAME + "(" + VERSION_CODE + ")";
    }

    /// <summary>
    /// Puts the text on the clipboard (kept in the process; there is no device clipboard here).
    /// </summary>
    public static void copyTextToClipboard(string text)
    {
        _clipboard = text ?? string.Empty;
    }

    public static string getClipboardText()
    {
        return _clipboard;
    }
}
