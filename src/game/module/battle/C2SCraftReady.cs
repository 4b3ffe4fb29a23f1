/*
 * Sends each hero's setup as a BeanCraftHeroInit in hero_info, repeated field 1, with each element
 * written as a separate length-prefixed nested message. The list is get-only and never null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"C2SCraftReady")]
    public class C2SCraftReady : IExtensible
    {
        private readonly List<BeanCraftHeroInit> _hero_info = new List<BeanCraftHeroInit>();
        [ProtoMember(1, Name = @"hero_info", DataFormat = DataFormat.Default)]
        public List<BeanCraftHeroInit> hero_info
        {
            get { return _hero_info; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
