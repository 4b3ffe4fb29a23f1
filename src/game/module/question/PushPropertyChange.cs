/*
 * A protobuf-net message of three required members: module_id (tag 1), a PropertyType enum (tag 2)
 * and an int value (tag 3), all encoded even at their defaults.
 */
using System;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"PushPropertyChange")]
    public class PushPropertyChange : IExtensible
    {
        private int _module_id;
        private PropertyType _type;
        private int _value;
        [ProtoMember(1, IsRequired = true, Name = @"module_id", DataFormat = DataFormat.TwosComplement)]
        public int module_id
        {
            get { return _module_id; }
            set { _module_id = value; }
        }
        /// <summary>
        /// The enum travels as its underlying integer, so the numbering of PropertyType members is
        /// part of the wire format.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public PropertyType type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// Inside this setter, value is the implicit parameter, not the property, so the assignment
        /// stores the incoming number.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"value", DataFormat = DataFormat.TwosComplement)]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
