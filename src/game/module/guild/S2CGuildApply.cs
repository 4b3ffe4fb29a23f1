/*
 * Carries one required integer, apply_cnt, in a server-to-client protobuf-net message. A count of
 * 0 is still written as key 0x08 and byte 0x00.
 */
using System;
using ProtoBuf;

namespace game.module.guild
{
    [Serializable, ProtoContract(Name = @"S2CGuildApply")]
    public class S2CGuildApply : IExtensible
    {
        private int _apply_cnt;
        [ProtoMember(1, IsRequired = true, Name = @"apply_cnt", DataFormat = DataFormat.TwosComplement)]
        public int apply_cnt
        {
            get { return _apply_cnt; }
            set { _apply_cnt = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
