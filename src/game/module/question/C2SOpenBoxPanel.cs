/*
 * A protobuf-net message with no members, so its encoded body is empty; unknown fields read into
 * it are retained for re-encoding.
 */
using System;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"C2SOpenBoxPanel")]
    public class C2SOpenBoxPanel : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
