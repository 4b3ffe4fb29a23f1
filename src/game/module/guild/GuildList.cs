/*
 * Protobuf record of seven required fields tagged 1 to 7: icon, id, guild_is_apply, level limit,
 * member count, name and remark. It carries a member count instead of GuildInfo's member list. Its
 * guild_id sits at tag 2 rather than tag 1 as in GuildInfo, so the two records are not
 * interchangeable on the wire.
 */
using System;
using ProtoBuf;

namespace game.module.guild
{
    [Serializable, ProtoContract(Name = @"GuildList")]
    public class GuildList : IExtensible
    {
        private int _guild_icon;
        private int _guild_id;
        /// <summary>
        /// An int, not a bool, so values other than 0 and 1 survive a round trip unchanged.
        /// </summary>
        private int _guild_is_apply;
        private int _guild_limit_level;
        private int _guild_member_cnt;
        /// <summary>
        /// Both strings start empty, so a new entry serializes with an empty name and remark
        /// without either being set first.
        /// </summary>
        private string _guild_name = string.Empty;
        private string _guild_remark = string.Empty;
        [ProtoMember(1, IsRequired = true, Name = @"guild_icon", DataFormat = DataFormat.TwosComplement)]
        public int guild_icon
        {
            get { return _guild_icon; }
            set { _guild_icon = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"guild_id", DataFormat = DataFormat.TwosComplement)]
        public int guild_id
        {
            get { return _guild_id; }
            set { _guild_id = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"guild_is_apply", DataFormat = DataFormat.TwosComplement)]
        public int guild_is_apply
        {
            get { return _guild_is_apply; }
            set { _guild_is_apply = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"guild_limit_level", DataFormat = DataFormat.TwosComplement)]
        public int guild_limit_level
        {
            get { return _guild_limit_level; }
            set { _guild_limit_level = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"guild_member_cnt", DataFormat = DataFormat.TwosComplement)]
        public int guild_member_cnt
        {
            get { return _guild_member_cnt; }
            set { _guild_member_cnt = value; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"guild_name", DataFormat = DataFormat.Default)]
        public string guild_name
        {
            get { return _guild_name; }
            set { _guild_name = value; }
        }
        [ProtoMember(7, IsRequired = true, Name = @"guild_remark", DataFormat = DataFormat.Default)]
        public string guild_remark
        {
            get { return _guild_remark; }
            set { _guild_remark = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
