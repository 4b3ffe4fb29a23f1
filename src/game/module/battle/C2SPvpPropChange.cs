/*
 * Reports a property change from cast_player_id to target_player_id, with the PVP_PROPERTIES kind
 * in prop_type, the amount in val and an is_crit flag. All five fields are required and always
 * written. Field numbers differ from C2SCraftPropChange, where val is 6 and prop_type is 5, so the
 * two layouts cannot stand in for each other.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"C2SPvpPropChange")]
    public class C2SPvpPropChange : IExtensible
    {
        /// <summary>
        /// The target is field 1 and the caster comes last as field 5. For caster 3, target 4, val
        /// 20 and no crit, the bytes are 08 04 10 14, then 18 with the prop_type varint, then 20 00
        /// 28 03.
        /// </summary>
        private int _target_player_id;
        private int _val;
        private PVP_PROPERTIES _prop_type;
        private bool _is_crit;
        private int _cast_player_id;
        [ProtoMember(1, IsRequired = true, Name = @"target_player_id", DataFormat = DataFormat.TwosComplement)]
        public int target_player_id
        {
            get { return _target_player_id; }
            set { _target_player_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"val", DataFormat = DataFormat.TwosComplement)]
        public int val
        {
            get { return _val; }
            set { _val = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"prop_type", DataFormat = DataFormat.TwosComplement)]
        public PVP_PROPERTIES prop_type
        {
            get { return _prop_type; }
            set { _prop_type = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"is_crit", DataFormat = DataFormat.Default)]
        public bool is_crit
        {
            get { return _is_crit; }
            set { _is_crit = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"cast_player_id", DataFormat = DataFormat.TwosComplement)]
        public int cast_player_id
        {
            get { return _cast_player_id; }
            set { _cast_player_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
