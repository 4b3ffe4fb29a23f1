/*
 * Defines a protobuf-net message pairing a required position (field 1) with a required
 * rune_template_id (field 2); HeroInfo lists these in rune_info_bean.
 */
using System;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"RuneInfoBean")]
    public class RuneInfoBean : IExtensible
    {
        private int _position;
        private int _rune_template_id;
        /// <summary>
        /// Position 2 with rune_template_id 300 encodes as 0x08 0x02 0x10 0xAC 0x02, five bytes
        /// inside the enclosing length prefix.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"position", DataFormat = DataFormat.TwosComplement)]
        public int position
        {
            get { return _position; }
            set { _position = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"rune_template_id", DataFormat = DataFormat.TwosComplement)]
        public int rune_template_id
        {
            get { return _rune_template_id; }
            set { _rune_template_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
