/*
 * Bundles a player id, a hero id, a skill id, a PVP_STATE value, an auto-switch flag and a
 * repeated list of target hero ids in one protobuf-net message. The five scalar fields are
 * required and written even at their defaults. The target list is not required and emits nothing
 * when it is empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushCraftSwitchStatus")]
    public class PushCraftSwitchStatus : IExtensible
    {
        /// <summary>
        /// Because it is required, false is written too, so the reader gets field 1 whatever its
        /// value.
        /// </summary>
        private bool _auto_switch_target;
        private int _hero_id;
        private int _player_id;
        private int _skill_id;
        /// <summary>
        /// Readonly and created empty, so callers add targets to it directly. On read protobuf-net
        /// appends each repeated element into this instance, so merging into an instance that
        /// already holds targets adds to them rather than replacing them.
        /// </summary>
        private readonly List<int> _target_hero = new List<int>();
        private PVP_STATE _target_state;
        [ProtoMember(1, IsRequired = true, Name = @"auto_switch_target", DataFormat = DataFormat.Default)]
        public bool auto_switch_target
        {
            get { return _auto_switch_target; }
            set { _auto_switch_target = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"hero_id", DataFormat = DataFormat.TwosComplement)]
        public int hero_id
        {
            get { return _hero_id; }
            set { _hero_id = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"player_id", DataFormat = DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"skill_id", DataFormat = DataFormat.TwosComplement)]
        public int skill_id
        {
            get { return _skill_id; }
            set { _skill_id = value; }
        }
        [ProtoMember(5, Name = @"target_hero", DataFormat = DataFormat.TwosComplement)]
        public List<int> target_hero
        {
            get { return _target_hero; }
        }
        /// <summary>
        /// target_state is field 6 and sits last on the wire, after the repeated targets in field
        /// 5.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"target_state", DataFormat = DataFormat.TwosComplement)]
        public PVP_STATE target_state
        {
            get { return _target_state; }
            set { _target_state = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
