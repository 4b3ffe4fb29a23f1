/*
 * Defines a protobuf-net message with a repeated back_items list of ProtoItemInfo (field 1), plus
 * a required position (field 2) and a required rune_template_id (field 3). The two integers carry
 * the same names as fields of C2SPutupRune, though at different numbers.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"S2CPutupRune")]
    public class S2CPutupRune : IExtensible
    {
        /// <summary>
        /// Pre-created and readonly; decoding adds entries to it, and it stays empty when none are
        /// sent.
        /// </summary>
        private readonly List<game.module.question.ProtoItemInfo> _back_items = new List<game.module.question.ProtoItemInfo>();
        private int _position;
        private int _rune_template_id;
        [ProtoMember(1, Name = @"back_items", DataFormat = DataFormat.Default)]
        public List<game.module.question.ProtoItemInfo> back_items
        {
            get { return _back_items; }
        }
        /// <summary>
        /// Both integers are written even at zero, for example 0x10 0x00 for position 0.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"position", DataFormat = DataFormat.TwosComplement)]
        public int position
        {
            get { return _position; }
            set { _position = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"rune_template_id", DataFormat = DataFormat.TwosComplement)]
        public int rune_template_id
        {
            get { return _rune_template_id; }
            set { _rune_template_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
