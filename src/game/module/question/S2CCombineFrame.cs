/*
 * A protobuf-net message with no data members. Its encoded form is empty, and fields it does not
 * declare are preserved in extension storage.
 */
using System;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"S2CCombineFrame")]
    public class S2CCombineFrame : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
