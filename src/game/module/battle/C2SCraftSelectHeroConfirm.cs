/*
 * Confirms a pick as a list of hero_id values in unpacked repeated varint field 1. Because the
 * property has no setter, the list is filled in place, and an empty list writes no bytes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"C2SCraftSelectHeroConfirm")]
    public class C2SCraftSelectHeroConfirm : IExtensible
    {
        private readonly List<int> _hero_id = new List<int>();
        [ProtoMember(1, Name = @"hero_id", DataFormat = DataFormat.TwosComplement)]
        public List<int> hero_id
        {
            get { return _hero_id; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
