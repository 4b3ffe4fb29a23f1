/*
 * A message with no fields of its own: it encodes to zero bytes, and any unknown fields read are
 * kept in the extension object.
 */
using System;
using ProtoBuf;

namespace game.module.guild
{
    [Serializable, ProtoContract(Name = @"S2CGuildChangeRemark")]
    public class S2CGuildChangeRemark : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
