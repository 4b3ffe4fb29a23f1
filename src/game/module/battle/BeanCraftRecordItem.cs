/*
 * Protobuf-net message for one record: battle_time, can_battle, is_iwn and a list of
 * BeanCraftRecordSide entries under tags 1 to 4.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"BeanCraftRecordItem")]
    public class BeanCraftRecordItem : IExtensible
    {
        private int _battle_time;
        private bool _can_battle;
        private bool _is_iwn;
        /// <summary>
        /// Read-only and made here: reading appends each side to this list, so merging into an
        /// existing instance adds to its sides rather than replacing them.
        /// </summary>
        private readonly List<BeanCraftRecordSide> _record_side = new List<BeanCraftRecordSide>();
        [ProtoMember(1, IsRequired = true, Name = @"battle_time", DataFormat = DataFormat.TwosComplement)]
        public int battle_time
        {
            get { return _battle_time; }
            set { _battle_time = value; }
        }
        /// <summary>
        /// Booleans use DataFormat.Default, a one-byte varint; IsRequired writes false too.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"can_battle", DataFormat = DataFormat.Default)]
        public bool can_battle
        {
            get { return _can_battle; }
            set { _can_battle = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"is_iwn", DataFormat = DataFormat.Default)]
        public bool is_iwn
        {
            get { return _is_iwn; }
            set { _is_iwn = value; }
        }
        [ProtoMember(4, Name = @"record_side", DataFormat = DataFormat.Default)]
        public List<BeanCraftRecordSide> record_side
        {
            get { return _record_side; }
        }
        /// <summary>
        /// Unknown-tag fields land here and are written back out unchanged.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
