// Stand-in for the SimpleJSON plug-in (namespace SimpleJSON: JSON, JSONNode), which the game uses
// to read the platform's login reply. It parses real JSON by handing on to Newtonsoft.Json; it
// holds only the members the game calls.
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string json)
        {
            return new JSONNode(JToken.Parse(json));
        }
    }

    /// <summary>
    /// One value of a parsed document. As in SimpleJSON, a missing key or index gives a node that
    /// compares equal to null, converts to a null string and has a Count of 0, so lookups can be
    /// chained without checks.
    /// </summary>
    public class JSONNode
    {
        readonly JToken _token;

        internal JSONNode(JToken token)
        {
            _token = token;
        }

        bool IsMissing
        {
            get { return _token == null || _token.Type == JTokenType.Null; }
        }

        public JSONNode this[string key]
        {
            get
            {
                JObject obj = _token as JObject;
                return new JSONNode(obj == null ? null : obj[key]);
            }
        }

        public JSONNode this[int index]
        {
            get
            {
                JArray array = _token as JArray;
                return new JSONNode(array == null || index < 0 || index >= array.Count ? null : array[index]);
            }
        }

        public int Count
        {
            get
            {
                JContainer container = _token as JContainer;
                return container == null ? 0 : container.Count;
            }
        }

        public override string ToString()
        {
            if (IsMissing)
            {
                return string.Empty;
            }
            return _token.ToString(Newtonsoft.Json.Formatting.None);
        }

        public static implicit operator string(JSONNode node)
        {
            if (ReferenceEquals(node, null) || node.IsMissing)
            {
                return null;
            }
            JValue value = node._token as JValue;
            if (value != null)
            {
                return System.Convert.ToString(value.Value, System.Globalization.CultureInfo.InvariantCulture);
            }
            return node._token.ToString(Newtonsoft.Json.Formatting.None);
        }

        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(b, null))
            {
                return ReferenceEquals(a, null) || a.IsMissing;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return _token == null ? 0 : _token.GetHashCode();
        }
    }
}
