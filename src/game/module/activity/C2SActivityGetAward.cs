/*
 * Protobuf-net message with two required fields, module_type (ACTIVITY_TYPE, tag 1) and
 * level_index (tag 2), plus an optional vip_level at tag 3. S2CActivityGetAward mirrors these
 * fields but puts vip_level at tag 4.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace game.module.activity
{
    [Serializable, ProtoContract(Name = @"C2SActivityGetAward")]
    public class C2SActivityGetAward : IExtensible
    {
        private ACTIVITY_TYPE _module_type;
        private int _level_index;
        private int _vip_level;
        /// <summary>
        /// The enum goes on the wire as its underlying integer in varint form, so renumbering
        /// ACTIVITY_TYPE members changes what a peer reads.
        /// </summary>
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

        /// <summary>
        /// With a DefaultValue of 0 and IsRequired false, a vip_level of 0 is not written. A reader
        /// that finds no tag 3 keeps the initial 0, so an absent field and a 0 look the same.
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(3, IsRequired = false, Name = @"vip_level", DataFormat = DataFormat.TwosComplement)]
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
