/*
 * A protobuf-net message whose only field is a repeated list of BossLogMsg entries, filled in
 * place on decode.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.boss
{
    [Serializable, ProtoContract(Name = @"S2CListBossLog")]
    public class S2CListBossLog : IExtensible
    {
        /// <summary>
        /// Readonly, so callers add entries instead of replacing the list; each entry is encoded as
        /// a nested message under tag 1.
        /// </summary>
        private readonly List<BossLogMsg> _bossLogMsg = new List<BossLogMsg>();
        [ProtoMember(1, Name = @"bossLogMsg", DataFormat = DataFormat.Default)]
        public List<BossLogMsg> bossLogMsg
        {
            get { return _bossLogMsg; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
