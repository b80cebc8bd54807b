namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    /// <summary>
    /// Enumerado que define los valores que representan las posibles propiedades TipoListado.
    /// </summary>
    public enum TipoDatosListadoEnum
    {
        /// <summary>
        /// Define el tipo de listado de totalizado por departamento categoria.
        /// </summary>
        TipoDatosListado_TotalizadoPorDepartamento_Categoria = 0,

        /// <summary>
        /// Define el tipo de listado de detalle por trabajador.
        /// </summary>
        TipoDatosListado_DetallePorTrabajador = 1,

        /// <summary>
        /// Define el tipo de listado de registro retributivo sexo.
        /// </summary>
        TipoDatosListado_RegistroRetributivoSexo = 2
    }
}
