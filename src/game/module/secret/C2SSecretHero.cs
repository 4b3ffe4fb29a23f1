/*
 * Declares a protobuf-net message with no fields, so its encoding is empty apart from any unknown
 * fields retained on decode.
 */
using System;
using ProtoBuf;

namespace game.module.secret
{
    [Serializable, ProtoContract(Name = @"C2SSecretHero")]
    public class C2SSecretHero : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
