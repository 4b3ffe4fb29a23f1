/*
 * Wraps a repeated list of BeanPvpPlayerMoveInfo entries as the only field of a protobuf-net
 * message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushPvpSceneStart")]
    public class PushPvpSceneStart : IExtensible
    {
        /// <summary>
        /// Readonly and created empty. Each decoded entry is appended in wire order, and an empty
        /// list with no extension data encodes to zero bytes.
        /// </summary>
        private readonly List<BeanPvpPlayerMoveInfo> _position_info = new List<BeanPvpPlayerMoveInfo>();
        [ProtoMember(1, Name = @"position_info", DataFormat = DataFormat.Default)]
        public List<BeanPvpPlayerMoveInfo> position_info
        {
            get { return _position_info; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
