/*
 * A protobuf-net message with no fields. Its body is empty on the wire, and unrecognised fields
 * decoded into it survive in extension storage.
 */
using System;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"C2SNewGuideAdvance")]
    public class C2SNewGuideAdvance : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
