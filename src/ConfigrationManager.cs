/*
 * Keeps the serialized ConfigrationData. Init fills any blank server host slot with a built-in
 * default and then hands control to the next init step. SaveConfigration writes the data back as
 * text to the temporary cache folder. Init must run before SaveConfigration, because only Init
 * sets that folder path.
 */
using UnityEngine;
using System.IO;
using DeJson;
using System;
using System.Security.Cryptography;

public class ConfigrationManager : SingletonUnity<ConfigrationManager>
{
    public ConfigrationData configrationData;
    private string configrationPath = string.Empty;
    private string configrationName = "Configration.dat";

    public void Init(Action initNextHandler)
    {
        configrationPath = Application.temporaryCachePath + "/";

        // Grows a missing or short ip array to six slots; Array.Resize creates a new array when
        // given null, and an array longer than six is kept as it is.
        if (configrationData.serverData.ip == null || configrationData.serverData.ip.Length < 6) Array.Resize(ref configrationData.serverData.ip, 6);
        // Only an empty slot receives a default, so any host already stored in the data is kept.
        if (string.IsNullOrEmpty(configrationData.serverData.ip[0])) {
            configrationData.serverData.ip[0] = "192.168.0.100";//本地测试服
        }
        if (string.IsNullOrEmpty(configrationData.serverData.ip[1])) {
            configrationData.serverData.ip[1] = "203.0.113.1";//正式服
        }
        if (string.IsNullOrEmpty(configrationData.serverData.ip[2])) {
            configrationData.serverData.ip[2] = "203.0.113.2";//正式服
        }
        if (string.IsNullOrEmpty(configrationData.serverData.ip[3])) {
            configrationData.serverData.ip[3] = "192.168.0.104";//备用服(测试)
        }
        if (string.IsNullOrEmpty(configrationData.serverData.ip[4])) {
            configrationData.serverData.ip[4] = "203.0.113.3";//测试服
        }
        if (string.IsNullOrEmpty(configrationData.serverData.ip[5])) {
            configrationData.serverData.ip[5] = "203.0.113.4";
        }
        
        // The callback runs synchronously once the defaults are in place, and a null callback is
        // skipped.
        if (initNextHandler != null) initNextHandler();
    }


    #region IOS保存Configration
    public void SaveConfigration()
    {
        if (!File.Exists(configrationPath + configrationName))
        {
            File.Delete(configrationPath + configrationName);
        }

        // WriteAllText replaces any existing file with the DeJson text of the whole
        // ConfigrationData.
        File.WriteAllText(configrationPath + configrationName, Serializer.Serialize(configrationData, false, false));
    }
    #endregion

    [System.Serializable]
    public class ConfigrationData
    {
        public LanguageType languageType;
        public ServerData serverData;
        public OutLog.OutLogConfig outLogConfig;
    }

    [System.Serializable]
    public class ServerData
    {
        public ServerType serverType;
        public string[] ip;
    }
}
