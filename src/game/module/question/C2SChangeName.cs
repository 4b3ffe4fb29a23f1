using System;
using ProtoBuf;

namespace game.module.question
{
    /// <summary>
    /// Sends one required string name. It is written length-delimited under key 0x0A.
    /// </summary>
    [Serializable, ProtoContract(Name = @"C2SChangeName")]
    public class C2SChangeName : IExtensible
    {
        /// <summary>
        /// Unlike most string fields here, this one starts as null until a value is set.
        /// </summary>
        private string _name;
        [ProtoMember(1, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
