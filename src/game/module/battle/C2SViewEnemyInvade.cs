/*
 * protobuf-net contract with no fields of its own, so it serializes to zero bytes unless unknown
 * fields were kept through IExtensible.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"C2SViewEnemyInvade")]
    public class C2SViewEnemyInvade : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
