/*
 * Protobuf message with two required strings: title as field 1 and content as field 2. The
 * matching S2CGuildSendMail has no fields.
 */
using ProtoBuf;
using System;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="C2SGuildSendMail")]
    public class C2SGuildSendMail : IExtensible
    {
        private string _title;
        
        private string _content;
        
        private IExtension extensionObject;
        
        public C2SGuildSendMail()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        /// <summary>
        /// Length-prefixed UTF-8. No initializer is given, so the value is null until it is set.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="title", DataFormat=DataFormat.Default)]
        public string title
        {
            get
            {
                return this._title;
            }
            set
            {
                this._title = value;
            }
        }
        
        /// <summary>
        /// Same encoding as title. A long body only grows this field's length prefix; there is no
        /// size limit here.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="content", DataFormat=DataFormat.Default)]
        public string content
        {
            get
            {
                return this._content;
            }
            set
            {
                this._content = value;
            }
        }
    }
}
