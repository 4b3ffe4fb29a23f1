/*
 * A protobuf-net message holding one repeated list of ints under tag 1, filled in place on decode.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CCraftViewPanel")]
    public class S2CCraftViewPanel : IExtensible
    {
        private readonly List<int> _week_free_hero = new List<int>();
        /// <summary>
        /// TwosComplement writes each int as a plain varint, so a negative value takes ten bytes;
        /// the list is not packed, so every element carries its own tag.
        /// </summary>
        [ProtoMember(1, Name = @"week_free_hero", DataFormat = DataFormat.TwosComplement)]
        public List<int> week_free_hero
        {
            get { return _week_free_hero; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
