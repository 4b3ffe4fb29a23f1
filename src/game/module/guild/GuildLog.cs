/*
 * Holds one guild log entry as a protobuf-net message of five required fields: an action code, a
 * long occur_time, the first player's id and two player names. Callers fill or read these fields
 * through the public properties.
 */
using System;
using ProtoBuf;

namespace game.module.guild
{
    [Serializable, ProtoContract(Name = @"GuildLog")]
    public class GuildLog : IExtensible
    {
        private int _action;
        private long _occur_time;
        private int _player1_id;
        /// <summary>
        /// Both name fields start as the empty string, so a freshly built entry carries empty names
        /// rather than null.
        /// </summary>
        private string _player1_name = string.Empty;
        private string _player2_name = string.Empty;
        /// <summary>
        /// IsRequired makes protobuf-net write the field even at its default, so an action of 0
        /// still costs two bytes, key 0x08 then 0x00. TwosComplement is plain varint, so a negative
        /// action takes ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"action", DataFormat = DataFormat.TwosComplement)]
        public int action
        {
            get { return _action; }
            set { _action = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"occur_time", DataFormat = DataFormat.TwosComplement)]
        public long occur_time
        {
            get { return _occur_time; }
            set { _occur_time = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"player1_id", DataFormat = DataFormat.TwosComplement)]
        public int player1_id
        {
            get { return _player1_id; }
            set { _player1_id = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"player1_name", DataFormat = DataFormat.Default)]
        public string player1_name
        {
            get { return _player1_name; }
            set { _player1_name = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"player2_name", DataFormat = DataFormat.Default)]
        public string player2_name
        {
            get { return _player2_name; }
            set { _player2_name = value; }
        }
        /// <summary>
        /// Keeps any wire fields that match no ProtoMember here, so they survive a decode and
        /// re-encode. GetExtensionObject creates it only when createIfMissing is true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
