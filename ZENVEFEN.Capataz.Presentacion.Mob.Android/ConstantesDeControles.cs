/*
 * Enumerates seven states: an in-progress value, four stock levels and an error.
 */
namespace ZENVEFEN.Capataz.Presentacion.Mob.Android
{
    public enum EstadoConsulta
    {
        Normal,
        Consultando,
        StockCero,
        StockBajo,
        StockMedio,
        StockAlto,
        Error
    }
}
