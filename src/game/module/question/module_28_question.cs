/*
 * Declares protobuf-net message contracts for chat views, player lookups, rankings, hero
 * summaries, new-message flags and several payment and balance exchanges. Each is a plain class
 * that keeps its fields behind properties and has no logic of its own. The ProtoMember tag numbers
 * and data formats define the wire layout, not the property or Name strings, so peers stay
 * compatible only while tags and formats are left unchanged. Several messages nest others: S2CRank
 * and S2CPlayerDetail carry IORankPlayer entries, S2CPlayerDetail lists IOHeroSimpleInfo records
 * that in turn list HeroEquipSimpleInfo, and S2CMainNewMsg lists MainNewMsg. Every class
 * implements IExtensible, so fields read under tags it does not declare are kept and written back
 * out.
 */
namespace game.module.question {

    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Carries one enum field. With TwosComplement, the enum's underlying integer is written as a
    /// plain varint under key byte 8, which is tag 1 shifted left three bits plus wire type 0. The
    /// ProtoContract Name only labels the contract; the bytes carry tag numbers alone.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="C2SChatView")]
    public class C2SChatView : global::ProtoBuf.IExtensible
    {
        private game.module.question.ChatType _chat_type;

        /// <summary>
        /// Required, so the value is written even when it equals the enum's zero value. A
        /// serialized instance is therefore never empty: it holds at least a key byte and a value
        /// byte.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="chat_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public game.module.question.ChatType chat_type
        {
            get { return _chat_type; }
            set { _chat_type = value; }
        }
        /// <summary>
        /// Holds field data read under tags this class does not declare. It stays null until
        /// protobuf-net asks for it with createIfMissing true, and the shared helper then creates
        /// the store on first need.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit interface implementation, so the method is reachable only through IExtensible.
        /// It passes the field by ref so the helper can assign a newly created store back into this
        /// instance; without the ref, unknown fields would be lost between read and write.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Wraps a repeated list of S2CChatPush items, each written as its own length-delimited entry
    /// under key byte 10 (tag 1, wire type 2). An empty list writes nothing, so a view with no
    /// content serializes to zero bytes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CChatView")]
    public class S2CChatView : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Created once and readonly. Because the property has no setter, protobuf-net adds decoded
        /// items into this same list, so deserializing into an instance that already holds entries
        /// appends to them instead of replacing them.
        /// </summary>
        private readonly System.Collections.Generic.List<game.module.question.S2CChatPush> _chat_content = new System.Collections.Generic.List<game.module.question.S2CChatPush>();
        /// <summary>
        /// Not marked required; repeated fields have no required form, and a list with no items
        /// adds no bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name="chat_content", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<game.module.question.S2CChatPush> chat_content
        {
            get { return _chat_content; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Holds a single required id. Under TwosComplement a negative id takes ten varint bytes, and 0
    /// still costs two bytes (key 8, value 0) because the field is required.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="C2SViewPlayerDetail")]
    public class C2SViewPlayerDetail : global::ProtoBuf.IExtensible
    {
        private int _target_player_id;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="target_player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int target_player_id
        {
            get { return _target_player_id; }
            set { _target_player_id = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Three required fields, all written on every serialize. For craft_level 5, can_craft true and
    /// vip_level 3, the payload is 08 05 10 01 18 03: keys 8, 16 and 24 come from tags 1 to 3 with
    /// wire type 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CViewPlayerDetail")]
    public class S2CViewPlayerDetail : global::ProtoBuf.IExtensible
    {
        private int _craft_level;
        private bool _can_craft;
        private int _vip_level;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="craft_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int craft_level
        {
            get { return _craft_level; }
            set { _craft_level = value; }
        }

        /// <summary>
        /// With the Default data format the bool is encoded as a varint of 0 or 1, so false is
        /// still written here because the field is required.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="can_craft", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool can_craft
        {
            get { return _can_craft; }
            set { _can_craft = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="vip_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int vip_level
        {
            get { return _vip_level; }
            set { _vip_level = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Pairs a rank type with a page number, both required, so page 0 is sent explicitly rather
    /// than left out.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="C2SRank")]
    public class C2SRank : global::ProtoBuf.IExtensible
    {
        private game.module.question.IORankType _rank_type;
        private int _page;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="rank_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public game.module.question.IORankType rank_type
        {
            get { return _rank_type; }
            set { _rank_type = value; }
        }

        /// <summary>
        /// No range is enforced here. Any int, including a negative one, is accepted and encoded,
        /// and negatives take ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int page
        {
            get { return _page; }
            set { _page = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// The rank_type and page fields sit under tags 3 and 4 here, but under tags 1 and 2 in
    /// C2SRank. The bytes of one message therefore do not line up with the other, even though the
    /// two share those fields.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CRank")]
    public class S2CRank : global::ProtoBuf.IExtensible
    {
        private int _my_rank;
        private int _my_rank_change;
        private game.module.question.IORankType _rank_type;
        private int _page;
        /// <summary>
        /// Each entry is a nested IORankPlayer written length-delimited under key byte 42 (tag 5,
        /// wire type 2). Entries keep their list order on the wire and when read back, and a decode
        /// into a reused instance appends to the existing list.
        /// </summary>
        private readonly System.Collections.Generic.List<game.module.question.IORankPlayer> _rank_player = new System.Collections.Generic.List<game.module.question.IORankPlayer>();

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="my_rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int my_rank
        {
            get { return _my_rank; }
            set { _my_rank = value; }
        }

        /// <summary>
        /// Signed value under TwosComplement. A change of +1 takes one byte, but -1 takes ten,
        /// because no ZigZag format is chosen.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="my_rank_change", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int my_rank_change
        {
            get { return _my_rank_change; }
            set { _my_rank_change = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="rank_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public game.module.question.IORankType rank_type
        {
            get { return _rank_type; }
            set { _rank_type = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int page
        {
            get { return _page; }
            set { _page = value; }
        }
        [global::ProtoBuf.ProtoMember(5, Name="rank_player", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<game.module.question.IORankPlayer> rank_player
        {
            get { return _rank_player; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Has eight required fields under tags 1 to 8, which are always written, and five optional
    /// ones under tags 9 to 13. The optional fields carry DefaultValue attributes, so they stay off
    /// the wire while they hold their defaults.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="IORankPlayer")]
    public class IORankPlayer : global::ProtoBuf.IExtensible
    {
        private int _id;
        /// <summary>
        /// Starts null, unlike _guild_name, which starts as an empty string.
        /// </summary>
        private string _name;
        private int _robot_id;
        private int _icon;
        private int _head_frame_id;
        private int _level;
        private int _vip_level;
        private int _rank_change;
        /// <summary>
        /// These default(int) initializers match the DefaultValue attributes on their properties.
        /// protobuf-net skips writing a value equal to the attribute and leaves an absent field at
        /// its initializer. Because the two agree, a 0 that was left out reads back as 0; if they
        /// differed, a skipped value would come back as the initializer instead.
        /// </summary>
        private int _hero_count = default(int);
        private int _hero_stars = default(int);
        private int _battle_force = default(int);
        private int _win_count = default(int);
        /// <summary>
        /// Starts empty to match DefaultValue(""), so a player with no guild name sends no tag 13
        /// and the receiver still sees an empty string rather than null.
        /// </summary>
        private string _guild_name = string.Empty;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="robot_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int robot_id
        {
            get { return _robot_id; }
            set { _robot_id = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="head_frame_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int head_frame_id
        {
            get { return _head_frame_id; }
            set { _head_frame_id = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="vip_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int vip_level
        {
            get { return _vip_level; }
            set { _vip_level = value; }
        }

        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name="rank_change", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rank_change
        {
            get { return _rank_change; }
            set { _rank_change = value; }
        }
        /// <summary>
        /// Written only when non-zero. A count of 3 adds key byte 72 (tag 9, wire type 0) and the
        /// value byte 3, while 0 adds nothing.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="hero_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int hero_count
        {
            get { return _hero_count; }
            set { _hero_count = value; }
        }
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="hero_stars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int hero_stars
        {
            get { return _hero_stars; }
            set { _hero_stars = value; }
        }
        /// <summary>
        /// Same rule as hero_count. A large value such as 300000 takes three varint bytes after key
        /// 88 (tag 11, wire type 0).
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name="battle_force", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int battle_force
        {
            get { return _battle_force; }
            set { _battle_force = value; }
        }
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name="win_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int win_count
        {
            get { return _win_count; }
            set { _win_count = value; }
        }
        /// <summary>
        /// A non-empty name is written under key byte 106 (tag 13, wire type 2), followed by its
        /// UTF-8 byte length as a varint and then the bytes themselves.
        /// </summary>
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name="guild_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string guild_name
        {
            get { return _guild_name; }
            set { _guild_name = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Identifies a player by id together with a rank type, using the same enum as C2SRank, at tags
    /// 1 and 2.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="C2SPlayerDetail")]
    public class C2SPlayerDetail : global::ProtoBuf.IExtensible
    {
        private int _player_id;
        private game.module.question.IORankType _rank_type;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="rank_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public game.module.question.IORankType rank_type
        {
            get { return _rank_type; }
            set { _rank_type = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Combines one nested IORankPlayer with two separate lists of IOHeroSimpleInfo. The lists
    /// share an element type but are kept apart by tags 3 and 4, so an entry read under one tag
    /// never lands in the other list.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CPlayerDetail")]
    public class S2CPlayerDetail : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Has no initializer, so it stays null until it is assigned or read. As a message-typed
        /// field it is written as a length-delimited submessage under key 10 (tag 1, wire type 2).
        /// </summary>
        private game.module.question.IORankPlayer _rank_player;
        private game.module.question.IORankType _rank_type;
        /// <summary>
        /// Both hero lists are readonly and getter-only, so decoding adds to these same instances,
        /// just as it does for the other repeated fields.
        /// </summary>
        private readonly System.Collections.Generic.List<game.module.question.IOHeroSimpleInfo> _hero_simple_info = new System.Collections.Generic.List<game.module.question.IOHeroSimpleInfo>();
        private readonly System.Collections.Generic.List<game.module.question.IOHeroSimpleInfo> _hero_all = new System.Collections.Generic.List<game.module.question.IOHeroSimpleInfo>();
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="rank_player", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public game.module.question.IORankPlayer rank_player
        {
            get { return _rank_player; }
            set { _rank_player = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="rank_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public game.module.question.IORankType rank_type
        {
            get { return _rank_type; }
            set { _rank_type = value; }
        }
        [global::ProtoBuf.ProtoMember(3, Name="hero_simple_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<game.module.question.IOHeroSimpleInfo> hero_simple_info
        {
            get { return _hero_simple_info; }
        }
        [global::ProtoBuf.ProtoMember(4, Name="hero_all", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<game.module.question.IOHeroSimpleInfo> hero_all
        {
            get { return _hero_all; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Four required scalars under tags 1 to 4 are followed by three repeated fields: two lists of
    /// ints and one list of nested HeroEquipSimpleInfo entries.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="IOHeroSimpleInfo")]
    public class IOHeroSimpleInfo : global::ProtoBuf.IExtensible
    {
        private int _template_id;
        private int _level;
        private int _star_count;
        private int _advance_grade;
        /// <summary>
        /// No packing is requested, so each int is written with its own key byte 40 (tag 5, wire
        /// type 0). A list of three levels therefore costs three keys plus three varints.
        /// </summary>
        private readonly System.Collections.Generic.List<int> _skill_level = new System.Collections.Generic.List<int>();
        /// <summary>
        /// Each entry is a length-delimited HeroEquipSimpleInfo under key 50 (tag 6, wire type 2),
        /// kept in list order.
        /// </summary>
        private readonly System.Collections.Generic.List<game.module.question.HeroEquipSimpleInfo> _equip_info = new System.Collections.Generic.List<game.module.question.HeroEquipSimpleInfo>();
        /// <summary>
        /// Encoded like skill_level, one key and varint per element, but under key byte 56 (tag 7,
        /// wire type 0).
        /// </summary>
        private readonly System.Collections.Generic.List<int> _rune_info = new System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int template_id
        {
            get { return _template_id; }
            set { _template_id = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="star_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int star_count
        {
            get { return _star_count; }
            set { _star_count = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="advance_grade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int advance_grade
        {
            get { return _advance_grade; }
            set { _advance_grade = value; }
        }
        [global::ProtoBuf.ProtoMember(5, Name="skill_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> skill_level
        {
            get { return _skill_level; }
        }
        [global::ProtoBuf.ProtoMember(6, Name="equip_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<game.module.question.HeroEquipSimpleInfo> equip_info
        {
            get { return _equip_info; }
        }
        [global::ProtoBuf.ProtoMember(7, Name="rune_info", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> rune_info
        {
            get { return _rune_info; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Two required ints, so every entry costs at least four bytes inside its parent's
    /// length-delimited frame: keys 8 and 16, plus one-byte values for numbers from 0 to 127.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="HeroEquipSimpleInfo")]
    public class HeroEquipSimpleInfo : global::ProtoBuf.IExtensible
    {
        private int _position;
        private int _fumo_grade;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int position
        {
            get { return _position; }
            set { _position = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="fumo_grade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int fumo_grade
        {
            get { return _fumo_grade; }
            set { _fumo_grade = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Declares no fields, so a fresh instance serializes to zero bytes; only extension data taken
    /// in on a read would make it non-empty.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="C2SMainNewMsg")]
    public class C2SMainNewMsg : global::ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Carries a list of MainNewMsg entries under tag 1. The camel-case property name has no effect
    /// on the encoding, since only the tag number is written.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CMainNewMsg")]
    public class S2CMainNewMsg : global::ProtoBuf.IExtensible
    {
        private readonly System.Collections.Generic.List<game.module.question.MainNewMsg> _mainNewMsg = new System.Collections.Generic.List<game.module.question.MainNewMsg>();
        [global::ProtoBuf.ProtoMember(1, Name="mainNewMsg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<game.module.question.MainNewMsg> mainNewMsg
        {
            get { return _mainNewMsg; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// module_type is required and always written. result is optional with a default of 0, so a 0
    /// result is left off the wire and reads back as 0 from its initializer.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MainNewMsg")]
    public class MainNewMsg : global::ProtoBuf.IExtensible
    {
        private int _module_type;
        private int _result = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="module_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int module_type
        {
            get { return _module_type; }
            set { _module_type = value; }
        }
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Single required enum, written as a varint under key 8 like the other enum fields here.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="C2SCalsariaGetBalance")]
    public class C2SCalsariaGetBalance : global::ProtoBuf.IExtensible
    {
        private game.module.question.ClientType _client_type;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="client_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public game.module.question.ClientType client_type
        {
            get { return _client_type; }
            set { _client_type = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Single required int, so a zero balance is still written, as the bytes 08 00.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CCalsariaGetBalance")]
    public class S2CCalsariaGetBalance : global::ProtoBuf.IExtensible
    {
        private int _balance;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="balance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int balance
        {
            get { return _balance; }
            set { _balance = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Pairs a required string code with a required int amount; the string starts null. A code of
    /// "AB" with add_point 10 encodes as 0A 02 41 42 10 0A: key 10, length 2, the two characters,
    /// then key 16 and the value 10.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="C2SCalsariaSaveTopupTransaction")]
    public class C2SCalsariaSaveTopupTransaction : global::ProtoBuf.IExtensible
    {
        private string _transaction_code;
        private int _add_point;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="transaction_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string transaction_code
        {
            get { return _transaction_code; }
            set { _transaction_code = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="add_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int add_point
        {
            get { return _add_point; }
            set { _add_point = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// balance sits under tag 1 here, as it does in S2CCalsariaGetBalance, and vip_level and
    /// vip_exp follow under tags 2 and 3. All three are required and always written.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CCalsariaSaveTopupTransaction")]
    public class S2CCalsariaSaveTopupTransaction : global::ProtoBuf.IExtensible
    {
        private int _balance;
        private int _vip_level;
        private int _vip_exp;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="balance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int balance
        {
            get { return _balance; }
            set { _balance = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="vip_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int vip_level
        {
            get { return _vip_level; }
            set { _vip_level = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="vip_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int vip_exp
        {
            get { return _vip_exp; }
            set { _vip_exp = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Two required strings, each length-prefixed with a varint. A receipt of 200 bytes takes a
    /// two-byte length, because only lengths up to 127 fit in one byte.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="C2SIosVerify")]
    public class C2SIosVerify : global::ProtoBuf.IExtensible
    {
        private string _receipt;
        private string _locale;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="receipt", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string receipt
        {
            get { return _receipt; }
            set { _receipt = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="locale", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string locale
        {
            get { return _locale; }
            set { _locale = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// No fields, so it serializes to zero bytes unless extension data was read into it.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CIosVerify")]
    public class S2CIosVerify : global::ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Two required ints with no range enforced here. Any int is encoded, and negatives take ten
    /// bytes under TwosComplement.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PushIosVerify")]
    public class PushIosVerify : global::ProtoBuf.IExtensible
    {
        private int _ret;
        private int _type;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Holds only a list of ProtoItemInfo entries under tag 1, so an empty list yields an empty
    /// payload.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PUSHFirstRechargeAward")]
    public class PUSHFirstRechargeAward : global::ProtoBuf.IExtensible
    {
        private readonly System.Collections.Generic.List<game.module.question.ProtoItemInfo> _item_list = new System.Collections.Generic.List<game.module.question.ProtoItemInfo>();
        [global::ProtoBuf.ProtoMember(1, Name="item_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<game.module.question.ProtoItemInfo> item_list
        {
            get { return _item_list; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Both fields are required and written even when 0, which gives at least four bytes: 08 00 10
    /// 00.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PushPaymentResult")]
    public class PushPaymentResult : global::ProtoBuf.IExtensible
    {
        private int _type;
        private int _diamond;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int diamond
        {
            get { return _diamond; }
            set { _diamond = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Seven required fields mixing ints, strings and a bool under tags 1 to 7. The three string
    /// fields have no initializer and start null.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="C2SZyGetOrderId")]
    public class C2SZyGetOrderId : global::ProtoBuf.IExtensible
    {
        private int _productID;
        private string _productName;
        private string _productDesc;
        private int _money;
        private bool _is_yueka;
        private int _server_id;
        private string _ec_pp;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="productID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int productID
        {
            get { return _productID; }
            set { _productID = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="productName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string productName
        {
            get { return _productName; }
            set { _productName = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="productDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string productDesc
        {
            get { return _productDesc; }
            set { _productDesc = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int money
        {
            get { return _money; }
            set { _money = value; }
        }

        /// <summary>
        /// Encoded as a 0 or 1 varint under key byte 40 (tag 5, wire type 0), and written even when
        /// false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="is_yueka", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_yueka
        {
            get { return _is_yueka; }
            set { _is_yueka = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int server_id
        {
            get { return _server_id; }
            set { _server_id = value; }
        }

        /// <summary>
        /// Written under key byte 58 (tag 7 shifted left three bits, plus wire type 2), followed by
        /// the string's length and its UTF-8 bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="ec_pp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ec_pp
        {
            get { return _ec_pp; }
            set { _ec_pp = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
