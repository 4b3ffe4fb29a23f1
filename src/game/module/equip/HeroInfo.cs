/*
 * Defines a protobuf-net message holding a hero's full state: eight required integers and four
 * repeated fields, numbered 1 to 12 in alphabetical order of their names. HeroEquipInfo and
 * RuneInfoBean entries are nested as embedded messages, while rune_open_id and skill_level are
 * plain integer lists. S2CAddHero, S2CHeroAdvance, S2CHeroEvolution and S2CPutUpEquip each carry
 * one instance, and S2CListHero carries a list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"HeroInfo")]
    public class HeroInfo : IExtensible
    {
        private int _advance_grade;
        /// <summary>
        /// Each collection is readonly and created with the object, so it is never null. Merging a
        /// second stream into the same instance adds to the existing entries rather than replacing
        /// them.
        /// </summary>
        private readonly List<HeroEquipInfo> _equip_info = new List<HeroEquipInfo>();
        private int _evolution_grade;
        private int _favor_level;
        private int _favor_level_exp;
        private int _id;
        private int _level;
        private int _level_exp;
        private readonly List<RuneInfoBean> _rune_info_bean = new List<RuneInfoBean>();
        private readonly List<int> _rune_open_id = new List<int>();
        private readonly List<int> _skill_level = new List<int>();
        private int _template_id;
        [ProtoMember(1, IsRequired = true, Name = @"advance_grade", DataFormat = DataFormat.TwosComplement)]
        public int advance_grade
        {
            get { return _advance_grade; }
            set { _advance_grade = value; }
        }
        /// <summary>
        /// Each HeroEquipInfo is written as key 0x12, a length, then its three fields.
        /// </summary>
        [ProtoMember(2, Name = @"equip_info", DataFormat = DataFormat.Default)]
        public List<HeroEquipInfo> equip_info
        {
            get { return _equip_info; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"evolution_grade", DataFormat = DataFormat.TwosComplement)]
        public int evolution_grade
        {
            get { return _evolution_grade; }
            set { _evolution_grade = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"favor_level", DataFormat = DataFormat.TwosComplement)]
        public int favor_level
        {
            get { return _favor_level; }
            set { _favor_level = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"favor_level_exp", DataFormat = DataFormat.TwosComplement)]
        public int favor_level_exp
        {
            get { return _favor_level_exp; }
            set { _favor_level_exp = value; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        [ProtoMember(7, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        [ProtoMember(8, IsRequired = true, Name = @"level_exp", DataFormat = DataFormat.TwosComplement)]
        public int level_exp
        {
            get { return _level_exp; }
            set { _level_exp = value; }
        }
        /// <summary>
        /// Field 9 entries use key 0x4A, followed by the embedded RuneInfoBean's length and bytes.
        /// </summary>
        [ProtoMember(9, Name = @"rune_info_bean", DataFormat = DataFormat.Default)]
        public List<RuneInfoBean> rune_info_bean
        {
            get { return _rune_info_bean; }
        }
        /// <summary>
        /// Non-packed repeated int: ids 3 and 5 encode as 0x50 0x03 0x50 0x05, and an empty list
        /// writes nothing.
        /// </summary>
        [ProtoMember(10, Name = @"rune_open_id", DataFormat = DataFormat.TwosComplement)]
        public List<int> rune_open_id
        {
            get { return _rune_open_id; }
        }
        /// <summary>
        /// Each entry carries its own 0x58 key, and entries keep their order on the wire, so a
        /// value's index in the list survives a round trip.
        /// </summary>
        [ProtoMember(11, Name = @"skill_level", DataFormat = DataFormat.TwosComplement)]
        public List<int> skill_level
        {
            get { return _skill_level; }
        }
        /// <summary>
        /// Field 12 is the highest number here; its key takes one byte (0x60), as do the keys of
        /// all fields up to 15.
        /// </summary>
        [ProtoMember(12, IsRequired = true, Name = @"template_id", DataFormat = DataFormat.TwosComplement)]
        public int template_id
        {
            get { return _template_id; }
            set { _template_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
