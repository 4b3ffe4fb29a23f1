/*
 * A protobuf-net message with a required bool, hero_changed (tag 1), and two repeated lists,
 * hero_stone_id ints (tag 2) and item_info BoxItemInfo entries (tag 3). Empty lists write nothing.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"S2CBoxFutureKnock")]
    public class S2CBoxFutureKnock : IExtensible
    {
        /// <summary>
        /// A bool is encoded as a varint 0 or 1 and, being required, appears even when false.
        /// </summary>
        private bool _hero_changed;
        private readonly List<int> _hero_stone_id = new List<int>();
        private readonly List<BoxItemInfo> _item_info = new List<BoxItemInfo>();
        [ProtoMember(1, IsRequired = true, Name = @"hero_changed", DataFormat = DataFormat.Default)]
        public bool hero_changed
        {
            get { return _hero_changed; }
            set { _hero_changed = value; }
        }
        /// <summary>
        /// The list is get-only and unpacked: decoding appends to it, and each id carries its own
        /// key byte, e.g. [4] becomes 10 04.
        /// </summary>
        [ProtoMember(2, Name = @"hero_stone_id", DataFormat = DataFormat.TwosComplement)]
        public List<int> hero_stone_id
        {
            get { return _hero_stone_id; }
        }
        [ProtoMember(3, Name = @"item_info", DataFormat = DataFormat.Default)]
        public List<BoxItemInfo> item_info
        {
            get { return _item_info; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
