/*
 * Defines a protobuf-net message of three required integers, skill_point, sum_point_time and
 * today_buy_count, numbered 1 to 3 exactly as in S2CBuySkillPoint. C2SHeroSkillPointCd, the
 * message with the matching name, has no fields.
 */
using System;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"S2CHeroSkillPointCd")]
    public class S2CHeroSkillPointCd : IExtensible
    {
        private int _skill_point;
        private int _sum_point_time;
        private int _today_buy_count;
        [ProtoMember(1, IsRequired = true, Name = @"skill_point", DataFormat = DataFormat.TwosComplement)]
        public int skill_point
        {
            get { return _skill_point; }
            set { _skill_point = value; }
        }
        /// <summary>
        /// A plain signed varint: a value of 3600 takes two bytes after its 0x10 key, 0x90 0x1C.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"sum_point_time", DataFormat = DataFormat.TwosComplement)]
        public int sum_point_time
        {
            get { return _sum_point_time; }
            set { _sum_point_time = value; }
        }
        /// <summary>
        /// Written even when zero, as 0x18 0x00.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"today_buy_count", DataFormat = DataFormat.TwosComplement)]
        public int today_buy_count
        {
            get { return _today_buy_count; }
            set { _today_buy_count = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
