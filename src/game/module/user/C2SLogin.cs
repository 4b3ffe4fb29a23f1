/*
 * Carries four required strings, user_name, pwd, device_id and login_ip, in fields 1 to 4, each
 * written length-prefixed. The fields have no initializers, so each is null until set. The class
 * adds no checks on length or content.
 */
using System;
using ProtoBuf;

namespace game.module.user
{
    [Serializable, ProtoContract(Name = @"C2SLogin")]
    public class C2SLogin : IExtensible
    {
        private string _user_name;
        private string _pwd;
        private string _device_id;
        private string _login_ip;
        /// <summary>
        /// The tags are 0x0A, 0x12, 0x1A and 0x22 for fields 1 to 4. Changing a number makes
        /// existing encodings land in the wrong field or in none.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"user_name", DataFormat = DataFormat.Default)]
        public string user_name
        {
            get { return _user_name; }
            set { _user_name = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"pwd", DataFormat = DataFormat.Default)]
        public string pwd
        {
            get { return _pwd; }
            set { _pwd = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"device_id", DataFormat = DataFormat.Default)]
        public string device_id
        {
            get { return _device_id; }
            set { _device_id = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"login_ip", DataFormat = DataFormat.Default)]
        public string login_ip
        {
            get { return _login_ip; }
            set { _login_ip = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
