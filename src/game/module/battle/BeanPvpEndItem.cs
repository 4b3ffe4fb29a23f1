/*
 * Protobuf-net message of five ints for one player's result: damage_sum, die_num, kill_num,
 * player_id and score_change, under tags 1 to 5 in that order.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"BeanPvpEndItem")]
    public class BeanPvpEndItem : IExtensible
    {
        private int _damage_sum;
        private int _die_num;
        private int _kill_num;
        private int _player_id;
        /// <summary>
        /// All five fields are required plain varints, so each is written even at 0, and a negative
        /// value in any of them takes ten bytes, since TwosComplement is not zigzag-encoded.
        /// </summary>
        private int _score_change;
        [ProtoMember(1, IsRequired = true, Name = @"damage_sum", DataFormat = DataFormat.TwosComplement)]
        public int damage_sum
        {
            get { return _damage_sum; }
            set { _damage_sum = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"die_num", DataFormat = DataFormat.TwosComplement)]
        public int die_num
        {
            get { return _die_num; }
            set { _die_num = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"kill_num", DataFormat = DataFormat.TwosComplement)]
        public int kill_num
        {
            get { return _kill_num; }
            set { _kill_num = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"player_id", DataFormat = DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        /// <summary>
        /// Tag 5 is the last; a new field needs a fresh tag, as reusing 1 to 5 would misread
        /// messages written with the old meaning.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"score_change", DataFormat = DataFormat.TwosComplement)]
        public int score_change
        {
            get { return _score_change; }
            set { _score_change = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
