/*
 * Defines a protobuf-net message combining a repeated back_item list of ProtoItemInfoRaw (field 1)
 * with an optional HeroInfo (field 2). Its list holds ProtoItemInfoRaw, while the rune replies in
 * this namespace use ProtoItemInfo.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"S2CHeroAdvance")]
    public class S2CHeroAdvance : IExtensible
    {
        /// <summary>
        /// Readonly and pre-created, so back_item is empty rather than null when no entries arrive.
        /// </summary>
        private readonly List<game.module.question.ProtoItemInfoRaw> _back_item = new List<game.module.question.ProtoItemInfoRaw>();
        private HeroInfo _hero_info;
        [ProtoMember(1, Name = @"back_item", DataFormat = DataFormat.Default)]
        public List<game.module.question.ProtoItemInfoRaw> back_item
        {
            get { return _back_item; }
        }
        /// <summary>
        /// hero_info is null when field 2 was absent from the stream.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"hero_info", DataFormat = DataFormat.Default)]
        public HeroInfo hero_info
        {
            get { return _hero_info; }
            set { _hero_info = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
