/*
 * Answers a guild application with a required approval code, a required player id and an optional
 * GuildInfo.
 */
using System;
using ProtoBuf;

namespace game.module.guild
{
    [Serializable, ProtoContract(Name = @"S2CGuildApplyApproval")]
    public class S2CGuildApplyApproval : IExtensible
    {
        private int _approval;
        private GuildInfo _guildInfo;
        private int _player_id;
        [ProtoMember(1, IsRequired = true, Name = @"approval", DataFormat = DataFormat.TwosComplement)]
        public int approval
        {
            get { return _approval; }
            set { _approval = value; }
        }
        /// <summary>
        /// guildInfo is the only optional field. When it is null, protobuf-net writes nothing for
        /// field 2, so a decoded message can hold null here and callers must check it before use.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"guildInfo", DataFormat = DataFormat.Default)]
        public GuildInfo guildInfo
        {
            get { return _guildInfo; }
            set { _guildInfo = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"player_id", DataFormat = DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
