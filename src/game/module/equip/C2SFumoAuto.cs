/*
 * A protobuf-net request with two required ints, equip position and hero template id, under the
 * same tags and formats as the first two fields of C2SFuMo, and with no item list.
 */
using System;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"C2SFumoAuto")]
    public class C2SFumoAuto : IExtensible
    {
        private int _equip_position;
        private int _hero_tpl_id;
        /// <summary>
        /// Required, so an equip_position of 0 is still written; like hero_tpl_id, it is encoded as
        /// a varint.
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
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
