/*
 * protobuf-net contract for an arena player entry. It holds a battle force, guild and player name,
 * head frame, icon, level, rank, a robot id, and a repeated list of IOHeroSimpleInfo messages.
 * Tags 1 to 9 are in alphabetical field order, and all eight scalars are required.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"IOArenaToAttackPlayer")]
    public class IOArenaToAttackPlayer : IExtensible
    {
        private int _battle_force;
        private string _guild_name = string.Empty;
        private int _head_frame_id;
        /// <summary>
        /// The hero list is fixed at construction and only read through its getter, so callers add
        /// heroes to it instead of assigning a new list.
        /// </summary>
        private readonly List<game.module.question.IOHeroSimpleInfo> _hero_info = new List<game.module.question.IOHeroSimpleInfo>();
        private int _icon;
        private int _level;
        /// <summary>
        /// name and guild_name default to empty strings, so an unset entry still encodes two
        /// zero-length strings.
        /// </summary>
        private string _name = string.Empty;
        private int _rank;
        private int _robot_id;
        [ProtoMember(1, IsRequired = true, Name = @"battle_force", DataFormat = DataFormat.TwosComplement)]
        public int battle_force
        {
            get { return _battle_force; }
            set { _battle_force = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"guild_name", DataFormat = DataFormat.Default)]
        public string guild_name
        {
            get { return _guild_name; }
            set { _guild_name = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"head_frame_id", DataFormat = DataFormat.TwosComplement)]
        public int head_frame_id
        {
            get { return _head_frame_id; }
            set { _head_frame_id = value; }
        }
        [ProtoMember(4, Name = @"hero_info", DataFormat = DataFormat.Default)]
        public List<game.module.question.IOHeroSimpleInfo> hero_info
        {
            get { return _hero_info; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"icon", DataFormat = DataFormat.TwosComplement)]
        public int icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        [ProtoMember(7, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// rank is a varint: rank 1 costs one byte after the tag, and ranks from 128 to 16383 cost
        /// two.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"rank", DataFormat = DataFormat.TwosComplement)]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        /// <summary>
        /// robot_id is written on every entry even when zero, so the bytes alone cannot tell an
        /// unset value from zero.
        /// </summary>
        [ProtoMember(9, IsRequired = true, Name = @"robot_id", DataFormat = DataFormat.TwosComplement)]
        public int robot_id
        {
            get { return _robot_id; }
            set { _robot_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
