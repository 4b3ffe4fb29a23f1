/*
 * Carries one required varint, guide_step, in field 1 of a protobuf-net message, with a plain
 * get/set property.
 */
using System;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"S2COpenGuide")]
    public class S2COpenGuide : IExtensible
    {
        private int _guide_step;
        /// <summary>
        /// A negative step would cost ten varint bytes, because TwosComplement sign-extends it to
        /// 64 bits.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"guide_step", DataFormat = DataFormat.TwosComplement)]
        public int guide_step
        {
            get { return _guide_step; }
            set { _guide_step = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
