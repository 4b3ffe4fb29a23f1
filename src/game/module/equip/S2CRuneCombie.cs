/*
 * Defines a protobuf-net message with a repeated back_item list of ProtoItemInfo (field 1), a
 * required bool is_success (field 2) and a required new_rune_id (field 3).
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"S2CRuneCombie")]
    public class S2CRuneCombie : IExtensible
    {
        private readonly List<game.module.question.ProtoItemInfo> _back_item = new List<game.module.question.ProtoItemInfo>();
        private bool _is_success;
        private int _new_rune_id;
        [ProtoMember(1, Name = @"back_item", DataFormat = DataFormat.Default)]
        public List<game.module.question.ProtoItemInfo> back_item
        {
            get { return _back_item; }
        }
        /// <summary>
        /// Bools travel as a one-byte varint, so false encodes as 0x10 0x00 and true as 0x10 0x01.
        /// Being required, false is still written.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"is_success", DataFormat = DataFormat.Default)]
        public bool is_success
        {
            get { return _is_success; }
            set { _is_success = value; }
        }
        /// <summary>
        /// Written whether is_success is true or false, carrying whatever the sender set, zero by
        /// default.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"new_rune_id", DataFormat = DataFormat.TwosComplement)]
        public int new_rune_id
        {
            get { return _new_rune_id; }
            set { _new_rune_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
