/*
 * Declares a protobuf-net message with no fields, so its encoded body is empty unless unknown
 * fields were kept.
 */
using System;
using ProtoBuf;

namespace game.module.task
{
    [Serializable, ProtoContract(Name = @"C2SListTask")]
    public class C2SListTask : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
