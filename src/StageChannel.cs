/// <summary>
/// Names stage and battle messages by joining "Stage" and the message with no separator. Get("win")
/// gives "Stagewin". PauseShow uses pause_time and resume_time to halt and restart the stage timer
/// around a big skill.
/// </summary>
public class StageChannel
{
    private const string channelName = "Stage";
    /// <summary>
    /// Joins the prefix and the id, so Get(5) returns "Stage5".
    /// </summary>
    public static string Get(int id)
    {
        return channelName + id.ToString();
    }

    public static string Get(string childName)
    {
        return channelName + childName;
    }

    /// <summary>
    /// Appends the id after the name: Get("add_energy", 2) returns "Stageadd_energy2". Listeners
    /// can subscribe for a single player or hero this way.
    /// </summary>
    public static string Get(string childName, int childId)
    {
        return channelName + childName + childId.ToString();
    }
}

public class StageMsg
{
	public static string add_energy = "add_energy";
	public static string add_skillIcon = "add_skillIcon";
	public static string big_skill = "big_skill";
	public static string close_skillIcon = "close_skillIcon";
	public static string set_slient = "set_slient";
    public static string set_skill_enable = "set_skill_enable";
	public static string close_pause = "close_pause";
	public static string next_event = "next_event";
	public static string one_battle_finish = "one_battle_finish";
    public static string set_way_info = "set_way_info";
	public static string set_player = "set_player";
	public static string remove_avatar = "remove_avatar";
	public static string fail = "fail";
	public static string win = "win";

    // open the normal level group
    public static string open_normal_group = "open_normal_group";
    // open the elite level group
    public static string open_high_group = "open_high_group";

    public static string recive_sweep_info = "sweep_info";
    public static string get_award = "get_award";



	public static string select_hero = "select_hero";
    public static string reset_time = "reset_time";
	public static string start_time = "start_time";
	/// <summary>
	/// PauseShow raises this message when a big-skill show starts, and raises resume_time when the
	/// show closes.
	/// </summary>
	public static string pause_time = "puase_time";
	public static string resume_time = "resume_time";
	public static string quit_game = "quit_game";
	public static string time_out = "time_out";
	
	
	//WaveHandler
	public static string auto_next = "auto_next";
	public static string add_coin="add_coin";
	public static string show_fire = "show_fire";
	public static string add_buff = "add_buff";
	public static string remove_buff = "remove_buff";

	public static string add_shield = "add_shield";
	//boss 血条
	public static string init_boss_blood = "init_boss_blood";
	public static string update_boss_blood = "update_boss_blood";
	public static string update_boss_attack = "update_boss_attack";

    //竞技场战斗界面
    public static string open_arena_buff = "open_arena_buff";
}
/// <summary>
/// Pairs a player id with a hero id, for example for an add_skillIcon message.
/// </summary>
public struct AddSkillIconMsg
{
    public int playerid;
    public int heroid;
    public AddSkillIconMsg(int id, int _heroid)
    {
        playerid = id;
        heroid = _heroid;
    }
}
