/*
 * Protobuf message with one required string, guild_name, as field 1. S2CGuildChangeName declares
 * the same field number, name and string type.
 */
using ProtoBuf;
using System;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="C2SGuildChangeName")]
    public class C2SGuildChangeName : IExtensible
    {
        private string _guild_name;
        
        private IExtension extensionObject;
        
        public C2SGuildChangeName()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        /// <summary>
        /// Written as length-prefixed UTF-8. The backing field has no initializer and stays null
        /// until it is assigned or deserialized.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="guild_name", DataFormat=DataFormat.Default)]
        public string guild_name
        {
            get
            {
                return this._guild_name;
            }
            set
            {
                this._guild_name = value;
            }
        }
    }
}
