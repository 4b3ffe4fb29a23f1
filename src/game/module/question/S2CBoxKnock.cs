/*
 * A protobuf-net message whose only member is a repeated list of BoxItemInfo at tag 1. An empty
 * list encodes to zero bytes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"S2CBoxKnock")]
    public class S2CBoxKnock : IExtensible
    {
        /// <summary>
        /// Readonly and pre-built, so item_info is never null and decoding adds entries to it.
        /// </summary>
        private readonly List<BoxItemInfo> _item_info = new List<BoxItemInfo>();
        [ProtoMember(1, Name = @"item_info", DataFormat = DataFormat.Default)]
        public List<BoxItemInfo> item_info
        {
            get { return _item_info; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
