using System;
using ProtoBuf;

namespace game.module.guild
{
    /// <summary>
    /// Wraps an optional GuildList as field 1. A null value is simply not written, so a decoded
    /// reply may carry null and readers must check it first.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CGuildFind")]
    public class S2CGuildFind : IExtensible
    {
        private GuildList _guildList;
        [ProtoMember(1, IsRequired = false, Name = @"guildList", DataFormat = DataFormat.Default)]
        public GuildList guildList
        {
            get { return _guildList; }
            set { _guildList = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
