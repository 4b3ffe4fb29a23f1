/*
 * Builds file download URLs on port 8080 from the IP that GameManager supplies: a base file path,
 * then the config and Android data paths. Init must run before either path is read.
 */
using UnityEngine;

public class PathManager
{
    public PathManager()
    { 
    }

    public static string ip = string.Empty;

    private static string net_base_path = string.Empty;
    public static string version_path	= string.Empty;
    public static string data_path = string.Empty;



    //初始路径
    public static void Init()
    {
        net_base_path = "http://" + SingletonUnity<GameManager>.Instance.GetIP() + ":8080/file/";

        version_path = net_base_path + "config";

        data_path = net_base_path + "Android_data.unity3d";
    }
}
