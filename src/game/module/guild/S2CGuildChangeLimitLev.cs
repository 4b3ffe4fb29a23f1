/*
 * An empty server-to-client message: it encodes to zero bytes, and any unknown fields read go to
 * the extension object.
 */
using System;
using ProtoBuf;

namespace game.module.guild
{
    [Serializable, ProtoContract(Name = @"S2CGuildChangeLimitLev")]
    public class S2CGuildChangeLimitLev : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
