namespace Common.Utility
{
    /// <summary>
    /// The login panel's way to the game's singletons: Instance is the same object as
    /// global::Singleton&lt;T&gt;.Instance.
    /// </summary>
    public class Singleton<T> where T : new()
    {
        public static T Instance
        {
            get { return global::Singleton<T>.Instance; }
        }
    }
}
