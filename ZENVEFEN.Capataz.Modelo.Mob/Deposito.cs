/*
 * Describes a warehouse by ID, company, code, name and address.
 */
#region

using Newtonsoft.Json;

#endregion

namespace ZENVEFEN.Capataz.Modelo.Mob
{
    public class Deposito : PocoClass
    {
        public string Id { get; set; }
        public string IdEmpresa { get; set; }

        /// <summary>
        /// JSON uses the keys CodDeposi, NomDeposi and DirDeposi for code, name and address.
        /// </summary>
        [JsonProperty(PropertyName = "CodDeposi")]
        public string Codigo { get; set; }

        [JsonProperty(PropertyName = "NomDeposi")]
        public string Nombre { get; set; }

        [JsonProperty(PropertyName = "DirDeposi")]
        public string Direccion { get; set; }
    }
}
