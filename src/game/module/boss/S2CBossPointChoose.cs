/*
 * A protobuf-net message with two required ids, a required int sweepCnt and two reward lists.
 * sweepAward is a flat list of id and count pairs, while each WarAward groups its own AwardInfo
 * list, giving one more level of nesting. Both lists are get-only and filled by appending on
 * decode.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.boss
{
    [Serializable, ProtoContract(Name = @"S2CBossPointChoose")]
    public class S2CBossPointChoose : IExtensible
    {
        private int _boss_id;
        private int _point_id;
        /// <summary>
        /// Each element is a SweepAward nested message with the count under tag 1 and the id under
        /// tag 2.
        /// </summary>
        private readonly List<SweepAward> _sweepAward = new List<SweepAward>();
        private int _sweepCnt;
        private readonly List<WarAward> _warAward = new List<WarAward>();
        [ProtoMember(1, IsRequired = true, Name = @"boss_id", DataFormat = DataFormat.TwosComplement)]
        public int boss_id
        {
            get { return _boss_id; }
            set { _boss_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"point_id", DataFormat = DataFormat.TwosComplement)]
        public int point_id
        {
            get { return _point_id; }
            set { _point_id = value; }
        }
        [ProtoMember(3, Name = @"sweepAward", DataFormat = DataFormat.Default)]
        public List<SweepAward> sweepAward
        {
            get { return _sweepAward; }
        }
        /// <summary>
        /// Required, so 0 is written explicitly.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"sweepCnt", DataFormat = DataFormat.TwosComplement)]
        public int sweepCnt
        {
            get { return _sweepCnt; }
            set { _sweepCnt = value; }
        }
        /// <summary>
        /// Two levels of nesting: each WarAward is length-prefixed and holds its own
        /// length-prefixed AwardInfo entries.
        /// </summary>
        [ProtoMember(5, Name = @"warAward", DataFormat = DataFormat.Default)]
        public List<WarAward> warAward
        {
            get { return _warAward; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
