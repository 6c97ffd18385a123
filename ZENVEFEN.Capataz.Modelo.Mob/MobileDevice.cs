using System;
using System.Linq;
using System.Text;
using Plugin.DeviceInfo;
using Android.Telephony;
using Android.Provider;
using Java.Util;
using Android.Content;
using Android.App;

namespace ZENVEFEN.Capataz.Modelo.Mob
{
    public static class MobileDevice
    {
        public static string GetDescripcion()
        {
            string s = Marca + "_" + Modelo;

            s = s.Replace(' ', '_');
            s = s.Replace(',', '_');
            s = s.Replace('&', '_');
            s = s.Replace('|', '_');
            // Collapses the underscores left by the replacements above: Modelo "A & B" gives
            // "A___B" and then "A_B".
            s = s.Replace("____", "_");
            s = s.Replace("___", "_");
            s = s.Replace("__", "_");
            s = s.Replace("__", "_");

            return s;
        }

        /// <summary>
        /// Compoen el GUID del device a partir de propiedades unicas por dispositivo
        /// </summary>
        /// <returns></returns>
        private static string GenDeviceGuid()
        {
            var context = Application.Context;
            string deviceId = String.Empty;
            string simId = String.Empty;
            var telephonyManager = (TelephonyManager)context.GetSystemService(Context.TelephonyService);
            if (telephonyManager != null)
            {
                if (!String.IsNullOrEmpty(telephonyManager.DeviceId)) deviceId = telephonyManager.DeviceId;
                if (!String.IsNullOrEmpty(telephonyManager.SimSerialNumber)) simId = telephonyManager.SimSerialNumber;
            }
            var androidId = Settings.Secure.GetString(context.ApplicationContext.ContentResolver, Settings.Secure.AndroidId);
            // Int arithmetic wraps on overflow; an empty string hashes to 0, so a missing device
            // id or SIM serial contributes zeros.
            Func<string, int> hashEstable = s => s.Aggregate(0, (hash, c) => 31 * hash + c); // String.GetHashCode cambia de un inicio a otro
            // The high 64 bits come from the Android id hash. The low 64 bits hold the device id
            // hash in the upper half and the SIM hash in the lower half. The uint cast keeps a
            // negative SIM hash from sign-extending over the device id bits.
            var deviceUuid = new UUID(hashEstable(androidId), ((long)hashEstable(deviceId) << 32) | (uint)hashEstable(simId));
            return deviceUuid.ToString();
        }

        public static string Guid = GenDeviceGuid();

        /// <summary>
        /// Una cadena de caracteres con el nombre del dispositivo, por ejemplo, "Mi Tablet"
        /// </summary>
        public static String Nombre = Android.OS.Build.Host;

        /// <summary>
        /// Cadena de caracteres con la marca del dispositivo (Android.OS.Build.Brand.ToUpper())
        /// </summary>
        public static String Marca = Android.OS.Build.Brand.ToUpper();

        /// <summary>
        /// Cadena de caracteres con el modelo del dispositivo (Android.OS.Build.Model)
        /// </summary>
        public static String Modelo = Android.OS.Build.Model;


        /// <summary>
        /// Assumes each PlataformasMob value is one more than the matching plugin Platform value.
        /// </summary>
        public static PlataformasMob Plataforma = (PlataformasMob)CrossDeviceInfo.Current.Platform + 1;

        /// <summary>
        /// Cadena de caracteres con la versión del Sistema Operativo (Android.OS.Build.VERSION.Release)
        /// </summary>
        public static String VersionSistemaOperativo = Android.OS.Build.VERSION.Release; 

    }
}
