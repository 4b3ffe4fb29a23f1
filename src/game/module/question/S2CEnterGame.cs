/*
 * Protobuf message with a required 32-bit current_time_seconds (field 1), a required 64-bit
 * in_game_session_id (field 2) and a repeated int list, craft_week_free_heros (field 3). The list
 * is created once and filled in place by the serializer, so it is never null.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
namespace game.module.question{
    [Serializable, ProtoContract(Name="S2CEnterGame")]
    public class S2CEnterGame : IExtensible
    {
        private int _current_time_seconds;
        
        private long _in_game_session_id;
        
        private readonly List<int> _craft_week_free_heros = new List<int>();
        
        private IExtension extensionObject;
        
        public S2CEnterGame()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        /// <summary>
        /// A signed 32-bit int, so it cannot hold values above 2,147,483,647. It is written as a
        /// plain varint even when it is 0.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="current_time_seconds", DataFormat=DataFormat.TwosComplement)]
        public int current_time_seconds
        {
            get
            {
                return this._current_time_seconds;
            }
            set
            {
                this._current_time_seconds = value;
            }
        }
        
        /// <summary>
        /// A 64-bit plain varint. It is a separate field from the session_id that C2SEnterGame
        /// sends as its field 1.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="in_game_session_id", DataFormat=DataFormat.TwosComplement)]
        public long in_game_session_id
        {
            get
            {
                return this._in_game_session_id;
            }
            set
            {
                this._in_game_session_id = value;
            }
        }
        
        /// <summary>
        /// Not packed, so each id is written as its own field-3 varint. An empty list writes
        /// nothing and reads back as an empty list. For example, the ids 3 and 7 produce two tagged
        /// entries in that order.
        /// </summary>
        [ProtoMember(3, Name="craft_week_free_heros", DataFormat=DataFormat.TwosComplement)]
        public List<int> craft_week_free_heros
        {
            get
            {
                return this._craft_week_free_heros;
            }
        }
    }
}
