/*
 * protobuf-net contract with six required fields under tags 1 to 6: a target player id, a
 * PVP_STATE value, a position on the x/z plane, a skill index and a client_delay float. Because
 * every field is marked required, protobuf-net writes each one even when it holds its default. A
 * freshly built instance therefore still sends zeros for all six.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"C2SPvpSwitchState")]
    public class C2SPvpSwitchState : IExtensible
    {
        private int _target_player_id;
        private float _new_pos_x;
        private float _new_pos_z;
        private PVP_STATE _newState;
        private int _skill_index;
        private float _client_delay;
        [ProtoMember(1, IsRequired = true, Name = @"target_player_id", DataFormat = DataFormat.TwosComplement)]
        public int target_player_id
        {
            get { return _target_player_id; }
            set { _target_player_id = value; }
        }
        /// <summary>
        /// FixedSize stores each float as four raw bytes after a one-byte tag, so new_pos_x and
        /// new_pos_z together take ten bytes whatever their values.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"new_pos_x", DataFormat = DataFormat.FixedSize)]
        public float new_pos_x
        {
            get { return _new_pos_x; }
            set { _new_pos_x = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"new_pos_z", DataFormat = DataFormat.FixedSize)]
        public float new_pos_z
        {
            get { return _new_pos_z; }
            set { _new_pos_z = value; }
        }
        /// <summary>
        /// The enum is sent as its integer value in a varint under tag 4, so renumbering PVP_STATE
        /// members changes what the other side decodes.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"newState", DataFormat = DataFormat.TwosComplement)]
        public PVP_STATE newState
        {
            get { return _newState; }
            set { _newState = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"skill_index", DataFormat = DataFormat.TwosComplement)]
        public int skill_index
        {
            get { return _skill_index; }
            set { _skill_index = value; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"client_delay", DataFormat = DataFormat.FixedSize)]
        public float client_delay
        {
            get { return _client_delay; }
            set { _client_delay = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
