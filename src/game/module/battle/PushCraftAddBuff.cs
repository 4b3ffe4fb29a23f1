/*
 * protobuf-net contract with the same six-field layout as PushAddBuff under tags 1 to 6. It uses
 * attackee_hero_id and attacker_hero_id in place of the plain ids.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushCraftAddBuff")]
    public class PushCraftAddBuff : IExtensible
    {
        /// <summary>
        /// Because tags and wire types line up with PushAddBuff, bytes of one decode as the other;
        /// only the member names differ.
        /// </summary>
        private int _attackee_hero_id;
        private int _attacker_hero_id;
        private PVP_BUFF_TYPE _buff_type;
        private int _hurt_val;
        private int _skill_id;
        private int _skill_level;
        [ProtoMember(1, IsRequired = true, Name = @"attackee_hero_id", DataFormat = DataFormat.TwosComplement)]
        public int attackee_hero_id
        {
            get { return _attackee_hero_id; }
            set { _attackee_hero_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"attacker_hero_id", DataFormat = DataFormat.TwosComplement)]
        public int attacker_hero_id
        {
            get { return _attacker_hero_id; }
            set { _attacker_hero_id = value; }
        }
        /// <summary>
        /// buff_type uses PVP_BUFF_TYPE, the same enum as PushAddBuff, written as a varint under
        /// tag 3.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"buff_type", DataFormat = DataFormat.TwosComplement)]
        public PVP_BUFF_TYPE buff_type
        {
            get { return _buff_type; }
            set { _buff_type = value; }
        }
        /// <summary>
        /// hurt_val is signed, and a negative value takes ten bytes because it is not zig-zag
        /// encoded.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"hurt_val", DataFormat = DataFormat.TwosComplement)]
        public int hurt_val
        {
            get { return _hurt_val; }
            set { _hurt_val = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"skill_id", DataFormat = DataFormat.TwosComplement)]
        public int skill_id
        {
            get { return _skill_id; }
            set { _skill_id = value; }
        }
        /// <summary>
        /// All six fields are required, so zero hurt values or levels are written rather than
        /// omitted.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"skill_level", DataFormat = DataFormat.TwosComplement)]
        public int skill_level
        {
            get { return _skill_level; }
            set { _skill_level = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
