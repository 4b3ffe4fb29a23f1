/*
 * Sends a player id, a moving flag and a target point given by x and z floats, as four required
 * protobuf-net fields.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushUpdatePlayerPosition")]
    public class PushUpdatePlayerPosition : IExtensible
    {
        /// <summary>
        /// Written even when false, because IsRequired makes protobuf-net emit default values.
        /// </summary>
        private bool _is_move;
        private int _player_id;
        private float _target_x;
        private float _target_z;
        [ProtoMember(1, IsRequired = true, Name = @"is_move", DataFormat = DataFormat.Default)]
        public bool is_move
        {
            get { return _is_move; }
            set { _is_move = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"player_id", DataFormat = DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        /// <summary>
        /// Both coordinates use FixedSize, four bytes each on the wire. The message has no y
        /// coordinate.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"target_x", DataFormat = DataFormat.FixedSize)]
        public float target_x
        {
            get { return _target_x; }
            set { _target_x = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"target_z", DataFormat = DataFormat.FixedSize)]
        public float target_z
        {
            get { return _target_z; }
            set { _target_z = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
