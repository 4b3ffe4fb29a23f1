/*
 * Protobuf message with no declared fields. Its encoded form is empty apart from any preserved
 * extension data.
 */
using System;
using ProtoBuf;

namespace game.module.guild
{
    [Serializable, ProtoContract(Name = @"C2SGuildList")]
    public class C2SGuildList : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
