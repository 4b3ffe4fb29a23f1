using System;
using ProtoBuf;

namespace game.module.guild
{
    /// <summary>
    /// Pairs an optional GuildInfo with a required send_mail_cnt. A null guildInfo leaves field 1
    /// off the wire.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CGuildList")]
    public class S2CGuildList : IExtensible
    {
        private GuildInfo _guildInfo;
        private int _send_mail_cnt;
        [ProtoMember(1, IsRequired = false, Name = @"guildInfo", DataFormat = DataFormat.Default)]
        public GuildInfo guildInfo
        {
            get { return _guildInfo; }
            set { _guildInfo = value; }
        }
        /// <summary>
        /// Required, so a count of 0 is always sent as key 0x10 and byte 0x00 and can be read back
        /// as a real zero.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"send_mail_cnt", DataFormat = DataFormat.TwosComplement)]
        public int send_mail_cnt
        {
            get { return _send_mail_cnt; }
            set { _send_mail_cnt = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
