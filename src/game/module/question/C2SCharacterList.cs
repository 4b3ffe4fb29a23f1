/*
 * Protobuf message with one required 64-bit field, session_id, as field 1. It has the same layout
 * as C2SEnterGame.
 */
using ProtoBuf;
using System;
namespace game.module.question{
    [Serializable, ProtoContract(Name="C2SCharacterList")]
    public class C2SCharacterList : IExtensible
    {
        private long _session_id;
        
        private IExtension extensionObject;
        
        public C2SCharacterList()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        /// <summary>
        /// The long is written as a plain varint. Negative values take ten bytes, and values of
        /// 2^31 or more still fit because the type is 64-bit.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="session_id", DataFormat=DataFormat.TwosComplement)]
        public long session_id
        {
            get
            {
                return this._session_id;
            }
            set
            {
                this._session_id = value;
            }
        }
    }
}
