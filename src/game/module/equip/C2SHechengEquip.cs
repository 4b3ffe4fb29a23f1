/*
 * Defines a protobuf-net message of two required integers, target_template_id as field 1 and count
 * as field 2, both encoded as plain signed varints.
 */
using System;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"C2SHechengEquip")]
    public class C2SHechengEquip : IExtensible
    {
        private int _target_template_id;
        private int _count;
        /// <summary>
        /// IsRequired makes the serializer emit this field even at zero, so a default instance
        /// still writes key 0x08 followed by 0x00.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"target_template_id", DataFormat = DataFormat.TwosComplement)]
        public int target_template_id
        {
            get { return _target_template_id; }
            set { _target_template_id = value; }
        }
        /// <summary>
        /// A negative count still encodes under TwosComplement, but as a ten-byte varint.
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
