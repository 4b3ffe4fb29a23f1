/*
 * Protobuf message with one required 64-bit field, session_id, as field 1. Its layout matches
 * C2SCharacterList.
 */
using ProtoBuf;
using System;
namespace game.module.question{
    [Serializable, ProtoContract(Name="C2SEnterGame")]
    public class C2SEnterGame : IExtensible
    {
        private long _session_id;
        
        private IExtension extensionObject;
        
        public C2SEnterGame()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        /// <summary>
        /// Written as a plain varint even when it is 0, because the field is required.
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
