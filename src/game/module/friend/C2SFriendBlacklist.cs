/*
 * Protobuf message with no fields of its own, so it serializes to zero bytes unless extension data
 * was captured earlier.
 */
using System;
using ProtoBuf;

namespace game.module.friend
{
    [Serializable, ProtoContract(Name = @"C2SFriendBlacklist")]
    public class C2SFriendBlacklist : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
