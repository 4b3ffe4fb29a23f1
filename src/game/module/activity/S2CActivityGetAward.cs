/*
 * Protobuf-net message that carries C2SActivityGetAward's required module_type and level_index at
 * tags 1 and 2. It adds a repeated award_item list at tag 3 and an optional vip_level at tag 4.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace game.module.activity
{
    [Serializable, ProtoContract(Name = @"S2CActivityGetAward")]
    public class S2CActivityGetAward : IExtensible
    {
        private ACTIVITY_TYPE _module_type;
        private int _level_index;
        /// <summary>
        /// Read-only and pre-created, so it is never null. Serialization writes one tag-3 entry per
        /// element, and reading appends to the list.
        /// </summary>
        private readonly List<IOActivityAwardItem> _award_item = new List<IOActivityAwardItem>();
        private int _vip_level;
        [ProtoMember(1, IsRequired = true, Name = @"module_type", DataFormat = DataFormat.TwosComplement)]
        public ACTIVITY_TYPE module_type
        {
            get { return _module_type; }
            set { _module_type = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"level_index", DataFormat = DataFormat.TwosComplement)]
        public int level_index
        {
            get { return _level_index; }
            set { _level_index = value; }
        }
        [ProtoMember(3, Name = @"award_item", DataFormat = DataFormat.Default)]
        public List<IOActivityAwardItem> award_item
        {
            get { return _award_item; }
        }

        /// <summary>
        /// vip_level uses tag 4 here but tag 3 in C2SActivityGetAward, so copying field numbers
        /// between the two classes would misread it. A value of 0 is omitted on write.
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(4, IsRequired = false, Name = @"vip_level", DataFormat = DataFormat.TwosComplement)]
        public int vip_level
        {
            get { return _vip_level; }
            set { _vip_level = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
