/*
 * Declares a field-less protobuf-net message. Encoding it writes no bytes unless unknown fields
 * were retained.
 */
using System;
using ProtoBuf;

namespace game.module.user
{
    [Serializable, ProtoContract(Name = @"C2SAnnouncement")]
    public class C2SAnnouncement : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
