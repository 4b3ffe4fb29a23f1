/*
 * A protobuf-net message with no fields of its own. It encodes to zero bytes and keeps any unknown
 * fields in its extension object.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CArenaChangeTeam")]
    public class S2CArenaChangeTeam : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
