/*
 * Pairs a repeated future_hero_id list with three *_elapse_time ints and three today_free_*_count
 * ints in one protobuf-net message. The list is reached only through a getter over a readonly
 * instance. Callers fill it with Add, and decoding into an existing instance appends to it. The
 * six ints are required varints, so they are written even when zero.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"S2COpenBoxPanel")]
    public class S2COpenBoxPanel : IExtensible
    {
        /// <summary>
        /// Created once and never replaced. An empty list writes no field 1 bytes at all, and the
        /// decoded object then keeps its own empty list.
        /// </summary>
        private readonly List<int> _future_hero_id = new List<int>();
        private int _gold_elapse_time;
        private int _normal_elapse_time;
        private int _special_elapse_time;
        private int _today_free_gold_count;
        private int _today_free_normal_count;
        private int _today_free_special_count;
        /// <summary>
        /// Not packed, so each id is written as its own 0x08 tag plus a varint. For example, ids 5
        /// and 300 take 2 and 3 bytes, 5 bytes in total.
        /// </summary>
        [ProtoMember(1, Name = @"future_hero_id", DataFormat = DataFormat.TwosComplement)]
        public List<int> future_hero_id
        {
            get { return _future_hero_id; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"gold_elapse_time", DataFormat = DataFormat.TwosComplement)]
        public int gold_elapse_time
        {
            get { return _gold_elapse_time; }
            set { _gold_elapse_time = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"normal_elapse_time", DataFormat = DataFormat.TwosComplement)]
        public int normal_elapse_time
        {
            get { return _normal_elapse_time; }
            set { _normal_elapse_time = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"special_elapse_time", DataFormat = DataFormat.TwosComplement)]
        public int special_elapse_time
        {
            get { return _special_elapse_time; }
            set { _special_elapse_time = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"today_free_gold_count", DataFormat = DataFormat.TwosComplement)]
        public int today_free_gold_count
        {
            get { return _today_free_gold_count; }
            set { _today_free_gold_count = value; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"today_free_normal_count", DataFormat = DataFormat.TwosComplement)]
        public int today_free_normal_count
        {
            get { return _today_free_normal_count; }
            set { _today_free_normal_count = value; }
        }
        [ProtoMember(7, IsRequired = true, Name = @"today_free_special_count", DataFormat = DataFormat.TwosComplement)]
        public int today_free_special_count
        {
            get { return _today_free_special_count; }
            set { _today_free_special_count = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
