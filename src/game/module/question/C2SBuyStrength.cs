using System;
using ProtoBuf;

namespace game.module.question
{
    /// <summary>
    /// An empty client-to-server message: it encodes to zero bytes, and unknown fields read in go
    /// to the extension object.
    /// </summary>
    [Serializable, ProtoContract(Name = @"C2SBuyStrength")]
    public class C2SBuyStrength : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
