/*
 * Stores a received message as a SQLite row with title, date, body, read flag and sender.
 */
using System;

#region

using SQLite;

#endregion

namespace ZENVEFEN.Capataz.Modelo.Mob
{
    public class Mensaje : PocoClass
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int IdItem { get; set; }
        public string Titulo { get; set; }
        public DateTime Fecha { get; set; }
        public string CuerpoMensaje { get; set; }
        public bool Leido { get; set; }
        public string EnviadoPor { get; set; }
    }
            
}
