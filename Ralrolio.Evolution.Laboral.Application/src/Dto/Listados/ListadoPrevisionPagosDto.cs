/*
 * Report header data for an extra-pay payment forecast, carrying per-worker rows and deriving
 * per-pay-type totals from them on each read.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class ListadoPrevisionPagosDto : ReportHeaderDto
    {
        /// <summary>
        /// Leaves ListaTrabajadoresPagas null, but ListaTotales still returns an empty list in that
        /// case.
        /// </summary>
        public ListadoPrevisionPagosDto()
        {
        }

        public ListadoPrevisionPagosDto(TrabajadorListadoDto trabajador) : base(trabajador)
        {
            this.ListaTrabajadoresPagas = new List<TrabajadorPrevisionPagaExtraDto>();
        }

        public ListadoPrevisionPagosDto(string nombreEmpresa, string periodo) : base(nombreEmpresa, periodo)
        {
            this.ListaTrabajadoresPagas = new List<TrabajadorPrevisionPagaExtraDto>();
        }

        public IList<TrabajadorPrevisionPagaExtraDto> ListaTrabajadoresPagas { get; set; }

        /// <summary>
        /// Recomputed on every access: rows are grouped by TipoPaga and their Importe and CosteTC1
        /// summed per group, so rows A/100 and A/50 give one entry A/150.
        /// </summary>
        public IList<TrabajadorPrevisionPagaExtraDto> ListaTotales
        {
            get
            {
                Dictionary<string, TrabajadorPrevisionPagaExtraDto> dict = new Dictionary<string, TrabajadorPrevisionPagaExtraDto>();

                if (this.ListaTrabajadoresPagas != null)
                {
                    dict = this.ListaTrabajadoresPagas.GroupBy(x => x.TipoPaga).ToDictionary(x => (x.Key), x => new TrabajadorPrevisionPagaExtraDto { TipoPaga = x.Key, Importe = x.ToList().Sum(y => y.Importe), CosteTC1 = x.ToList().Sum(y => y.CosteTC1) });                    
                }

                return dict.Values.ToList();
            }
        }
    }
}
