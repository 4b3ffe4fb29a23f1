/*
 * Protobuf message with a required ret (field 1) and an optional character_id (field 2, default
 * 0). The id is left off the wire when it is 0, so receivers see 0 whether the id was sent as 0 or
 * not sent at all.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
namespace game.module.question{
    [Serializable, ProtoContract(Name="S2CCreateCharacter")]
    public class S2CCreateCharacter : IExtensible
    {
        private int _ret;
        
        private int _character_id;
        
        private IExtension extensionObject;
        
        public S2CCreateCharacter()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        /// <summary>
        /// Always written, zero included. The meaning of its values is not defined in this class.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="ret", DataFormat=DataFormat.TwosComplement)]
        public int ret
        {
            get
            {
                return this._ret;
            }
            set
            {
                this._ret = value;
            }
        }
        
        /// <summary>
        /// With IsRequired false and DefaultValue(0), the value 0 is skipped on write. For example,
        /// character_id 0 encodes to nothing, while 42 encodes as tag 2 followed by a varint.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="character_id", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int character_id
        {
            get
            {
                return this._character_id;
            }
            set
            {
                this._character_id = value;
            }
        }
    }
}
