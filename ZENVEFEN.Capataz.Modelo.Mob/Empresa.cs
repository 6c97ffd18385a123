/*
 * Holds a company's ID, key number, integer ID and name.
 */
using Newtonsoft.Json;

namespace ZENVEFEN.Capataz.Modelo.Mob
{
    public class Empresa : PocoClass
    {
        public string Id { get;  set; }
        public string NroLlave { get; set; }
        public int IdEmpTg { get; set; }

        /// <summary>
        /// Read from and written to JSON as NomEmpresa.
        /// </summary>
        [JsonProperty(PropertyName = "NomEmpresa")]
        public string Nombre { get; set; }

    }
}
