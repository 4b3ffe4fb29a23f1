using System;
using ProtoBuf;

namespace game.module.guild
{
    /// <summary>
    /// Sends a single required icon_id from server to client. Being required, an id of 0 is still
    /// written, as key 0x08 followed by 0x00.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CGuildChooseIcon")]
    public class S2CGuildChooseIcon : IExtensible
    {
        private int _icon_id;
        [ProtoMember(1, IsRequired = true, Name = @"icon_id", DataFormat = DataFormat.TwosComplement)]
        public int icon_id
        {
            get { return _icon_id; }
            set { _icon_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
