/*
 * Names a killer id and a die id as required ints and attaches a repeated list of
 * PVP_KILL_SOUND_EFFECT values.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushPvpKill")]
    public class PushPvpKill : IExtensible
    {
        private int _die_id;
        private int _killer_id;
        /// <summary>
        /// A list of enum values under field 3. An empty list means no field 3 on the wire. With
        /// several entries, each is written under the same field number in list order, and
        /// protobuf-net keeps that order on read.
        /// </summary>
        private readonly List<PVP_KILL_SOUND_EFFECT> _sound_effect = new List<PVP_KILL_SOUND_EFFECT>();
        [ProtoMember(1, IsRequired = true, Name = @"die_id", DataFormat = DataFormat.TwosComplement)]
        public int die_id
        {
            get { return _die_id; }
            set { _die_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"killer_id", DataFormat = DataFormat.TwosComplement)]
        public int killer_id
        {
            get { return _killer_id; }
            set { _killer_id = value; }
        }
        [ProtoMember(3, Name = @"sound_effect", DataFormat = DataFormat.TwosComplement)]
        public List<PVP_KILL_SOUND_EFFECT> sound_effect
        {
            get { return _sound_effect; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
