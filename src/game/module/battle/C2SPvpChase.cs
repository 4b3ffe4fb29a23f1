/*
 * Sends the sender's new position in new_pos_x and new_pos_z, the chased player in
 * target_player_id, and a point in target_x and target_z. All five fields are required. Each float
 * takes a tag byte plus four fixed bytes, and the id takes a varint. A message with a small id is
 * therefore at least 22 bytes.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    /// <summary>
    /// target_x and target_z are floats, as in C2SSyncPosition; PvpNet sends 0 for both.
    /// </summary>
    [Serializable, ProtoContract(Name = @"C2SPvpChase")]
    public class C2SPvpChase : IExtensible
    {
        private float _new_pos_x;
        private float _new_pos_z;
        /// <summary>
        /// Field 3 sits between the two float pairs. Its tag byte 0x18 marks a varint, while 0x0D,
        /// 0x15, 0x25 and 0x2D mark the fixed floats.
        /// </summary>
        private int _target_player_id;
        private float _target_x;
        private float _target_z;
        [ProtoMember(1, IsRequired = true, Name = @"new_pos_x", DataFormat = DataFormat.FixedSize)]
        public float new_pos_x
        {
            get { return _new_pos_x; }
            set { _new_pos_x = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"new_pos_z", DataFormat = DataFormat.FixedSize)]
        public float new_pos_z
        {
            get { return _new_pos_z; }
            set { _new_pos_z = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"target_player_id", DataFormat = DataFormat.TwosComplement)]
        public int target_player_id
        {
            get { return _target_player_id; }
            set { _target_player_id = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"target_x", DataFormat = DataFormat.FixedSize)]
        public float target_x
        {
            get { return _target_x; }
            set { _target_x = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"target_z", DataFormat = DataFormat.FixedSize)]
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
