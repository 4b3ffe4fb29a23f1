/*
 * A protobuf-net message declaring no members; unknown incoming fields survive a round trip
 * through the lazily created extension object.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CPVPTeamInviteFriend")]
    public class S2CPVPTeamInviteFriend : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
