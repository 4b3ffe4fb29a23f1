/*
 * A protobuf-net message of twenty-two members: nineteen required ints, two required strings and
 * one repeated int list, tagged 1 to 22 in alphabetical order of their names. Each required member
 * is encoded on every serialization, so even a default instance produces 21 tagged values; the
 * list adds one entry per element and nothing when empty. Fields with tags this type does not
 * declare are kept in the extension object and written back out, so a message round-tripped
 * through this class keeps data it cannot read.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"ProtoCharacterBaseInfo")]
    public class ProtoCharacterBaseInfo : IExtensible
    {
        private int _buy_coin_count;
        private int _buy_strength_count;
        private int _character_id;
        private int _coins;
        private int _courage_coin;
        private int _diamond;
        /// <summary>
        /// Readonly and initialised here, so guide_novice is never null and decoding fills this
        /// same list instead of replacing it.
        /// </summary>
        private readonly List<int> _guide_novice = new List<int>();
        private int _guild_id;
        /// <summary>
        /// Strings start as string.Empty so a freshly built message has a value to write for these
        /// required fields.
        /// </summary>
        private string _guild_name = string.Empty;
        private int _head_frame_id;
        private int _icon;
        private int _is_recharge;
        private int _justice_coin;
        private int _level;
        private int _level_exp;
        private string _name = string.Empty;
        private int _new_guide_step;
        private int _new_guide_sub_step;
        private int _sky_coin;
        private int _strength;
        private int _vip;
        private int _vip_exp;
        /// <summary>
        /// Tags follow alphabetical order of the member names, from buy_coin_count = 1 through
        /// vip_exp = 22. A new member must take tag 23 or higher rather than being slotted in
        /// alphabetically, or existing tags would shift and old payloads would decode into the
        /// wrong fields.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"buy_coin_count", DataFormat = DataFormat.TwosComplement)]
        public int buy_coin_count
        {
            get { return _buy_coin_count; }
            set { _buy_coin_count = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"buy_strength_count", DataFormat = DataFormat.TwosComplement)]
        public int buy_strength_count
        {
            get { return _buy_strength_count; }
            set { _buy_strength_count = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"character_id", DataFormat = DataFormat.TwosComplement)]
        public int character_id
        {
            get { return _character_id; }
            set { _character_id = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"coins", DataFormat = DataFormat.TwosComplement)]
        public int coins
        {
            get { return _coins; }
            set { _coins = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"courage_coin", DataFormat = DataFormat.TwosComplement)]
        public int courage_coin
        {
            get { return _courage_coin; }
            set { _courage_coin = value; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"diamond", DataFormat = DataFormat.TwosComplement)]
        public int diamond
        {
            get { return _diamond; }
            set { _diamond = value; }
        }
        /// <summary>
        /// This member has no setter and no IsRequired: protobuf-net adds decoded values to the
        /// existing list, so merging a second payload into the same instance appends rather than
        /// replaces. Not packed, each element gets its own tag 7 key, e.g. [2, 5] becomes 38 02 38
        /// 05.
        /// </summary>
        [ProtoMember(7, Name = @"guide_novice", DataFormat = DataFormat.TwosComplement)]
        public List<int> guide_novice
        {
            get { return _guide_novice; }
        }
        [ProtoMember(8, IsRequired = true, Name = @"guild_id", DataFormat = DataFormat.TwosComplement)]
        public int guild_id
        {
            get { return _guild_id; }
            set { _guild_id = value; }
        }
        /// <summary>
        /// Strings are written as length-prefixed UTF-8; an empty guild_name still costs a key byte
        /// and a zero length byte.
        /// </summary>
        [ProtoMember(9, IsRequired = true, Name = @"guild_name", DataFormat = DataFormat.Default)]
        public string guild_name
        {
            get { return _guild_name; }
            set { _guild_name = value; }
        }
        [ProtoMember(10, IsRequired = true, Name = @"head_frame_id", DataFormat = DataFormat.TwosComplement)]
        public int head_frame_id
        {
            get { return _head_frame_id; }
            set { _head_frame_id = value; }
        }
        [ProtoMember(11, IsRequired = true, Name = @"icon", DataFormat = DataFormat.TwosComplement)]
        public int icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
        /// <summary>
        /// This is an int rather than a bool on the wire, so any value, not just 0 and 1, is
        /// carried through unchanged.
        /// </summary>
        [ProtoMember(12, IsRequired = true, Name = @"is_recharge", DataFormat = DataFormat.TwosComplement)]
        public int is_recharge
        {
            get { return _is_recharge; }
            set { _is_recharge = value; }
        }
        [ProtoMember(13, IsRequired = true, Name = @"justice_coin", DataFormat = DataFormat.TwosComplement)]
        public int justice_coin
        {
            get { return _justice_coin; }
            set { _justice_coin = value; }
        }
        [ProtoMember(14, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        [ProtoMember(15, IsRequired = true, Name = @"level_exp", DataFormat = DataFormat.TwosComplement)]
        public int level_exp
        {
            get { return _level_exp; }
            set { _level_exp = value; }
        }
        /// <summary>
        /// From tag 16 on, each key needs two bytes, since (16 &lt;&lt; 3) | 2 = 130 exceeds 127.
        /// The name's length prefix counts UTF-8 bytes, not characters, so non-ASCII text takes
        /// more than one byte per character.
        /// </summary>
        [ProtoMember(16, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        [ProtoMember(17, IsRequired = true, Name = @"new_guide_step", DataFormat = DataFormat.TwosComplement)]
        public int new_guide_step
        {
            get { return _new_guide_step; }
            set { _new_guide_step = value; }
        }
        [ProtoMember(18, IsRequired = true, Name = @"new_guide_sub_step", DataFormat = DataFormat.TwosComplement)]
        public int new_guide_sub_step
        {
            get { return _new_guide_sub_step; }
            set { _new_guide_sub_step = value; }
        }
        [ProtoMember(19, IsRequired = true, Name = @"sky_coin", DataFormat = DataFormat.TwosComplement)]
        public int sky_coin
        {
            get { return _sky_coin; }
            set { _sky_coin = value; }
        }
        [ProtoMember(20, IsRequired = true, Name = @"strength", DataFormat = DataFormat.TwosComplement)]
        public int strength
        {
            get { return _strength; }
            set { _strength = value; }
        }
        [ProtoMember(21, IsRequired = true, Name = @"vip", DataFormat = DataFormat.TwosComplement)]
        public int vip
        {
            get { return _vip; }
            set { _vip = value; }
        }
        [ProtoMember(22, IsRequired = true, Name = @"vip_exp", DataFormat = DataFormat.TwosComplement)]
        public int vip_exp
        {
            get { return _vip_exp; }
            set { _vip_exp = value; }
        }
        /// <summary>
        /// Storage for unknown fields is created only when protobuf-net calls GetExtensionObject
        /// with createIfMissing true, so messages without extra fields do not allocate it.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
