/*
 * Wraps a repeated list of IOArenaRecordItem entries as the only field of a protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CArenaRecord")]
    public class S2CArenaRecord : IExtensible
    {
        /// <summary>
        /// Readonly and created empty. Entries keep the order in which the sender wrote them.
        /// </summary>
        private readonly List<IOArenaRecordItem> _record_item = new List<IOArenaRecordItem>();
        [ProtoMember(1, Name = @"record_item", DataFormat = DataFormat.Default)]
        public List<IOArenaRecordItem> record_item
        {
            get { return _record_item; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
