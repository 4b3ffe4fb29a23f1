/*
 * Defines a protobuf-net message carrying a required target_quality plus two repeated lists of
 * ProtoItemInfo, rune_item and bless_item, from the game.module.question namespace. Each list
 * entry is serialized as a length-prefixed embedded message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"C2SRuneCombie")]
    public class C2SRuneCombie : IExtensible
    {
        private int _target_quality;
        /// <summary>
        /// Both item lists are readonly and pre-created, so callers fill them with Add and never
        /// see null; decoding appends to them.
        /// </summary>
        private readonly List<game.module.question.ProtoItemInfo> _rune_item = new List<game.module.question.ProtoItemInfo>();
        private readonly List<game.module.question.ProtoItemInfo> _bless_item = new List<game.module.question.ProtoItemInfo>();
        [ProtoMember(1, IsRequired = true, Name = @"target_quality", DataFormat = DataFormat.TwosComplement)]
        public int target_quality
        {
            get { return _target_quality; }
            set { _target_quality = value; }
        }
        /// <summary>
        /// Each ProtoItemInfo is written as key 0x12, its byte length, then its own fields; an
        /// empty rune_item list emits nothing.
        /// </summary>
        [ProtoMember(2, Name = @"rune_item", DataFormat = DataFormat.Default)]
        public List<game.module.question.ProtoItemInfo> rune_item
        {
            get { return _rune_item; }
        }
        /// <summary>
        /// bless_item entries use key 0x1A, and this list may be empty independently of rune_item.
        /// </summary>
        [ProtoMember(3, Name = @"bless_item", DataFormat = DataFormat.Default)]
        public List<game.module.question.ProtoItemInfo> bless_item
        {
            get { return _bless_item; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
