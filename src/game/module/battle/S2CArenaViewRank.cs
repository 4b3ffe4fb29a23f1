/*
 * Carries one required int, rank, as a protobuf-net message.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CArenaViewRank")]
    public class S2CArenaViewRank : IExtensible
    {
        /// <summary>
        /// Written even when it is 0 because it is required. A negative rank would take ten bytes
        /// as a varint.
        /// </summary>
        private int _rank;
        [ProtoMember(1, IsRequired = true, Name = @"rank", DataFormat = DataFormat.TwosComplement)]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
