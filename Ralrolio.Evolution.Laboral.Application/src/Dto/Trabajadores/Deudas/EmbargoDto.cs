/*
 * Holds a court garnishment record mapped from the Embargo entity for binding in views. Each
 * setter returns early when the value is unchanged and otherwise stores it and raises a change
 * notification, so repeated assignments cause no extra UI refresh. Setting NombreRazonSocial or
 * Expediente also calls the ActualizarDescripcion override, which rewrites the inherited
 * Descripcion. VisibilidadFormaCalculoAutomatico and EtiquetaImporteADescontar have no storage;
 * they are computed from FormaCalculo, whose setter announces them.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas
{
    /// <summary>
    /// Court garnishment; the description is built from NombreRazonSocial and Expediente, and the
    /// setters of both rebuild it.
    /// </summary>
    [MapFrom(typeof(Embargo))]
    public class EmbargoDto : DeudaBaseDto
    {
        #region Listas de Einstein

        string expediente;

        public string Expediente
        {
            get { return expediente; }
            set
            {
                // Strings compare by value here, so assigning an equal string, or null over null,
                // neither notifies nor rebuilds the description.
                if (expediente == value) return;
                expediente = value;
                NotifyOfPropertyChange(() => Expediente);
                // An Expediente set before NombreRazonSocial is left out of the description until
                // the name is set.
                ActualizarDescripcion();
            }
        }

        string dni;

        public string DNI
        {
            get { return dni; }
            set
            {
                if (dni == value) return;
                dni = value;
                // The DNI setter does not call ActualizarDescripcion, so a changed DNI never shows
                // up in Descripcion.
                NotifyOfPropertyChange(() => DNI);
            }
        }

        string nombreRazonSocial;

        public string NombreRazonSocial
        {
            get { return nombreRazonSocial; }
            set
            {
                if (nombreRazonSocial == value) return;
                nombreRazonSocial = value;
                NotifyOfPropertyChange(() => NombreRazonSocial);
                // Clearing the name leaves the old text in place: after "Juzgado 3" is set and
                // then emptied, Descripcion still reads "Embargo: Juzgado 3".
                ActualizarDescripcion();
            }
        }

        /// <summary>
        /// The IBAN and Swift codes are stored exactly as given, with no format check in this
        /// class.
        /// </summary>
        string codigoIBAN;
        public string CodigoIBAN
        {
            get { return codigoIBAN; }
            set
            {
                if (codigoIBAN == value) return;
                codigoIBAN = value;
                NotifyOfPropertyChange(() => CodigoIBAN);
            }
        }

        string codigoSwift;

        public string CodigoSwift
        {
            get { return codigoSwift; }
            set
            {
                if (codigoSwift == value) return;
                codigoSwift = value;
                NotifyOfPropertyChange(() => CodigoSwift);
            }
        }

        /// <summary>
        /// Until it is assigned, this field holds the enum's zero value, and the derived properties
        /// are computed from that value.
        /// </summary>
        FormaCalculoEmbargoEnum formaCalculo;

        public FormaCalculoEmbargoEnum FormaCalculo
        {
            get { return formaCalculo; }
            set
            {
                if (formaCalculo == value) return;
                formaCalculo = value;
                NotifyOfPropertyChange(() => FormaCalculo);

                // Both derived properties depend on FormaCalculo, so views are told to read them
                // again.
                NotifyOfPropertyChange(()=>VisibilidadFormaCalculoAutomatico);
                NotifyOfPropertyChange(()=>EtiquetaImporteADescontar);
            }
        }


        bool viviendaHabitual;

        public bool ViviendaHabitual
        {
            get { return viviendaHabitual; }
            set
            {
                if (viviendaHabitual == value) return;
                viviendaHabitual = value;
                NotifyOfPropertyChange(() => ViviendaHabitual);
            }
        }

        /// <summary>
        /// Any int is accepted here, including zero and negative numbers; no range is enforced in
        /// this setter.
        /// </summary>
        int miembrosNucleoFamiliar;

        public int MiembrosNucleoFamiliar
        {
            get { return miembrosNucleoFamiliar; }
            set
            {
                if (miembrosNucleoFamiliar == value) return;
                miembrosNucleoFamiliar = value;
                NotifyOfPropertyChange(() => MiembrosNucleoFamiliar);
            }
        }


        decimal importeADeducir;

        public decimal ImporteADeducir
        {
            get { return importeADeducir; }
            set
            {
                // Decimal equality ignores scale, so assigning 1.00m over 1.0m counts as unchanged
                // and keeps the old scale without notifying.
                if (importeADeducir == value) return;
                importeADeducir = value;
                NotifyOfPropertyChange(() => ImporteADeducir);
            }
        }


        #endregion

        #region Listas de Einstein
        /// <summary>
        /// Unlike the advance and the loan, a garnishment is deducted from extra payments by
        /// default.
        /// </summary>
        bool descontarPagaExtra = true;

        public bool DescontarPagaExtra
        {
            get { return descontarPagaExtra; }
            set
            {
                if (value == descontarPagaExtra) return;
                descontarPagaExtra = value;
                NotifyOfPropertyChange(() => DescontarPagaExtra);
            }
        }

        #endregion
        /// <summary>
        /// This property is true only for AutomaticoMensual. It has no setter, so only the
        /// FormaCalculo setter tells views to read it again.
        /// </summary>
        public bool VisibilidadFormaCalculoAutomatico
        {
            get { return FormaCalculo == FormaCalculoEmbargoEnum.AutomaticoMensual; }
        }

        public string EtiquetaImporteADescontar
        {
            get
            {
                // The Porcentaje mode labels the amount as a percentage; every other mode uses the
                // amount label.
                return FormaCalculo == FormaCalculoEmbargoEnum.Porcentaje ? Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("PorcentajeADescontar") : Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("ImporteADescontar");

            }
        }


        /// <summary>
        /// Leaves the description unchanged when NombreRazonSocial is empty. Example: "Embargo:
        /// Juzgado 3 (123/2)".
        /// </summary>
        public override void ActualizarDescripcion()
        {
            if (!string.IsNullOrEmpty(NombreRazonSocial))
            {
                // Every call starts again from the prefix and overwrites Descripcion, so repeated
                // rebuilds never stack up parentheses.
                Descripcion = "Embargo: " + NombreRazonSocial;
                // When the name is set and Expediente is empty, the parenthetical is dropped. For
                // example, clearing "123/2" turns "Embargo: Juzgado 3 (123/2)" back into "Embargo:
                // Juzgado 3".
                if (!string.IsNullOrEmpty(Expediente))
                {
                    Descripcion = string.Format("{0} ({1})", Descripcion, Expediente);
                }
            }
        }

    }
}
