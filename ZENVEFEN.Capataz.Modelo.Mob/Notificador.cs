/*
 * Posts a status-bar notification that opens the app's launch activity, and keeps a process-wide
 * count of notifications posted since the last reset. Each call raises the count and posts under
 * the same ID, so the new notification replaces the previous one while its subtext and badge show
 * the running total. The count goes back to zero only through ResetNuevasNotificaciones, which the
 * static constructor also calls.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Content.PM;
using Android.Support.V4.App;



namespace ZENVEFEN.Capataz.Modelo.Mob
{
    public static class Notificador
    {
        public static int NuevasNotificaciones { get; private set; } 


        static Notificador()
        {
            ResetNuevasNotificaciones();
        }

        public static void ResetNuevasNotificaciones()
        {
            NuevasNotificaciones = 0;
        }
        public static void CreateNotification(string titulo, string detalle)
        {
            var context = Application.Context;

            // SingleTop reuses the activity if it is already on top, and the Notificacion extra
            // lets it know it was opened from here.
            var intent = context.PackageManager.GetLaunchIntentForPackage(context.PackageName);
            intent.AddFlags(ActivityFlags.SingleTop);
            intent.PutExtra("Notificacion", true);
            // UpdateCurrent replaces the extras of an existing pending intent with request code 0.
            var pIntent = PendingIntent.GetActivity(context, 0, intent, PendingIntentFlags.UpdateCurrent);

            using (var builder = new NotificationCompat.Builder(context))
            {
                // Raised before building, so the first notification shows 1.
                NuevasNotificaciones++;
            builder.SetSmallIcon(Resource.Drawable.ic_launcher_capataz)
                .SetContentTitle(titulo)
                .SetContentText(detalle)
                        .SetSubText(String.Format("{0} Nuevo/s mensaje/s", NuevasNotificaciones))
                        .SetNumber(
                            NuevasNotificaciones)//Aparece como un numero en miniatura en el borde derecho del ícono. Debe ser <99
                        .SetContentIntent(pIntent)
                .SetAutoCancel(true)
                .SetOngoing(true);

            var notificationManager =
                context.GetSystemService(Context.NotificationService) as NotificationManager;

                // The fixed ID 1 makes each post replace the previous notification.
                notificationManager.Notify(1, builder.Build());
            
            }
        }

    }
}
