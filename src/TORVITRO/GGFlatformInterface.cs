/*
 * Enums and result structs for a platform login layer. The enums list token, platform, environment
 * and share kinds. The structs hold user info and the results of login, friend ID and share
 * requests.
 */
using System.Collections.Generic;

namespace TORVITRO
{
    public enum eTokenType
    {
        eToken_BT_Access = 1,
        eToken_BT_Refresh = 2,
    }

    public enum ePlatform
    {
        ePlatform_None = 0,
        ePlatform_GC = 1,
        ePlatform_BT = 2,
        ePlatform_FB = 3,
        ePlatform_Guest = 4,        
    }

    public enum eEnvironment
    {
        eEnvironment_Sandbox = 0,
        eEnvironment_Production = 1,
    }

    public enum eShareOption
    {
        eShare_to_chat = 1,
        eShare_to_buzz = 2,
    }

    public struct UserInfo
    {
        public string openID;
        public string nickName;
        public string iconURL;
        public int gender;
    };

    public struct TokenRet
    {
        public int type;
        public string value;
        public long expriration;
    }

    /// <summary>
    /// platform and flag are plain ints, so cast an ePlatform value to compare:
    /// (int)ePlatform.ePlatform_BT is 2. In default(LoginRet) the token list is null, so check it
    /// before iterating.
    /// </summary>
    public struct LoginRet
    {
        public int flag;
        public int platform;
        public string openID;
        public List<TokenRet> token;
    }

    public struct FriendIDsRet
    {
        public int platform;
        public int flag;
        public string[] ids;
    }

    public struct ShareRet
    {
        public int platform;
        public int flag;
        public string dec;
    }
}
