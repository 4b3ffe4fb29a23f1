/*
 * Holds three required varint values, normal_ball_cd, skill_point_cd and strength_cd, in fields 1
 * to 3 of a protobuf-net message. Each is a plain get/set property over a private int, with no
 * checks.
 */
using System;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"S2CNotificationCd")]
    public class S2CNotificationCd : IExtensible
    {
        private int _normal_ball_cd;
        private int _skill_point_cd;
        private int _strength_cd;
        /// <summary>
        /// The field numbers, not the property names, identify the values on the wire. Renaming a
        /// property keeps old encodings readable; renumbering it does not.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"normal_ball_cd", DataFormat = DataFormat.TwosComplement)]
        public int normal_ball_cd
        {
            get { return _normal_ball_cd; }
            set { _normal_ball_cd = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"skill_point_cd", DataFormat = DataFormat.TwosComplement)]
        public int skill_point_cd
        {
            get { return _skill_point_cd; }
            set { _skill_point_cd = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"strength_cd", DataFormat = DataFormat.TwosComplement)]
        public int strength_cd
        {
            get { return _strength_cd; }
            set { _strength_cd = value; }
        }
        /// <summary>
        /// Keeps any fields the contract does not declare, so they survive a decode and re-encode.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
