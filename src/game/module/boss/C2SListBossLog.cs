/*
 * A protobuf-net message with no fields; only unknown tags, if any arrive, are kept in its
 * extension object.
 */
using System;
using ProtoBuf;

namespace game.module.boss
{
    [Serializable, ProtoContract(Name = @"C2SListBossLog")]
    public class C2SListBossLog : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
