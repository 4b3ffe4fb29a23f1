/*
 * Protobuf message with one required string, guild_name, as field 1. Its layout is identical to
 * C2SGuildChangeName.
 */
using ProtoBuf;
using System;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="S2CGuildChangeName")]
    public class S2CGuildChangeName : IExtensible
    {
        private string _guild_name;
        
        private IExtension extensionObject;
        
        public S2CGuildChangeName()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        /// <summary>
        /// Length-prefixed UTF-8. No initializer is given, so the value is null until it is set or
        /// deserialized.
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
