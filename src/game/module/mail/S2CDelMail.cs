/*
 * Returns a repeated list of mail ids from server to client. Ids are written one key each, so 5
 * and 7 encode as 08 05 08 07.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.mail
{
    [Serializable, ProtoContract(Name = @"S2CDelMail")]
    public class S2CDelMail : IExtensible
    {
        private readonly List<int> _mail_id = new List<int>();
        [ProtoMember(1, Name = @"mail_id", DataFormat = DataFormat.TwosComplement)]
        public List<int> mail_id
        {
            get { return _mail_id; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
