/*
 * A protobuf-net message with no fields of its own, so it encodes to zero bytes and keeps any
 * unknown fields in its extension object.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CBeginMatch")]
    public class S2CBeginMatch : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
