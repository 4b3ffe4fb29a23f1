/*
 * Protobuf-net message with one required int, online_temp at tag 1, matching C2SGetOnlineAward's
 * layout, so the two types produce identical bytes for the same value.
 */
using System;
using ProtoBuf;

namespace game.module.award
{
    [Serializable, ProtoContract(Name = @"S2CGetOnlineAward")]
    public class S2CGetOnlineAward : IExtensible
    {
        private int _online_temp;
        [ProtoMember(1, IsRequired = true, Name = @"online_temp", DataFormat = DataFormat.TwosComplement)]
        public int online_temp
        {
            get { return _online_temp; }
            set { _online_temp = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
