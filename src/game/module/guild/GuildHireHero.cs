/*
 * Protobuf message describing one hero entry, carried as an element of
 * S2CGuildHeroList.guildHireHero. Fields 1–6 are required: player id and name, then hero id,
 * level, advance and sword. Fields 7 and 8, income and stay_time, are optional with a default of
 * 0. The required fields are written even when they are zero. The optional ones are left off the
 * wire when they equal 0, and a reader that finds them absent yields 0. As a result, a zero value
 * and a missing value look the same to the receiver.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="GuildHireHero")]
    public class GuildHireHero : IExtensible
    {
        private int _player_id;
        
        /// <summary>
        /// No initializer is given, so the name is null until it is set or read.
        /// </summary>
        private string _player_name;
        
        private int _hero_id;
        
        private int _hero_level;
        
        private int _hero_advance;
        
        private int _hero_sword;
        
        private int _income;
        
        private int _stay_time;
        
        private IExtension extensionObject;
        
        public GuildHireHero()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        /// <summary>
        /// Every int in this message uses TwosComplement, a plain varint, so any negative value
        /// takes ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="player_id", DataFormat=DataFormat.TwosComplement)]
        public int player_id
        {
            get
            {
                return this._player_id;
            }
            set
            {
                this._player_id = value;
            }
        }
        
        /// <summary>
        /// Length-prefixed UTF-8, the only non-integer field in the message.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="player_name", DataFormat=DataFormat.Default)]
        public string player_name
        {
            get
            {
                return this._player_name;
            }
            set
            {
                this._player_name = value;
            }
        }
        
        /// <summary>
        /// A hero id, also carried as field 1 of C2SGuildOperateHero and S2CGuildOperateHero.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="hero_id", DataFormat=DataFormat.TwosComplement)]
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
        
        [ProtoMember(4, IsRequired=true, Name="hero_level", DataFormat=DataFormat.TwosComplement)]
        public int hero_level
        {
            get
            {
                return this._hero_level;
            }
            set
            {
                this._hero_level = value;
            }
        }
        
        [ProtoMember(5, IsRequired=true, Name="hero_advance", DataFormat=DataFormat.TwosComplement)]
        public int hero_advance
        {
            get
            {
                return this._hero_advance;
            }
            set
            {
                this._hero_advance = value;
            }
        }
        
        /// <summary>
        /// The same name and type appear as field 3 of C2SGuildOperateHero, so the field number
        /// differs between the two messages.
        /// </summary>
        [ProtoMember(6, IsRequired=true, Name="hero_sword", DataFormat=DataFormat.TwosComplement)]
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
        
        /// <summary>
        /// With IsRequired false and DefaultValue(0), protobuf-net skips writing this when it is 0.
        /// The unset backing field is also 0, so a freshly built entry adds no bytes for income.
        /// For example, income 0 encodes to nothing, while income 150 encodes as tag 7 followed by
        /// a varint.
        /// </summary>
        [ProtoMember(7, IsRequired=false, Name="income", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int income
        {
            get
            {
                return this._income;
            }
            set
            {
                this._income = value;
            }
        }
        
        /// <summary>
        /// Follows the same omit-when-0 rule as income, under field 8. Its unit is not defined
        /// here.
        /// </summary>
        [ProtoMember(8, IsRequired=false, Name="stay_time", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int stay_time
        {
            get
            {
                return this._stay_time;
            }
            set
            {
                this._stay_time = value;
            }
        }
    }
}
