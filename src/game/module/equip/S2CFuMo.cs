/*
 * Defines a protobuf-net message carrying an optional HeroEquipInfo (field 1) and a required
 * hero_tpl_id (field 2). S2CFumoAuto shares this exact layout.
 */
using System;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"S2CFuMo")]
    public class S2CFuMo : IExtensible
    {
        private HeroEquipInfo _equip_info;
        private int _hero_tpl_id;
        /// <summary>
        /// A null equip_info is left out of the stream, so receivers can get null here even when
        /// hero_tpl_id is present.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"equip_info", DataFormat = DataFormat.Default)]
        public HeroEquipInfo equip_info
        {
            get { return _equip_info; }
            set { _equip_info = value; }
        }
        /// <summary>
        /// Named hero_tpl_id on the wire, unlike the hero_template_id name used elsewhere in this
        /// namespace.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"hero_tpl_id", DataFormat = DataFormat.TwosComplement)]
        public int hero_tpl_id
        {
            get { return _hero_tpl_id; }
            set { _hero_tpl_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
