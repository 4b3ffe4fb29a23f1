/*
 * Protobuf-net message with three required varint ints, hero_id, item_id and item_cnt at tags 1 to
 * 3, all written on every serialization even when 0. S2CAssistUpFavor repeats these three tags and
 * adds two more.
 */
using System;
using ProtoBuf;

namespace game.module.assist
{
    [Serializable, ProtoContract(Name = @"C2SAssistUpFavor")]
    public class C2SAssistUpFavor : IExtensible
    {
        private int _hero_id;
        private int _item_id;
        private int _item_cnt;
        [ProtoMember(1, IsRequired = true, Name = @"hero_id", DataFormat = DataFormat.TwosComplement)]
        public int hero_id
        {
            get { return _hero_id; }
            set { _hero_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"item_id", DataFormat = DataFormat.TwosComplement)]
        public int item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }
        /// <summary>
        /// Plain varint, so a negative item_cnt is legal on the wire and costs ten bytes; nothing
        /// here limits the range.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"item_cnt", DataFormat = DataFormat.TwosComplement)]
        public int item_cnt
        {
            get { return _item_cnt; }
            set { _item_cnt = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
