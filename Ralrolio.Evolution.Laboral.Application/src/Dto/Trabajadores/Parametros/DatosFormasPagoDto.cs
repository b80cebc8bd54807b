/*
 * Groups a worker's payment method, the paying centre's account, the income type and a list of
 * payment accounts. The constructor sets the amount mask, creates the account collection and
 * attaches NotifyCollectionChanged to its changes. AggregatesHasChanges reports true when any
 * account has changes, including that account's own aggregates.
 */
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using System.Collections.ObjectModel;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Parametros
{
    [MapFrom(typeof(DatosFormasPago))]
    public class DatosFormasPagoDto : BaseDto
    {
        public DatosFormasPagoDto()
        {
            // A grouping pattern with two decimals, so 1234.5 shows as 1,234.50 with the culture's
            // separators.
            maskImporte = "###,##0.00";
            DatosCCCPago = new ObservableCollection<DatosCCCPagoDto>();
            // The handler is attached only to the collection created here, and the public setter
            // of DatosCCCPago does not attach it to a collection assigned later.
            DatosCCCPago.CollectionChanged += NotifyCollectionChanged;
        }
        private FormaPagoTrabajador? formaDePago;
        public FormaPagoTrabajador? FormaDePago
        {
            get
            {
                return formaDePago;
            }
            set
            {
                if (value == formaDePago) return;
                formaDePago = value;
                NotifyOfPropertyChange(() => FormaDePago);
            }
        }
        
        private CuentaBancoDto cuentaPagoCentro;
        public CuentaBancoDto CuentaPagoCentro
        {
            get
            {
                return cuentaPagoCentro;
            }
            set
            {
                if (value == cuentaPagoCentro) return;
                cuentaPagoCentro = value;
                NotifyOfPropertyChange(() => CuentaPagoCentro);
            }
        }



        [ExplicitExpansion]
        public ObservableCollection<DatosCCCPagoDto> DatosCCCPago { get; set; }
        /// <summary>
        /// This public auto-property is the storage that TipoIngreso reads and writes. Writing to
        /// it directly raises no notification.
        /// </summary>
        public TipoIngreso? tipoIngreso { get; set; }
        
        public TipoIngreso? TipoIngreso
        {
            get { return tipoIngreso; }
            set
            {
                if (value == tipoIngreso) return;
                tipoIngreso = value;
                NotifyOfPropertyChange(() => TipoIngreso);
            }
        }

        public override bool AggregatesHasChanges
        {
            get
            {
                // Only the accounts are checked here. DatosParametrosDto adds this object's own
                // HasChanges.
                return DatosCCCPago.Any(x => x.HasChangesWithAggregates);
            }
        }
        private string maskImporte;
        public string MaskImporte
        {
            get { return maskImporte; }
            set
            {
                // There is no equality check, so every assignment notifies.
                maskImporte = value;
                NotifyOfPropertyChange(() => MaskImporte);
            }
        }
    }
}
