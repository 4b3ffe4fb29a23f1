/*
 * Lets the player look up another player by numeric ID and shows at most one result row. A click
 * on the search button parses the input and sends C2SSearchPlayer through Messenger. The
 * S2CSearchPlayer reply either fills a single FriendsItem in type 2 under the grid, or removes it
 * and shows the tip label. That row's invite button sends the add request, and the S2CFriendAdd
 * reply raises an alert and grays the invite button. Listeners are added in OnEnable and removed
 * in OnDisable, which also destroys the result row.
 */
using game.module.friend;
using System.Runtime.CompilerServices;
using UnityEngine;

public class AddFriendsPanel : MonoBehaviour
{
    [SerializeField] public UIButton Btn_Search;
    [SerializeField] public UIScrollView scrollview;
    [SerializeField] public UIGrid grid;
    [SerializeField] public UIInput m_pInput;
    [SerializeField] public UILabel inputlab;
    [SerializeField] public FriendsItem frienditem;
    [SerializeField] public UILabel m_pTipLab;
    /// <summary>
    /// The single result row. It is created on the first successful search, reused for later hits,
    /// and destroyed on a miss or when the panel is disabled.
    /// </summary>
    private FriendsItem SearchItem;

    private void OnEnable()
    {
        m_pTipLab.gameObject.SetActive(false);
        UIEventListener.Get(this.Btn_Search.gameObject).onClick = new UIEventListener.VoidDelegate(this.Search_OnClickHandler);
        Messenger<S2CSearchPlayer>.AddListener(ServerNetEvent.S2CSearchPlayer.ToString(), new Callback<S2CSearchPlayer>(this.ReceiveS2CSearchPlayer));
        Messenger<S2CFriendAdd>.AddListener(ServerNetEvent.S2CFriendAdd.ToString(), new Callback<S2CFriendAdd>(this.ReceiveS2CFriendAdd));
    }
    private void OnDisable()
    {
        // A freshly built delegate still removes the one added in OnEnable, because C# delegates
        // compare equal by target and method.
        Messenger<S2CSearchPlayer>.RemoveListener(ServerNetEvent.S2CSearchPlayer.ToString(), new Callback<S2CSearchPlayer>(this.ReceiveS2CSearchPlayer));
        Messenger<S2CFriendAdd>.RemoveListener(ServerNetEvent.S2CFriendAdd.ToString(), new Callback<S2CFriendAdd>(this.ReceiveS2CFriendAdd));
        if (null != this.SearchItem)
        {
            GameObject.Destroy(this.SearchItem.gameObject);
        }
        this.SearchItem = null;
    }

    private void ReceiveS2CFriendAdd(S2CFriendAdd msg)
    {
        // Only results 0 and 1 raise an alert; any other value shows nothing but still grays the
        // invite button below.
        switch (msg.result)
        {
            case 0:
                Singleton<SystemTipsManager>.Instance.Alert("好友请求已发送", string.Empty, default(Vector2), default(Vector3));
                break;
            case 1:
                Singleton<SystemTipsManager>.Instance.Alert("添加好友成功", string.Empty, default(Vector2), default(Vector3));
                break;
        }
        if (null == this.SearchItem)
        {
            return;
        }
        // Graying turns off the invite button's collider, so the same row can't send a second add
        // request.
        this.SearchItem.SetButtonGray(this.SearchItem.Btn_Invite, this.SearchItem.lab_invite, true);
    }

    private void ReceiveS2CSearchPlayer(S2CSearchPlayer msg)
    {
        if (msg.is_find)
        {
            if (this.m_pTipLab.gameObject.activeSelf)
            {
                this.m_pTipLab.gameObject.SetActive(false);
            }
            if (null == this.SearchItem)
            {
                this.SearchItem = Instantiate(frienditem) as FriendsItem;
                this.SearchItem.transform.SetParent(this.grid.transform);
                this.SearchItem.transform.localScale = Vector3.one;
                this.SearchItem.transform.localPosition = Vector3.zero;
            }
            // Type 2 shows the add-friend widget group and binds the invite button to send
            // C2SFriendAdd.
            this.SearchItem.ChangeData(msg.player_info, 2);
        }
        else
        {
            // A miss also clears the previous hit, so an old result never stays next to the tip.
            if (null != this.SearchItem)
            {
                GameObject.Destroy(this.SearchItem.gameObject);
            }
            this.SearchItem = null;
            this.m_pTipLab.gameObject.SetActive(true);
            return;
        }
        // The input is cleared only after a hit; after a miss the typed ID stays for editing.
        inputlab.text = string.Empty;
        this.m_pInput.value = string.Empty;
    }

    private void Search_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        if (this.m_pInput.value == string.Empty)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip("请输入玩家ID!", new Vector2(0f, 0f), default(Vector3), true, 1f, true, 0, 100, string.Empty, DirType.Up);
            return;
        }
        int playerId;
        // Non-numeric or out-of-range input, such as 12a, returns without a tip or a request.
        if (!int.TryParse(this.m_pInput.value, out playerId))
        {
            return;
        }
        C2SSearchPlayer c2SSearchPlayer = new C2SSearchPlayer();
        c2SSearchPlayer.player_id = playerId;
        Messenger<C2SSearchPlayer>.Invoke(ClientNetEvent.C2SSearchPlayer.ToString(), c2SSearchPlayer);
    }
}
