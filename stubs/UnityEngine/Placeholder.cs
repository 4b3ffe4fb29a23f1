// placeholder
namespace UnityEngine { }
