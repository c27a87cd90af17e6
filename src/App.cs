/*
 * Keeps the program's settings through ApplicationSettingsBase, all reached through the single
 * shared Default instance. A per-user client GUID can be read and saved. The authorization service
 * address is application-scoped and read-only.
 */
using System;
using System.Configuration;

namespace 本地静态网站图片调整
{
    /// <summary>
    /// 程序的设置。
    /// </summary>
    internal sealed class App : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that several threads can read and write the settings
        /// through Default.
        /// </summary>
        private static App _Default = (App)Synchronized(new App());

        /// <summary>
        /// 默认的设置实例。
        /// </summary>
        public static App Default
        {
            get { return _Default; }
        }

        /// <summary>
        /// 本机客户端的全局唯一标识符，首次获取验证信息时生成并保存。
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("00000000-0000-0000-0000-000000000000")]
        public Guid GID
        {
            get { return (Guid)this["GID"]; }
            set { this["GID"] = value; }
        }

        /// <summary>
        /// 授权验证服务的地址。
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("http://127.0.0.1:8731/Service.asmx")]
        public string 授权服务地址
        {
            get { return (string)this["授权服务地址"]; }
        }
    }
}
