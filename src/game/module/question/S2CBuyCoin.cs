/*
 * A protobuf-net message with a repeated BuyCoinRet list at tag 1 and a required int count at tag
 * 2, which is written even when zero.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"S2CBuyCoin")]
    public class S2CBuyCoin : IExtensible
    {
        /// <summary>
        /// The list has no setter, so protobuf-net fills it in place on decode. Reusing an instance
        /// for a second payload appends to the earlier entries.
        /// </summary>
        private readonly List<BuyCoinRet> _buy_coin_ret = new List<BuyCoinRet>();
        private int _count;
        [ProtoMember(1, Name = @"buy_coin_ret", DataFormat = DataFormat.Default)]
        public List<BuyCoinRet> buy_coin_ret
        {
            get { return _buy_coin_ret; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
