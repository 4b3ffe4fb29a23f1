/*
 * Field-less protobuf-net message that encodes to zero bytes; only unknown incoming tags are kept,
 * in the extension object.
 */
using System;
using ProtoBuf;

namespace game.module.award
{
    [Serializable, ProtoContract(Name = @"C2SInviteList")]
    public class C2SInviteList : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
