using System;
using ProtoBuf;

namespace game.module.question
{
    /// <summary>
    /// Sends one required bool, is_ten. Because it is required, false is sent as 08 00 and true as
    /// 08 01.
    /// </summary>
    [Serializable, ProtoContract(Name = @"C2SBuyCoin")]
    public class C2SBuyCoin : IExtensible
    {
        private bool _is_ten;
        [ProtoMember(1, IsRequired = true, Name = @"is_ten", DataFormat = DataFormat.Default)]
        public bool is_ten
        {
            get { return _is_ten; }
            set { _is_ten = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
