/*
 * Links a warehouse and an article to a stock balance for the mobile service.
 */
using System;
using Microsoft.WindowsAzure.MobileServices;
using  System.ComponentModel.DataAnnotations.Schema;

#region

#endregion

namespace ZENVEFEN.Capataz.Modelo.Mob
{
    /// <summary>
    /// Maps the class to the service table StockArticulo.
    /// </summary>
    [DataTable("StockArticulo")]
    public class StockDeArticulo : PocoClass
    {

        public string Id { get; set; }
        public string IdDeposito { get; set; }
        public string IdArticulo { get; set; }
        public Deposito Deposito { get; set; }
        public Articulo Articulo { get; set; }
        public decimal Saldo { get; set; }
        
        /// <summary>
        /// Marks the server's last-update timestamp column.
        /// </summary>
        [UpdatedAt]
        public DateTimeOffset UpdatedAt { get; set; }
    }
}
