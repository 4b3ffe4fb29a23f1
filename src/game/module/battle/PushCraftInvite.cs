/*
 * protobuf-net contract describing a player in an invite. Its required fields 1 to 6, in
 * alphabetical order, are craft level, head frame and icon, name, player id and player level.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushCraftInvite")]
    public class PushCraftInvite : IExtensible
    {
        /// <summary>
        /// Field names sort alphabetically into tags, so craft_level is tag 1 and player_level is
        /// tag 6; the other side must use the same numbering.
        /// </summary>
        private int _craft_level;
        private int _head_frame;
        private int _head_icon;
        private string _name = string.Empty;
        private int _player_id;
        private int _player_level;
        [ProtoMember(1, IsRequired = true, Name = @"craft_level", DataFormat = DataFormat.TwosComplement)]
        public int craft_level
        {
            get { return _craft_level; }
            set { _craft_level = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"head_frame", DataFormat = DataFormat.TwosComplement)]
        public int head_frame
        {
            get { return _head_frame; }
            set { _head_frame = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"head_icon", DataFormat = DataFormat.TwosComplement)]
        public int head_icon
        {
            get { return _head_icon; }
            set { _head_icon = value; }
        }
        /// <summary>
        /// name is the only string and defaults to empty, so an unset invite still encodes the name
        /// as a zero-length string.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// player_id and player_level are both plain varint ints, written on every instance even
        /// when zero.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"player_id", DataFormat = DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"player_level", DataFormat = DataFormat.TwosComplement)]
        public int player_level
        {
            get { return _player_level; }
            set { _player_level = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
