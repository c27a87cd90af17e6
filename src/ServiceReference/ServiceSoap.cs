using System.ServiceModel;

namespace 本地静态网站图片调整.ServiceReference
{
    /// <summary>
    /// 授权验证服务的契约。
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/", ConfigurationName = "ServiceReference.ServiceSoap")]
    public interface ServiceSoap
    {
        /// <summary>
        /// 检验客户端是否已获得授权。
        /// </summary>
        /// <param name="CID">客户端唯一标识符。</param>
        /// <returns>是否已获得授权。</returns>
        [OperationContract(Action = "http://tempuri.org/InspectionAuthorizationStatus", ReplyAction = "*")]
        bool InspectionAuthorizationStatus(string CID);
    }
}
