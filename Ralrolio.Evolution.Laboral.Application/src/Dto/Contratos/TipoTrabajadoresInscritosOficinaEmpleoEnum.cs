namespace Ralrolio.Evolution.Laboral.Application.Dto.Contratos
{
    /// <summary>
    /// Enum para definir los tipos de trabajadores inscritos en oficina de empleo.
    /// </summary>
    public enum TipoTrabajadoresInscritosOficinaEmpleoEnum
    {
        /// <summary>
        /// Desempleados entre 16 y 30 años jóvenes
        /// </summary>
        DesempleadosEntre16y30anyosJovenes = 157,

        /// <summary>
        /// Desempleados entre 16 y 30 años mujeres en las ocupaciones menos representadas.
        /// </summary>
        DesempleadosEntre16y30anyosMujeresEnOcupacionesMenosRepresentadas = 158,

        /// <summary>
        /// Desempleados de mayores de 45 años jóvenes.
        /// </summary>
        DesempleadosMayores45AnyosJovenes = 159,

        /// <summary>
        /// Desempleados de mayores de 45 años mujeres en las ocupaciones menos representadas..
        /// </summary>
        DesempleadosMayores45AnyosMujeresEnOcupacionesMenosRepresentadas = 160
    }
}
