/*
 * Carries a float cd_time, an optional IOHeroSimpleInfo from the question module, an int
 * operation_type and a player_index in a protobuf-net message.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushPvpRoom")]
    public class PushPvpRoom : IExtensible
    {
        private float _cd_time;
        private game.module.question.IOHeroSimpleInfo _hero_info;
        private int _operation_type;
        private int _player_index;
        /// <summary>
        /// FixedSize makes protobuf-net write the float as four bytes, which is the only protobuf
        /// encoding for a 32-bit float.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"cd_time", DataFormat = DataFormat.FixedSize)]
        public float cd_time
        {
            get { return _cd_time; }
            set { _cd_time = value; }
        }
        /// <summary>
        /// Optional nested message. It is omitted when null and left null when absent on read, so
        /// check it before use.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"hero_info", DataFormat = DataFormat.Default)]
        public game.module.question.IOHeroSimpleInfo hero_info
        {
            get { return _hero_info; }
            set { _hero_info = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"operation_type", DataFormat = DataFormat.TwosComplement)]
        public int operation_type
        {
            get { return _operation_type; }
            set { _operation_type = value; }
        }
        /// <summary>
        /// player_index is a plain required int. No range is checked when it is read.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"player_index", DataFormat = DataFormat.TwosComplement)]
        public int player_index
        {
            get { return _player_index; }
            set { _player_index = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
