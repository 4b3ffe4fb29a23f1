/*
 * Defines a protobuf-net message with one optional field, get_item, holding a ProtoItemInfo from
 * the game.module.question namespace.
 */
using System;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"S2CHechengEquip")]
    public class S2CHechengEquip : IExtensible
    {
        private game.module.question.ProtoItemInfo _get_item;
        /// <summary>
        /// Not required: when get_item is null the message encodes to zero bytes, and a reader sees
        /// null.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"get_item", DataFormat = DataFormat.Default)]
        public game.module.question.ProtoItemInfo get_item
        {
            get { return _get_item; }
            set { _get_item = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
