/*
 * Defines the protobuf-net message contracts for the activity module, which are serialized and
 * deserialized by ProtoBuf. C2SActivityList is an empty request, and S2CActivityList answers it
 * with a list of IOActivityItem records. Each item nests award tiers (IOActivityAward holding
 * IOActivityAwardItem entries) and question records (AnswerInfo). C2SActivityLevelGoGetAward and
 * S2CActivityLevelGoGetAward each carry a single level number. Every class implements IExtensible,
 * so fields whose tags it does not declare are kept rather than dropped.
 */
using System;
using System.Collections.Generic;
using global::ProtoBuf;

namespace game.module.activity
{
    /// <summary>
    /// Has no fields, so it serializes to zero bytes; the message exists only as a signal.
    /// </summary>
    [Serializable, ProtoContract(Name = @"C2SActivityList")]
    public class C2SActivityList : IExtensible
    {
        /// <summary>
        /// Stores wire fields with tags this class does not declare, so they can be written back
        /// out unchanged; it stays null until ProtoBuf asks for it with createIfMissing true.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// The interface is implemented explicitly, so ProtoBuf can reach it through IExtensible
        /// but callers of the class cannot; with createIfMissing false it may return null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"S2CActivityList")]
    public class S2CActivityList : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// The list is get-only and created up front, so it is never null; on deserialization
        /// ProtoBuf appends to it instead of replacing it.
        /// </summary>
        private readonly List<IOActivityItem> _activity_item = new List<IOActivityItem>();
        /// <summary>
        /// A repeated field with tag 1; each entry is a length-prefixed sub-message, and an empty
        /// list writes nothing.
        /// </summary>
        [ProtoMember(1, Name = @"activity_item", DataFormat = DataFormat.Default)]
        public List<IOActivityItem> activity_item
        {
            get { return _activity_item; }
        }
    }

    [Serializable, ProtoContract(Name = @"IOActivityItem")]
    public class IOActivityItem : IExtensible
    {
        /// <summary>
        /// Until they are set, these hold 0, null or false, and absent optional fields read back
        /// with those same values.
        /// </summary>
        private int _template_id;
        private string _title;
        private string _description;
        private int _start_time;
        private int _end_time;
        private int _progress;
        private int _total_award_getted;
        private int _total_award_answer_cnt;
        private int _answer_open_time;
        private int _answer_close_time;
        private bool _has_tip;
        private int _type;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// IsRequired true means the value is written on every serialize, even when it is 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"template_id", DataFormat = DataFormat.TwosComplement)]
        public int template_id
        {
            get { return _template_id; }
            set { _template_id = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"title", DataFormat = DataFormat.Default)]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = @"description", DataFormat = DataFormat.Default)]
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// With IsRequired false plus DefaultValue 0, a start_time of 0 is left off the wire and a
        /// missing tag reads back as 0, so "sent as 0" and "not sent" look the same to a reader.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int))]
        [ProtoMember(4, IsRequired = false, Name = @"start_time", DataFormat = DataFormat.TwosComplement)]
        public int start_time
        {
            get { return _start_time; }
            set { _start_time = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"end_time", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int end_time
        {
            get { return _end_time; }
            set { _end_time = value; }
        }

        /// <summary>
        /// Required, so a progress of 0 is still written, unlike the optional time fields around
        /// it.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"progress", DataFormat = DataFormat.TwosComplement)]
        public int progress
        {
            get { return _progress; }
            set { _progress = value; }
        }

        /// <summary>
        /// Repeated award tiers under tag 7; like the other list properties it is never null and is
        /// filled by appending.
        /// </summary>
        private readonly List<IOActivityAward> _awards = new List<IOActivityAward>();
        [ProtoMember(7, Name = @"awards", DataFormat = DataFormat.Default)]
        public List<IOActivityAward> awards
        {
            get { return _awards; }
        }

        [ProtoMember(8, IsRequired = false, Name = @"total_award_getted", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int total_award_getted
        {
            get { return _total_award_getted; }
            set { _total_award_getted = value; }
        }

        /// <summary>
        /// Question records under tag 9; the property name keeps its mixed casing, which must match
        /// the contract Name if renamed.
        /// </summary>
        private readonly List<AnswerInfo> _answerInfo = new List<AnswerInfo>();
        [ProtoMember(9, Name = @"answerInfo", DataFormat = DataFormat.Default)]
        public List<AnswerInfo> answerInfo
        {
            get { return _answerInfo; }
        }

        /// <summary>
        /// Optional counter; 0 is omitted on the wire, the same way as total_award_getted.
        /// </summary>
        [ProtoMember(10, IsRequired = false, Name = @"total_award_answer_cnt", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int total_award_answer_cnt
        {
            get { return _total_award_answer_cnt; }
            set { _total_award_answer_cnt = value; }
        }

        [ProtoMember(11, IsRequired = false, Name = @"answer_open_time", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int answer_open_time
        {
            get { return _answer_open_time; }
            set { _answer_open_time = value; }
        }

        [ProtoMember(12, IsRequired = false, Name = @"answer_close_time", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int answer_close_time
        {
            get { return _answer_close_time; }
            set { _answer_close_time = value; }
        }

        /// <summary>
        /// A required bool, so false is written as a varint 0 rather than skipped.
        /// </summary>
        [ProtoMember(13, IsRequired = true, Name = @"has_tip", DataFormat = DataFormat.Default)]
        public bool has_tip
        {
            get { return _has_tip; }
            set { _has_tip = value; }
        }

        /// <summary>
        /// TwosComplement encodes int as a plain varint, so a negative type costs ten bytes on the
        /// wire.
        /// </summary>
        [ProtoMember(14, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
    }

    [Serializable, ProtoContract(Name = @"AnswerInfo")]
    public class AnswerInfo : IExtensible
    {
        private string _title;
        private int _answer_state;
        private int _player_choose;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// A required string, written as length-prefixed UTF-8.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"title", DataFormat = DataFormat.Default)]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Repeated strings under tag 2, written and read back in list order, so an index into sels
        /// stays stable across the round trip.
        /// </summary>
        private readonly List<string> _sels = new List<string>();
        [ProtoMember(2, Name = @"sels", DataFormat = DataFormat.Default)]
        public List<string> sels
        {
            get { return _sels; }
        }

        /// <summary>
        /// Both answer_state and player_choose are required, so 0 is written explicitly for each.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"answer_state", DataFormat = DataFormat.TwosComplement)]
        public int answer_state
        {
            get { return _answer_state; }
            set { _answer_state = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = @"player_choose", DataFormat = DataFormat.TwosComplement)]
        public int player_choose
        {
            get { return _player_choose; }
            set { _player_choose = value; }
        }
    }

    [Serializable, ProtoContract(Name = @"IOActivityAward")]
    public class IOActivityAward : IExtensible
    {
        /// <summary>
        /// The level is required, but the is_awarded and other fields after it are optional and
        /// default to false and 0.
        /// </summary>
        private int _level;
        private bool _is_awarded;
        private int _other;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private readonly List<IOActivityAwardItem> _award_item = new List<IOActivityAwardItem>();
        [ProtoMember(2, Name = @"award_item", DataFormat = DataFormat.Default)]
        public List<IOActivityAwardItem> award_item
        {
            get { return _award_item; }
        }

        /// <summary>
        /// With DefaultValue false, an unclaimed tier writes no bytes for this flag, and a reader
        /// sees false whenever the tag is absent.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"is_awarded", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool is_awarded
        {
            get { return _is_awarded; }
            set { _is_awarded = value; }
        }

        /// <summary>
        /// Optional int; a value of 0 is omitted, and a missing tag reads back as 0.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int))]
        [ProtoMember(4, IsRequired = false, Name = @"other", DataFormat = DataFormat.TwosComplement)]
        public int other
        {
            get { return _other; }
            set { _other = value; }
        }
    }

    [Serializable, ProtoContract(Name = @"IOActivityAwardItem")]
    public class IOActivityAwardItem : IExtensible
    {
        private int _item_id;
        private int _item_count;

        /// <summary>
        /// Both item_id and item_count are required, so every award entry always carries both
        /// numbers.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"item_id", DataFormat = DataFormat.TwosComplement)]
        public int item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"item_count", DataFormat = DataFormat.TwosComplement)]
        public int item_count
        {
            get { return _item_count; }
            set { _item_count = value; }
        }

        /// <summary>
        /// Declared after the properties, but the field order in the class does not affect the wire
        /// layout; only the ProtoMember tags do.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The request body is one required level number, sent as a varint under tag 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"C2SActivityLevelGoGetAward")]
    public class C2SActivityLevelGoGetAward : IExtensible
    {
        private int _level;
        /// <summary>
        /// Required, so a level of 0 is still sent rather than omitted.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same layout as the request; only the contract Name differs, which keeps the two message
    /// types apart.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CActivityLevelGoGetAward")]
    public class S2CActivityLevelGoGetAward : IExtensible
    {
        private int _level;
        /// <summary>
        /// Required like the request's level, so a reply always includes this field.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
