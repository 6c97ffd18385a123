namespace ZENVEFEN.Capataz.Modelo
{
    /// <summary>
    /// enumerado de los estados de las cuentas
    /// </summary>
    public enum EstadosCuentasMobile
    {
        
        
        Desconocida = 0,
        /// <summary>
        /// Each state's marker text is in its Description; Desconocida has none.
        /// </summary>
        [System.ComponentModel.Description("_#PEND#_")]
        Pendiente = 1,
        [System.ComponentModel.Description("_@OK@_")]
        Verificada = 2
        

    }
}
