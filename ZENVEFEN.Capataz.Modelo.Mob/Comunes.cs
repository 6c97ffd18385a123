/*
 * Shared Android helpers: a dialog for a message, a Spanish elapsed-time label, a network check,
 * and reflection that maps enum values to and from their Description attribute texts. The enum
 * pair are inverses for members that carry a DescriptionAttribute; GetEnumValFromDescription also
 * accepts a member name, and GetDescripcionEnum falls back to the numeric value.
 */
#region Using

using System;
using System.Linq;
using System.ComponentModel;
using System.Reflection;

#region Android
using Android.App;
using Android.Content;
using Android.Net;
#endregion

#endregion

namespace ZENVEFEN.Capataz.Modelo.Mob
{
    public static class  Comunes
    {
        public static void MsgBox(String textMenssageBox, Context context)
        {
            using (var alert = new AlertDialog.Builder(context))
            {
                alert.SetMessage(textMenssageBox);
                // A null handler gives an Ok button that only closes the dialog.
                alert.SetNeutralButton("Ok", (EventHandler<DialogClickEventArgs>)null);
                alert.SetInverseBackgroundForced(true);
                alert.SetCancelable(true);
                alert.Create().Show();
            }
        }

        /// <summary>
        /// Picks the coarsest unit that applies: 26h30m ago gives "Hace 1d 2h", 90 minutes gives
        /// "Hace 1h 30m", 5 minutes gives "Hace 5 min", 45 seconds gives "Hace unos momentos", and
        /// 10 seconds gives "Recién".
        /// </summary>
        public static string GenStringAntiguedad(DateTime dt)
        {
            var s = "";

            // A future dt gives a negative span, which fails every test and yields "Recién".
            var ts = DateTime.Now - dt;

            // The tests are strict, so exactly 60 minutes skips the hour branch and reads "Hace 60
            // min".
            if (ts.TotalHours > 24) s = String.Format("Hace {0}d {1}h", ts.Days, ts.Hours);
            else if (ts.TotalMinutes > 60) s = String.Format("Hace {0}h {1}m", ts.Hours, ts.Minutes);
            else if (ts.TotalSeconds > 60) s = String.Format("Hace {0} min", ts.Minutes);
            else if (ts.TotalSeconds > 20) s = "Hace unos momentos";
            else s = "Recién";

            return s;

        }

       
        public static bool HayInternet()
        {
            var context = global::Android.App.Application.Context;
            var connectivityManager = (ConnectivityManager)context.GetSystemService(Android.App.Application.ConnectivityService);
            var activeConnection = connectivityManager.ActiveNetworkInfo;
            // ActiveNetworkInfo is null when no network is active, which counts as no internet.
            return ((activeConnection != null) && activeConnection.IsConnected);

        }

        /// <summary>
        /// Throws ArgumentException for non-enum types; Desconocida, which has no Description,
        /// yields "0".
        /// </summary>
        public static string GetDescripcionEnum<T>(T valEnum) where T : IConvertible
        {
            var descripcion = "";
            var type = valEnum.GetType();
            if (type.IsEnum)
            {
                // Looks up the member by the value's name, so valEnum must be a named member for
                // members[0] to exist.
                var members = type.GetMember(valEnum.ToString());
                

                var attributes = members[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attributes.Count() > 0)
                    descripcion = ( (DescriptionAttribute) attributes[0]).Description;
                
                else
                    descripcion = Convert.ToInt32(valEnum).ToString();

            }
            else
            {
                throw new ArgumentException(string.Format("El parámetro debe ser una Enum.{0}Tipo pasado={1}", Environment.NewLine, typeof(T)), "valEnum");
            }

            return descripcion;
        }

        /// <summary>
        /// The description is compared exactly, case included.
        /// </summary>
        public static T GetEnumValFromDescription<T>(string  descripcion) where T : struct, IConvertible
        {
            var val = default(T);
            var type = typeof (T);  
            
            // The null check runs before the enum check, so null fails first even for a non-enum
            // T.
            if (descripcion == null)
            {
                throw new ArgumentException("El parámetro descripcion no debe ser nulo.", "descripcion");
                
            }


            if (type.IsEnum)
            {
                foreach (var field in type.GetFields())
                    if (Attribute.GetCustomAttribute(field,
                    typeof(DescriptionAttribute)) is DescriptionAttribute)
                    {
                        if (((DescriptionAttribute)Attribute.GetCustomAttribute(field,
                                typeof(DescriptionAttribute)))
                                .Description == descripcion)
                        {
                            val = (T)field.GetValue(null);
                            break;
                        }
                    }

                // A match on the zero-valued member looks the same as no match, so the name search
                // also runs then; if neither search matches, default(T) is returned instead of
                // throwing.
                if (val.Equals(default(T))) //si no se encontró ninguna con DescriptionAttribute coincidente
                    foreach (var field in type.GetFields())
                        if (field.Name == descripcion)
                        {
                            val = (T)field.GetValue(null);
                            break;
                        }
            }
            else
            {
                // Non-enum T is only rejected after the null check above has passed.
                throw new ArgumentException(string.Format("El tipo Genérico T debe ser una Enum.{0}Tipo pasado={1}", Environment.NewLine, typeof(T)), "descripcion");
            }

            return val;
        }
    }
}
