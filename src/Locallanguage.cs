/*
 * Turns text ids into strings for the current language from the LanguageModel table, optionally
 * filling numbered placeholders such as {0} from arguments or from formulas evaluated at a level.
 * The chosen language lives in a static field. SetLanguage saves it to PlayerPrefs, tells UI under
 * UIRoot and every LobbyTitle in the scene to relocalize, and copies it into the configuration
 * data. Every lookup goes through getLanguage, which picks the field for that language.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 语言
/// </summary>
public class Locallanguage : Singleton<Locallanguage>
{
    public static string[] languageTypes = new string[] { "co_098", "co_099" };
    public static LanguageType languageType = LanguageType.English;

    /// <summary>
    /// Reads the saved choice first, but SetLanguage then replaces and saves it with the argument,
    /// so the passed type is what takes effect.
    /// </summary>
    public static void Init(LanguageType type)
    {
        languageType = (LanguageType)PlayerPrefs.GetInt("PS_Language");
        Locallanguage.SetLanguage(type);
    }

    /// <summary>
    /// 切换语言
    /// </summary>
    /// <param name="type"></param>
    public static void SetLanguage(LanguageType type)
    {
        Locallanguage.languageType = type;
        PlayerPrefs.SetInt("PS_Language", (int)Locallanguage.languageType);
        UIRoot.Broadcast("OnLocalize");
        //关卡标题
        LocalizeScenesTitle();

        SingletonUnity<ConfigrationManager>.Instance.configrationData.languageType = type;
    }

    //场景标题
    private static void LocalizeScenesTitle()
    {
        LobbyTitle[] strArr = GameObject.FindObjectsOfType<LobbyTitle>();
        if (strArr.Length > 0)
        {
            for (int i = 0; i < strArr.Length; i++)
            {
                strArr[i].OnLocalize();
            }
        }
    }

    public static string Get(string id)
    {
        // Before the table is loaded the id itself is returned, so callers still get a visible
        // key.
        if (CTable<string, LanguageModel, LanguageList>.list == null)
        {
            return id;
        }
        if (id == null)
        {
            return "Null Key";
        }
        LanguageModel languageModel = CTable<string, LanguageModel, LanguageList>.Find(id);
        string chinese = Locallanguage.getLanguage(languageModel);
        // getLanguage already falls back to the model's id, so this text appears only when that id
        // is null too.
        if (chinese == null)
        {
            chinese = "Null Key:" + id;
        }
        return chinese;
    }

    public static string GetFormat(string id, params object[] args)
    {
        if (id == null)
        {
            return "Null Key";
        }
        LanguageModel languageModel = CTable<string, LanguageModel, LanguageList>.Find(id);
        if (languageModel.id == null)
        {
            return id;
        }
        string languageText = Locallanguage.getLanguage(languageModel);
        if (languageText == null)
        {
            return string.Empty;
        }
        // Each {i} is replaced with the i-th argument, and null arguments are skipped so their
        // placeholder stays. For example "Deal {0} to {1}" with 50 and "foe" gives "Deal 50 to
        // foe".
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == null)
            {
                continue;
            }
            languageText = languageText.Replace("{" + i + "}", args[i].ToString());
        }
        return languageText;
    }

    //格式化语言
    public static string GetFormatByList(string id, List<string> args)
    {
        if (id == null)
        {
            return "Null Key";
        }
        LanguageModel languageModel = CTable<string, LanguageModel, LanguageList>.Find(id);
        // Unlike GetFormat, a missing entry here gives an empty string rather than the id; null
        // args return the text unformatted.
        if (languageModel.id == null)
        {
            return string.Empty;
        }

        string languageText = Locallanguage.getLanguage(languageModel);
        if (args != null)
        {
            languageText = Locallanguage.getLanguage(languageModel);
            for (int i = 0; i < args.Count; i++)
            {
                languageText = languageText.Replace("{" + i + "}", args[i]);
            }
        }
        return languageText;
    }

    public static string Get(string id, int level)
    {
        if (id == null)
        {
            return "Null Key";
        }
        LanguageModel languageMode = CTable<string, LanguageModel, LanguageList>.Find(id);
        string languageText = Locallanguage.getLanguage(languageMode);
        // func holds comma-separated formulas: "Lv*2,Lv+5" splits into two, whose results fill {0}
        // and {1}. Without func the id is logged and the text is returned unfilled.
        if (languageMode.func != null)
        {
            float[] values = GetValue(languageMode.func, level);
            for (int i = 0; i < values.Length; i++)
            {
                languageText = languageText.Replace("{" + i + "}", values[i].ToString());
            }
        }
        else
        {
            Debug.Log("Error Lose function id is " + id);
        }
        return languageText;
    }

    private static float[] GetValue(string funStrings, int level)
    {
        string[] funList = funStrings.Split(',');
        string key = "Lv";
        int value = level;
        float[] valueTemp = new float[funList.Length];

        for (int i = 0; i < valueTemp.Length; i++)
        {
            // Each formula goes to Calculate.Evel with the key "Lv" and the level as text, giving
            // one float per formula in the same order.
            valueTemp[i] = Calculate.Evel(funList[i], key, value.ToString());
        }

        return valueTemp;
    }

    private static string getLanguage(LanguageModel languageModel)
    {
        string languageString = string.Empty;
        // Any language without a case here leaves the empty string, which is returned as is.
        switch (Locallanguage.languageType)
        {
            case LanguageType.Chinese:
                languageString = languageModel.chinese;
                break;
            case LanguageType.English:
                languageString = languageModel.english;
                break;
            case LanguageType.Thailand:
                languageString = languageModel.thai;
                break;
            default:
                break;
        }
        // A missing translation falls back to the id; otherwise literal backslash-n pairs in the
        // table text become real line breaks.
        if (languageString == null)
        {
            languageString = languageModel.id;
        }
        else
        {
            languageString = languageString.Replace("\\n", "\n");
        }
        return languageString;
    }
}
