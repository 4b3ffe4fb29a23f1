/*
 * Holds one player's head_icon, id, level and name as a protobuf-net contract with four required
 * fields numbered 1 to 4. The ints go out as varints and name as a length-prefixed UTF-8 string.
 * The extension object keeps any fields this class does not know, so reading and then re-writing a
 * message keeps them.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"BeanPvpTeamPlayer")]
    public class BeanPvpTeamPlayer : IExtensible
    {
        private int _head_icon;
        private int _id;
        private int _level;
        /// <summary>
        /// Starts as an empty string rather than null, so a new instance already holds a value for
        /// required field 4.
        /// </summary>
        private string _name = string.Empty;
        [ProtoMember(1, IsRequired = true, Name = @"head_icon", DataFormat = DataFormat.TwosComplement)]
        public int head_icon
        {
            get { return _head_icon; }
            set { _head_icon = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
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
