/*
 * Defines a protobuf-net message of four required integers: hero_template_id, skill_index,
 * skill_level and skill_point, numbered 1 to 4. Its first two fields match C2SUpgradeHeroSkill in
 * name, number and encoding.
 */
using System;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"S2CUpgradeHeroSkill")]
    public class S2CUpgradeHeroSkill : IExtensible
    {
        private int _hero_template_id;
        private int _skill_index;
        private int _skill_level;
        private int _skill_point;
        [ProtoMember(1, IsRequired = true, Name = @"hero_template_id", DataFormat = DataFormat.TwosComplement)]
        public int hero_template_id
        {
            get { return _hero_template_id; }
            set { _hero_template_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"skill_index", DataFormat = DataFormat.TwosComplement)]
        public int skill_index
        {
            get { return _skill_index; }
            set { _skill_index = value; }
        }
        /// <summary>
        /// With skill_index 1 and skill_level 4, fields 2 and 3 encode as 0x10 0x01 0x18 0x04.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"skill_level", DataFormat = DataFormat.TwosComplement)]
        public int skill_level
        {
            get { return _skill_level; }
            set { _skill_level = value; }
        }
        /// <summary>
        /// Field 4 uses key 0x20, and a skill_point of 0 is still written as 0x20 0x00.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"skill_point", DataFormat = DataFormat.TwosComplement)]
        public int skill_point
        {
            get { return _skill_point; }
            set { _skill_point = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
