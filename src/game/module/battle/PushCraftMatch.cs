/*
 * protobuf-net contract with no fields, so it encodes as zero bytes apart from any unknown fields
 * kept through IExtensible.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushCraftMatch")]
    public class PushCraftMatch : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
