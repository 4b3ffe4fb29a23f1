/*
 * Protobuf message with three required 32-bit fields: hero_id (field 1), action (field 2) and
 * hero_sword (field 3). S2CGuildOperateHero has hero_id and action under the same numbers but no
 * field 3. If its parser meets field 3, the value lands in that class's extension object. All
 * three fields are always written, zero included.
 */
using ProtoBuf;
using System;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="C2SGuildOperateHero")]
    public class C2SGuildOperateHero : IExtensible
    {
        private int _hero_id;
        
        private int _action;
        
        private int _hero_sword;
        
        private IExtension extensionObject;
        
        public C2SGuildOperateHero()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        /// <summary>
        /// Plain varint encoding, where a negative value costs ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="hero_id", DataFormat=DataFormat.TwosComplement)]
        public int hero_id
        {
            get
            {
                return this._hero_id;
            }
            set
            {
                this._hero_id = value;
            }
        }
        
        /// <summary>
        /// The meaning of each value is not defined here; the field is carried as a raw int.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="action", DataFormat=DataFormat.TwosComplement)]
        public int action
        {
            get
            {
                return this._action;
            }
            set
            {
                this._action = value;
            }
        }
        
        /// <summary>
        /// The same field name and int type appear as field 6 of GuildHireHero, so the field number
        /// differs between the two messages.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="hero_sword", DataFormat=DataFormat.TwosComplement)]
        public int hero_sword
        {
            get
            {
                return this._hero_sword;
            }
            set
            {
                this._hero_sword = value;
            }
        }
    }
}
