/*
 * A protobuf-net message with three required scalars: an int wait time, a success flag and a float
 * punish time. Every field is written even at its default value, so all three tags always appear
 * in the encoded output.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CPvpMatch")]
    public class S2CPvpMatch : IExtensible
    {
        private int _average_wait_time;
        private bool _is_success;
        private float _left_punish_time;
        /// <summary>
        /// Encoded as a varint; a negative value would take ten bytes under TwosComplement.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"average_wait_time", DataFormat = DataFormat.TwosComplement)]
        public int average_wait_time
        {
            get { return _average_wait_time; }
            set { _average_wait_time = value; }
        }
        /// <summary>
        /// Required, so false is sent explicitly instead of being left out.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"is_success", DataFormat = DataFormat.Default)]
        public bool is_success
        {
            get { return _is_success; }
            set { _is_success = value; }
        }
        /// <summary>
        /// FixedSize stores the float as four bytes with the 32-bit wire type, so its size on the
        /// wire does not depend on the value.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"left_punish_time", DataFormat = DataFormat.FixedSize)]
        public float left_punish_time
        {
            get { return _left_punish_time; }
            set { _left_punish_time = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
