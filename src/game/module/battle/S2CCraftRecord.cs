/*
 * A protobuf-net message whose only content is a repeated list of craft record items under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CCraftRecord")]
    public class S2CCraftRecord : IExtensible
    {
        /// <summary>
        /// The list is created once and exposed without a setter, so protobuf-net appends decoded
        /// items into it; decoding into an instance that already has items keeps them.
        /// </summary>
        private readonly List<BeanCraftRecordItem> _record_item = new List<BeanCraftRecordItem>();
        [ProtoMember(1, Name = @"record_item", DataFormat = DataFormat.Default)]
        public List<BeanCraftRecordItem> record_item
        {
            get { return _record_item; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
