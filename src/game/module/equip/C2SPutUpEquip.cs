/*
 * Defines a protobuf-net message pairing a repeated integer list, position in field 1, with a
 * required hero_template_id in field 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"C2SPutUpEquip")]
    public class C2SPutUpEquip : IExtensible
    {
        /// <summary>
        /// Readonly and created up front, so position is never null and the deserializer adds into
        /// this same list instead of replacing it.
        /// </summary>
        private readonly List<int> _position = new List<int>();
        private int _hero_template_id;
        /// <summary>
        /// Not packed: positions 1 and 2 encode as 0x08 0x01 0x08 0x02, and an empty list writes
        /// nothing.
        /// </summary>
        [ProtoMember(1, Name = @"position", DataFormat = DataFormat.TwosComplement)]
        public List<int> position
        {
            get { return _position; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"hero_template_id", DataFormat = DataFormat.TwosComplement)]
        public int hero_template_id
        {
            get { return _hero_template_id; }
            set { _hero_template_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
