/*
 * Protobuf-net message with one required int, module_type at tag 1, the same layout as
 * C2SActivityCancelTip. The int is always written, even when 0.
 */
using System;
using ProtoBuf;

namespace game.module.activity
{
    [Serializable, ProtoContract(Name = @"S2CActivityCancelTip")]
    public class S2CActivityCancelTip : IExtensible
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
