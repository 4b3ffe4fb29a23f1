/*
 * A protobuf-net message of ten required members, four strings and six ints. Every member is
 * written on each serialization, so a fresh instance, whose strings start as string.Empty and ints
 * at zero, still encodes twenty bytes: ten one-byte keys, each followed by a zero value or zero
 * length. Unknown tags are kept in the extension object and re-emitted.
 */
using System;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"S2CChatPush")]
    public class S2CChatPush : IExtensible
    {
        /// <summary>
        /// Field initialisers give the strings a non-null starting value that the required string
        /// fields can write.
        /// </summary>
        private string _guild_name = string.Empty;
        private int _guild_rank;
        private int _head_frame_id;
        private int _icon;
        private int _level;
        private string _receiver_name = string.Empty;
        private string _sender_name = string.Empty;
        private int _sender_uid;
        /// <summary>
        /// This is a 32-bit int sent as a varint: values up to 2,147,483,647 fit, and a negative
        /// value encodes in ten bytes.
        /// </summary>
        private int _timestamp;
        private string _content = string.Empty;
        /// <summary>
        /// Tags 1 to 9 follow alphabetical order of the names, while content sits at tag 10 out of
        /// that order. A new member needs tag 11 or higher so existing payloads keep decoding.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"guild_name", DataFormat = DataFormat.Default)]
        public string guild_name
        {
            get { return _guild_name; }
            set { _guild_name = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"guild_rank", DataFormat = DataFormat.TwosComplement)]
        public int guild_rank
        {
            get { return _guild_rank; }
            set { _guild_rank = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"head_frame_id", DataFormat = DataFormat.TwosComplement)]
        public int head_frame_id
        {
            get { return _head_frame_id; }
            set { _head_frame_id = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"icon", DataFormat = DataFormat.TwosComplement)]
        public int icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"receiver_name", DataFormat = DataFormat.Default)]
        public string receiver_name
        {
            get { return _receiver_name; }
            set { _receiver_name = value; }
        }
        [ProtoMember(7, IsRequired = true, Name = @"sender_name", DataFormat = DataFormat.Default)]
        public string sender_name
        {
            get { return _sender_name; }
            set { _sender_name = value; }
        }
        [ProtoMember(8, IsRequired = true, Name = @"sender_uid", DataFormat = DataFormat.TwosComplement)]
        public int sender_uid
        {
            get { return _sender_uid; }
            set { _sender_uid = value; }
        }
        [ProtoMember(9, IsRequired = true, Name = @"timestamp", DataFormat = DataFormat.TwosComplement)]
        public int timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }
        /// <summary>
        /// Content is length-prefixed UTF-8, and the prefix counts bytes, so text over 127 bytes
        /// needs a two-byte length.
        /// </summary>
        [ProtoMember(10, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
