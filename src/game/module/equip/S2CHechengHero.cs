/*
 * Defines a protobuf-net message with no fields; it encodes as an empty payload except for any
 * unknown fields kept in its extension object.
 */
using System;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"S2CHechengHero")]
    public class S2CHechengHero : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
