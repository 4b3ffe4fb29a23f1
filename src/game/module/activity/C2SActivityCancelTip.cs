/*
 * Protobuf-net message with one required varint, module_type at tag 1. It is held as a plain int
 * here, while C2SActivityGetAward declares its module_type as ACTIVITY_TYPE.
 */
using System;
using ProtoBuf;

namespace game.module.activity
{
    [Serializable, ProtoContract(Name = @"C2SActivityCancelTip")]
    public class C2SActivityCancelTip : IExtensible
    {
        private int _module_type;
        /// <summary>
        /// IsRequired makes protobuf-net write this tag even when the value is 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"module_type", DataFormat = DataFormat.TwosComplement)]
        public int module_type
        {
            get { return _module_type; }
            set { _module_type = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
