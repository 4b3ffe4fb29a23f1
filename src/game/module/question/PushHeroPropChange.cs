/*
 * A protobuf-net message of eight required members, seven ints and one HeroPropertyType enum,
 * tagged 1 to 8 in alphabetical order of their names. Every member is written on each
 * serialization, so an all-zero instance still encodes sixteen bytes: eight one-byte keys, each
 * followed by a one-byte zero. Unknown fields decoded into it are held in the extension object and
 * re-emitted.
 */
using System;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"PushHeroPropChange")]
    public class PushHeroPropChange : IExtensible
    {
        private int _favor_level;
        private int _favor_level_exp;
        private int _level;
        private int _level_exp;
        /// <summary>
        /// The enum is stored by value and goes on the wire as its underlying integer, like the
        /// surrounding ints.
        /// </summary>
        private HeroPropertyType _prop_type;
        private int _quality;
        private int _star;
        private int _template_id;
        [ProtoMember(1, IsRequired = true, Name = @"favor_level", DataFormat = DataFormat.TwosComplement)]
        public int favor_level
        {
            get { return _favor_level; }
            set { _favor_level = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"favor_level_exp", DataFormat = DataFormat.TwosComplement)]
        public int favor_level_exp
        {
            get { return _favor_level_exp; }
            set { _favor_level_exp = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"level_exp", DataFormat = DataFormat.TwosComplement)]
        public int level_exp
        {
            get { return _level_exp; }
            set { _level_exp = value; }
        }
        /// <summary>
        /// DataFormat.TwosComplement on an enum gives a plain varint of its numeric value.
        /// Renumbering HeroPropertyType members changes what existing payloads decode to.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"prop_type", DataFormat = DataFormat.TwosComplement)]
        public HeroPropertyType prop_type
        {
            get { return _prop_type; }
            set { _prop_type = value; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"quality", DataFormat = DataFormat.TwosComplement)]
        public int quality
        {
            get { return _quality; }
            set { _quality = value; }
        }
        [ProtoMember(7, IsRequired = true, Name = @"star", DataFormat = DataFormat.TwosComplement)]
        public int star
        {
            get { return _star; }
            set { _star = value; }
        }
        /// <summary>
        /// Tags 1 to 8 all keep one-byte keys, since (8 &lt;&lt; 3) | 0 = 64 is below 128.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"template_id", DataFormat = DataFormat.TwosComplement)]
        public int template_id
        {
            get { return _template_id; }
            set { _template_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
