/*
 * Field-less protobuf-net message that serializes to zero bytes; any unknown tags read in are kept
 * in the extension object.
 */
using System;
using ProtoBuf;

namespace game.module.activity
{
    [Serializable, ProtoContract(Name = @"C2SActivityAnswerGetTotalAward")]
    public class C2SActivityAnswerGetTotalAward : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
