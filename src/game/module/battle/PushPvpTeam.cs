/*
 * Combines an optional BeanPvpTeamPlayer with three required ints, average_wait_time,
 * leave_player_id and type, in a protobuf-net message.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushPvpTeam")]
    public class PushPvpTeam : IExtensible
    {
        /// <summary>
        /// Null unless set. protobuf-net skips field 1 when it is null and the reader leaves it
        /// null, so this may be absent while the required ints are still written.
        /// </summary>
        private BeanPvpTeamPlayer _add_player;
        private int _average_wait_time;
        private int _leave_player_id;
        private int _type;
        [ProtoMember(1, IsRequired = false, Name = @"add_player", DataFormat = DataFormat.Default)]
        public BeanPvpTeamPlayer add_player
        {
            get { return _add_player; }
            set { _add_player = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"average_wait_time", DataFormat = DataFormat.TwosComplement)]
        public int average_wait_time
        {
            get { return _average_wait_time; }
            set { _average_wait_time = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"leave_player_id", DataFormat = DataFormat.TwosComplement)]
        public int leave_player_id
        {
            get { return _leave_player_id; }
            set { _leave_player_id = value; }
        }
        /// <summary>
        /// A plain int, not an enum, so no value range is checked when it is read.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
