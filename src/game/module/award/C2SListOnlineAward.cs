/*
 * Protobuf-net message with no fields, which serializes to an empty byte sequence; unrecognized
 * tags read in go to the extension object.
 */
using System;
using ProtoBuf;

namespace game.module.award
{
    [Serializable, ProtoContract(Name = @"C2SListOnlineAward")]
    public class C2SListOnlineAward : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
