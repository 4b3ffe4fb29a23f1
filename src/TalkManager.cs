/*
 * Runs a chain of guide dialogs. OnTalk resets state, opens the guide HUD and shows the first
 * dialog in the guide panel. Each click on the panel calls OnNextDialog, which walks the
 * dialog_next list until it runs out and then calls the stored callback.
 */
using UnityEngine;
using System.Collections.Generic;

public  class TalkManager : Singleton<TalkManager>
{
    public ActionDelegate callback;
    public int currentTalkID = -1;

    public List<int> nextDialogList;
    public int index = -1;

    public TalkManager()
    {
        
    }

    public void OnTalk(ActionDelegate _callback, int talkId)
    {
        ClearTalk();
        callback = _callback;

        DialogModel instructionModel = CTable<int, DialogModel, DialogList>.Find(talkId);
        // A row with id 0 ends the talk at once, calling the callback without opening the guide.
        if (instructionModel.id == 0)
        {
            callback();
            return;
        }

        nextDialogList = CFTools.AddIntList(instructionModel.dialog_next);

        UIManager.mInstance.AddOpen(HudType.Guide);

        OnDialog(instructionModel);
    }

    public void OnDialog(DialogModel dialogModel)
    {
        GuidePanel.Instance.ShowDialog(dialogModel, OnNextDialog);
    }

    public void OnNextDialog()
    {
        // The index starts at -1, so the first click shows list entry 0; with a next list of two
        // ids, the third click ends the talk.
        index++;

        if (nextDialogList == null || index >= nextDialogList.Count || nextDialogList.Count == 0)
        {
            OnEndDialog();
            return;
        }

        DialogModel instructionModel = CTable<int, DialogModel, DialogList>.Find(nextDialogList[index]);
        OnDialog(instructionModel);
    }

    public void OnEndDialog()
    {
        if (callback == null)
        {
            Debug.LogError("Error Talk call back function! talk id:" + currentTalkID);
        }
        else
        {
            callback();
        }
    }

    public void ClearTalk()
    {
        callback = null;
        currentTalkID = -1;
        nextDialogList = null;
        index = -1;
    }
}
