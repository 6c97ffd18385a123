/*
 * Holds the notification count setting as a SQLite row keyed by an auto-incremented ID.
 */
#region

using SQLite;

#endregion

namespace ZENVEFEN.Capataz.Modelo.Mob
{
    public class Configuracion : PocoClass
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id { get; set; }
        public int CantidadNotificaciones { get; set; }
    }
}
