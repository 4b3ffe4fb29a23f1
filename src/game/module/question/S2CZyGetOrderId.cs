/*
 * Carries two required strings, extension and order_id, in fields 1 and 2 of a protobuf-net
 * message. Each is written length-prefixed as UTF-8.
 */
using System;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"S2CZyGetOrderId")]
    public class S2CZyGetOrderId : IExtensible
    {
        private string _extension = string.Empty;
        private string _order_id = string.Empty;
        /// <summary>
        /// The property named extension is message field 1. It is unrelated to extensionObject,
        /// which only holds undeclared fields kept from decoding.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"extension", DataFormat = DataFormat.Default)]
        public string extension
        {
            get { return _extension; }
            set { _extension = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"order_id", DataFormat = DataFormat.Default)]
        public string order_id
        {
            get { return _order_id; }
            set { _order_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
