using System;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"S2CHeroAdvance")]
    public class S2CHeroAdvance : IExtensible
    {
        private float _back_item;
        private HeroInfo _hero_info;
        [ProtoMember(1, IsRequired = true, Name = @"back_item", DataFormat = DataFormat.FixedSize)]
        public float back_item
        {
            get { return _back_item; }
            set { _back_item = value; }
        }
        [ProtoMember(2, IsRequired = false, Name = @"hero_info", DataFormat = DataFormat.Default)]
        public HeroInfo hero_info
        {
            get { return _hero_info; }
            set { _hero_info = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
