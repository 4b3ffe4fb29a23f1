/*
 * Defines a protobuf-net message with one required varint field, new_guide_step, read and set
 * through a plain property.
 */
using System;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"S2CNewGuideAdvance")]
    public class S2CNewGuideAdvance : IExtensible
    {
        private int _new_guide_step;
        /// <summary>
        /// Required, so a step of 0 is still written, as tag byte 0x08 then 0x00.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"new_guide_step", DataFormat = DataFormat.TwosComplement)]
        public int new_guide_step
        {
            get { return _new_guide_step; }
            set { _new_guide_step = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
