/*
 * Pairs one CausaRegularizacion value with an IsApplied flag. Each fluent method sets one property
 * and returns the same instance, so calls chain. DatosIRPF keeps these in CausasAAplicar and
 * clears IsApplied on mutually exclusive causes, and DatosCalculoIRPF keeps them in
 * CausasRegularizacion.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf
{
    public class CausaRegularizacionImporteIrpfCalculado : Entity
    {

        public CausaRegularizacionImporteIrpfCalculado()
        {
        }

        public CausaRegularizacion CausaRegularizacion { get; set; }
        public bool IsApplied { get; set; }

        public CausaRegularizacionImporteIrpfCalculado WithCausaRegularizacion(CausaRegularizacion causaRegularizacion)
        {
            this.CausaRegularizacion = causaRegularizacion;
            return this;
        }

        public CausaRegularizacionImporteIrpfCalculado CausaIsApplied(bool isApplied)
        {
            IsApplied = isApplied;
            return this;
        }
    }
}
