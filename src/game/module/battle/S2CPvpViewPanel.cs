/*
 * A protobuf-net message combining a required float punish time, a repeated list of rank items and
 * a required int score. The rank list has no setter and is filled in place on decode, while the
 * two scalars are always written even when zero.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CPvpViewPanel")]
    public class S2CPvpViewPanel : IExtensible
    {
        private float _punish_left_time;
        private readonly List<BeanPvpRankItem> _rank_item = new List<BeanPvpRankItem>();
        private int _score;
        /// <summary>
        /// FixedSize puts the float on the wire as four bytes with the 32-bit wire type.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"punish_left_time", DataFormat = DataFormat.FixedSize)]
        public float punish_left_time
        {
            get { return _punish_left_time; }
            set { _punish_left_time = value; }
        }
        /// <summary>
        /// Each rank item is encoded as its own length-prefixed nested message; an empty list
        /// writes no tag 2 at all.
        /// </summary>
        [ProtoMember(2, Name = @"rank_item", DataFormat = DataFormat.Default)]
        public List<BeanPvpRankItem> rank_item
        {
            get { return _rank_item; }
        }
        /// <summary>
        /// Required, so a score of 0 is still encoded; negative scores take ten bytes as a varint.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"score", DataFormat = DataFormat.TwosComplement)]
        public int score
        {
            get { return _score; }
            set { _score = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
