/*
 * Holds three required varints, copy_id, level and point_id, then a repeated list of
 * SecretRandomAward sub-messages in field 4. Each SecretRandomAward carries its own list of
 * SecretAward. The data therefore nests three levels deep: this message, its random awards, and
 * their awards.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.secret
{
    [Serializable, ProtoContract(Name = @"S2CListSecret")]
    public class S2CListSecret : IExtensible
    {
        private int _copy_id;
        private int _level;
        private int _point_id;
        /// <summary>
        /// Readonly and getter-only. Fill it with Add, and expect decoding to append to it rather
        /// than replace it.
        /// </summary>
        private readonly List<SecretRandomAward> _randomAward = new List<SecretRandomAward>();
        [ProtoMember(1, IsRequired = true, Name = @"copy_id", DataFormat = DataFormat.TwosComplement)]
        public int copy_id
        {
            get { return _copy_id; }
            set { _copy_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"point_id", DataFormat = DataFormat.TwosComplement)]
        public int point_id
        {
            get { return _point_id; }
            set { _point_id = value; }
        }
        /// <summary>
        /// Each entry is written as tag byte 0x22, a length, then the entry's own bytes.
        /// </summary>
        [ProtoMember(4, Name = @"randomAward", DataFormat = DataFormat.Default)]
        public List<SecretRandomAward> randomAward
        {
            get { return _randomAward; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
