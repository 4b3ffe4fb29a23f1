/*
 * Protobuf-net message with one required int, online_time at tag 1, written even when 0.
 * S2CListOnlineAward has an optional field of the same name at tag 2 instead.
 */
using System;
using ProtoBuf;

namespace game.module.award
{
    [Serializable, ProtoContract(Name = @"S2COnlineTime")]
    public class S2COnlineTime : IExtensible
    {
        private int _online_time;
        [ProtoMember(1, IsRequired = true, Name = @"online_time", DataFormat = DataFormat.TwosComplement)]
        public int online_time
        {
            get { return _online_time; }
            set { _online_time = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
