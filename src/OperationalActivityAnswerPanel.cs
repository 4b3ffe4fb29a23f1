/// <summary>
/// Runs one question-and-answer activity item. Start picks the item with template_id 4 from
/// OperationalActivityCore, moves its progress to the first unanswered question and draws the
/// progress, the question and the total-reward button. Choosing an option enables OK, which sends
/// the question index and the choice. The S2CActivityAnswer reply marks the answer right or wrong,
/// records the choice, advances progress and redraws. Claiming the total reward sends a request
/// whose reply sets the status to received. Countdown ticks come from the "AnswerTimeSpan" channel,
/// and the listeners added in Start are removed in OnDestroy.
/// </summary>
public class OperationalActivityAnswerPanel : BasePanelScript
{
    public UILabel label_AnswerProgress;
    public UILabel label_CorrectNumber;
    public UILabel label_WrongNumber;
    public UIScrollView scrollView_Left;
    public UILabel label_Number;
    public UILabel label_Description;
    public UILabel label_RemainingTime;
    public UIGrid grid_Selection;
    public UnityEngine.GameObject gameObject_AnswerSelectionPrefab;
    public UILabel label_TotalRewardDescription;
    public UIButton button_DissatisfyTotalReward;
    public UIButton button_CanReceiveTotalReward;
    public UIButton button_HaveReceivedTotalReward;
    public UnityEngine.GameObject gameObject_ActivityFinishMask;
    public UIButton button_ActivityFinishMask;
    public UIButton button_OK;
    public UIButton button_Close;
    /// <summary>
    /// Item from OperationalActivityCore's list; this panel writes progress, answer states, choices
    /// and total_award_getted into it.
    /// </summary>
    private game.module.activity.IOActivityItem ioActivityItem;
    /// <summary>
    /// Option rows of the question on screen, rebuilt by ShowAnswerByIndex.
    /// </summary>
    private System.Collections.Generic.List<OperationalActivityAnswerSelection> operationalActivityAnswerSelectionList;
    /// <summary>
    /// 1-based position of the chosen option among the non-empty options; Button_OKOnClickHandler
    /// sends it.
    /// </summary>
    private int currentSelectNumber;
    public OperationalActivityAnswerPanel()
    {
        this.operationalActivityAnswerSelectionList = new System.Collections.Generic.List<OperationalActivityAnswerSelection>();
        return;
    }

    private void Start()
    {
        // Start relies on an item with template_id 4 being in the list; the first one found is
        // used.
        for (int i = 0; i < Singleton<OperationalActivityCore>.Instance.ioActivityItemList.Count; i++)
        {
            if (Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].template_id == 4)
            {
                this.ioActivityItem = Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i];
                break;
            }
        }
        // Opening the panel asks the server to drop the item's tip.
        if (this.ioActivityItem.has_tip)
        {
            game.module.activity.C2SActivityCancelTip tip = new game.module.activity.C2SActivityCancelTip();
            tip.module_type = this.ioActivityItem.template_id;
            Messenger<game.module.activity.C2SActivityCancelTip>.Invoke(ClientNetEvent.C2SActivityCancelTip.ToString(), tip);
        }
        // Progress becomes the first question with answer_state 0: states [1,2,0,0] give 2. If
        // every question is answered, it stays on the last index, e.g. [1,1,1] gives 2.
        for (int i = 0; i < this.ioActivityItem.answerInfo.Count; i++)
        {
            this.ioActivityItem.progress = i;
            if (this.ioActivityItem.answerInfo[i].answer_state == 0)
            {
                break;
            }
        }
        this.ShowAnswerProgressInfo();
        this.ShowAnswerByIndex(this.ioActivityItem.progress);
        // total_award_getted 0, 1 or 2 maps straight onto TotalRewardStatus.
        this.ShowTotalRewardByStatus((OperationalActivityAnswerPanel.TotalRewardStatus)this.ioActivityItem.total_award_getted);
        // The answer and total-award replies are keyed by these codes; OnDestroy removes the same
        // handlers.
        Messenger<game.module.activity.S2CActivityAnswer>.AddListener(OperationalActivityChannel.Get(16008.ToString()), new Callback<game.module.activity.S2CActivityAnswer>(this.ReceiveS2CActivityAnswer));
        Messenger<game.module.activity.S2CActivityAnswerGetTotalAward>.AddListener(OperationalActivityChannel.Get(16010.ToString()), new Callback<game.module.activity.S2CActivityAnswerGetTotalAward>(this.ReceiveS2CActivityAnswerGetTotalAward));
        Messenger<System.TimeSpan>.AddListener(OperationalActivityChannel.Get("AnswerTimeSpan"), new Callback<System.TimeSpan>(this.ShowCountdown));
        // Both the unmet and received buttons show the reward description as a tip while pressed.
        UIEventListener.Get(this.button_DissatisfyTotalReward.gameObject).onPress = new UIEventListener.BoolDelegate(this.Button_TotalRewardOnPressHandler);
        EventDelegate.Add(this.button_CanReceiveTotalReward.onClick, new EventDelegate.Callback(this.Button_CanReceiveTotalRewardOnClickHandler));
        UIEventListener.Get(this.button_HaveReceivedTotalReward.gameObject).onPress = new UIEventListener.BoolDelegate(this.Button_TotalRewardOnPressHandler);
        EventDelegate.Add(this.button_ActivityFinishMask.onClick, new EventDelegate.Callback(this.Button_ActivityFinishMaskOnClickHandler));
        EventDelegate.Add(this.button_OK.onClick, new EventDelegate.Callback(this.Button_OKOnClickHandler));
        EventDelegate.Add(this.button_Close.onClick, new EventDelegate.Callback(this.Button_CloseOnClickHandler));
        return;
    }

    private void OnDestroy()
    {
        Messenger<game.module.activity.S2CActivityAnswer>.RemoveListener(OperationalActivityChannel.Get(16008.ToString()), new Callback<game.module.activity.S2CActivityAnswer>(this.ReceiveS2CActivityAnswer));
        Messenger<game.module.activity.S2CActivityAnswerGetTotalAward>.RemoveListener(OperationalActivityChannel.Get(16010.ToString()), new Callback<game.module.activity.S2CActivityAnswerGetTotalAward>(this.ReceiveS2CActivityAnswerGetTotalAward));
        Messenger<System.TimeSpan>.RemoveListener(OperationalActivityChannel.Get("AnswerTimeSpan"), new Callback<System.TimeSpan>(this.ShowCountdown));
        return;
    }

    private void ShowAnswerProgressInfo()
    {
        // Progress is 0-based, so the label adds one: progress 2 of 5 questions shows 3/5.
        this.label_AnswerProgress.text = (this.ioActivityItem.progress + 1) + "/" + this.ioActivityItem.answerInfo.Count;
        int correctCount = 0;
        int wrongCount = 0;
        for (int i = 0; i < this.ioActivityItem.answerInfo.Count; i++)
        {
            // answer_state 1 counts as correct, 2 as wrong, and 0 (unanswered) as neither.
            if (this.ioActivityItem.answerInfo[i].answer_state == 1)
            {
                correctCount += 1;
            }
            else if (this.ioActivityItem.answerInfo[i].answer_state == 2)
            {
                wrongCount += 1;
            }
        }
        this.label_CorrectNumber.text = correctCount.ToString();
        this.label_WrongNumber.text = wrongCount.ToString();
        return;
    }

    private void ShowAnswerByIndex(int index)
    {
        this.label_Number.text = string.Format(Locallanguage.Get("co_084"), this.ioActivityItem.progress + 1);
        this.label_Description.text = this.ioActivityItem.answerInfo[index].title;
        // Old option rows are destroyed before new ones are made for this question.
        for (int i = 0; i < this.operationalActivityAnswerSelectionList.Count; i++)
        {
            UnityEngine.Object.Destroy(this.operationalActivityAnswerSelectionList[i].gameObject);
        }
        this.operationalActivityAnswerSelectionList.Clear();
        int selectCount = 0;
        for (int i = 0; i < this.ioActivityItem.answerInfo[index].sels.Count; i++)
        {
            // Empty options are skipped but keep their slot. The letter comes from the raw index,
            // while selectNumber counts only shown rows, so options [x, empty, y] show A and C
            // with selectNumbers 1 and 2.
            if (string.IsNullOrEmpty(this.ioActivityItem.answerInfo[index].sels[i]))
            {
                continue;
            }
            OperationalActivityAnswerSelection selection = this.InstantiateAndGetTransform(this.grid_Selection.transform, this.gameObject_AnswerSelectionPrefab).GetComponent<OperationalActivityAnswerSelection>();
            // 65 + i gives 'A' for i 0, 'B' for 1, and so on.
            selection.label_SelectNumber.text = ((char)(65 + i)) + ".";
            selection.label_Description.text = this.ioActivityItem.answerInfo[index].sels[i];
            selectCount += 1;
            selection.selectNumber = selectCount;
            selection.button_SelectOnClickEvent = new System.Action<int>(this.AnswerSelectionOnSelectedHandler);
            // player_choose is compared with the raw index plus one to mark the saved choice.
            if (this.ioActivityItem.answerInfo[index].player_choose == (i + 1))
            {
                selection.SetSelectedStatus();
            }
            else
            {
                selection.SetDeselectedStatus();
            }
            // Options are locked only on the last question once it is answered, since progress
            // does not advance past it.
            if (this.ioActivityItem.progress == (this.ioActivityItem.answerInfo.Count - 1) && this.ioActivityItem.answerInfo[index].answer_state != 0)
            {
                selection.button_Select.isEnabled = false;
            }
            this.operationalActivityAnswerSelectionList.Add(selection);
        }
        // OK stays off until AnswerSelectionOnSelectedHandler records a choice.
        this.button_OK.isEnabled = false;
        // The grid is enabled and repositioned to lay out the new rows, and the scroll view goes
        // back to its start.
        this.grid_Selection.enabled = true;
        this.grid_Selection.Reposition();
        this.scrollView_Left.ResetPosition();
        return;
    }

    private void ShowTotalRewardByStatus(OperationalActivityAnswerPanel.TotalRewardStatus totalRewardStatus)
    {
        // The text is first filled with total_award_answer_cnt; the HaveReceived case replaces it.
        this.label_TotalRewardDescription.text = string.Format(Locallanguage.Get("co_090"), this.ioActivityItem.total_award_answer_cnt);
        // All three buttons are hidden, then the one for the status is shown; any other value
        // leaves none visible.
        this.button_DissatisfyTotalReward.gameObject.SetActive(false);
        this.button_CanReceiveTotalReward.gameObject.SetActive(false);
        this.button_HaveReceivedTotalReward.gameObject.SetActive(false);
        if (totalRewardStatus == OperationalActivityAnswerPanel.TotalRewardStatus.Dissatisfy)
        {
            this.button_DissatisfyTotalReward.gameObject.SetActive(true);
        }
        else if (totalRewardStatus == OperationalActivityAnswerPanel.TotalRewardStatus.CanReceive)
        {
            this.button_CanReceiveTotalReward.gameObject.SetActive(true);
        }
        else if (totalRewardStatus == OperationalActivityAnswerPanel.TotalRewardStatus.HaveReceived)
        {
            this.button_HaveReceivedTotalReward.gameObject.SetActive(true);
            this.label_TotalRewardDescription.text = Locallanguage.Get("co_085");
        }
        return;
    }

    private void ShowCountdown(System.TimeSpan timeSpan)
    {
        // Negative spans come once the end time has passed; the mask then covers the panel.
        if (timeSpan.TotalSeconds < 0d)
        {
            this.gameObject_ActivityFinishMask.SetActive(true);
            this.label_RemainingTime.text = "00:00";
        }
        else
        {
            if (!this.label_RemainingTime.gameObject.activeSelf)
            {
                this.label_RemainingTime.gameObject.SetActive(true);
            }
            // Shows hours and minutes only: 1 h 5 min 30 s reads 01:05, and whole days are not
            // part of Hours.
            this.label_RemainingTime.text = timeSpan.Hours.ToString("#00") + ":" + timeSpan.Minutes.ToString("#00");
        }
        return;
    }

    private void AnswerSelectionOnSelectedHandler(int number)
    {
        // The first choice enables OK.
        if (!this.button_OK.isEnabled)
        {
            this.button_OK.isEnabled = true;
        }
        this.currentSelectNumber = number;
        // Single choice: only the row whose selectNumber matches is highlighted.
        for (int i = 0; i < this.operationalActivityAnswerSelectionList.Count; i++)
        {
            if (this.operationalActivityAnswerSelectionList[i].selectNumber == this.currentSelectNumber)
            {
                this.operationalActivityAnswerSelectionList[i].SetSelectedStatus();
            }
            else
            {
                this.operationalActivityAnswerSelectionList[i].SetDeselectedStatus();
            }
        }
        return;
    }

    private void ReceiveS2CActivityAnswer(object obj)
    {
        game.module.activity.S2CActivityAnswer answer = obj as game.module.activity.S2CActivityAnswer;
        // A reply with reward items counts as correct (state 1) and shows them; an empty list
        // counts as wrong (state 2) and shows an alert.
        if (answer.items.Count > 0)
        {
            this.ioActivityItem.answerInfo[this.ioActivityItem.progress].answer_state = 1;
            System.Collections.Generic.List<ItemStruct> list = new System.Collections.Generic.List<ItemStruct>();
            for (int num = 0; num < answer.items.Count; num++)
            {
                list.Add(new ItemStruct(answer.items[num].item_id, answer.items[num].item_count));
            }
            AwardListPanel.Instance.Show(list, null);
            // The reply's total_award_getted is stored; at 1 the claim button and the main-screen
            // tip are turned on.
            this.ioActivityItem.total_award_getted = answer.total_award_getted;
            if (answer.total_award_getted == 1)
            {
                this.ShowTotalRewardByStatus(OperationalActivityAnswerPanel.TotalRewardStatus.CanReceive);
                GameAssistManager.SetMainTipsCount(MainModuleType.OperationalActivityAnswer, PartType.OperationalActivityAnswer, 1, true);
            }
        }
        else
        {
            this.ioActivityItem.answerInfo[this.ioActivityItem.progress].answer_state = 2;
            Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("co_092"), string.Empty, new UnityEngine.Vector2(), new UnityEngine.Vector3());
        }
        // The server's choice is stored so ShowAnswerByIndex can mark it.
        this.ioActivityItem.answerInfo[this.ioActivityItem.progress].player_choose = answer.answer_choose;
        // Progress stops at the last index, so after the final answer the panel redraws the last
        // question with its options locked.
        if (this.ioActivityItem.progress < (this.ioActivityItem.answerInfo.Count - 1))
        {
            this.ioActivityItem.progress += 1;
        }
        this.ShowAnswerProgressInfo();
        this.ShowAnswerByIndex(this.ioActivityItem.progress);
        return;
    }

    private void ReceiveS2CActivityAnswerGetTotalAward(object obj)
    {
        game.module.activity.S2CActivityAnswerGetTotalAward award = obj as game.module.activity.S2CActivityAnswerGetTotalAward;
        // Status 2 is set locally without reading a status from the reply.
        this.ioActivityItem.total_award_getted = 2;
        System.Collections.Generic.List<ItemStruct> list = new System.Collections.Generic.List<ItemStruct>();
        for (int num = 0; num < award.items.Count; num++)
        {
            list.Add(new ItemStruct(award.items[num].item_id, award.items[num].item_count));
        }
        AwardListPanel.Instance.Show(list, null);
        this.ShowTotalRewardByStatus(OperationalActivityAnswerPanel.TotalRewardStatus.HaveReceived);
        // The tip count goes back to 0 once the reward is claimed.
        GameAssistManager.SetMainTipsCount(MainModuleType.OperationalActivityAnswer, PartType.OperationalActivityAnswer, 0, true);
        return;
    }

    private UnityEngine.Transform InstantiateAndGetTransform(UnityEngine.Transform transform_ParentNode, UnityEngine.GameObject gameObject_Prefab)
    {
        UnityEngine.Transform transform;
        UnityEngine.GameObject instance = UnityEngine.Object.Instantiate(gameObject_Prefab) as UnityEngine.GameObject;
        transform = instance.transform;
        // worldPositionStays false keeps the prefab's local position, rotation and scale under the
        // grid.
        transform.SetParent(transform_ParentNode, false);
        return transform;
    }

    private void Button_TotalRewardOnPressHandler(UnityEngine.GameObject go, bool isPressed)
    {
        // Press shows the description above the unmet-reward button and release clears it; the tip
        // is anchored there for both buttons.
        if (isPressed)
        {
            Singleton<ItemTipsManager>.Instance.Show(this.label_TotalRewardDescription.text, this.button_DissatisfyTotalReward.transform, TipsPositionType.TopCenter, new UnityEngine.Vector2());
        }
        else
        {
            Singleton<ItemTipsManager>.Instance.Clear(this.button_DissatisfyTotalReward.transform);
        }
        return;
    }

    private void Button_CanReceiveTotalRewardOnClickHandler()
    {
        // Hidden at once so it cannot be clicked again while the request is pending; the reply
        // then shows the received button.
        this.button_CanReceiveTotalReward.gameObject.SetActive(false);
        game.module.activity.C2SActivityAnswerGetTotalAward award = new game.module.activity.C2SActivityAnswerGetTotalAward();
        Messenger<game.module.activity.C2SActivityAnswerGetTotalAward>.Invoke(ClientNetEvent.C2SActivityAnswerGetTotalAward.ToString(), award);
        return;
    }

    private void Button_ActivityFinishMaskOnClickHandler()
    {
        // Closes and destroys the panel after the player acknowledges the finished-activity alert.
        Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("2602"), new Callback(() =>
            {
                UIManager.mInstance.Close(HudType.Prefab_OperationalActivityAnswerPanel, PanelCloseType.Destroy);
                return;
            }), string.Empty, new UnityEngine.Vector2(), new UnityEngine.Vector3());
        return;
    }

    private void Button_OKOnClickHandler()
    {
        game.module.activity.C2SActivityAnswer answer = new game.module.activity.C2SActivityAnswer();
        // Sends the 0-based question index with the 1-based choice among the shown options.
        answer.answer_index = this.ioActivityItem.progress;
        answer.answer_choose = this.currentSelectNumber;
        Messenger<game.module.activity.C2SActivityAnswer>.Invoke(ClientNetEvent.C2SActivityAnswer.ToString(), answer);
        return;
    }

    private void Button_CloseOnClickHandler()
    {
        // An unclaimed total reward (status 1) asks for confirmation, and the panel closes only on
        // Yes.
        if (this.ioActivityItem.total_award_getted == 1)
        {
            Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("ac_703"), new Callback<AlertBtnType>((AlertBtnType alertBtnType) =>
                {
                    if (alertBtnType == AlertBtnType.Yes)
                    {
                        UIManager.mInstance.Close(HudType.Prefab_OperationalActivityAnswerPanel, PanelCloseType.Destroy);
                    }
                    return;
                }), string.Empty, string.Empty, new UnityEngine.Vector2(), new UnityEngine.Vector3());
        }
        else
        {
            UIManager.mInstance.Close(HudType.Prefab_OperationalActivityAnswerPanel, PanelCloseType.Destroy);
        }
        return;
    }

    /// <summary>
    /// Values match total_award_getted, which Start casts directly.
    /// </summary>
    public enum TotalRewardStatus
    {
        Dissatisfy = 0,
        CanReceive = 1,
        HaveReceived = 2
    }
}
