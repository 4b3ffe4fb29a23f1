/*
 * Protobuf message pairing a required list_type (field 1) with a repeated list of GuildHireHero
 * entries (field 2). Each entry is encoded as its own length-prefixed embedded message.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="S2CGuildHeroList")]
    public class S2CGuildHeroList : IExtensible
    {
        private int _list_type;
        
        /// <summary>
        /// The list is readonly and created up front, so the property never returns null. During
        /// deserialization protobuf-net appends decoded entries to this same instance.
        /// </summary>
        private readonly List<GuildHireHero> _guildHireHero = new List<GuildHireHero>();
        
        private IExtension extensionObject;
        
        public S2CGuildHeroList()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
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
        
        /// <summary>
        /// No setter is needed because the serializer adds to the existing list. An empty list
        /// writes nothing and reads back as an empty list. Three entries, for example, produce
        /// three separate field-2 records.
        /// </summary>
        [ProtoMember(2, Name="guildHireHero", DataFormat=DataFormat.Default)]
        public List<GuildHireHero> guildHireHero
        {
            get
            {
                return this._guildHireHero;
            }
        }
    }
}
