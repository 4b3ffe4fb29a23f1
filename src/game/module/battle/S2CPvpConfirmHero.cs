/*
 * A field-less protobuf-net contract whose encoded body is empty apart from any unknown fields
 * kept in its extension object.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CPvpConfirmHero")]
    public class S2CPvpConfirmHero : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
