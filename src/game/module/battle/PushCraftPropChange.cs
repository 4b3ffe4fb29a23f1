/*
 * Defines a protobuf-net message with six required fields: a caster hero id, a target hero id, a
 * PVP_PROPERTIES value, an int value and two flags. IsRequired makes protobuf-net write every
 * field even when it holds its default, such as 0 or false. Fields that the reader does not know
 * are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushCraftPropChange")]
    public class PushCraftPropChange : IExtensible
    {
        private int _cast_hero_id;
        private bool _is_crit;
        private PVP_PROPERTIES _prop_type;
        private bool _show_tip;
        private int _target_hero_id;
        private int _val;
        /// <summary>
        /// Field numbers 1 to 6, not property names, identify each value on the wire, so
        /// renumbering a member breaks any peer that reads this message. Under TwosComplement an
        /// int is written as a plain varint, so a negative id takes ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"cast_hero_id", DataFormat = DataFormat.TwosComplement)]
        public int cast_hero_id
        {
            get { return _cast_hero_id; }
            set { _cast_hero_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"is_crit", DataFormat = DataFormat.Default)]
        public bool is_crit
        {
            get { return _is_crit; }
            set { _is_crit = value; }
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
        [ProtoMember(5, IsRequired = true, Name = @"target_hero_id", DataFormat = DataFormat.TwosComplement)]
        public int target_hero_id
        {
            get { return _target_hero_id; }
            set { _target_hero_id = value; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"val", DataFormat = DataFormat.TwosComplement)]
        public int val
        {
            get { return _val; }
            set { _val = value; }
        }
        /// <summary>
        /// Stays null until protobuf-net calls GetExtensionObject with createIfMissing set, which
        /// happens when it reads a field number this class does not declare.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
