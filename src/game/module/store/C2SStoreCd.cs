/*
 * Holds one required varint, store_type, in field 1 of a protobuf-net message, settable freely
 * through its property.
 */
using System;
using ProtoBuf;

namespace game.module.store
{
    [Serializable, ProtoContract(Name = @"C2SStoreCd")]
    public class C2SStoreCd : IExtensible
    {
        private int _store_type;
        /// <summary>
        /// For example, a store_type of 2 encodes as the two bytes 08 02.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"store_type", DataFormat = DataFormat.TwosComplement)]
        public int store_type
        {
            get { return _store_type; }
            set { _store_type = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
