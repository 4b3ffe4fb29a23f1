/*
 * Protobuf-net message carrying one required string, invite_str at tag 1, written as
 * length-prefixed UTF-8. The same field name appears at tag 1 of S2CInviteList.
 */
using System;
using ProtoBuf;

namespace game.module.award
{
    [Serializable, ProtoContract(Name = @"C2SInviteConvert")]
    public class C2SInviteConvert : IExtensible
    {
        private string _invite_str;
        [ProtoMember(1, IsRequired = true, Name = @"invite_str", DataFormat = DataFormat.Default)]
        public string invite_str
        {
            get { return _invite_str; }
            set { _invite_str = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
