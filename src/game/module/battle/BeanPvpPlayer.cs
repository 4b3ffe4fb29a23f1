/*
 * Protobuf-net message for one player: an optional hero and a required id and name.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"BeanPvpPlayer")]
    public class BeanPvpPlayer : IExtensible
    {
        /// <summary>
        /// Null by default; with IsRequired false, protobuf-net skips the field on write while it
        /// is null, and hero stays null after reading a message without tag 1.
        /// </summary>
        private game.module.question.IOHeroSimpleInfo _hero;
        private int _id;
        /// <summary>
        /// Starts as an empty string, so name is not null before a value is read.
        /// </summary>
        private string _name = string.Empty;
        [ProtoMember(1, IsRequired = false, Name = @"hero", DataFormat = DataFormat.Default)]
        public game.module.question.IOHeroSimpleInfo hero
        {
            get { return _hero; }
            set { _hero = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
