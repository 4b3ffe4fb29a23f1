/*
 * Declares a field-less protobuf-net message. It encodes to zero bytes unless its extension object
 * holds unknown fields.
 */
using System;
using ProtoBuf;

namespace game.module.secret
{
    [Serializable, ProtoContract(Name = @"C2SListSecret")]
    public class C2SListSecret : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
