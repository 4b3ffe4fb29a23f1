/*
 * A protobuf-net message holding a required int count and a repeated list of int ids, the second
 * filled in place on decode.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CViewEnemyInvade")]
    public class S2CViewEnemyInvade : IExtensible
    {
        private int _left_attack_count;
        private readonly List<int> _selected_hero = new List<int>();
        /// <summary>
        /// Required, so 0 is written explicitly; with TwosComplement a negative count would take
        /// ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"left_attack_count", DataFormat = DataFormat.TwosComplement)]
        public int left_attack_count
        {
            get { return _left_attack_count; }
            set { _left_attack_count = value; }
        }
        /// <summary>
        /// Unpacked: each int appears as its own tag-2 varint, and an empty list writes nothing for
        /// this field.
        /// </summary>
        [ProtoMember(2, Name = @"selected_hero", DataFormat = DataFormat.TwosComplement)]
        public List<int> selected_hero
        {
            get { return _selected_hero; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
