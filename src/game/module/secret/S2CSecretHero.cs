/*
 * Carries one repeated list of SecretHero sub-messages in field 1. Each entry is written
 * length-prefixed after tag byte 0x0A.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.secret
{
    [Serializable, ProtoContract(Name = @"S2CSecretHero")]
    public class S2CSecretHero : IExtensible
    {
        /// <summary>
        /// Getter-only over a readonly list, so entries are added, never assigned. Decoding appends
        /// to it.
        /// </summary>
        private readonly List<SecretHero> _onFormaHeroNpc = new List<SecretHero>();
        [ProtoMember(1, Name = @"onFormaHeroNpc", DataFormat = DataFormat.Default)]
        public List<SecretHero> onFormaHeroNpc
        {
            get { return _onFormaHeroNpc; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
