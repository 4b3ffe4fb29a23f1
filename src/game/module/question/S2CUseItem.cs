/*
 * Combines a required hero_template_id in field 1 with a repeated list of ProtoItemInfo
 * sub-messages in field 2, each written length-prefixed.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"S2CUseItem")]
    public class S2CUseItem : IExtensible
    {
        private int _hero_template_id;
        /// <summary>
        /// Each element is its own field 2 entry: tag 0x12, a length, then the item's bytes. An
        /// empty list writes no field 2 at all.
        /// </summary>
        private readonly List<game.module.question.ProtoItemInfo> _reward_item = new List<game.module.question.ProtoItemInfo>();
        [ProtoMember(1, IsRequired = true, Name = @"hero_template_id", DataFormat = DataFormat.TwosComplement)]
        public int hero_template_id
        {
            get { return _hero_template_id; }
            set { _hero_template_id = value; }
        }
        [ProtoMember(2, Name = @"reward_item", DataFormat = DataFormat.Default)]
        public List<game.module.question.ProtoItemInfo> reward_item
        {
            get { return _reward_item; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
