/*
 * Combines a required refresh_cnt and store_type, in fields 1 and 2, with a repeated list of
 * StoreItemMsg sub-messages in field 3. The list is exposed only by a getter.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.store
{
    [Serializable, ProtoContract(Name = @"S2CRefreshStore")]
    public class S2CRefreshStore : IExtensible
    {
        private int _refresh_cnt;
        private int _store_type;
        /// <summary>
        /// Readonly list: build it with Add. Decoding into an existing instance appends to what the
        /// list already holds.
        /// </summary>
        private readonly List<StoreItemMsg> _storeItemMsg = new List<StoreItemMsg>();
        [ProtoMember(1, IsRequired = true, Name = @"refresh_cnt", DataFormat = DataFormat.TwosComplement)]
        public int refresh_cnt
        {
            get { return _refresh_cnt; }
            set { _refresh_cnt = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"store_type", DataFormat = DataFormat.TwosComplement)]
        public int store_type
        {
            get { return _store_type; }
            set { _store_type = value; }
        }
        /// <summary>
        /// Each entry is written as tag 0x1A, a length, then the entry's bytes.
        /// </summary>
        [ProtoMember(3, Name = @"storeItemMsg", DataFormat = DataFormat.Default)]
        public List<StoreItemMsg> storeItemMsg
        {
            get { return _storeItemMsg; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
