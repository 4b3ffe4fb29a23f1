/*
 * A protobuf-net message with no fields; its extension object keeps any unknown tags it receives,
 * so they are written back on encode.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CDismissPvpTeam")]
    public class S2CDismissPvpTeam : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
