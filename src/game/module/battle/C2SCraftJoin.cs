/*
 * Lists the picked heroes in selected_hero, an unpacked repeated int field 1. The list is created
 * once and never replaced, so senders add to it, and an empty list serializes to nothing.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"C2SCraftJoin")]
    public class C2SCraftJoin : IExtensible
    {
        private readonly List<int> _selected_hero = new List<int>();
        [ProtoMember(1, Name = @"selected_hero", DataFormat = DataFormat.TwosComplement)]
        public List<int> selected_hero
        {
            get { return _selected_hero; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
