/*
 * Holds three required varints, is_open, store_cd and store_type, in fields 1 to 3, each a plain
 * get/set property.
 */
using System;
using ProtoBuf;

namespace game.module.store
{
    [Serializable, ProtoContract(Name = @"S2CStoreCd")]
    public class S2CStoreCd : IExtensible
    {
        /// <summary>
        /// is_open is an int rather than a bool, so the serializer passes any int value through
        /// unchanged.
        /// </summary>
        private int _is_open;
        private int _store_cd;
        private int _store_type;
        /// <summary>
        /// All three fields are always written. For example, zeros in every field still give six
        /// bytes: 08 00 10 00 18 00.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"is_open", DataFormat = DataFormat.TwosComplement)]
        public int is_open
        {
            get { return _is_open; }
            set { _is_open = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"store_cd", DataFormat = DataFormat.TwosComplement)]
        public int store_cd
        {
            get { return _store_cd; }
            set { _store_cd = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"store_type", DataFormat = DataFormat.TwosComplement)]
        public int store_type
        {
            get { return _store_type; }
            set { _store_type = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
