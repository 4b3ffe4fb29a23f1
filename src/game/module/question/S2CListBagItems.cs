/*
 * A protobuf-net message whose sole member is a repeated list of ProtoItemInfo at tag 1, each
 * element written as an embedded message. One all-zero item encodes as 0A 06 08 00 10 00 18 00.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"S2CListBagItems")]
    public class S2CListBagItems : IExtensible
    {
        /// <summary>
        /// The list is never null, and decoding appends to it.
        /// </summary>
        private readonly List<ProtoItemInfo> _item_list = new List<ProtoItemInfo>();
        [ProtoMember(1, Name = @"item_list", DataFormat = DataFormat.Default)]
        public List<ProtoItemInfo> item_list
        {
            get { return _item_list; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
