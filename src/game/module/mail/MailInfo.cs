/*
 * Describes one mail as a protobuf-net message: two repeated lists (attachments and text
 * parameters) plus eight required scalars and strings. Lists are created once and only filled;
 * scalars and strings are set through the properties. A fresh instance has empty strings and empty
 * lists, so it encodes without null checks.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.mail
{
    [Serializable, ProtoContract(Name = @"MailInfo")]
    public class MailInfo : IExtensible
    {
        /// <summary>
        /// Readonly and never null. Each MailAttach is written as its own length-delimited field 1
        /// (key 0x0A); decoding appends, so reusing an instance adds to any entries already there.
        /// </summary>
        private readonly List<MailAttach> _attach = new List<MailAttach>();
        private string _content = string.Empty;
        /// <summary>
        /// A long varint: any non-negative value up to 2^63−1 fits, and 300 encodes as key 0x18
        /// followed by AC 02.
        /// </summary>
        private long _create_time;
        /// <summary>
        /// An int, not a bool. Whatever value is set goes out as a varint under key 0x20, including
        /// 0.
        /// </summary>
        private int _is_read;
        private int _mail_id;
        private int _mail_type;
        /// <summary>
        /// Repeated MailParamMsg entries, field 7 with key 0x3A. Like attach, the list is only ever
        /// added to, never replaced.
        /// </summary>
        private readonly List<MailParamMsg> _mailParamMsg = new List<MailParamMsg>();
        private string _send_name = string.Empty;
        private int _template_id;
        private string _title = string.Empty;
        [ProtoMember(1, Name = @"attach", DataFormat = DataFormat.Default)]
        public List<MailAttach> attach
        {
            get { return _attach; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"create_time", DataFormat = DataFormat.TwosComplement)]
        public long create_time
        {
            get { return _create_time; }
            set { _create_time = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"is_read", DataFormat = DataFormat.TwosComplement)]
        public int is_read
        {
            get { return _is_read; }
            set { _is_read = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"mail_id", DataFormat = DataFormat.TwosComplement)]
        public int mail_id
        {
            get { return _mail_id; }
            set { _mail_id = value; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"mail_type", DataFormat = DataFormat.TwosComplement)]
        public int mail_type
        {
            get { return _mail_type; }
            set { _mail_type = value; }
        }
        [ProtoMember(7, Name = @"mailParamMsg", DataFormat = DataFormat.Default)]
        public List<MailParamMsg> mailParamMsg
        {
            get { return _mailParamMsg; }
        }
        [ProtoMember(8, IsRequired = true, Name = @"send_name", DataFormat = DataFormat.Default)]
        public string send_name
        {
            get { return _send_name; }
            set { _send_name = value; }
        }
        [ProtoMember(9, IsRequired = true, Name = @"template_id", DataFormat = DataFormat.TwosComplement)]
        public int template_id
        {
            get { return _template_id; }
            set { _template_id = value; }
        }
        /// <summary>
        /// The last field, number 10, uses key 0x52. Field numbers, not this declaration order, fix
        /// each value's place on the wire.
        /// </summary>
        [ProtoMember(10, IsRequired = true, Name = @"title", DataFormat = DataFormat.Default)]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
