/*
 * Protobuf message with one required 32-bit field, list_type, as field 1. S2CGuildHeroList carries
 * the same list_type as its own field 1, next to its hero entries.
 */
using ProtoBuf;
using System;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="C2SGuildHeroList")]
    public class C2SGuildHeroList : IExtensible
    {
        private int _list_type;
        
        private IExtension extensionObject;
        
        public C2SGuildHeroList()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        /// <summary>
        /// A plain varint; because the field is required, a value of 0 is still written.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="list_type", DataFormat=DataFormat.TwosComplement)]
        public int list_type
        {
            get
            {
                return this._list_type;
            }
            set
            {
                this._list_type = value;
            }
        }
    }
}
