/*
 * A protobuf-net message with a required int is_interrupt, a required bool result and a repeated
 * list of WarAward groups, each of which nests its own AwardInfo list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.boss
{
    [Serializable, ProtoContract(Name = @"S2CBossWarEnd")]
    public class S2CBossWarEnd : IExtensible
    {
        private int _is_interrupt;
        private bool _result;
        private readonly List<WarAward> _warAward = new List<WarAward>();
        /// <summary>
        /// An int rather than a bool, matching the field of the same name in C2SBossWarEnd;
        /// required, so 0 is still written.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"is_interrupt", DataFormat = DataFormat.TwosComplement)]
        public int is_interrupt
        {
            get { return _is_interrupt; }
            set { _is_interrupt = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"result", DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Get-only list filled by appending; an empty list writes no tag 3.
        /// </summary>
        [ProtoMember(3, Name = @"warAward", DataFormat = DataFormat.Default)]
        public List<WarAward> warAward
        {
            get { return _warAward; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
