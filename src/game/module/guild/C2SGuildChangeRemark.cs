/*
 * Fieldless protobuf message. Serializing it writes no bytes unless extension data was captured on
 * an earlier read.
 */
using System;
using ProtoBuf;

namespace game.module.guild
{
    [Serializable, ProtoContract(Name = @"C2SGuildChangeRemark")]
    public class C2SGuildChangeRemark : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
