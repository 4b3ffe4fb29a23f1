/*
 * A field-less protobuf-net message: encoding produces no bytes, and fields it does not know are
 * kept in the lazily created extension object.
 */
using System;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"C2SNotificationCd")]
    public class C2SNotificationCd : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
