using System;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"S2CHechengEquip")]
    public class S2CHechengEquip : IExtensible
    {
        private int _get_item;
        [ProtoMember(1, IsRequired = true, Name = @"get_item", DataFormat = DataFormat.TwosComplement)]
        public int get_item
        {
            get { return _get_item; }
            set { _get_item = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
