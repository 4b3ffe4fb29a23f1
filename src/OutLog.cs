using UnityEngine;
using System;
using System.Collections.Concurrent;
using System.IO;

/// <summary>
/// The game's own log file. Any thread may add a line to mWriteTxt (the socket's reader thread does);
/// each frame the lines are written, in order, to outlog.txt under Application.persistentDataPath
/// when the configuration says so, and to the console when it says that.
/// </summary>
public class OutLog : SingletonUnity<OutLog>
{
    /// <summary>
    /// The log's switches, set with the other configuration values (ConfigrationManager).
    /// </summary>
    [Serializable]
    public class OutLogConfig
    {
        public bool writeToFile = true;
        public bool writeToConsole = false;
    }

    public static BlockingCollection<string> mWriteTxt = new BlockingCollection<string>();

    private string _outPath = string.Empty;
    private bool _inited = false;

    /// <summary>
    /// Starts a fresh log file for this run, then goes on with initNextHandler.
    /// </summary>
    public void Init(Action initNextHandler)
    {
        _outPath = Application.persistentDataPath + "/outlog.txt";
        try
        {
            if (File.Exists(_outPath)) File.Delete(_outPath);
        }
        catch (Exception ex)
        {
            Debug.Log("OutLog---Init---" + ex.Message);
        }
        _inited = true;
        if (initNextHandler != null) initNextHandler();
    }

    void Update()
    {
        if (!_inited || mWriteTxt.Count == 0) return;
        OutLogConfig config = Config;
        string line;
        while (mWriteTxt.TryTake(out line))
        {
            if (config.writeToConsole) Debug.Log(line);
            if (!config.writeToFile) continue;
            try
            {
                File.AppendAllText(_outPath, line + Environment.NewLine);
            }
            catch (Exception ex)
            {
                Debug.Log("OutLog---Update---" + ex.Message);
                config.writeToFile = false;
            }
        }
    }

    private OutLogConfig Config
    {
        get
        {
            ConfigrationManager manager = SingletonUnity<ConfigrationManager>.Instance;
            if (manager != null && manager.configrationData != null)
            {
                if (manager.configrationData.outLogConfig == null)
                {
                    manager.configrationData.outLogConfig = new OutLogConfig();
                }
                return manager.configrationData.outLogConfig;
            }
            return _defaultConfig;
        }
    }

    private OutLogConfig _defaultConfig = new OutLogConfig();
}
