/*
 * Has no fields, so it serializes to an empty body and only its message type tells the receiver
 * what is asked; the extension object keeps any unknown fields that arrive.
 */
using System;
using ProtoBuf;

namespace game.module.user
{
    [Serializable, ProtoContract(Name = @"C2SServerList")]
    public class C2SServerList : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
