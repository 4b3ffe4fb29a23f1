/*
 * Reports a property change from a casting player's hero to a target player's hero, with the
 * amount in val, its kind in prop_type and a crit flag. All seven fields are required, so every
 * message carries each one. The ints and the enum go out as varints, and is_crit goes out as 0 or
 * 1. Compared with C2SPvpPropChange, it adds hero ids and uses different field numbers.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"C2SCraftPropChange")]
    public class C2SCraftPropChange : IExtensible
    {
        private int _target_player_id;
        private int _target_hero_id;
        private int _cast_player_id;
        private int _cast_hero_id;
        /// <summary>
        /// The enum's numeric value is written under tag 5, whose first byte is 0x28, so both sides
        /// need matching PVP_PROPERTIES values.
        /// </summary>
        private PVP_PROPERTIES _prop_type;
        /// <summary>
        /// Signed and varint-coded: a val of 150 becomes bytes 30 96 01, while any negative val
        /// takes ten bytes after the tag.
        /// </summary>
        private int _val;
        private bool _is_crit;
        [ProtoMember(1, IsRequired = true, Name = @"target_player_id", DataFormat = DataFormat.TwosComplement)]
        public int target_player_id
        {
            get { return _target_player_id; }
            set { _target_player_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"target_hero_id", DataFormat = DataFormat.TwosComplement)]
        public int target_hero_id
        {
            get { return _target_hero_id; }
            set { _target_hero_id = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"cast_player_id", DataFormat = DataFormat.TwosComplement)]
        public int cast_player_id
        {
            get { return _cast_player_id; }
            set { _cast_player_id = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"cast_hero_id", DataFormat = DataFormat.TwosComplement)]
        public int cast_hero_id
        {
            get { return _cast_hero_id; }
            set { _cast_hero_id = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"prop_type", DataFormat = DataFormat.TwosComplement)]
        public PVP_PROPERTIES prop_type
        {
            get { return _prop_type; }
            set { _prop_type = value; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"val", DataFormat = DataFormat.TwosComplement)]
        public int val
        {
            get { return _val; }
            set { _val = value; }
        }
        [ProtoMember(7, IsRequired = true, Name = @"is_crit", DataFormat = DataFormat.Default)]
        public bool is_crit
        {
            get { return _is_crit; }
            set { _is_crit = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
