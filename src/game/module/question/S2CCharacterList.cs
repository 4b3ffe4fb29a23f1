/*
 * Protobuf message whose only content is a repeated list of CharacterInfo entries, field 1. Each
 * entry is encoded as a length-prefixed embedded message.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
namespace game.module.question{
    [Serializable, ProtoContract(Name="S2CCharacterList")]
    public class S2CCharacterList : IExtensible
    {
        /// <summary>
        /// Readonly and created up front, so the property is never null. Deserialization appends
        /// each decoded entry to this same list, and zero entries leave it empty.
        /// </summary>
        private readonly List<CharacterInfo> _character_list = new List<CharacterInfo>();
        
        private IExtension extensionObject;
        
        public S2CCharacterList()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        [ProtoMember(1, Name="character_list", DataFormat=DataFormat.Default)]
        public List<CharacterInfo> character_list
        {
            get
            {
                return this._character_list;
            }
        }
    }
}
