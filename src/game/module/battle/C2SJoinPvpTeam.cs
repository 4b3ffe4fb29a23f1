/*
 * Picks a team by team_id, a required varint field 1, so the message is 08 followed by the id's
 * varint; for team 42 that is 08 2A.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"C2SJoinPvpTeam")]
    public class C2SJoinPvpTeam : IExtensible
    {
        private int _team_id;
        [ProtoMember(1, IsRequired = true, Name = @"team_id", DataFormat = DataFormat.TwosComplement)]
        public int team_id
        {
            get { return _team_id; }
            set { _team_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
