/*
 * A protobuf-net message carrying two required ints, item_template_id at field 1 and item_count at
 * field 2. Both are encoded even when zero, so an all-zero message is four bytes.
 */
using System;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"C2SSellItem")]
    public class C2SSellItem : IExtensible
    {
        private int _item_template_id;
        private int _item_count;
        [ProtoMember(1, IsRequired = true, Name = @"item_template_id", DataFormat = DataFormat.TwosComplement)]
        public int item_template_id
        {
            get { return _item_template_id; }
            set { _item_template_id = value; }
        }
        /// <summary>
        /// The field numbers, not the order of the properties, fix the wire layout; changing either
        /// number breaks decoding at the other end.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"item_count", DataFormat = DataFormat.TwosComplement)]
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
