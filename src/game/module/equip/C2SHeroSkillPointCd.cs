/*
 * Defines a protobuf-net message with no fields, so an instance serializes to zero bytes unless
 * unknown fields were captured in its extension object.
 */
using System;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"C2SHeroSkillPointCd")]
    public class C2SHeroSkillPointCd : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
