/*
 * Shows the guide overlay: a highlight mask with a pulsing target and a sliding arrow, plus a chat
 * area with a speaker's name, text and 3D model. Dialog steps come through ShowDialog with a
 * callback that runs when the chat area is clicked, after the panel hides itself. The static
 * Instance, set in Awake, is how other code reaches the panel. InitMask highlights a target and
 * shows the chat area, while ShowClick highlights without touching the chat area.
 */
using UnityEngine;
using System;

/// <summary>
/// Guide Panel
/// </summary>
public class GuidePanel : BasePanelScript {

    TweenPosition arrowTween;

    RectMaskEffect maskEffect;

    public GuideChatArea script_ChatArea;

    public GameObject go_ChatChild;

    public GameObject modelParentR;
    public GameObject modelParentL;

    GameObject currentModel;

    /// <summary>
    /// Set in Awake, so the last panel to wake is the one reached.
    /// </summary>
    public static GuidePanel Instance { get; set; }

    /// <summary>
    /// Invoked after the panel hides on a chat area click; ShowDialog replaces it on each step.
    /// </summary>
    public ActionDelegate callback;

    void Awake()
    {
        GuidePanel.Instance = this;
    }

    void Start()
    {
        UIEventListener.Get(script_ChatArea.gameObject).onClick = MaskOnClickHandler;
    }

    //静态指引
    public void InitMask(GameObject go)
    {
        // The previous highlight loses its pulse tween and returns to scale one, so only the new
        // target pulses.
        if(maskEffect.GoHighLight != null)
        {
            TweenScale tween = maskEffect.GoHighLight.GetComponent<TweenScale>();
            if(tween != null)
            {
                maskEffect.GoHighLight.transform.localScale = Vector3.one;
                UnityEngine.Object.Destroy(tween);
            }
        }

        maskEffect.Init(go);
        ShowChatArea();

        // The target pulses in ping-pong between its scale and 1.1.
        TweenScale scaleTween = go.AddComponent<TweenScale>();
        scaleTween.style = UITweener.Style.PingPong;
        scaleTween.to = new Vector3(1.1f, 1.1f, 1.0f);
        scaleTween.PlayForward();

        // The arrow ends 70 units right of and above the mask position and starts further out by
        // the mask bound's extents; with extents of 50 by 30, it slides from (+120, +100) to (+70,
        // +70) relative to the mask.
        arrowTween.transform.position = maskEffect.transform.position;
        arrowTween.transform.localPosition += new Vector3(70.0f, 70.0f, 0.0f);

        Vector3 to = arrowTween.transform.localPosition;
        
        arrowTween.transform.localPosition += new Vector3(maskEffect.bound.extents.x, maskEffect.bound.extents.y, 0.0f);       
        arrowTween.from = arrowTween.transform.localPosition;
        arrowTween.to = to;
        
        arrowTween.PlayForward();
    }

    public void ShowDialog(int _heroID, string content, int _direction)
    {
        //英雄信息
        HeroModel hero = CTable<int, HeroModel, HeroList>.Find(_heroID);
        // The name comes from the hero table; the direction goes straight to the chat area.
        string name = Locallanguage.Get(hero.name_id);        

        script_ChatArea.Init(name, content, _direction);
    }

    //动态指引
    public void ShowDialog(DialogModel dialog, ActionDelegate _callBacks)
    {
        // Speaker 102 uses a fixed localized name. Any other id takes the hero's localized name,
        // falling back to the dialog's own name key when that comes back empty.
        int heroId = 102;
        string name = Locallanguage.Get("gu_name_01");

        if(dialog.dialog_chaid != 102)
        {
            //英雄信息
            HeroModel hero = CTable<int, HeroModel, HeroList>.Find(dialog.dialog_chaid);
            name = Locallanguage.Get(hero.name_id);
            if(name == string.Empty)
            {
                name = Locallanguage.Get(dialog.name);
            }
            heroId = hero.id;
        }

        string content = Locallanguage.Get(dialog.dialog_info);

        // The player's name replaces the placeholder, in blue bold NGUI markup.
        content = content.Replace("#username#", "[0079a6][b]" + NetData.mPlayerData.mName + "[/b][-]");

        script_ChatArea.Init(name, "[000000]" + content + "[-]", dialog.dialog_direction);

        // An idle value of zero or less plays animator type 1.
        ShowDialogModel(dialog, dialog.dialog_direction, (AnimatorType)(dialog.idle > 0 ? dialog.idle : 1));

        SetShow(true);
        ShowChatArea(dialog.dialog_direction);

        SoundManager.Instance.Play(dialog.music);

        callback = _callBacks;
    }

    void ShowDialogModel(DialogModel dialog, int _direction, AnimatorType action = AnimatorType.Move_01)
    {
        // Only one model exists at a time; the previous one is destroyed even when the new dialog
        // has no model.
        if(currentModel != null)
        {
            UnityEngine.Object.Destroy(currentModel);
        }

        if (dialog.dialog_chaid <= 0)
        {
            return;
        }

        AvatarBase avatar = ModelManager.Instance.Create<AvatarBase>(dialog.dialog_chaid, new Vector3(0.0f, 0.0f, 0.0f));
        AnimatorManager.Instance.DoAct(avatar.animator, action);

        currentModel = avatar.gameObject;

        ChangeLayer.Set(currentModel, LayerString.UI);

        // Direction 0 places the model under the left parent, and any other value under the right.
        if (_direction == 0)
        {
            avatar.tran.parent = modelParentL.transform;            
        }
        else
        {
            avatar.tran.parent = modelParentR.transform;
        }
        // Offset turns the model about Y, parallel shifts it along x, and scaling applies
        // uniformly.
        avatar.tran.localEulerAngles = new Vector3(0, dialog.offset, 0);
        Vector3 localPos = new Vector3(dialog.parallel, 0.0f, 0.0f);
        avatar.tran.localPosition = localPos;

        avatar.tran.localScale = new Vector3(dialog.scaling, dialog.scaling, dialog.scaling);

        avatar.SetDist();

        AnimatorManager.Instance.SetNoTimeScale(avatar.animator);
    }

    /// <summary>
    /// Same highlight and arrow steps as InitMask, but the chat area is left as it is.
    /// </summary>
    public void ShowClick(GameObject obj)
    {
        if (maskEffect.GoHighLight != null)
        {
            TweenScale tween = maskEffect.GoHighLight.GetComponent<TweenScale>();
            if (tween != null)
            {
                maskEffect.GoHighLight.transform.localScale = Vector3.one;
                UnityEngine.Object.Destroy(tween);
            }
        }

        maskEffect.Init(obj);

        TweenScale scaleTween = obj.AddComponent<TweenScale>();
        scaleTween.style = UITweener.Style.PingPong;
        scaleTween.to = new Vector3(1.1f, 1.1f, 1.0f);
        scaleTween.PlayForward();

        arrowTween.transform.position = maskEffect.transform.position;
        arrowTween.transform.localPosition += new Vector3(70.0f, 70.0f, 0.0f);

        Vector3 to = arrowTween.transform.localPosition;

        arrowTween.transform.localPosition += new Vector3(maskEffect.bound.extents.x, maskEffect.bound.extents.y, 0.0f);
        arrowTween.from = arrowTween.transform.localPosition;
        arrowTween.to = to;

        arrowTween.PlayForward();
    }

    public void ShowMask()
    {
        //节点隐藏
        NGUITools.SetActive(script_ChatArea.gameObject, false);
    }

    public  void ShowChatArea(int direction = 0)
    {
        //节点显示
        NGUITools.SetActive(script_ChatArea.gameObject, true);
        // Directions 1 and 2 move the chat child to one side and 0 to the other; other values keep
        // its current position.
        switch (direction)
        {
            case 1:
            case 2:
                go_ChatChild.gameObject.transform.localPosition = new Vector3(-46.38f, 0f, -500.0f);
                break;
            case 0:
                go_ChatChild.gameObject.transform.localPosition = new Vector3(207f, 0f, -500.0f);
                break;
        }
    }

    void MaskOnClickHandler(GameObject target)
    {
        SetShow(false);

        if (callback != null)
        {
            callback.Invoke();
        }
        else
        {
            // Without a callback, the time scale is set back to 1 before the error is logged.
            Time.timeScale = 1.0f;
            Debug.LogError("GuidePanel Mask On Click Handler lose callback function!");
        }

    }
}
