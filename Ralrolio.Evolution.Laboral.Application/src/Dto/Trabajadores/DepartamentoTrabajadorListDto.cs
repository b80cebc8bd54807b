/*
 * A flat list row that links a worker to a department within a centre, along with the worker's
 * participation percentage in that department.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    public class DepartamentoTrabajadorListDto
    {
        public int IdTrabajador { get; set; }

        public int IdCentro { get; set; }

        public int IdDepartamento { get; set; }

        public string CodigoDepartamento { get; set; }

        public string NombreDepartamento { get; set; }

        public decimal PorcentajeParticipacion { get; set; }

        public override string ToString()
        {
            // Shows the code and then the name, separated by a space; a null part formats as
            // empty.
            return string.Format("{0} {1}", CodigoDepartamento, NombreDepartamento);
        }
    }
}
