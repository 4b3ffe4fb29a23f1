/*
 * Carries one required string, open_id, in field 1, with a plain get/set property.
 */
using System;
using ProtoBuf;

namespace game.module.user
{
    [Serializable, ProtoContract(Name = @"C2SGuestBind")]
    public class C2SGuestBind : IExtensible
    {
        private string _open_id;
        /// <summary>
        /// For example, a five-character ASCII id encodes as 0A 05 plus the five bytes, seven bytes
        /// in all.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"open_id", DataFormat = DataFormat.Default)]
        public string open_id
        {
            get { return _open_id; }
            set { _open_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
