/*
 * protobuf-net contract holding a repeated list of BeanCraftMatchPlayer messages under tag 1 and a
 * required op_type integer under tag 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushCraftMatchStatus")]
    public class PushCraftMatchStatus : IExtensible
    {
        /// <summary>
        /// Each player is written as a separate length-prefixed nested message. With an empty list,
        /// only op_type is written.
        /// </summary>
        private readonly List<BeanCraftMatchPlayer> _match_player = new List<BeanCraftMatchPlayer>();
        private int _op_type;
        [ProtoMember(1, Name = @"match_player", DataFormat = DataFormat.Default)]
        public List<BeanCraftMatchPlayer> match_player
        {
            get { return _match_player; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"op_type", DataFormat = DataFormat.TwosComplement)]
        public int op_type
        {
            get { return _op_type; }
            set { _op_type = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
