namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    /// <summary>
    /// Define los tipos posibles de importes de pagas para contemplar en el listado.
    /// </summary>
    public enum TipoImportePagasEnum
    {
        /// <summary>
        /// Se contemplaran las pagas extra que se encuentren correctamente establecidos su importe para los convenios a los que pertenezcan
        /// </summary>
        TipoImportePagasEnum_PagasExtra,

        /// <summary>
        /// Se contemplaran las nóminas que se encuentren correctamente establecidos su importe para los convenios a los que pertenezcan
        /// </summary>
        TipoImportePagasEnum_Nominas,

        /// <summary>
        /// Se contemplaran los finiquitos que se encuentren correctamente establecidos su importe para los convenios a los que pertenezcan
        /// </summary>
        TipoImportePagasEnum_Finiquitos,

        /// <summary>
        /// Se contemplaran las pagas extra, nóminas y finiquitos que se encuentren correctamente establecidos su importe para los convenios a los que pertenezcan
        /// </summary>
        TipoImportePagasEnum_PagasExtraNominasFiniquitos
    }
}
