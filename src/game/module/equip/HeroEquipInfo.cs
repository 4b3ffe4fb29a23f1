/*
 * Defines a protobuf-net message describing one equipment entry with three required integers:
 * fumo_grade (field 1), fumo_progress (field 2) and position (field 3). HeroInfo holds a list of
 * these, and S2CFuMo and S2CFumoAuto each carry a single one.
 */
using System;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"HeroEquipInfo")]
    public class HeroEquipInfo : IExtensible
    {
        private int _fumo_grade;
        private int _fumo_progress;
        private int _position;
        /// <summary>
        /// A value of zero is still written, so grade 0 and progress 0 arrive as 0x08 0x00 0x10
        /// 0x00.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"fumo_grade", DataFormat = DataFormat.TwosComplement)]
        public int fumo_grade
        {
            get { return _fumo_grade; }
            set { _fumo_grade = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"fumo_progress", DataFormat = DataFormat.TwosComplement)]
        public int fumo_progress
        {
            get { return _fumo_progress; }
            set { _fumo_progress = value; }
        }
        /// <summary>
        /// Being required, a zero position is written as 0x18 0x00.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"position", DataFormat = DataFormat.TwosComplement)]
        public int position
        {
            get { return _position; }
            set { _position = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
