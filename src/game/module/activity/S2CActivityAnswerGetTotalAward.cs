/*
 * Protobuf-net message holding only a repeated IOActivityAwardItem list at tag 1. The list is
 * get-only and pre-created, so deserialization appends into it, and an empty list writes no bytes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.activity
{
    [Serializable, ProtoContract(Name = @"S2CActivityAnswerGetTotalAward")]
    public class S2CActivityAnswerGetTotalAward : IExtensible
    {
        private readonly List<IOActivityAwardItem> _items = new List<IOActivityAwardItem>();
        [ProtoMember(1, Name = @"items", DataFormat = DataFormat.Default)]
        public List<IOActivityAwardItem> items
        {
            get { return _items; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
