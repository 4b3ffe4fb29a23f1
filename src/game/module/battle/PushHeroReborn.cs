/*
 * Wraps one optional BeanPvpPlayerMoveInfo in a protobuf-net message.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushHeroReborn")]
    public class PushHeroReborn : IExtensible
    {
        /// <summary>
        /// May be null. With IsRequired false, protobuf-net omits field 1 when it is unset, and a
        /// reader that finds no field 1 leaves it null, so consumers must check it before use.
        /// </summary>
        private BeanPvpPlayerMoveInfo _position_info;
        [ProtoMember(1, IsRequired = false, Name = @"position_info", DataFormat = DataFormat.Default)]
        public BeanPvpPlayerMoveInfo position_info
        {
            get { return _position_info; }
            set { _position_info = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
