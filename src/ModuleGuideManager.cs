/*
 * Runs a step-based tutorial in which CurrentStep picks a list of ModuleNameId entries from
 * ModuleGuideCore.moudelGuideDic and _index points at the active entry in that list. UI objects
 * are matched to entries by GameObject name: Register attaches a BtnGuide or BtnGuide3D component,
 * DoGuide shows the tip for the entry at _index, and JudgeClick checks a click against that entry.
 * A click then either advances at once through CheckNextStep(NextGuide), or waits until
 * ReceiveSeverMsg gets the entry's message code. NextGuide and FinishGuide move _index on and, at
 * the end of the list, report completion, set _currentStep to -1 and store -1 in PlayerPrefs.
 * Progress inside a step is sent to the server as a node taken from connectGuideDic, and a saved
 * node lets a step resume part-way through. StoryGuide runs a talk and then calls back into
 * NextGuide.
 */
using System.Collections.Generic;
using UnityEngine;
using game.module.question;

public class ModuleGuideManager : Singleton<ModuleGuideManager>
{
    public bool isGuiding = true;
    public bool m_isJumpGuide;                  // 记录是否处于跳转引导中
    public GameObject m_pGuideBtn;              // 记录在跳转引导中的新手引导按钮
    public StoryGuide storyGuideHelper = new StoryGuide();                                      //剧情引导辅助脚本
    public List<GameObject> beginGuideBtnList = new List<GameObject>();     //记录引导流程中需要保存的 按钮。
    /// <summary>
    /// Position within the current step's entry list: Register skips entries before it, DoGuide and
    /// JudgeClick act only on the entry exactly at it, and reaching the list's Count ends the step.
    /// </summary>
    public int _index = 0;
    /// <summary>
    /// Starts at 10000, a value NextGuide and FinishGuide exclude from completion reporting and
    /// node resume; -1 means no active guide, which makes Register, DoGuide, JudgeClick and
    /// IsGuiding bail out.
    /// </summary>
    private int _currentStep = 10000;
    /// <summary>
    /// Register ignores every button while this is false.
    /// </summary>
    public bool isEnterGame = false;
    /// <summary>
    /// When set, JudgeClick (or FinishGuide during a jump guide) moves the button back under this
    /// parent at _btnPosition and then clears it, so each restore happens once.
    /// </summary>
    public Transform _btnParent;
    public Vector3 _btnPosition;
    public ModuleNameId preEvent;               // 记录前一个引导节点
    public ModuleNameId currentEvent;           // 记录当前引导节点
    public string beginBtnName;
    /// <summary>
    /// Becomes true the first time a saved node is applied to _index, so the resume jump happens at
    /// most once per session.
    /// </summary>
    public bool hasRead = false;
    public bool isEndActivity = false;        //记录是否结束活动

    private BtnGuide _btnGuide;
    private BtnGuide3D _btnGuide3d;
    public ActionDelegate OnGuideCallBack = null;   // 函数表
    private ModuleNameId _currentData;              // 记录当前引导数据
    /// <summary>
    /// Once true, NextGuide and FinishGuide stop jumping to the server's saved node.
    /// </summary>
    public bool hasSaveNode = false;                // 记录当前是否已经保存节点
	 

    /// <summary>
    /// Server message code the current click waits for before advancing; -1 means nothing is
    /// awaited.
    /// </summary>
    private int _needCheckMsgCode = -1;

#region 特殊引导处理参数
    //特殊引导处理参数
    private int special_index = -1;

#endregion

    public int CurrentStep
    {
        get { return _currentStep; }
        set { _currentStep = value; }
    }

    /// <summary>
    /// 初始化监听服务器数据
    /// </summary>
    public void Init()
    {
        // Must run before clicks that need a server reply can advance, because ReceiveSeverMsg is
        // reached only through this listener.
        Messenger<int>.AddListener(GuideChannel.Get(GuideMsg.ReceiveSeverMsg), ReceiveSeverMsg);
    }

    /// <summary>
    /// Handles steps 101, 103 and 105, each only if the player's SpecialGuildList does not yet
    /// contain it; each of these sends C2SSaveGuideNovice with the step number so the server
    /// records it. Steps 103 and 105 rename btn, so btn must be non-null for them.
    /// </summary>
    public void IsSpecialGuild(int number, GameObject btn = null, int index = 0)
    {
        
        if (GameManager.Instance.CloseGuide)
        {
            return;
        }      
        // With no list loaded, no special guide starts.
        if (NetData.mPlayerData.SpecialGuildList == null) { return; } 
        // 天梯赛
        if (number == 101)
        {
            if (NetData.mPlayerData.SpecialGuildList.Contains(number) == false)
            {
                TalkManager.Instance.OnTalk(FireTalk, 916001);
                // Pauses the game while the talk plays; FireTalk, passed as the talk's callback,
                // sets the time scale back to 1.
                Time.timeScale = 0f;
                game.module.question.C2SSaveGuideNovice msg = new game.module.question.C2SSaveGuideNovice();
                msg.step = number;
                Messenger<C2SSaveGuideNovice>.Invoke(ClientNetEvent.C2SSaveGuideNovice.ToString(), msg);
            }
        }
        // 限时礼包
        else if (number == 103)
        {
            if (NetData.mPlayerData.SpecialGuildList.Contains(number) == false
                && index == 0)
            {
                // Because index must be 0 here, the name is always "starAwardBtn_0", which has to
                // match the entry name in step 103's list for Register to bind it.
                btn.name = "starAwardBtn_" + index;
                CurrentStep = number;
                this._index = 0;
                Register(btn);
                game.module.question.C2SSaveGuideNovice msg = new game.module.question.C2SSaveGuideNovice();
                msg.step = number;
                Messenger<C2SSaveGuideNovice>.Invoke(ClientNetEvent.C2SSaveGuideNovice.ToString(), msg);
            }           
        }
        // 机密关卡
        else if (number == 105)
        {
            if (NetData.mPlayerData.SpecialGuildList.Contains(number) == false)
            {
                btn.name = "Elite_Btn";
                CurrentStep = number;
                this._index = 0;
                Register(btn);
                game.module.question.C2SSaveGuideNovice msg = new game.module.question.C2SSaveGuideNovice();
                msg.step = number;
                Messenger<C2SSaveGuideNovice>.Invoke(ClientNetEvent.C2SSaveGuideNovice.ToString(), msg);
            }
        }
    }

    /// <summary>
    /// Sends the same save message as IsSpecialGuild without checking SpecialGuildList or
    /// CloseGuide.
    /// </summary>
    public void sendFinishNoviceGuide(int stepId)
    {
        game.module.question.C2SSaveGuideNovice msg = new game.module.question.C2SSaveGuideNovice();
        msg.step = stepId;
        Messenger<C2SSaveGuideNovice>.Invoke(ClientNetEvent.C2SSaveGuideNovice.ToString(), msg);
    }    

    void FireTalk()
    {       
        Time.timeScale = 1f;       
    }

    public void clearBeginGuideBtn()
    {
        beginGuideBtnList.Clear();
    }    

    public void saveBeginGuideBtn(GameObject btn)
    {
        if (GameManager.Instance.CloseGuide)
        {
            return;
        }      
        // Duplicates are rejected by reference. Destroyed objects stay in the list, which is why
        // the scans below test each entry for Unity null.
        if (beginGuideBtnList.Contains(btn) == false)
        {
            beginGuideBtnList.Add(btn);
        }       
    }

    public void OnPushNoviceOpen()
    {        
        if (GameManager.Instance.CloseGuide)
        {
            return;
        }        
        // Takes the step from the player's data, so mGuildID has to be loaded before this runs.
        CurrentStep= NetData.mPlayerData.mGuildID;
        PushNoviceOpenGuide();
        TalkingDatamanager.Instance.OnBeginTask(CurrentStep.ToString());
    }

    public void PushNoviceOpenGuide()
    {        
        // On the first read of step 102, saved node 1 resumes at entry 5 and node 2 at entry 12;
        // other nodes start from the current _index.
        if (CurrentStep == 102 && hasRead == false)
        {
            int node = getNode();
            switch (node)
            {
                case 1:
                    _index = 5;
                    hasRead = true;
                    break;
                case 2:
                    _index = 12;
                    hasRead = true;
                    break;
                default:
                    break;
            }
        }
        // Unlike beginGuide, there is no IsContainStep check, so CurrentStep must be a key in
        // moudelGuideDic and _index must be within its list, or the indexers throw.
        List<ModuleNameId> currentStepData = ModuleGuideCore.Instance.moudelGuideDic[CurrentStep];
        ModuleNameId moduleNameId = currentStepData[_index];
        for (int i = 0; i < beginGuideBtnList.Count; i++)
        {
            // Registers only the first live saved button whose name equals the active entry's
            // name.
            if (beginGuideBtnList[i] && moduleNameId.name == beginGuideBtnList[i].name)
            {
                Register(beginGuideBtnList[i]);
                break;
            }
        }
    }


    /// <summary>
    /// 在所有的引导 开始之前 更新 保存的按钮的引导
    /// </summary>
    public void beginGuide()
    {
        if (GameManager.Instance.CloseGuide)
        {
            return;
        }      
        if (IsContainStep(CurrentStep) == false)
        {
            return;
        }       
        // Only the entry at _index is compared, so buttons saved for later entries wait until the
        // guide reaches them.
        List<ModuleNameId> currentStepData = ModuleGuideCore.Instance.moudelGuideDic[CurrentStep];
        ModuleNameId moduleNameId = currentStepData[_index];
        // Scans from the end so the most recently saved button with the matching name wins; the
        // loop stops at that match even when the range check below skips registering it.
        for (int i = beginGuideBtnList.Count - 1; i >= 0; i--)
        {
            if (beginGuideBtnList[i] && moduleNameId.name == beginGuideBtnList[i].name)
            {
                // Registers only in steps up to qiangzhiMaxStep.
                if (CurrentStep <= ModuleGuideCore.Instance.qiangzhiMaxStep && CurrentStep != -1)
                {
                    Register(beginGuideBtnList[i]);
                }
                break;
            }
        }
    }


    public void lvGuideRegister()
    {
        if (GameManager.Instance.CloseGuide)
        {
            return;
        }      
        // Reloads the step from player data, overwriting any CurrentStep set earlier.
        CurrentStep = NetData.mPlayerData.mGuildID;
        if (CurrentStep == -1)
        {
            return;
        }
        if (IsContainStep(CurrentStep) == false)
        {
            return;
        }
        // Step 4 resumes at entry 10 when the saved node is 2, on first read only.
        if(CurrentStep == 4 && hasRead == false)
        {
            int node = getNode();
            switch (node)
            {
                case 2:  //坐骑
                    _index = 10;
                    hasRead = true;
                    break;                
                default:
                    break;
            }
        }
        List<ModuleNameId> currentStepData = ModuleGuideCore.Instance.moudelGuideDic[CurrentStep];
        ModuleNameId moduleNameId = currentStepData[_index];
        for (int i = 0; i < beginGuideBtnList.Count; ++i)
        {
            if (beginGuideBtnList[i] && moduleNameId.name == beginGuideBtnList[i].name)
            {
                // A 3D entry gets a BtnGuide3D only if the object has none; an existing one is
                // left as it is and guideBtn is not rebound.
                if (moduleNameId.data.is3Dbtn == 1)
                {
                    BtnGuide3D btnGuide = beginGuideBtnList[i].GetComponent<BtnGuide3D>();
                    if (null == btnGuide)
                    {
                        btnGuide = beginGuideBtnList[i].AddComponent<BtnGuide3D>();
                        btnGuide.enabled = true;
                        btnGuide.id = moduleNameId.id;
                        moduleNameId.guideBtn = beginGuideBtnList[i];
                    }
                }
                else
                {
                    BtnGuide btnGuide = beginGuideBtnList[i].GetComponent<BtnGuide>();
                    // A 2D entry that gets a new BtnGuide shows its tip right away, unlike
                    // Register, which leaves showing to the component; an object that already has
                    // one is left untouched.
                    if (null == btnGuide)
                    {
                        moduleNameId.guideBtn = beginGuideBtnList[i];
                        btnGuide = moduleNameId.guideBtn.AddComponent<BtnGuide>();
                        btnGuide.id = moduleNameId.id;
                        btnGuide.ShowTip(moduleNameId);
                        break;
                    }
                }
                break;
            }
        }
    }


    /// <summary>
    /// 将btn 注册到 相应的ID 的引导上 
    /// </summary>
    /// <param name="btn">需要增加引导的按钮</param>
    public void Register(GameObject btn)
    {
        if (isEnterGame == false)
        {
            return;
        }
        if (CurrentStep == -1)
        {
            return;
        }
        if (GameManager.Instance.CloseGuide)
        {
            return;
        }
        if (IsContainStep(CurrentStep) == false)
        {
            return;
        }
        // Walks every entry from _index on and, with no break, binds btn to each entry carrying
        // its name, so a name used again later in the step is bound there too.
        List<ModuleNameId> currentStepData = ModuleGuideCore.Instance.moudelGuideDic[CurrentStep];
        for (int i = 0; i < currentStepData.Count; ++i)
        {
            if (i < this._index) continue;
            ModuleNameId moduleNameId = currentStepData[i];
            if (moduleNameId.name == btn.name)
            {
                if (moduleNameId.data.is3Dbtn == 1)
                {
                    BtnGuide3D btnGuide = btn.GetComponent<BtnGuide3D>();
                    if (null == btnGuide)
                    {
                        btnGuide = btn.AddComponent<BtnGuide3D>();
                        btnGuide.id = moduleNameId.id;
                        moduleNameId.guideBtn = btn;
                        // AddComponent runs OnEnable before id is assigned; switching the
                        // component off and on runs OnDisable and OnEnable again, now with id and
                        // guideBtn set.
                        btnGuide.enabled = false;
                        btnGuide.enabled = true;
                    }
                }
                else
                {
                    BtnGuide btnGuide = btn.GetComponent<BtnGuide>();
                    if (null == btnGuide)
                    {
                        btnGuide = btn.AddComponent<BtnGuide>();
                        btnGuide.id = moduleNameId.id;
                        moduleNameId.guideBtn = btn;
                        btnGuide.enabled = false;
                        btnGuide.enabled = true;
                    }
                    else
                    {
                        // An existing BtnGuide is rebound and re-enabled without changing its id.
                        moduleNameId.guideBtn = btn;
                        btnGuide.enabled = false;
                        btnGuide.enabled = true;
                    }
                }
            }
        }
    }

    public void DoGuide(BtnGuide btnGuide)
    {
        if (CurrentStep == -1)
        {
            return;
        }
        if (null == btnGuide)
        {
            return;
        }
        if (GameManager.Instance.CloseGuide)
        {
            return;
        }
        // moudelGuideIdDic must contain CurrentStep, or the indexer throws.
        if (ModuleGuideCore.Instance.moudelGuideIdDic[CurrentStep].Contains(btnGuide.id))
        {
            List<ModuleNameId> currentStepData = ModuleGuideCore.Instance.moudelGuideDic[CurrentStep];
            for (int i = 0; i < currentStepData.Count; ++i)
            {
                if (btnGuide.id == currentStepData[i].id && i == this._index)
                {
                    // On step 1 at entry 12, the one-shot callback runs and is cleared, so it
                    // fires at most once per assignment.
                    if (CurrentStep == 1 && this._index == 12 && OnGuideCallBack != null)
                    {
                        OnGuideCallBack();
                        OnGuideCallBack = null;
                    }
                    currentEvent = currentStepData[i];
                    btnGuide.ShowTip(currentStepData[i]);
                    break;
                }
            }
        }
    }


    public void JudgeClick3dBtn(GameObject gameObject)
    {
        // The field keeps the last clicked 3D guide.
        _btnGuide3d = gameObject.GetComponent<BtnGuide3D>();
        
        if(_btnGuide3d != null)
        {
            if (_btnGuide3d != null)
            {
                // Unity destroys components at the end of the frame, so _btnGuide3d can still be
                // used for the rest of this method.
                GameObject.Destroy(_btnGuide3d);
            }
            _btnGuide3d.ClearGuideMask();
            // A 3D button that is not the current entry loses its component and mask without the
            // guide advancing.
            if (currentEvent == null || _btnGuide3d.id != currentEvent.id)
                return;
            _btnGuide3d.OnClose();
            _btnGuide3d.CheckNextStep(NextGuide);
            currentEvent = null;
        }
    }


    /// <summary>
    /// 判断点击时是否是引导内容,需要在界面脚本onclick()时 调用
    /// </summary>
    /// <param name="gameObject">点击的GameObject</param>
    public void JudgeClick(GameObject gameObject)
    {

        if (CurrentStep == -1)
        {
            return;
        }
        _btnGuide = gameObject.GetComponent<BtnGuide>();
        if (_btnGuide != null)
        {
            // Reads the active entry before the id check, so _needCheckMsgCode is updated even
            // when the clicked guide belongs to another entry.
            _currentData = ModuleGuideCore.Instance.moudelGuideDic[CurrentStep][_index];
            _needCheckMsgCode = _currentData.data.msgCode;
            if (_btnGuide.id != _currentData.id)
                return;
            if (_btnParent != null)
            {
                gameObject.transform.parent = _btnParent;
                gameObject.transform.localPosition = _btnPosition;
                _btnParent = null;
            }
            if (_currentData.name == "skillUp_btn0")
            {//service refers to index as substep.
                saveNode(_index);
            }
            // Adds a second BtnGuide carrying the next id and binds the object into step
            // nextstep's list, so the following guide finds this button; NextGuide destroys the
            // old component through _btnGuide.
            if (_currentData.data.nextid > 0)
            {
                BtnGuide nextGuide = gameObject.AddComponent<BtnGuide>();
                nextGuide.id = _currentData.data.nextid;
                int nextstep = _currentData.data.nextstep;
                List<ModuleNameId> currentStepData = ModuleGuideCore.Instance.moudelGuideDic[nextstep];
                for (int i = 0; i < currentStepData.Count; i++)
                {
                    if (currentStepData[i].id == nextGuide.id)
                    {
                        currentStepData[i].guideBtn = gameObject;
                        break;
                    }
                }
            }
            UIDragScrollView dragScrollview = gameObject.GetComponent<UIDragScrollView>();
            if (dragScrollview != null)
            {
                dragScrollview.enabled = true;
            }
            _btnGuide.ClearGuideMask();
            _btnGuide.OnClose();
            UIManager.mInstance.AddOpen(HudType.GuideMask, PanelCloseType.Hidden);
            // A msgCode of 0 advances now; any other code waits for ReceiveSeverMsg to get that
            // code from the server.
            if (_currentData.data.msgCode == 0)
            {
                _btnGuide.CheckNextStep(NextGuide);
            }
        }
    }

    private void ReceiveSeverMsg(int msgCode)
    {
        // Resetting to -1 first means a repeated message cannot advance twice. The node for the
        // current _index is saved and _btnGuide is the one from the last JudgeClick.
        if (_needCheckMsgCode == msgCode)
        {
            _needCheckMsgCode = -1;
            saveNode(_index);
            _btnGuide.CheckNextStep(NextGuide);
        }
    }
    /// <summary>
    /// 进入下一个新手引导
    /// </summary>
    public void NextGuide()
    {
        // The back button keeps its guide component.
        if (_currentData != null && _currentData.name != "back_btn")
        {
            GameObject.Destroy(_btnGuide);
        }
        _index++;
        // Resume: on a step other than 10000, if the server holds a non-zero node and the new
        // _index maps to a non-zero node, jump past the saved node. With connectGuideDic [0,1,0,2]
        // and saved node 1, getNodeToIndex looks for node 2 and sets _index to 3.
        if(hasRead == false && hasSaveNode == false && _currentStep != 10000 
            && getNode() != 0 && IndexToNode(_index) != 0)
        {
            hasRead = true;
            _index = getNodeToIndex();
        }
        if(special_index > 0){
            _index = special_index;
            special_index = -1;
        }
        // The step ends when _index reaches the list's Count. For step 10000 only the mask closes;
        // _index is left at Count and nothing is reset or saved.
        if (_index == ModuleGuideCore.Instance.moudelGuideDic[CurrentStep].Count)
        {
            Debug.Log("第" + CurrentStep + "轮引导结束,下一轮引导-----------------------------------------!!!!!!");
            // FinishGuide sets this flag for step 109 only.
            if (CurrentStep == 107 ||
                CurrentStep == 109)
            {
                isEndActivity = true;
            }
            UIManager.mInstance.Close(HudType.GuideMask, PanelCloseType.Hidden);
            if (CurrentStep != 10000)
            {
                // Steps 102 to 105 and 107 to 110 only clear mGuildID locally; every other step
                // reports success and asks the server to move on with C2SNewGuideAdvance.
                if (CurrentStep != 102 &&
                    CurrentStep != 103 &&
                    CurrentStep != 104 &&
                    CurrentStep != 107 &&
                    CurrentStep != 105 &&
                    CurrentStep != 108 &&
                    CurrentStep != 109 &&
                    CurrentStep != 110)
                {
                    TalkingDatamanager.Instance.OnTaskSuccess(CurrentStep);
                    Messenger<C2SNewGuideAdvance>.Invoke(ClientNetEvent.C2SNewGuideAdvance.ToString(), new C2SNewGuideAdvance());
                }
                else
                {
                    NetData.mPlayerData.mGuildID = -1;
                }
                // Clears the server's substep and stores -1 under the key made from the server id,
                // "guide" and the player id, marking this player's guide as done.
                SaveGuideSubStep(0);
                _index = 0;
                _currentStep = -1;
                PlayerPrefs.SetInt(NetData.mLoginInfo.curGameServerInfo.id + "guide" + NetData.mPlayerData.mID, -1);
            }
        }
        else
        {
            preEvent = ModuleGuideCore.Instance.moudelGuideDic[CurrentStep][_index - 1];
            currentEvent = ModuleGuideCore.Instance.moudelGuideDic[CurrentStep][_index];
            // changUi 1 on the entry just finished means the UI changes: the mask opens and the
            // method returns, leaving the new entry's button to be bound later through Register.
            // Step 1 at entry 19 closes the mask instead.
            if (preEvent.changUi == 1)
            {//退出引导
                UIManager.mInstance.AddOpen(HudType.GuideMask, PanelCloseType.None);
                if(CurrentStep == 1 && _index == 19)
                {
                    UIManager.mInstance.Close(HudType.GuideMask, PanelCloseType.Hidden);
                }
                return;
            }
            else if (preEvent.changUi == 2)
            {//物品放入格子引導
                // changUi 2 hands control to whoever listens for NextGuideStep and skips showing a
                // tip here.
                UIManager.mInstance.AddOpen(HudType.GuideMask, PanelCloseType.None);
                Messenger.Invoke(GuideChannel.Get(GuideMsg.NextGuideStep));
                return;
            }
            // A button entry shows its tip only if its button is already bound and carries a
            // BtnGuide; otherwise the tip waits for Register.
            if (currentEvent.stepType == GuideStepType.Button)
            {
                GameObject btn = currentEvent.guideBtn;
                if (btn == null)
                {
                    return;
                }
                BtnGuide btnGuide = btn.GetComponent<BtnGuide>();

                if (btnGuide != null)
                {
                    btnGuide.ShowTip(currentEvent);
                }
            }
        }
    }
    
    /// <summary>
    /// 直接结束引导,用于跳转引导导致的节点顺序错误
    /// </summary>
    public void FinishGuide()
    {
        // Jumping _index to Count forces the end branch below unless a resume or special_index
        // moves it.
        _index = ModuleGuideCore.Instance.moudelGuideDic[CurrentStep].Count;
        if (_currentData != null && _currentData.name != "back_btn")
        {
            GameObject.Destroy(_btnGuide);
        }       
        // IndexToNode(Count) is non-zero only when the connect list is longer than the step's
        // entry list, so the resume jump rarely applies here.
        if (hasRead == false && hasSaveNode == false && _currentStep != 10000 
            && getNode() != 0 && IndexToNode(_index) != 0)
        {           
            hasRead = true;
            _index = getNodeToIndex();
        }
        if (special_index > 0)
        {
            _index = special_index;
            special_index = -1;
        }
        if (_index == ModuleGuideCore.Instance.moudelGuideDic[CurrentStep].Count)//退出引导或者完成引导    
        {
            Debug.Log("第" + CurrentStep + "轮引导结束,下一轮引导-----------------------------------------!!!!!!");
            UIManager.mInstance.Close(HudType.GuideMask, PanelCloseType.Hidden);
            // Unlike NextGuide, only step 109 sets isEndActivity.
            if (CurrentStep == 109)
            {
                isEndActivity = true;
            }
            if (CurrentStep != 10000)
            {
                if (CurrentStep != 102 &&
                    CurrentStep != 103 &&
                    CurrentStep != 104 &&
                    CurrentStep != 107 &&
                    CurrentStep != 105 &&
                    CurrentStep != 109 &&
                    CurrentStep != 108 &&
                    CurrentStep != 110)
                {
                    TalkingDatamanager.Instance.OnTaskSuccess(CurrentStep);
                    Messenger<C2SNewGuideAdvance>.Invoke(ClientNetEvent.C2SNewGuideAdvance.ToString(), new C2SNewGuideAdvance());
                }
                else
                {                    
                    NetData.mPlayerData.mGuildID = -1;
                }
                SaveGuideSubStep(0);
                // FinishGuide also zeroes the local substep, which NextGuide leaves to the server
                // message.
                NetData.mPlayerData.new_guide_sub_step = 0;
                _index = 0;
                _currentStep = -1;  
                PlayerPrefs.SetInt(NetData.mLoginInfo.curGameServerInfo.id + "guide" + NetData.mPlayerData.mID, -1);                
            }
            // Runs even for step 10000, putting the jump-guide button back under its saved parent.
            if (m_isJumpGuide)
            {
                m_isJumpGuide = false;
                if (_btnParent != null)
                {
                    m_pGuideBtn.transform.parent = _btnParent;
                    m_pGuideBtn.transform.localPosition = _btnPosition;
                    _btnParent = null;
                }
            }
        }
        else
       {
            preEvent = ModuleGuideCore.Instance.moudelGuideDic[CurrentStep][_index - 1];
            currentEvent = ModuleGuideCore.Instance.moudelGuideDic[CurrentStep][_index];

            if (preEvent.changUi == 1)
            {//退出引导
                UIManager.mInstance.AddOpen(HudType.GuideMask, PanelCloseType.None);
                if(CurrentStep == 1 && _index == 19)
                {
                    UIManager.mInstance.Close(HudType.GuideMask, PanelCloseType.Hidden);
                }                
                return;
            }
            else if (preEvent.changUi == 2)
            {//物品放入格子引導
                UIManager.mInstance.AddOpen(HudType.GuideMask, PanelCloseType.None);
                Messenger.Invoke(GuideChannel.Get(GuideMsg.NextGuideStep));
                return;
            }

            if (currentEvent.stepType == GuideStepType.Button)
            {
                GameObject btn = currentEvent.guideBtn;
                if (btn == null)
                {
                    return;
                }
                BtnGuide btnGuide = btn.GetComponent<BtnGuide>();
                if (btnGuide != null)
                {
                    btnGuide.ShowTip(currentEvent);
                }
            }
        }
    }

    #region 节点处理
    /// <summary>
    /// Marking hasSaveNode stops later advances from jumping to the server's saved node.
    /// </summary>
    private void saveNode(int index)
    {
        hasSaveNode = true;
        SaveGuideSubStep(IndexToNode(index));              
    }

    public int getNode()
    {     
        return NetData.mPlayerData.new_guide_sub_step;
    }

    private int IndexToNode(int index)
    {
        // connectGuideDic must contain _currentStep. The loop returns connectStep[index] when
        // index is within the list, and 0 otherwise, including for negative values.
        List<int> connectStep = ModuleGuideCore.Instance.connectGuideDic[_currentStep];
        for (int i = 0; i < connectStep.Count; i++)
        {
            if (i == index)
            {
                return connectStep[i];                
            }
        }
        return 0;
    }

    private int getNodeToIndex(){
        // Looks for the node after the saved one and returns its position, or 0 if absent.
        int node = getNode() + 1;
        List<int> connectStep = ModuleGuideCore.Instance.connectGuideDic[_currentStep];
        for(int i = 0; i < connectStep.Count; i++){
            if(connectStep[i] == node){
                return i;
            }
        }
        return 0;
    }

    public bool isLastNode()
    {
        if (_currentStep == -1)
        {
            return false;
        }
        int node = getNode();
        int index = 0;
        if (IsContainStep(CurrentStep) == false)
        {
            return false;
        }
        // The index stays 0 when the saved node is not found; with list [0,1,0,2] and node 2 it
        // becomes 3, and node 0 matches position 0 first.
        List<int> connectStep = ModuleGuideCore.Instance.connectGuideDic[_currentStep];
        for (int i = 0; i < connectStep.Count; i++)
        {
            if (connectStep[i] == node)
            {
                index = i;
                break;
            }
        }
        // The entry at that index decides through its isLastNode flag whether the whole step ends
        // now.
        List<ModuleNameId> currentStepData = ModuleGuideCore.Instance.moudelGuideDic[CurrentStep];
        //判断最后的节点是否改变,选关结束不做改变,直接结束
        if (currentStepData[index].data.isLastNode == 1)
        {
            SaveGuideSubStep(0);
            PlayerPrefs.SetInt(NetData.mLoginInfo.curGameServerInfo.id + "guide" + NetData.mPlayerData.mID, -1);
            hasRead = true;
            // Same special-step split as NextGuide: listed steps clear mGuildID, others report
            // success and advance on the server.
            if (CurrentStep != 102 &&
                    CurrentStep != 104 &&
                    CurrentStep != 103 &&
                    CurrentStep != 107 &&
                    CurrentStep != 105 &&
                    CurrentStep != 109 &&
                    CurrentStep != 108 &&
                    CurrentStep != 110)
            {
                TalkingDatamanager.Instance.OnTaskSuccess(CurrentStep);
                Messenger<C2SNewGuideAdvance>.Invoke(ClientNetEvent.C2SNewGuideAdvance.ToString(), new C2SNewGuideAdvance());
            }
            else
            {
                NetData.mPlayerData.mGuildID = -1;
            }         
            NetData.mPlayerData.new_guide_sub_step = 0;
            _index = 0;            
            _currentStep = -1;
            // Closes the Guide HUD only when it is open.
            if (UIManager.mInstance.Exist(HudType.Guide))
            {
                UIManager.mInstance.Close(HudType.Guide, PanelCloseType.None);
            }
            return true;
        }
        return false;
    }

    public void SaveGuideSubStep(int step)
    {
        // A step of 0 clears the substep on the server.
        C2SSaveGuideSubStep msg = new C2SSaveGuideSubStep();
        msg.step = step;
        Messenger<C2SSaveGuideSubStep>.Invoke(ClientNetEvent.C2SSaveGuideSubStep.ToString(), msg);
    }
    #endregion

    public bool IsContainStep(int curStep)
    {
        if (ModuleGuideCore.Instance.moudelGuideDic.ContainsKey(curStep))
            return true;
        return false;
    }

    #region 剧情引导
    public bool OnStoryGuide(PartType partType, ActionDelegate callBack,int _index = 0)
    {
        // The _index parameter hides the field and is compared with the entry's data.index. The
        // talk runs, and NextGuide is called after it ends.
        if (currentEvent != null && currentEvent.stepType == GuideStepType.Story
            && currentEvent.data.event_over == (int)partType && currentEvent.data.index == _index)
        {
            UIManager.mInstance.Close(HudType.GuideMask, PanelCloseType.None);
            storyGuideHelper.OnStory(NextGuide, callBack, currentEvent.data.start_talk);
        }
        // Returns false whether or not the story guide started.
        return false;
    }

    #endregion

    #region 3D点击引导显示

    public bool isExsit3DGuide()
    {
        if(currentEvent != null && currentEvent.data.is3Dbtn == 1)
        {
            return true;
        }
        return false;
    }

    public bool is3DGuide(int id)
    {
        // currentEvent must be non-null here, as it is dereferenced without a check.
        if(currentEvent.id == id)
        {
            return true;
        }
        return false;
    }

    #endregion

    #region 是否戰鬥引導

    public bool IsBattleGuide()
    {
        if(GameManager.Instance.CloseGuide)
        {
            return false;
        }
        // Looks up the GuideList row for _currentStep; a row with isBattle equal to 1 marks a
        // battle guide.
        if(CTable<int,GuideModel,GuideList>.Find(_currentStep).isBattle == 1)
        {
            return true;
        }
        return false;
    }
    #endregion

    /// <summary>
    /// 判断是否有剩余新手引导
    /// </summary>
    /// <returns></returns>
    public bool IsGuiding()
    {
        if (GameManager.Instance.CloseGuide)
        {
            return false;
        }
        // A step whose table row has id 0 is treated as finished.
        if (_currentStep != -1)
        {
            // 引导完成
            if ( CTable<int, GuideModel, GuideList>.Find(_currentStep).id == 0)
            {
                return false;
            }
            return true;
        }
        return false;
    }

}

/// <summary>
/// 剧情引导辅助脚本
/// </summary>
public class StoryGuide
{
    public ActionDelegate callbackGuide;
    public ActionDelegate callbackMainLogic;
    public StoryGuide()
    {

    }
    public void OnStory(ActionDelegate _callbackGuide, ActionDelegate _callbackMainLogic,int talkid)
    {
        // The callbacks are kept until the next OnStory, and StoryOver runs after the talk ends.
        callbackGuide = _callbackGuide;
        callbackMainLogic = _callbackMainLogic;
        TalkManager.Instance.OnTalk(StoryOver, talkid);
    }
    public void StoryOver()
    {
        // Logs an error for each missing callback instead of throwing.
        if (callbackGuide != null)
        {
            callbackGuide();
        }
        else
        {
            Debug.LogError("Story guide happen error : callback guide is null.");
        }
        if (callbackMainLogic != null)
        {
        }
        else
        {
            Debug.LogError("Story guide happen error : callback main logic is null.");
        }
    }
}
