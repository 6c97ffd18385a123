using Microsoft.WindowsAzure.MobileServices;

namespace ZENVEFEN.Capataz.Comunicacion.Mob.Android
{
    /// <summary>
    /// Hereda de MobileServiceClient con los parámetros de conexión al servicio Azure++
    /// </summary>
    public class CapatazMobileService : MobileServiceClient
    {
        /// <summary>
        /// The service URL comes from CAPATAZ_MOBILE_SERVICE_URL and falls back to the fixed
        /// default when that variable is unset.
        /// </summary>
        public CapatazMobileService( ) : base( System.Environment.GetEnvironmentVariable( "CAPATAZ_MOBILE_SERVICE_URL" ) ?? "https://mobile-service.example/" , "YOUR_APPLICATION_KEY" )
        {
        }
    }
}
