/*
 * Protobuf-net message with one required int, online_temp at tag 1, written even when 0.
 * S2CGetOnlineAward has the same single-field layout at the same tag.
 */
using System;
using ProtoBuf;

namespace game.module.award
{
    [Serializable, ProtoContract(Name = @"C2SGetOnlineAward")]
    public class C2SGetOnlineAward : IExtensible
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
