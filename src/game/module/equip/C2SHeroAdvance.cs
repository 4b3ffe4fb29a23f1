/*
 * Defines a protobuf-net message whose only payload is a required hero_template_id in field 1.
 */
using System;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"C2SHeroAdvance")]
    public class C2SHeroAdvance : IExtensible
    {
        private int _hero_template_id;
        /// <summary>
        /// TwosComplement is the standard signed varint: values 0 to 127 take one byte after the
        /// key, and negatives take ten.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"hero_template_id", DataFormat = DataFormat.TwosComplement)]
        public int hero_template_id
        {
            get { return _hero_template_id; }
            set { _hero_template_id = value; }
        }
        /// <summary>
        /// Extension storage stays null until first requested with createIfMissing set.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
