using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.mail
{
    /// <summary>
    /// Sends a repeated list of MailInfo. Each mail is written as its own length-delimited field 1,
    /// and decoding appends into the readonly list.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CListMail")]
    public class S2CListMail : IExtensible
    {
        private readonly List<MailInfo> _mailInfoList = new List<MailInfo>();
        [ProtoMember(1, Name = @"mailInfoList", DataFormat = DataFormat.Default)]
        public List<MailInfo> mailInfoList
        {
            get { return _mailInfoList; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
