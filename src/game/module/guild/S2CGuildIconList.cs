/*
 * Protobuf message whose only content is a repeated 32-bit list, guild_icon, as field 1. The list
 * is created up front and never replaced.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="S2CGuildIconList")]
    public class S2CGuildIconList : IExtensible
    {
        private readonly List<int> _guild_icon = new List<int>();
        
        private IExtension extensionObject;
        
        public S2CGuildIconList()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        /// <summary>
        /// IsPacked is not set, so each element is written with its own tag. For example, two ids
        /// produce two field-1 varints, and an empty list writes nothing.
        /// </summary>
        [ProtoMember(1, Name="guild_icon", DataFormat=DataFormat.TwosComplement)]
        public List<int> guild_icon
        {
            get
            {
                return this._guild_icon;
            }
        }
    }
}
