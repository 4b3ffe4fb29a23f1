/*
 * Protobuf-net message returning a required int result at tag 1 and a repeated ProtoItemInfoRaw
 * list at tag 2. The item type comes from the game.module.question namespace.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using game.module.question;

namespace game.module.award
{
    [Serializable, ProtoContract(Name = @"S2CKeyConvert")]
    public class S2CKeyConvert : IExtensible
    {
        /// <summary>
        /// Declared before _result yet carried at tag 2, because only the ProtoMember numbers set
        /// the wire order. The list is pre-created and never null.
        /// </summary>
        private readonly List<ProtoItemInfoRaw> _reward_item = new List<ProtoItemInfoRaw>();
        private int _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }
        [ProtoMember(2, Name = @"reward_item", DataFormat = DataFormat.Default)]
        public List<ProtoItemInfoRaw> reward_item
        {
            get { return _reward_item; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
