namespace ZenviNia.MellaVex
{
    using System.ServiceModel;

    /// <summary>
    /// Service contract of the licence server that ServiceGGServerClient talks to.
    /// </summary>
    [ServiceContract(ConfigurationName = "ZenviNia.MellaVex.IServiceGGServer")]
    public interface IServiceGGServer
    {
        [OperationContract]
        string LicenseRequest(string client, string xmlString, string appName, string userName);
    }
}
