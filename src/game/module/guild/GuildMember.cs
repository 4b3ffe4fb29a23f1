/*
 * Describes one guild member as a protobuf-net message with five required fields: online flag,
 * player id, level, name and rank. Every field is written on each encode, even at its default
 * value.
 */
using System;
using ProtoBuf;

namespace game.module.guild
{
    [Serializable, ProtoContract(Name = @"GuildMember")]
    public class GuildMember : IExtensible
    {
        /// <summary>
        /// The player name below starts as the empty string, so an unfilled member serializes an
        /// empty name rather than null.
        /// </summary>
        private bool _is_online;
        private int _player_id;
        private int _player_lev;
        private string _player_name = string.Empty;
        private int _rank;
        /// <summary>
        /// The bool is written as varint 0 or 1 under key 0x08, and IsRequired keeps a false value
        /// on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"is_online", DataFormat = DataFormat.Default)]
        public bool is_online
        {
            get { return _is_online; }
            set { _is_online = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"player_id", DataFormat = DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"player_lev", DataFormat = DataFormat.TwosComplement)]
        public int player_lev
        {
            get { return _player_lev; }
            set { _player_lev = value; }
        }
        /// <summary>
        /// The string is length-delimited under key 0x22, which is field 4 with wire type 2,
        /// followed by its UTF-8 byte count and bytes.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"player_name", DataFormat = DataFormat.Default)]
        public string player_name
        {
            get { return _player_name; }
            set { _player_name = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"rank", DataFormat = DataFormat.TwosComplement)]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        /// <summary>
        /// Stores fields read from the wire that match no member here, so they are kept through a
        /// re-encode.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
