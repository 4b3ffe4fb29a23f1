/*
 * Carries a new PVP_STATE, an owning player id, a skill index and a target player id as four
 * required fields of a protobuf-net message.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushPvpSwitchState")]
    public class PushPvpSwitchState : IExtensible
    {
        private PVP_STATE _newState;
        private int _own_player_id;
        private int _skill_index;
        private int _target_player_id;
        /// <summary>
        /// Unlike the other fields, newState is in camel case. The Name only affects schema output,
        /// while field number 1 is what a reader matches.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"newState", DataFormat = DataFormat.TwosComplement)]
        public PVP_STATE newState
        {
            get { return _newState; }
            set { _newState = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"own_player_id", DataFormat = DataFormat.TwosComplement)]
        public int own_player_id
        {
            get { return _own_player_id; }
            set { _own_player_id = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"skill_index", DataFormat = DataFormat.TwosComplement)]
        public int skill_index
        {
            get { return _skill_index; }
            set { _skill_index = value; }
        }
        /// <summary>
        /// Written even when it is 0, since IsRequired forces protobuf-net to emit default values.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"target_player_id", DataFormat = DataFormat.TwosComplement)]
        public int target_player_id
        {
            get { return _target_player_id; }
            set { _target_player_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
