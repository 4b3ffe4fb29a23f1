/*
 * A protobuf-net message pairing a required team id with an optional nested team-player message,
 * in the same field layout as S2CJoinPvpTeam.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CCreatePvpTeam")]
    public class S2CCreatePvpTeam : IExtensible
    {
        private int _team_id;
        private BeanPvpTeamPlayer _team_member;
        /// <summary>
        /// IsRequired makes protobuf-net write team_id even when it is 0, instead of skipping the
        /// default value.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"team_id", DataFormat = DataFormat.TwosComplement)]
        public int team_id
        {
            get { return _team_id; }
            set { _team_id = value; }
        }
        /// <summary>
        /// Optional: a null team_member is left out of the output, and a message without tag 2
        /// decodes with this property still null.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"team_member", DataFormat = DataFormat.Default)]
        public BeanPvpTeamPlayer team_member
        {
            get { return _team_member; }
            set { _team_member = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
