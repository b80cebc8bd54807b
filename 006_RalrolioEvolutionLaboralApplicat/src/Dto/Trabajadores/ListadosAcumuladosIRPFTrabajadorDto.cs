using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    /// <summary>
    /// Listado de acumulados del IRPF de un trabajador (o de una empresa) en un ejercicio: las líneas
    /// de conceptos con sus importes mensuales y, por mes, el porcentaje de retención y el tipo de
    /// acumulado.
    /// </summary>
    public class ListadosAcumuladosIRPFTrabajadorDto : BaseDto
    {
        public ListadosAcumuladosIRPFTrabajadorDto()
        {
            Lineas = new List<ListadoAcumuladosIRPFTrabajadorDto>();
        }

        public IList<ListadoAcumuladosIRPFTrabajadorDto> Lineas { get; set; }

        public string IRPFEnero { get; set; }

        public string IRPFFebrero { get; set; }

        public string IRPFMarzo { get; set; }

        public string IRPFAbril { get; set; }

        public string IRPFMayo { get; set; }

        public string IRPFJunio { get; set; }

        public string IRPFJulio { get; set; }

        public string IRPFAgosto { get; set; }

        public string IRPFSeptiembre { get; set; }

        public string IRPFOctubre { get; set; }

        public string IRPFNoviembre { get; set; }

        public string IRPFDiciembre { get; set; }

        public string TipoEnero { get; set; }

        public string TipoFebrero { get; set; }

        public string TipoMarzo { get; set; }

        public string TipoAbril { get; set; }

        public string TipoMayo { get; set; }

        public string TipoJunio { get; set; }

        public string TipoJulio { get; set; }

        public string TipoAgosto { get; set; }

        public string TipoSeptiembre { get; set; }

        public string TipoOctubre { get; set; }

        public string TipoNoviembre { get; set; }

        public string TipoDiciembre { get; set; }

        /// <summary>
        /// Quita las líneas que no tienen importe en ningún mes.
        /// </summary>
        public void LimmpiarLineasVacias()
        {
            Lineas = Lineas.Where(linea => !linea.EstaVacia).ToList();
        }
    }
}
