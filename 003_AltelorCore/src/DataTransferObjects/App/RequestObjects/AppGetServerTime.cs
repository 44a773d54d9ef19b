using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetServerTime
    /// </summary>
    [DataContract]
    public class AppGetServerTime
    {
    }
}
