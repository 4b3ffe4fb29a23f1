/*
 * Describes the battle to start: the chosen heroes go in selected_hero, and five required scalars
 * give is_revenge, target_rank, robot_id, enemy_index and target_playerId. All five are always
 * written. A field left at 0 still costs two bytes on the wire, and the reader gets it as an
 * explicit 0 rather than as an absent field.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"C2SArenaStartBattle")]
    public class C2SArenaStartBattle : IExtensible
    {
        /// <summary>
        /// This list is get-only and created up front, so heroes are added to it. Each id becomes
        /// its own tag-1 varint; for example, ids 3 and 300 encode as 08 03 08 AC 02.
        /// </summary>
        private readonly List<int> _selected_hero = new List<int>();
        private bool _is_revenge;
        private int _target_rank;
        private int _robot_id;
        private int _enemy_index;
        private int _target_playerId;
        [ProtoMember(1, Name = @"selected_hero", DataFormat = DataFormat.TwosComplement)]
        public List<int> selected_hero
        {
            get { return _selected_hero; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"is_revenge", DataFormat = DataFormat.Default)]
        public bool is_revenge
        {
            get { return _is_revenge; }
            set { _is_revenge = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"target_rank", DataFormat = DataFormat.TwosComplement)]
        public int target_rank
        {
            get { return _target_rank; }
            set { _target_rank = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"robot_id", DataFormat = DataFormat.TwosComplement)]
        public int robot_id
        {
            get { return _robot_id; }
            set { _robot_id = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"enemy_index", DataFormat = DataFormat.TwosComplement)]
        public int enemy_index
        {
            get { return _enemy_index; }
            set { _enemy_index = value; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"target_playerId", DataFormat = DataFormat.TwosComplement)]
        public int target_playerId
        {
            get { return _target_playerId; }
            set { _target_playerId = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
