/*
 * A protobuf-net message with three required ints, item_id, target_id and item_count, tagged 1 to
 * 3. Each is written regardless of value, giving a six-byte body when all are zero.
 */
using System;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"C2SUseItem")]
    public class C2SUseItem : IExtensible
    {
        private int _item_id;
        private int _target_id;
        private int _item_count;
        [ProtoMember(1, IsRequired = true, Name = @"item_id", DataFormat = DataFormat.TwosComplement)]
        public int item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"target_id", DataFormat = DataFormat.TwosComplement)]
        public int target_id
        {
            get { return _target_id; }
            set { _target_id = value; }
        }
        /// <summary>
        /// Tags 1, 2 and 3 each fit in a one-byte key. So every field costs that byte plus a varint
        /// of one to five bytes for non-negative values, and ten for negative ones.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"item_count", DataFormat = DataFormat.TwosComplement)]
        public int item_count
        {
            get { return _item_count; }
            set { _item_count = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
