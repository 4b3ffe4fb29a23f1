/*
 * Defines a protobuf-net message with no fields of its own, so it serializes to an empty byte
 * sequence apart from any retained unknown fields.
 */
using System;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"C2SRuneCombineRate")]
    public class C2SRuneCombineRate : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
