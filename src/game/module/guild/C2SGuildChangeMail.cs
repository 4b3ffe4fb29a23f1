/*
 * Protobuf message with one required string, newMail, as field 1. The matching S2CGuildChangeMail
 * defines no fields at all.
 */
using ProtoBuf;
using System;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="C2SGuildChangeMail")]
    public class C2SGuildChangeMail : IExtensible
    {
        private string _newMail;
        
        private IExtension extensionObject;
        
        public C2SGuildChangeMail()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        /// <summary>
        /// Encoded as a length-prefixed UTF-8 string. The backing field has no initializer, so it
        /// stays null until it is set or read from the wire.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="newMail", DataFormat=DataFormat.Default)]
        public string newMail
        {
            get
            {
                return this._newMail;
            }
            set
            {
                this._newMail = value;
            }
        }
    }
}
