/*
 * Protobuf-net message with a single required module_type at tag 1. It is typed as int rather than
 * ACTIVITY_TYPE, so any integer is accepted and enum values must be cast in.
 */
using System;
using ProtoBuf;

namespace game.module.activity
{
    [Serializable, ProtoContract(Name = @"PushActivityUpdate")]
    public class PushActivityUpdate : IExtensible
    {
        private int _module_type;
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
