/*
 * An empty protobuf-net request contract; any unknown fields it receives are preserved in the
 * lazily created extension store.
 */
using System;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"C2SBuySkillPoint")]
    public class C2SBuySkillPoint : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
