/// <summary>
/// Serializable row for one invade level, where scene, camera, path, wave and award data are raw
/// strings that the code reading them must parse.
/// </summary>
[System.Serializable]
public struct EnemyInvadeModel
{
    public int id;
    public int level;
    public string monstershow;
    public string scene;
    public string born_position;
    public string camera_set;
    public string way_path;
    public string monster_wave;
    public string award;

    //[0]进度代币id|数量
    //[1]英雄碎片Id|数量|最少|最多
    //[2]装备碎片Id|数量|最少|最多
    //[3]卡包Id|数量|最少|最多
    public string serveraward;
    public int heroexp;
    public int strength;
    public int loseenergy;
    public string icon;
}
