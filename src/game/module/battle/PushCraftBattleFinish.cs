/*
 * protobuf-net contract reporting a win flag together with level, star and up_down integers as
 * required fields 1 to 4.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushCraftBattleFinish")]
    public class PushCraftBattleFinish : IExtensible
    {
        private bool _is_win;
        private int _level;
        private int _star;
        private int _up_down;
        /// <summary>
        /// is_win is a bool varint, so the message body is never empty: even false is written as a
        /// tag and a zero byte.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"is_win", DataFormat = DataFormat.Default)]
        public bool is_win
        {
            get { return _is_win; }
            set { _is_win = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"star", DataFormat = DataFormat.TwosComplement)]
        public int star
        {
            get { return _star; }
            set { _star = value; }
        }
        /// <summary>
        /// up_down is signed. Since TwosComplement does not zig-zag, -1 encodes as ten bytes while
        /// +1 encodes as one.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"up_down", DataFormat = DataFormat.TwosComplement)]
        public int up_down
        {
            get { return _up_down; }
            set { _up_down = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
