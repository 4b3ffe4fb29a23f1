/*
 * Protobuf message with two required 32-bit fields: hero_id as field 1 and action as field 2. They
 * match the first two fields of C2SGuildOperateHero, which also has a hero_sword field that this
 * message lacks.
 */
using ProtoBuf;
using System;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="S2CGuildOperateHero")]
    public class S2CGuildOperateHero : IExtensible
    {
        private int _hero_id;
        
        private int _action;
        
        private IExtension extensionObject;
        
        public S2CGuildOperateHero()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        /// <summary>
        /// Plain varint, written even when it is 0.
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
        /// Carried as a raw int with no meaning defined here. It is always written because the
        /// field is required.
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
    }
}
