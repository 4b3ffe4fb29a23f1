/*
 * Defines a protobuf-net message whose only member is a repeated list of HeroInfo in field 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"S2CListHero")]
    public class S2CListHero : IExtensible
    {
        /// <summary>
        /// Created with the object and readonly, so an empty reply yields an empty list, not null.
        /// Each HeroInfo is length-prefixed under key 0x0A.
        /// </summary>
        private readonly List<HeroInfo> _hero_info = new List<HeroInfo>();
        [ProtoMember(1, Name = @"hero_info", DataFormat = DataFormat.Default)]
        public List<HeroInfo> hero_info
        {
            get { return _hero_info; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
