/*
 * protobuf-net contract holding three required starting values under tags 1 to 3: init_hp and
 * init_sp as varint integers and init_speed_up as a float. Because each is required, all three are
 * written even when they are zero.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"C2SReadyStart")]
    public class C2SReadyStart : IExtensible
    {
        private int _init_hp;
        private int _init_sp;
        private float _init_speed_up;
        [ProtoMember(1, IsRequired = true, Name = @"init_hp", DataFormat = DataFormat.TwosComplement)]
        public int init_hp
        {
            get { return _init_hp; }
            set { _init_hp = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"init_sp", DataFormat = DataFormat.TwosComplement)]
        public int init_sp
        {
            get { return _init_sp; }
            set { _init_sp = value; }
        }
        /// <summary>
        /// A float such as 1.5 is written as four fixed bytes rather than as a varint.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"init_speed_up", DataFormat = DataFormat.FixedSize)]
        public float init_speed_up
        {
            get { return _init_speed_up; }
            set { _init_speed_up = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
