/*
 * A protobuf-net message that groups a repeated list of AwardInfo entries under tag 1, used as the
 * element type in both boss response messages.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.boss
{
    [Serializable, ProtoContract(Name = @"WarAward")]
    public class WarAward : IExtensible
    {
        /// <summary>
        /// Get-only list filled by appending on decode; each AwardInfo entry is a length-prefixed
        /// nested message.
        /// </summary>
        private readonly List<AwardInfo> _awardInfo = new List<AwardInfo>();
        [ProtoMember(1, Name = @"awardInfo", DataFormat = DataFormat.Default)]
        public List<AwardInfo> awardInfo
        {
            get { return _awardInfo; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
