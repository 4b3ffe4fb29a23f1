/*
 * A protobuf-net message carrying one required int, ret, at tag 1. It is encoded even at zero,
 * giving the two-byte body 08 00.
 */
using System;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"S2CDownlineReconnect")]
    public class S2CDownlineReconnect : IExtensible
    {
        private int _ret;
        /// <summary>
        /// Negative ret values become ten-byte varints under TwosComplement.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"ret", DataFormat = DataFormat.TwosComplement)]
        public int ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
