using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

#region

#endregion

namespace ZENVEFEN.Capataz.Modelo.Mob
{
    /// <summary>
    /// Permite convertir un objeto (PocoClass base) en un String Json y viceversa (ToObjPoco)
    /// </summary>
    public static class ZenvefenExtensionMethods
    {
   
        /// <summary>
        /// Devuelve una cadena con la representación Json del objeto POCO.
        /// </summary>
        /// <typeparam name="T">Tipo de objeto de la clase base PocoClass</typeparam>
        /// <param name="objetoPoco"></param>
        /// <returns></returns>
        public static String ToJson<T>(this T objetoPoco) where T : PocoClass, new()
        {
            // JsonProperty names apply, so an Articulo's Codigo is written as CodArticu.
            return JsonConvert.SerializeObject(objetoPoco);

        }
        /// <summary>
        /// Convierte una cadena Json a un objeto Poco de tipo TPoco.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="json"></param>
        /// <returns></returns>
        public static T JsonToObjPoco<T>(this String json) where T : PocoClass, new()
        {
            // The input "null" gives null, and malformed JSON throws.
            return JsonConvert.DeserializeObject<T>(json);
        }
        
    }


   



    public enum PlataformasMob
    {
        Otro = 0,
        Android = 1,
        /// <summary>
        /// iOS, WindowsPhone and Windows take 2, 3 and 4, so inserting a member shifts the stored
        /// values.
        /// </summary>
        iOS,
        WindowsPhone,
        Windows
    }
}
