/*
 * A protobuf-net message wrapping a single required int hero id, used as the element type of a
 * hero list in C2SBossWarEnd.
 */
using System;
using ProtoBuf;

namespace game.module.boss
{
    [Serializable, ProtoContract(Name = @"BossHero")]
    public class BossHero : IExtensible
    {
        private int _hero_id;
        /// <summary>
        /// Required, so a hero_id of 0 is still written to the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"hero_id", DataFormat = DataFormat.TwosComplement)]
        public int hero_id
        {
            get { return _hero_id; }
            set { _hero_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
