using System.Collections.Generic;

/// <summary>
/// Holds any number of arguments, in call order, as the payload of item callbacks.
/// </summary>
public class TabMenuParamer {
    public List<object> paramers = new List<object>();
    public TabMenuParamer(params object[] args) {
        for (int i = 0; i < args.Length; i++) {
            paramers.Add(args[i]);
        }
    }
}
