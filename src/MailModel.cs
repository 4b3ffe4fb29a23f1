/// <summary>
/// Serializable mail row in which the item list is a string and deletetime is an int.
/// </summary>
[System.Serializable]
public struct MailModel
{
    public int id;

    public string mail_title;

    public string mail_content;

    public string mail_item;

    public int deletetime;

    public string sender;
}
