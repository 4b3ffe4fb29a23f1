/*
 * Sends a repeated list of GuildLog entries. The list is created once and has no setter, so
 * decoding appends into it, and an empty list writes no bytes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.guild
{
    [Serializable, ProtoContract(Name = @"S2CGuildLog")]
    public class S2CGuildLog : IExtensible
    {
        private readonly List<GuildLog> _guildLog = new List<GuildLog>();
        [ProtoMember(1, Name = @"guildLog", DataFormat = DataFormat.Default)]
        public List<GuildLog> guildLog
        {
            get { return _guildLog; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
