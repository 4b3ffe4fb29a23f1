/*
 * Protobuf-net message describing one player by heroes, level, name, player_id and star under tags
 * 1 to 5; heros is the only repeated field and the only one that is not required.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"BeanCraftMatchPlayer")]
    public class BeanCraftMatchPlayer : IExtensible
    {
        /// <summary>
        /// The list is created here and has no setter, so protobuf-net adds read entries into this
        /// same instance; it is never null, and an empty list puts nothing on the wire.
        /// </summary>
        private readonly List<game.module.question.IOHeroSimpleInfo> _heros = new List<game.module.question.IOHeroSimpleInfo>();
        private int _level;
        /// <summary>
        /// Starts as an empty string, so name has a value before one is read.
        /// </summary>
        private string _name = string.Empty;
        private int _player_id;
        private int _star;
        [ProtoMember(1, Name = @"heros", DataFormat = DataFormat.Default)]
        public List<game.module.question.IOHeroSimpleInfo> heros
        {
            get { return _heros; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"player_id", DataFormat = DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"star", DataFormat = DataFormat.TwosComplement)]
        public int star
        {
            get { return _star; }
            set { _star = value; }
        }
        /// <summary>
        /// Fields with tags this class lacks are kept here and written back out.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
