/*
 * An empty protobuf-net message: with no members it encodes to zero bytes, and any incoming fields
 * are held in extension storage.
 */
using System;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"C2SListHeadFrame")]
    public class C2SListHeadFrame : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
