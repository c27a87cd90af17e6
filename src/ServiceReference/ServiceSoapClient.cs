using System.ServiceModel;

namespace 本地静态网站图片调整.ServiceReference
{
    /// <summary>
    /// 授权验证服务的客户端（SOAP 1.1，基本HTTP绑定），地址取自设置 <see cref="App.授权服务地址"/>。
    /// </summary>
    public class ServiceSoapClient : ClientBase<ServiceSoap>, ServiceSoap
    {
        /// <summary>
        /// 以设置中的服务地址初始化客户端。
        /// </summary>
        public ServiceSoapClient()
            : base(new BasicHttpBinding(), new EndpointAddress(App.Default.授权服务地址))
        {
        }

        /// <summary>
        /// 检验客户端是否已获得授权。
        /// </summary>
        /// <param name="CID">客户端唯一标识符。</param>
        /// <returns>是否已获得授权。</returns>
        public bool InspectionAuthorizationStatus(string CID)
        {
            return Channel.InspectionAuthorizationStatus(CID);
        }
    }
}
