/*
 * Holds a player id, a PVP_PROPERTIES value, an int value and two flags as five required
 * protobuf-net fields. It has the same members as PushCraftPropChange, except that one player_id
 * replaces that type's caster and target hero ids. The field numbers differ too: is_crit is 1 here
 * but 2 there, and val is 5 here but 6 there.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushPvpPropChange")]
    public class PushPvpPropChange : IExtensible
    {
        private bool _is_crit;
        private int _player_id;
        private PVP_PROPERTIES _prop_type;
        private bool _show_tip;
        private int _val;
        [ProtoMember(1, IsRequired = true, Name = @"is_crit", DataFormat = DataFormat.Default)]
        public bool is_crit
        {
            get { return _is_crit; }
            set { _is_crit = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"player_id", DataFormat = DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"prop_type", DataFormat = DataFormat.TwosComplement)]
        public PVP_PROPERTIES prop_type
        {
            get { return _prop_type; }
            set { _prop_type = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"show_tip", DataFormat = DataFormat.Default)]
        public bool show_tip
        {
            get { return _show_tip; }
            set { _show_tip = value; }
        }
        /// <summary>
        /// val is field 5. A negative value still encodes, but as a ten-byte varint under
        /// TwosComplement.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"val", DataFormat = DataFormat.TwosComplement)]
        public int val
        {
            get { return _val; }
            set { _val = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
