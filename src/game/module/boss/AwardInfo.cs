/*
 * A protobuf-net message holding one award id and its count as two required ints. The tags and
 * formats match SweepAward field for field, so the encoded bytes of the two types are
 * interchangeable.
 */
using System;
using ProtoBuf;

namespace game.module.boss
{
    [Serializable, ProtoContract(Name = @"AwardInfo")]
    public class AwardInfo : IExtensible
    {
        private int _award_cnt;
        private int _award_id;
        /// <summary>
        /// Both fields are required, so they are written even when 0; tag 1 is the count and tag 2
        /// is the id, not the other way round.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"award_cnt", DataFormat = DataFormat.TwosComplement)]
        public int award_cnt
        {
            get { return _award_cnt; }
            set { _award_cnt = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"award_id", DataFormat = DataFormat.TwosComplement)]
        public int award_id
        {
            get { return _award_id; }
            set { _award_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
