/// <summary>
/// Acts as a debug command hook that does nothing unless isTrue is set. Run stores any name
/// containing "Scene" in SceneStr, or jumps to the part named after the last '@' of an "Open@"
/// command. It returns true only when a command was handled.
/// </summary>
public class GMTools : Singleton<GMTools> {

    public bool isTrue = false;
    public string SceneStr = "Scene101";

    public bool Run(string name)
    {
        if (!isTrue)
        {
            return false;
        }

        // The "Scene" check runs first, so a name containing both "Scene" and "Open@" is treated
        // as a scene.
        if (name.Contains("Scene"))
        {
            SceneStr = name;
        }
        else if (name.Contains("Open@"))
        {
            string[] strArray = name.Split('@');
            string _string = strArray[strArray.Length - 1];
            // For example, "Open@Shop" resolves to PartType.Shop. An unknown name makes Enum.Parse
            // throw an ArgumentException.
            PartType partype = (PartType)System.Enum.Parse(typeof(PartType), _string);
            Singleton<GameStatus>.Instance.Go(partype);
        }
        else 
        {
            return false;
        }

        return true;
    }

    public void SetLanguage(string strLocal)
    {
    }

    public void SetDebugOption()
    {        
    }
}
