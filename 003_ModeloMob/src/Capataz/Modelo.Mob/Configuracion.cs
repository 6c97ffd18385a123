#region

using SQLite;

#endregion

namespace ZENVEFEN.Capataz.Modelo.Mob
{
    public class Configuracion : PocoClass
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int CantidadNotificaciones { get; set; }
    }
}
