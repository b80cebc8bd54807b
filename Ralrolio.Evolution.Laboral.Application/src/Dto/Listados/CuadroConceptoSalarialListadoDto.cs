/*
 * Holds one worker's entry in the salary-concept table: the company, centre and worker ids, their
 * codes and names, the department, and the worker's concept lines. Every member is a plain
 * auto-property with no logic.
 */
using Ralrolio.Core.Application.Dto.Base;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class CuadroConceptoSalarialListadoDto : BaseDto
    {
        #region Propiedades

        public int IdEmpresa { get; set; }
        public int IdCentro { get; set; }
        public int IdTrabajador { get; set; }

        public string CodigoEmpresa { get; set; }
        public string NombreEmpresa { get; set; }
        public string CodigoCentro { get; set; }
        public string NombreCentro { get; set; }
        public string CodigoTrabajador { get; set; }
        public int NumeroFicha { get; set; }
        public string NifTrabajador { get; set; }
        public string NombreTrabajador { get; set; }
        public string ApellidoTrabajador { get; set; }
        public string SegundoApellidoTrabajador { get; set; }
        public string CodigoDepartamento { get; set; }
        public string NombreDepartamento { get; set; }

        /// <summary>
        /// Nothing initialises this list, so it stays null until assigned, and callers must create
        /// it before adding lines.
        /// </summary>
        public List<LineaCuadroConceptoSalarialListadoDto> Conceptos { get; set; }
        #endregion
    }
}
