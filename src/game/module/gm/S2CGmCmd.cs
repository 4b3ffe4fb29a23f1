/*
 * Protobuf message with one required return code at tag 1, written as a varint even when it is 0.
 * Because it uses TwosComplement, a negative code costs ten bytes.
 */
using System;
using ProtoBuf;

namespace game.module.gm
{
    [Serializable, ProtoContract(Name = @"S2CGmCmd")]
    public class S2CGmCmd : IExtensible
    {
        private int _ret_code;
        [ProtoMember(1, IsRequired = true, Name = @"ret_code", DataFormat = DataFormat.TwosComplement)]
        public int ret_code
        {
            get { return _ret_code; }
            set { _ret_code = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
