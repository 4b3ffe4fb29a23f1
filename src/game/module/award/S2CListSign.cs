/*
 * Protobuf-net message with two required ints, getSignSite at tag 1 and site at tag 2, both
 * written even when 0.
 */
using System;
using ProtoBuf;

namespace game.module.award
{
    [Serializable, ProtoContract(Name = @"S2CListSign")]
    public class S2CListSign : IExtensible
    {
        private int _getSignSite;
        private int _site;
        [ProtoMember(1, IsRequired = true, Name = @"getSignSite", DataFormat = DataFormat.TwosComplement)]
        public int getSignSite
        {
            get { return _getSignSite; }
            set { _getSignSite = value; }
        }
        /// <summary>
        /// C2SGetSignAward and S2CGetSignAward carry site at tag 1, so this message's layout does
        /// not match theirs.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"site", DataFormat = DataFormat.TwosComplement)]
        public int site
        {
            get { return _site; }
            set { _site = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
