/*
 * protobuf-net contract for one arena record entry. It holds a time, a battle force, a report id,
 * the target's guild, name, head frame, icon, id and level, a vip_level, win and attacker flags, a
 * rank change, a robot id, and a repeated list of IOHeroSimpleInfo messages. Tags 1 to 15 follow
 * alphabetical field order. Every scalar is required, so all fourteen are written even at their
 * defaults.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"IOArenaRecordItem")]
    public class IOArenaRecordItem : IExtensible
    {
        private int _attack_time;
        private int _battle_force;
        private int _battle_report_id;
        /// <summary>
        /// Both strings start as empty rather than null, so a fresh record serializes guild_name
        /// and target_name as zero-length strings.
        /// </summary>
        private string _guild_name = string.Empty;
        /// <summary>
        /// Each hero entry is a nested message from game.module.question. The list is read-only and
        /// filled in place by protobuf-net during decoding.
        /// </summary>
        private readonly List<game.module.question.IOHeroSimpleInfo> _hero_info = new List<game.module.question.IOHeroSimpleInfo>();
        private bool _is_attacker;
        private bool _is_win;
        private int _rank_change;
        private int _robot_id;
        private string _target_name = string.Empty;
        private int _target_player_head_frame_id;
        private int _target_player_icon;
        private int _target_player_id;
        private int _target_player_level;
        private int _vip_level;
        [ProtoMember(1, IsRequired = true, Name = @"attack_time", DataFormat = DataFormat.TwosComplement)]
        public int attack_time
        {
            get { return _attack_time; }
            set { _attack_time = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"battle_force", DataFormat = DataFormat.TwosComplement)]
        public int battle_force
        {
            get { return _battle_force; }
            set { _battle_force = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"battle_report_id", DataFormat = DataFormat.TwosComplement)]
        public int battle_report_id
        {
            get { return _battle_report_id; }
            set { _battle_report_id = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"guild_name", DataFormat = DataFormat.Default)]
        public string guild_name
        {
            get { return _guild_name; }
            set { _guild_name = value; }
        }
        /// <summary>
        /// This field is repeated and not required. An empty hero list adds no bytes, and otherwise
        /// each element is written as its own length-prefixed entry under tag 5.
        /// </summary>
        [ProtoMember(5, Name = @"hero_info", DataFormat = DataFormat.Default)]
        public List<game.module.question.IOHeroSimpleInfo> hero_info
        {
            get { return _hero_info; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"is_attacker", DataFormat = DataFormat.Default)]
        public bool is_attacker
        {
            get { return _is_attacker; }
            set { _is_attacker = value; }
        }
        /// <summary>
        /// is_win and is_attacker are separate required flags, so false is encoded explicitly as a
        /// zero byte rather than left out.
        /// </summary>
        [ProtoMember(7, IsRequired = true, Name = @"is_win", DataFormat = DataFormat.Default)]
        public bool is_win
        {
            get { return _is_win; }
            set { _is_win = value; }
        }
        /// <summary>
        /// rank_change is signed and varint-encoded without zig-zag, so a change of -3 takes ten
        /// bytes while +3 takes one.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"rank_change", DataFormat = DataFormat.TwosComplement)]
        public int rank_change
        {
            get { return _rank_change; }
            set { _rank_change = value; }
        }
        /// <summary>
        /// robot_id and target_player_id are both required, so both are sent on every record
        /// whatever their values.
        /// </summary>
        [ProtoMember(9, IsRequired = true, Name = @"robot_id", DataFormat = DataFormat.TwosComplement)]
        public int robot_id
        {
            get { return _robot_id; }
            set { _robot_id = value; }
        }
        [ProtoMember(10, IsRequired = true, Name = @"target_name", DataFormat = DataFormat.Default)]
        public string target_name
        {
            get { return _target_name; }
            set { _target_name = value; }
        }
        [ProtoMember(11, IsRequired = true, Name = @"target_player_head_frame_id", DataFormat = DataFormat.TwosComplement)]
        public int target_player_head_frame_id
        {
            get { return _target_player_head_frame_id; }
            set { _target_player_head_frame_id = value; }
        }
        [ProtoMember(12, IsRequired = true, Name = @"target_player_icon", DataFormat = DataFormat.TwosComplement)]
        public int target_player_icon
        {
            get { return _target_player_icon; }
            set { _target_player_icon = value; }
        }
        [ProtoMember(13, IsRequired = true, Name = @"target_player_id", DataFormat = DataFormat.TwosComplement)]
        public int target_player_id
        {
            get { return _target_player_id; }
            set { _target_player_id = value; }
        }
        [ProtoMember(14, IsRequired = true, Name = @"target_player_level", DataFormat = DataFormat.TwosComplement)]
        public int target_player_level
        {
            get { return _target_player_level; }
            set { _target_player_level = value; }
        }
        [ProtoMember(15, IsRequired = true, Name = @"vip_level", DataFormat = DataFormat.TwosComplement)]
        public int vip_level
        {
            get { return _vip_level; }
            set { _vip_level = value; }
        }
        /// <summary>
        /// Unknown tags from a wider contract are stored in this extension object and written back
        /// when the record is serialized again.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
