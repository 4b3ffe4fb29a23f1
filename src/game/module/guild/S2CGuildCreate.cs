using System;
using ProtoBuf;

namespace game.module.guild
{
    /// <summary>
    /// Wraps an optional GuildInfo in a server-to-client message. When guildInfo is null, field 1
    /// is omitted, so a decoded reply can hold null and callers must check it.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CGuildCreate")]
    public class S2CGuildCreate : IExtensible
    {
        private GuildInfo _guildInfo;
        [ProtoMember(1, IsRequired = false, Name = @"guildInfo", DataFormat = DataFormat.Default)]
        public GuildInfo guildInfo
        {
            get { return _guildInfo; }
            set { _guildInfo = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
