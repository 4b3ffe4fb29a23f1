/*
 * One selectable server region button labelled with its ten-server range, which reports itself to
 * the owner's callback when clicked.
 */
using UnityEngine;
using System;

public class ServerRegionItem : MonoBehaviour
{
    public int regionIndex;
    public UIButton serverRegionItemButton;
    public UILabel serverRegionItemNameLabel;
    public GameObject selectedStateGO;

    public Action<ServerRegionItem> selectServerRegionItemEvent;

    void Start()
    {
        EventDelegate.Add(serverRegionItemButton.onClick, OnSelectHandler);
    }

    void OnSelectHandler()
    {
        // The selected marker is turned on here but never turned off in this class.
        selectedStateGO.SetActive(true);

        if (selectServerRegionItemEvent != null)
        {
            selectServerRegionItemEvent(this);
        }
    }

    public void Init(int regionIndex, Action<ServerRegionItem> selectServerRegionItemEvent)
    {
        this.regionIndex = regionIndex;
        gameObject.name = "ServerRegionItem_" + regionIndex;
        // Region n covers servers n*10+1 to n*10+10; e.g. regionIndex 2 shows "21 - 30".
        serverRegionItemNameLabel.text = (regionIndex * 10 + 1) + " - " + (regionIndex * 10 + 10);
        this.selectServerRegionItemEvent = selectServerRegionItemEvent;
    }
}
