using System;
using ProtoBuf;

namespace game.module.question
{
    /// <summary>
    /// Sends three required fields: the bool isTen, the int tenCount and the int type.
    /// </summary>
    [Serializable, ProtoContract(Name = @"C2SBoxKnock")]
    public class C2SBoxKnock : IExtensible
    {
        private bool _isTen;
        private int _tenCount;
        private int _type;
        /// <summary>
        /// The bool is a varint 0 or 1. With isTen true, tenCount 2 and type 1, the message encodes
        /// as 08 01 10 02 18 01.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"isTen", DataFormat = DataFormat.Default)]
        public bool isTen
        {
            get { return _isTen; }
            set { _isTen = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"tenCount", DataFormat = DataFormat.TwosComplement)]
        public int tenCount
        {
            get { return _tenCount; }
            set { _tenCount = value; }
        }
        /// <summary>
        /// Field 3 under key 0x18. It is written even when type is 0.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
