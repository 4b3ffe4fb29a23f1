/*
 * Empty protobuf-net message: it has no members, so it encodes to zero bytes and keeps only
 * unknown tags in its extension object.
 */
using System;
using ProtoBuf;

namespace game.module.award
{
    [Serializable, ProtoContract(Name = @"C2SListSign")]
    public class C2SListSign : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
