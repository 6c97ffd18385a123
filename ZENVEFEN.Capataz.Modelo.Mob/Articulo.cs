/*
 * Describes a product record by ID, company, code, descriptions, barcode, synonym and minimum and
 * maximum stock, with some JSON keys renamed for the service payload.
 */
using System;

#region

using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

#endregion

namespace ZENVEFEN.Capataz.Modelo.Mob
{
    public class Articulo : PocoClass
    {
        public string Id { get; set; }
        public string IdEmpresa { get; set; }

        /// <summary>
        /// NotMapped keeps this integer ID out of the database mapping, so it lives only in memory.
        /// </summary>
        [NotMapped]
        public int IdInt { get; set; }

        /// <summary>
        /// JSON reads and writes this as CodArticu, and Descripcion below as Descripcio.
        /// </summary>
        [JsonProperty(PropertyName = "CodArticu")]
        public string Codigo { get; set; }

        [JsonProperty(PropertyName = "Descripcio")]
        public string Descripcion { get; set; }

        public string DescAdic1 { get; set; }
        public string DescAdic2 { get; set; }
        public string DescAdic3 { get; set; }
        public string DescAdic4 { get; set; }
        public string DescAdic5 { get; set; }
        public string CodBarra { get; set; }
        public string Sinonimo { get; set; }
        public Decimal StockMin { get; set; }
        public Decimal StockMax { get; set; }
    }
}
