/*
 * Defines a protobuf-net message holding a hero_template_id (field 1) and a skill_index (field 2),
 * both required integers.
 */
using System;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"C2SUpgradeHeroSkill")]
    public class C2SUpgradeHeroSkill : IExtensible
    {
        private int _hero_template_id;
        [ProtoMember(1, IsRequired = true, Name = @"hero_template_id", DataFormat = DataFormat.TwosComplement)]
        public int hero_template_id
        {
            get { return _hero_template_id; }
            set { _hero_template_id = value; }
        }
        /// <summary>
        /// This backing field sits beside its property rather than with the fields at the top.
        /// Declaration order has no effect on the wire, which follows the ProtoMember numbers.
        /// </summary>
        private int _skill_index;
        /// <summary>
        /// A skill_index of 0 is still written, as 0x10 0x00.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"skill_index", DataFormat = DataFormat.TwosComplement)]
        public int skill_index
        {
            get { return _skill_index; }
            set { _skill_index = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
