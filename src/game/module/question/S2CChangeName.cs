/*
 * A protobuf-net message without members: it encodes to nothing, and unknown fields decoded into
 * it are kept for re-encoding.
 */
using System;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"S2CChangeName")]
    public class S2CChangeName : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
