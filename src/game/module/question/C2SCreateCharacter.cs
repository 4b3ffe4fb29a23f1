/*
 * Protobuf message with three required fields: race (int, field 1), name (string, field 2) and
 * session_id (long, field 3). CharacterInfo has race as field 3 and name as field 2, so the two
 * classes cannot parse each other's bytes. All three fields are always written.
 */
using ProtoBuf;
using System;
namespace game.module.question{
    [Serializable, ProtoContract(Name="C2SCreateCharacter")]
    public class C2SCreateCharacter : IExtensible
    {
        private int _race;
        
        private string _name;
        
        private long _session_id;
        
        private IExtension extensionObject;
        
        public C2SCreateCharacter()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        /// <summary>
        /// Plain varint. No range check is done here, so any int value is accepted.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="race", DataFormat=DataFormat.TwosComplement)]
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
        
        /// <summary>
        /// Length-prefixed UTF-8. The value stays null until it is set, and no length or content
        /// rule is applied in this class.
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
        /// A 64-bit plain varint placed last, as field 3. The same value sits in field 1 of
        /// C2SCharacterList and C2SEnterGame.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="session_id", DataFormat=DataFormat.TwosComplement)]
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
