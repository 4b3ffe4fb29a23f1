using System;
using ProtoBuf;

namespace game.module.mail
{
    /// <summary>
    /// One mail attachment: a required count and a required item id, each a varint.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MailAttach")]
    public class MailAttach : IExtensible
    {
        private int _cnt;
        private int _itemId;
        /// <summary>
        /// A cnt of 2 encodes as 08 02. A negative count would take ten bytes under TwosComplement.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"cnt", DataFormat = DataFormat.TwosComplement)]
        public int cnt
        {
            get { return _cnt; }
            set { _cnt = value; }
        }
        /// <summary>
        /// Key 0x10, field 2 as a varint, so itemId 150 encodes as 10 96 01.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"itemId", DataFormat = DataFormat.TwosComplement)]
        public int itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
