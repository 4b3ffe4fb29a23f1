/*
 * An empty protobuf-net contract; any data it receives stays as unknown fields in the lazily
 * created extension store.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CPvpSelectHero")]
    public class S2CPvpSelectHero : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
