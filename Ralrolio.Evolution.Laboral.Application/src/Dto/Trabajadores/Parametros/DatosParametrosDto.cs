/*
 * Root of a worker's parameters. It composes the calculation indicators and the payment data, and
 * the constructor creates both so they start non-null. AggregatesHasChanges combines each child's
 * own changes with those of its collection, and HayCambios returns that result.
 */
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Parametros
{
    [MapFrom(typeof(DatosParametros))]
    public class DatosParametrosDto : BaseDto
    {
        public DatosParametrosDto()
        {
            IndicadoresCalculo = new IndicadoresCalculoDto();
            FormasPago = new DatosFormasPagoDto();
        }

        private IndicadoresCalculoDto indicadoresCalculo;
        public IndicadoresCalculoDto IndicadoresCalculo
        {
            get
            {
                return indicadoresCalculo;
            }
            set
            {
                // The static object.Equals compares values even when either side is null, and
                // equal values return without notifying.
                if (Equals(value, indicadoresCalculo)) return;
                indicadoresCalculo = value;
                NotifyOfPropertyChange(() => IndicadoresCalculo);
            }
        }

        private DatosFormasPagoDto formasPago;
        public DatosFormasPagoDto FormasPago
        {
            get
            {
                return formasPago;
            }
            set
            {
                if (Equals(value, formasPago)) return;
                formasPago = value;
                NotifyOfPropertyChange(() => FormasPago);
            }
        }
        
        /// <summary>
        /// A null child adds nothing to the result. If only one account inside FormasPago has
        /// changed, the result is already true.
        /// </summary>
        public override bool AggregatesHasChanges
        {
            get
            {
                // Own changes of IndicadoresCalculo count as well as its conditions, and own
                // changes of FormasPago count as well as its accounts.
                return 
                    (IndicadoresCalculo != null && (IndicadoresCalculo.CondicionesCalculoTrabajador.Any(x => x.HasChangesWithAggregates) ||
                        IndicadoresCalculo.HasChanges)) ||
                            (FormasPago != null && (FormasPago.DatosCCCPago.Any(x => x.HasChangesWithAggregates) ||
                                FormasPago.HasChanges));
            }
        }

        /// <summary>
        /// Método que indica si hay cambios propios y en sus arrays
        /// </summary>
        /// <returns></returns>
        public bool HayCambios()
        {
            // Gives the same result as AggregatesHasChanges.
            return this.AggregatesHasChanges;
        }
    }
}
