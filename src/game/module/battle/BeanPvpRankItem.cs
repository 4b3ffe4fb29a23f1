/*
 * Protobuf-net message for one ranking row: head_frame, head_icon, hero_info, level, name, rank,
 * score and today_count under tags 1 to 8. Every field but hero_info is required and so always
 * written.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"BeanPvpRankItem")]
    public class BeanPvpRankItem : IExtensible
    {
        private int _head_frame;
        private int _head_icon;
        /// <summary>
        /// hero_info has no setter: protobuf-net adds each read hero to this list, created here so
        /// it is never null; an empty list writes nothing.
        /// </summary>
        private readonly List<game.module.question.IOHeroSimpleInfo> _hero_info = new List<game.module.question.IOHeroSimpleInfo>();
        private int _level;
        /// <summary>
        /// Starts as an empty string so name has a value before one is read.
        /// </summary>
        private string _name = string.Empty;
        /// <summary>
        /// rank and score are plain varints: a value from 0 to 127 takes one byte, a negative one
        /// ten.
        /// </summary>
        private int _rank;
        private int _score;
        private int _today_count;
        [ProtoMember(1, IsRequired = true, Name = @"head_frame", DataFormat = DataFormat.TwosComplement)]
        public int head_frame
        {
            get { return _head_frame; }
            set { _head_frame = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"head_icon", DataFormat = DataFormat.TwosComplement)]
        public int head_icon
        {
            get { return _head_icon; }
            set { _head_icon = value; }
        }
        [ProtoMember(3, Name = @"hero_info", DataFormat = DataFormat.Default)]
        public List<game.module.question.IOHeroSimpleInfo> hero_info
        {
            get { return _hero_info; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"rank", DataFormat = DataFormat.TwosComplement)]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        [ProtoMember(7, IsRequired = true, Name = @"score", DataFormat = DataFormat.TwosComplement)]
        public int score
        {
            get { return _score; }
            set { _score = value; }
        }
        /// <summary>
        /// today_count is tag 8, the last; a new field needs a fresh tag, since reusing one would
        /// misread messages written with the old meaning.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"today_count", DataFormat = DataFormat.TwosComplement)]
        public int today_count
        {
            get { return _today_count; }
            set { _today_count = value; }
        }
        /// <summary>
        /// Fields with tags this class lacks are kept here and written back.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
