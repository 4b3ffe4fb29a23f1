/*
 * Carries two required strings from client to server: access_token at tag 1 and user_id at tag 2.
 * The token takes tag 1 here, unlike the other login requests, and both sides must agree on tag
 * numbers, not on position.
 */
using System;
using ProtoBuf;

namespace game.module.user
{
    [Serializable, ProtoContract(Name = @"C2SZyLogin")]
    public class C2SZyLogin : IExtensible
    {
        private string _access_token;
        private string _user_id;
        [ProtoMember(1, IsRequired = true, Name = @"access_token", DataFormat = DataFormat.Default)]
        public string access_token
        {
            get { return _access_token; }
            set { _access_token = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"user_id", DataFormat = DataFormat.Default)]
        public string user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
