/*
 * Sends a required apply_cnt together with a repeated list of GuildList entries as one
 * server-to-client message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.guild
{
    [Serializable, ProtoContract(Name = @"S2CGuildsView")]
    public class S2CGuildsView : IExtensible
    {
        private int _apply_cnt;
        /// <summary>
        /// Readonly and never null. Each element is written as its own length-delimited field 2
        /// (key 0x12), and decoding adds entries to this same list.
        /// </summary>
        private readonly List<GuildList> _guildList = new List<GuildList>();
        [ProtoMember(1, IsRequired = true, Name = @"apply_cnt", DataFormat = DataFormat.TwosComplement)]
        public int apply_cnt
        {
            get { return _apply_cnt; }
            set { _apply_cnt = value; }
        }
        [ProtoMember(2, Name = @"guildList", DataFormat = DataFormat.Default)]
        public List<GuildList> guildList
        {
            get { return _guildList; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
