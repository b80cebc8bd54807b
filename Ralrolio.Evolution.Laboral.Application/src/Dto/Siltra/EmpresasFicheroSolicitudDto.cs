/*
 * Plain data carrier without logic, made of six public read-write auto-properties with no
 * validation.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra
{
    public class EmpresasFicheroSolicitudDto
    {
        public int Id { get; set; }
        /// <summary>
        /// Both string properties start as null and both booleans as false until assigned.
        /// </summary>
        public string Codigo { get; set; }
        public bool Seleccionado { get; set; }
        public string NombreEmpresa { get; set; }
        public string Regimen { get; set; }
        public bool CalculosDesglosados { get; set; }
    }
}
