/// <summary>
/// Text settings of the interface language.
/// </summary>
public class LocalSetting
{
    /// <summary>
    /// Sets the label's text in bold (NGUI's [b] mark).
    /// </summary>
    public static void addBold(UILabel label, string text)
    {
        if (label == null) return;
        label.text = "[b]" + text + "[/b]";
    }
}
