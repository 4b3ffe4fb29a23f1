/*
 * A protobuf-net request with two required ints (equip position and hero template id) plus a
 * repeated list of ProtoItemInfo messages from the question namespace. Tags 1 and 2 match
 * C2SFumoAuto, so a decoder of this type can read that message and sees an empty cost list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"C2SFuMo")]
    public class C2SFuMo : IExtensible
    {
        private int _equip_position;
        private int _hero_tpl_id;
        private readonly List<game.module.question.ProtoItemInfo> _cost_items = new List<game.module.question.ProtoItemInfo>();
        /// <summary>
        /// Both ints are required and written even at 0; a negative value would take ten bytes as a
        /// varint.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"equip_position", DataFormat = DataFormat.TwosComplement)]
        public int equip_position
        {
            get { return _equip_position; }
            set { _equip_position = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"hero_tpl_id", DataFormat = DataFormat.TwosComplement)]
        public int hero_tpl_id
        {
            get { return _hero_tpl_id; }
            set { _hero_tpl_id = value; }
        }
        /// <summary>
        /// This list uses ProtoItemInfo, not the ProtoItemInfoRaw used by the battle messages; it
        /// is get-only, so items are added rather than assigned.
        /// </summary>
        [ProtoMember(3, Name = @"cost_items", DataFormat = DataFormat.Default)]
        public List<game.module.question.ProtoItemInfo> cost_items
        {
            get { return _cost_items; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
