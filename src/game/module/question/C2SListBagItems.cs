using System;
using ProtoBuf;

namespace game.module.question
{
    /// <summary>
    /// An empty client-to-server message with no fields: it encodes to zero bytes, and unknown
    /// fields read in go to the extension object.
    /// </summary>
    [Serializable, ProtoContract(Name = @"C2SListBagItems")]
    public class C2SListBagItems : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
