/*
 * Protobuf-net message with no fields; it writes nothing, and any unknown fields received are held
 * by the extension object.
 */
using System;
using ProtoBuf;

namespace game.module.award
{
    [Serializable, ProtoContract(Name = @"C2SOnlineTime")]
    public class C2SOnlineTime : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
