/*
 * Holds string key constants and two shapes of friend-info result, each with platform and flag
 * integers plus UserInfo entries.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TORVITRO
{
    /// <summary>
    /// Each constant's value is the same text as its field name.
    /// </summary>
    public class TALNORELStringKey
    {
        public static readonly string flag = "flag";
        public static readonly string platform = "platform";
        public static readonly string openID = "openID";
        public static readonly string token = "token";
        public static readonly string type = "type";
        public static readonly string value = "value";
        public static readonly string expiration = "expiration";
        public static readonly string ids = "ids";
        public static readonly string dec = "dec";
        public static readonly string info = "info";
        public static readonly string nickName = "nickName";
        public static readonly string iconURL = "iconURL";
        public static readonly string gender = "gender";
    }

    public class FriendsInfoRet
    {
        public int platform = 0;
        public int flag = 0;
		/// <summary>
		/// Starts as an empty dictionary rather than null.
		/// </summary>
		public Dictionary<string, UserInfo> info = new Dictionary<string, UserInfo>();
    }

    public class FriendsInfoRetJsonData
    {
        public int platform = 0;
        public int flag = 0;
        /// <summary>
        /// Unlike the dictionary above, this array has no initializer and is null until assigned.
        /// </summary>
        public UserInfo[] info;
    }
}
