/*
 * Defines a protobuf-net message with no fields; serialized, it is empty apart from unknown fields
 * kept through its extension object.
 */
using System;
using ProtoBuf;

namespace game.module.friend
{
    [Serializable, ProtoContract(Name = @"C2SFriendApplyList")]
    public class C2SFriendApplyList : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
