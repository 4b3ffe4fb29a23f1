/*
 * Has no fields, so it serializes to an empty body; only the message type reaches the receiver,
 * plus any unknown fields kept by the extension object.
 */
using System;
using ProtoBuf;

namespace lion.netty4.proto
{
    [Serializable, ProtoContract(Name = @"S2CDummy")]
    public class S2CDummy : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
