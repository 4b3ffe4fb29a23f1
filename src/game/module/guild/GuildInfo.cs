/*
 * Protobuf record of one guild: six required scalar fields at tags 1 to 6, followed by a repeated
 * GuildMember list at tag 7. The scalars are always written, even at 0 or as an empty name, while
 * the member list writes one nested message per element and nothing when it is empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.guild
{
    [Serializable, ProtoContract(Name = @"GuildInfo")]
    public class GuildInfo : IExtensible
    {
        private int _guild_id;
        private int _worship_cnt;
        private int _guild_icon;
        private int _guild_join_condi;
        private int _guild_limit_level;
        /// <summary>
        /// Starts empty rather than null, so a fresh GuildInfo serializes its required name without
        /// a caller setting it first.
        /// </summary>
        private string _guild_name = string.Empty;
        /// <summary>
        /// Readonly with no setter, so protobuf-net adds each decoded GuildMember to this instance.
        /// The list is never null, and decoding into an already filled GuildInfo appends to the old
        /// members rather than replacing them.
        /// </summary>
        private readonly List<GuildMember> _guildMember = new List<GuildMember>();
        [ProtoMember(1, IsRequired = true, Name = @"guild_id", DataFormat = DataFormat.TwosComplement)]
        public int guild_id
        {
            get { return _guild_id; }
            set { _guild_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"worship_cnt", DataFormat = DataFormat.TwosComplement)]
        public int worship_cnt
        {
            get { return _worship_cnt; }
            set { _worship_cnt = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"guild_icon", DataFormat = DataFormat.TwosComplement)]
        public int guild_icon
        {
            get { return _guild_icon; }
            set { _guild_icon = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"guild_join_condi", DataFormat = DataFormat.TwosComplement)]
        public int guild_join_condi
        {
            get { return _guild_join_condi; }
            set { _guild_join_condi = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"guild_limit_level", DataFormat = DataFormat.TwosComplement)]
        public int guild_limit_level
        {
            get { return _guild_limit_level; }
            set { _guild_limit_level = value; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"guild_name", DataFormat = DataFormat.Default)]
        public string guild_name
        {
            get { return _guild_name; }
            set { _guild_name = value; }
        }
        [ProtoMember(7, Name = @"guildMember", DataFormat = DataFormat.Default)]
        public List<GuildMember> guildMember
        {
            get { return _guildMember; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
