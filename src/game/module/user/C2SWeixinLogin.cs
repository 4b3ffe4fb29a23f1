/*
 * Carries two strings from client to server, open_id at tag 1 and access_token at tag 2, the same
 * layout as C2SQQLogin. Both fields are required, so they are written even when they hold a
 * default.
 */
using System;
using ProtoBuf;

namespace game.module.user
{
    [Serializable, ProtoContract(Name = @"C2SWeixinLogin")]
    public class C2SWeixinLogin : IExtensible
    {
        private string _open_id;
        private string _access_token;
        [ProtoMember(1, IsRequired = true, Name = @"open_id", DataFormat = DataFormat.Default)]
        public string open_id
        {
            get { return _open_id; }
            set { _open_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"access_token", DataFormat = DataFormat.Default)]
        public string access_token
        {
            get { return _access_token; }
            set { _access_token = value; }
        }
        /// <summary>
        /// Keeps fields read with unknown tags, created only when first needed, so they are not
        /// lost if the message is passed on.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
