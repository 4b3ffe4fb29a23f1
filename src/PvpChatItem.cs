/*
 * Formats one chat line with NGUI color tags, either a named player's message or a system message.
 */
using UnityEngine;

public class PvpChatItem:MonoBehaviour
{
    public UILabel m_pName;

    public void ChangeData(string name, string value)
    {
        m_pName.text = "[FFEBCD]" + name + ": [BCEE68]" + value;
    }

    public void SystemData(string value)
    {
        m_pName.text = "[3FF3FE]" + value;
    }

}
