/*
 * Protobuf message for one character entry: id (int, field 1), name (string, field 2) and race
 * (int, field 3), all required. It is the element type of S2CCharacterList.character_list. The
 * fields are numbered differently from C2SCreateCharacter, where race is field 1.
 */
using ProtoBuf;
using System;
namespace game.module.question{
    [Serializable, ProtoContract(Name="CharacterInfo")]
    public class CharacterInfo : IExtensible
    {
        private int _id;
        
        private string _name;
        
        private int _race;
        
        private IExtension extensionObject;
        
        public CharacterInfo()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        /// <summary>
        /// Plain varint. The same kind of value is returned as the optional character_id in
        /// S2CCreateCharacter.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }
        
        /// <summary>
        /// Length-prefixed UTF-8. The value is null until it is set because there is no
        /// initializer.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="name", DataFormat=DataFormat.Default)]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }
        
        /// <summary>
        /// Field 3 here, while race is field 1 in C2SCreateCharacter. Code that copies between the
        /// two classes has to map by name, not by number.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="race", DataFormat=DataFormat.TwosComplement)]
        public int race
        {
            get
            {
                return this._race;
            }
            set
            {
                this._race = value;
            }
        }
    }
}
