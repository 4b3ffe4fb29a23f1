/*
 * protobuf-net contract combining a repeated list of hero ids with required level and battle_force
 * integers.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"C2SStartEnemyInvade")]
    public class C2SStartEnemyInvade : IExtensible
    {
        /// <summary>
        /// The list is created once and exposed only through a getter, so it is never null.
        /// protobuf-net appends decoded items into it, and an empty list writes nothing and reads
        /// back as empty.
        /// </summary>
        private readonly List<int> _selected_hero = new List<int>();
        private int _level;
        private int _battle_force;
        /// <summary>
        /// The list is not packed, so each id gets its own tag. For example, ids 3 and 7 encode as
        /// two tag-value pairs of two bytes each.
        /// </summary>
        [ProtoMember(1, Name = @"selected_hero", DataFormat = DataFormat.TwosComplement)]
        public List<int> selected_hero
        {
            get { return _selected_hero; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"battle_force", DataFormat = DataFormat.TwosComplement)]
        public int battle_force
        {
            get { return _battle_force; }
            set { _battle_force = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
