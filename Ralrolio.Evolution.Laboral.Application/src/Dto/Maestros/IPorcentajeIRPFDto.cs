namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    /// <summary>
    /// Define el contrato básico para los porcentajes IRPF
    /// </summary>
    public interface IPorcentajeIRPFDto
    {
        /// <summary>
        /// Gets or sets Año al que pertenece esta serie de arreglos.
        /// </summary>
        int Anyo { get; set; }
    }
}
