/*
 * Carries two required varints, item_id in field 1 and count in field 2, with no validation of
 * either.
 */
using System;
using ProtoBuf;

namespace game.module.store
{
    [Serializable, ProtoContract(Name = @"C2SBuyItem")]
    public class C2SBuyItem : IExtensible
    {
        private int _item_id;
        private int _count;
        [ProtoMember(1, IsRequired = true, Name = @"item_id", DataFormat = DataFormat.TwosComplement)]
        public int item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }
        /// <summary>
        /// For example, a count of 10 for item 3 encodes as 08 03 10 0A, four bytes. A count of 0
        /// is still written, because the field is required.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
