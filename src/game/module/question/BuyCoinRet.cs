using System;
using ProtoBuf;

namespace game.module.question
{
    /// <summary>
    /// One purchase of a S2CBuyCoin reply (buy_coin_ret). The callers never name this element type, so
    /// the name is chosen here; only its fields are read.
    /// </summary>
    [Serializable, ProtoContract(Name = @"BuyCoinRet")]
    public class BuyCoinRet : IExtensible
    {
        private int _crit_times;
        private int _reward_coin;
        [ProtoMember(1, IsRequired = true, Name = @"crit_times", DataFormat = DataFormat.TwosComplement)]
        public int crit_times
        {
            get { return _crit_times; }
            set { _crit_times = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"reward_coin", DataFormat = DataFormat.TwosComplement)]
        public int reward_coin
        {
            get { return _reward_coin; }
            set { _reward_coin = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
