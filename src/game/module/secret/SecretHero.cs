/*
 * Serves as the element of S2CSecretHero's list and holds four required varints in fields 1 to 4:
 * anger, hero_id, hero_type and HP. Each is a plain get/set property with no range check, so any
 * int, negative ones included, round-trips unchanged.
 */
using System;
using ProtoBuf;

namespace game.module.secret
{
    [Serializable, ProtoContract(Name = @"SecretHero")]
    public class SecretHero : IExtensible
    {
        private int _anger;
        private int _hero_id;
        private int _hero_type;
        private int _HP;
        [ProtoMember(1, IsRequired = true, Name = @"anger", DataFormat = DataFormat.TwosComplement)]
        public int anger
        {
            get { return _anger; }
            set { _anger = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"hero_id", DataFormat = DataFormat.TwosComplement)]
        public int hero_id
        {
            get { return _hero_id; }
            set { _hero_id = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"hero_type", DataFormat = DataFormat.TwosComplement)]
        public int hero_type
        {
            get { return _hero_type; }
            set { _hero_type = value; }
        }
        /// <summary>
        /// On the wire only field 4 matters, not the property's casing. A negative HP is written as
        /// ten varint bytes.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"HP", DataFormat = DataFormat.TwosComplement)]
        public int HP
        {
            get { return _HP; }
            set { _HP = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
