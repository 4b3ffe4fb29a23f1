/*
 * A protobuf-net message of three required ints, count, id and template_id, at tags 1, 2 and 3,
 * each written even when zero.
 */
using System;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"PushItemChange")]
    public class PushItemChange : IExtensible
    {
        /// <summary>
        /// This has the same three ints under the same tags as ProtoItemInfo, so an encoded
        /// instance of either decodes as the other; an all-zero instance is six bytes.
        /// </summary>
        private int _count;
        private int _id;
        private int _template_id;
        [ProtoMember(1, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"template_id", DataFormat = DataFormat.TwosComplement)]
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
