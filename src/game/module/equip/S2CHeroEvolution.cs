/*
 * Defines a protobuf-net message holding one optional HeroInfo in field 1; its wire layout matches
 * S2CAddHero and S2CPutUpEquip.
 */
using System;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"S2CHeroEvolution")]
    public class S2CHeroEvolution : IExtensible
    {
        private HeroInfo _hero_info;
        /// <summary>
        /// Null here means field 1 was absent or never set.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"hero_info", DataFormat = DataFormat.Default)]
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
