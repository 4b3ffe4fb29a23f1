/*
 * Loads a GameConfig from an XML file through a lazily created shared instance.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;

public class GameConfigOperation {

    private static GameConfigOperation _instance = null;
    public static GameConfigOperation Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameConfigOperation();
            }
            return _instance;
        }
    }
    /// <summary>
    /// A missing path throws FileNotFoundException. That error and any XML parse error reach the
    /// caller as exceptions, so a returned value comes from a completed Deserialize.
    /// </summary>
    public GameConfig Load(string configFilePath) 
    {
        GameConfig config = null;
        try
        {
            if (!File.Exists(configFilePath))
            {
                throw new FileNotFoundException();
            }
            XmlSerializer xs = new XmlSerializer(typeof(GameConfig));
            using (StreamReader sr = new StreamReader(configFilePath))
            {
                config = (GameConfig)xs.Deserialize(sr);
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
        return config;
    }

}
