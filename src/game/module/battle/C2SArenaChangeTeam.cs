/*
 * Sends a list of hero_template_id values in repeated field 1, which is not packed, together with
 * a required battle_force in field 2. The list has no setter, so callers and protobuf-net add to
 * the instance created here. It is never null, and an empty list writes nothing.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"C2SArenaChangeTeam")]
    public class C2SArenaChangeTeam : IExtensible
    {
        private readonly List<int> _hero_template_id = new List<int>();
        private int _battle_force;
        [ProtoMember(1, Name = @"hero_template_id", DataFormat = DataFormat.TwosComplement)]
        public List<int> hero_template_id
        {
            get { return _hero_template_id; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"battle_force", DataFormat = DataFormat.TwosComplement)]
        public int battle_force
        {
            get { return _battle_force; }
            set { _battle_force = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
