/*
 * The base for worker debts such as advances and loans, holding dates, amounts, a description, the
 * salary concept and the list of deductions already applied. It also carries worker and company
 * text used outside the maintenance form. Setters raise change notification only when the value
 * differs. The pending total is derived from ImporteTotal minus the deductions, and setting
 * Concepto triggers the virtual ActualizarDescripcion so each subclass rebuilds its description.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas
{
    [MapFrom(typeof(DeudaBase))]
    public class DeudaBaseDto : BaseDto
    {
        #region Listas de Einstein

        private DateTime fechaInicio;

        public DateTime FechaInicio
        {
            get { return fechaInicio; }
            set
            {
                if (fechaInicio == value) return;
                fechaInicio = value;
                NotifyOfPropertyChange(() => FechaInicio);
            }
        }


        private DateTime? fechaFin;

        public DateTime? FechaFin
        {
            get { return fechaFin; }
            set
            {
                if(fechaFin == value) return;
                fechaFin = value;
                NotifyOfPropertyChange(() => FechaFin);
            }
        }


        private decimal importeTotal;

        public decimal ImporteTotal
        {
            get { return importeTotal; }
            set
            {
                if (importeTotal == value) return;
                importeTotal = value;
                // ImportePendienteTotal depends on this value, so bound views are told to refresh
                // it too. Replacing or editing Descuentos raises no such notification.
                NotifyOfPropertyChange(()=>ImporteTotal);
                NotifyOfPropertyChange(()=>ImportePendienteTotal);
            }
        }

        private decimal importeDescontado;

        public decimal ImporteDescontado
        {
            get { return importeDescontado; }
            set
            {
                if (importeDescontado == value) return;
                importeDescontado = value;
                NotifyOfPropertyChange(()=>ImporteDescontado);
            }
        }

        /// <summary>
        /// Stored as given and not tied to ImportePendienteTotal, which is computed from the
        /// deduction list instead.
        /// </summary>
        private decimal importePendiente;

        public decimal ImportePendiente
        {
            get { return importePendiente; }
            set
            {
                if (importePendiente == value) return;
                importePendiente = value;
                NotifyOfPropertyChange(()=>ImportePendiente);
            }
        }
       

        string descripcion;
   
        public string Descripcion
        {
            get { return descripcion; }
            set
            {
                if (descripcion == value) return;
                descripcion = value;
                NotifyOfPropertyChange(() => Descripcion);
            }
        }

        public IList<DescuentoDeudaDto> Descuentos { get; set; }

        ConceptoSalarialDto concepto;

        public ConceptoSalarialDto Concepto
        {
            get { return concepto; }
            set
            {
                if (concepto == value) return;
                concepto = value;

                // The concept is stored and announced before the description is rebuilt, so
                // overrides of ActualizarDescripcion read the new value.
                NotifyOfPropertyChange(() => Concepto);
                ActualizarDescripcion();

            }
        }

        public decimal ImportePendienteTotal
        {
            get
            {
                // Subtracts the sum of every deduction's Importe from the total. For example, 1000
                // with deductions of 200 and 150 gives 650. A null list, like an empty one, gives
                // the full 1000.
                return ( Descuentos != null ? ImporteTotal - Descuentos.Sum(x => x.Importe) : ImporteTotal );
            }
        }
      

        #region Propiedades no visibles para formulario del mantenimiento

        public string NombreTrabajador { get; set; }
        public string Apellido { get; set; }
        public string SegundoApellido { get; set; }
        public string CodigoTrabajador { get; set; }
        public string NifTrabajador { get; set; }

        public bool ImprimirNif { get; set; }

        public bool ImprimirNifYCodigo { get; set; }

        public string NombreCompletoTrabajador
        {
          get
          {
              // The NIF-and-code layout takes precedence when both flags are set, giving "NIF -
              // code - name surname second". With only ImprimirNif the code is dropped, and with
              // neither flag the code takes the NIF's place. Null parts format as empty.
              if(ImprimirNifYCodigo)
                  return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} - {1} - {2} {3} {4}",NifTrabajador, CodigoTrabajador, NombreTrabajador, Apellido, SegundoApellido);
              if(ImprimirNif)
                  return string.Format(System.Globalization.CultureInfo.CurrentCulture,"{0} - {1} {2} {3}", NifTrabajador, NombreTrabajador, Apellido, SegundoApellido);

              return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} - {1} {2} {3}", CodigoTrabajador, NombreTrabajador, Apellido, SegundoApellido);

          }
        }
        public string NombreEmpresa { get; set; }
        public string CodigoEmpresa { get; set; }


        public string NombreEmpresaWithCodigo
        {
            // Yields "code - name"; null parts format as empty.
            get { return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} - {1}", CodigoEmpresa, NombreEmpresa); }
        }

        #endregion


        /// <summary>
        /// Does nothing here; subclasses override it to build Descripcion from Concepto.
        /// </summary>
        public virtual void ActualizarDescripcion()
        {
        }


        /// <summary>
        /// A plain property with no change notification, unlike the amounts above.
        /// </summary>
        public decimal DescontadoPeriodo
        {
            get;
            set;
        }
        #endregion
    }
}
