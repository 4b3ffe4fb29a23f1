/*
 * Carries one repeated int list, guide_novice, in field 1 of a protobuf-net message. The list sits
 * behind a getter over a readonly list that callers and the decoder add to.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"S2CSaveGuideNovice")]
    public class S2CSaveGuideNovice : IExtensible
    {
        /// <summary>
        /// Merging into an existing instance appends to whatever this list already holds.
        /// </summary>
        private readonly List<int> _guide_novice = new List<int>();
        [ProtoMember(1, Name = @"guide_novice", DataFormat = DataFormat.TwosComplement)]
        public List<int> guide_novice
        {
            get { return _guide_novice; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
