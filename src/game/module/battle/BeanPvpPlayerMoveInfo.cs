/*
 * Protobuf-net message for one player's hp, sp, speed_up and a list of start_position floats,
 * keyed by player_id.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"BeanPvpPlayerMoveInfo")]
    public class BeanPvpPlayerMoveInfo : IExtensible
    {
        private int _hp;
        private int _player_id;
        private int _sp;
        /// <summary>
        /// speed_up is FixedSize: the float always takes four bytes plus its tag.
        /// </summary>
        private float _speed_up;
        /// <summary>
        /// Created here and get-only, so reading fills this list; unpacked and fixed-size, each
        /// float is its own tagged four-byte entry, and nothing here limits how many it holds.
        /// </summary>
        private readonly List<float> _start_position = new List<float>();
        /// <summary>
        /// hp and sp are required plain varints, written even at 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"hp", DataFormat = DataFormat.TwosComplement)]
        public int hp
        {
            get { return _hp; }
            set { _hp = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"player_id", DataFormat = DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"sp", DataFormat = DataFormat.TwosComplement)]
        public int sp
        {
            get { return _sp; }
            set { _sp = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"speed_up", DataFormat = DataFormat.FixedSize)]
        public float speed_up
        {
            get { return _speed_up; }
            set { _speed_up = value; }
        }
        [ProtoMember(5, Name = @"start_position", DataFormat = DataFormat.FixedSize)]
        public List<float> start_position
        {
            get { return _start_position; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
