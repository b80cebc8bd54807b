/*
 * Attaches period variations (work-accident IT, salarios de tramitación, sanction days,
 * personal-leave days) to a payroll calculation and sets its tariff group and IT/IMS percentages.
 * Each variation handler first checks that the variation belongs to this calculation and has the
 * expected type, then records it and makes sure the matching salary item exists through
 * BuscarYAnyadirConceptoSalarialPorVariacion. That helper adds an item only when its code is
 * absent, so repeated calls never duplicate items. The file also merges the worker's special
 * salary items into a copy of their regular items, and builds the extra-pay and IT-benefit
 * sub-calculations on first use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml.Serialization;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Domain;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Exceptions;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        /// <summary>
        /// Registers the variation with the IT benefit calculation before any item is added. The
        /// INSS indemnity item needs both AnyadirIndemnizacionINSS and a regime other than
        /// agrarian, artists, MarZonaGrupo or domestic employees. The GarantiaAccidente item is
        /// added whenever validation passes.
        /// </summary>
        internal void WithAccidenteLaboral(VariacionPeriodoIT variacion)
        {
            if (!variacion.PerteneceAlCalculo(this))
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoUsarVariacionXNoPerteneceCalculoNomina"));

            if (variacion.Tipo != TipoSituacionPeriodoEnum.AccidenteLaboral)
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoAplicarVariacionXNoTipoAccidenteLaboral"));

            AnyadirVariacionITAlCalculoDePrestaciones(variacion);

            if (variacion.AnyadirIndemnizacionINSS)
            {
                if (!EsCalculoNominaRegimenAgrario && !EsCalculoRegimenArtistas && !EsCalculoRegimenMarZonaGrupo && !EsCalculoRegimenEmpleadosHogar)
                {
                    BuscarYAnyadirConceptoSalarialPorVariacion((int)ConceptosNominaEnum.IndemnizacionAccidenteINSS);
                }
            }

            BuscarYAnyadirConceptoSalarialPorVariacion((int)ConceptosNominaEnum.GarantiaAccidente);
        }

        internal void WithSalariosTramitacion(VariacionSalariosTramitacion variacion)
        {
            if (!variacion.PerteneceAlCalculo(this))
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoUsarVariacionXNoPerteneceCalculoNomina"));

            // The variation is stored before the bases lookup, so it stays set even when no bases
            // fall between FechaInicio and FechaFin. The local bases value is only tested for
            // null; the gross-amount check reads BasesInformadas.
            VariacionSalariosTramitacion = variacion;

            var bases = VariacionSalariosTramitacion.ObtenerBasesDelPeriodo(FechaInicio, FechaFin);
            if (bases != null)
            {
                // When reported bases with a positive gross amount cover the period, every salary
                // item is dropped. Only the salarios de tramitación item remains. Null bases or a zero
                // gross leave the items untouched.
                if (HasBasesInformadas && BasesInformadas.ImporteBruto > 0)
                {
                    // Clearing first leaves the list empty, so the helper's absence check always
                    // succeeds and the item is always added.
                    ConceptosSalariales.Clear();
                    BuscarYAnyadirConceptoSalarialPorVariacion((int)ConceptosNominaEnum.SalariosTramitacion);
                }
            }
        }

        /// <summary>
        /// CalculoPrestacionesIT is created on the first IT variation and reused afterwards, so
        /// several variations in one period accumulate in the same object. A null variation throws
        /// ArgumentNullException.
        /// </summary>
        private void AnyadirVariacionITAlCalculoDePrestaciones(VariacionPeriodoIT variacion)
        {
            if (variacion == null)
                throw new ArgumentNullException("variacion");

            if (CalculoPrestacionesIT == null)
                CalculoPrestacionesIT = new CalculoPrestacionEIndemnizacion(this);

            (CalculoPrestacionesIT).AddVariacion(variacion);
        }

        /// <summary>
        /// Fluent setter that returns this for chaining. Like the two percentage setters below, it
        /// throws InvalidOperationException once NominaGenerada or BasesCalculadas is true, so it
        /// must run before bases are computed.
        /// </summary>
        internal CalculoNominaBase WithGrupoTarifa(GrupoTarifa grupo)
        {
            if (NominaGenerada || BasesCalculadas)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoModificarNomina"));
            Tarifa = grupo;
            return this;
        }

        /// <summary>
        /// Same guard as WithGrupoTarifa; the percentage is stored as given, with no range check.
        /// </summary>
        internal CalculoNominaBase WithPorcentajeIT(decimal porcentaje)
        {
            if (NominaGenerada || BasesCalculadas)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoModificarNomina"));
            PorcentajeIT = porcentaje;
            return this;
        }

        /// <summary>
        /// Same guard and behaviour as WithPorcentajeIT, applied to PorcentajeIMS.
        /// </summary>
        internal CalculoNominaBase WithPorcentajeIMS(decimal porcentaje)
        {
            if (NominaGenerada || BasesCalculadas)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoModificarNomina"));
            PorcentajeIMS = porcentaje;
            return this;
        }

       
        /// <summary>
        /// Idempotent when a calculation exists and is already marked Calculada. When no
        /// calculation exists, one is built and loaded with PagasExtra; a null PagasExtra leaves it
        /// empty. When a calculation exists but is not yet calculated, it is reused as is, with no
        /// pagas re-added, and only CalcularImportes runs.
        /// </summary>
        internal void CalcularImportesPagasExtra()
        {
            if (HasCalculoPagasExtra && CalculoPagasExtra.Calculada)
                return;
            if (!HasCalculoPagasExtra)
            {
                CalculoPagasExtra = new CalculoPagasExtra(this);
                if (PagasExtra != null)
                {
                   
                    foreach (var pe in PagasExtra)
                        CalculoPagasExtra.AnyadirPagaExtra(pe);
                }
            }
            CalculoPagasExtra.CalcularImportes();
        }

        /// <summary>
        /// With no special items, returns a fresh empty list. Otherwise it starts from a copy of
        /// the worker's item list. Only the list is copied; the item objects are shared, so the
        /// associated-item swaps below also change the worker's own items.
        /// </summary>
        protected IList<ConceptoSalarialTrabajador> ObtenerConceptosTrabajadorFromConceptosEspeciales()
        {
            if (!HasConceptosSalarialesEspeciales)
                return new List<ConceptoSalarialTrabajador>();

            var nuevosConceptosTrabajador = new List<ConceptoSalarialTrabajador>();
            if (ConceptosSalarialesTrabajador != null) nuevosConceptosTrabajador = new List<ConceptoSalarialTrabajador>(ConceptosSalarialesTrabajador);

            foreach (var conceptoEspecial in ConceptosSalarialesEspeciales)
            {
                // Skips special items with no Concepto. With a finiquito, it also skips codes 41,
                // 42, 36 and 114. VacacionesDisfrutadas is skipped when a holiday-days variation
                // exists. Every prorrata and descuento paga code is always skipped.
                if (conceptoEspecial.Concepto != null &&
                    (!HasFiniquito || (conceptoEspecial.Concepto.Codigo != 41 && conceptoEspecial.Concepto.Codigo != 42 &&
                                       conceptoEspecial.Concepto.Codigo != 36 && conceptoEspecial.Concepto.Codigo != 114)) && 
                    (VariacionDiasVacaciones == null ||  conceptoEspecial.Concepto.Codigo != ConceptosNominaEnum.VacacionesDisfrutadas.GetIntValue()) &&
                    (conceptoEspecial.Concepto.Codigo != ConceptosNominaEnum.ProrrataPagaVerano.GetIntValue()) &&
                    (conceptoEspecial.Concepto.Codigo != ConceptosNominaEnum.ProrrataPagaNavidad.GetIntValue()) &&
                    (conceptoEspecial.Concepto.Codigo != ConceptosNominaEnum.ProrrataPaga1.GetIntValue()) &&
                    (conceptoEspecial.Concepto.Codigo != ConceptosNominaEnum.ProrrataPaga2.GetIntValue()) &&
                    (conceptoEspecial.Concepto.Codigo != ConceptosNominaEnum.ProrrataPaga3.GetIntValue()) &&
                    (conceptoEspecial.Concepto.Codigo != ConceptosNominaEnum.ProrrataPaga4.GetIntValue()) &&
                    (conceptoEspecial.Concepto.Codigo != ConceptosNominaEnum.ProrrataPaga5.GetIntValue()) &&
                    (conceptoEspecial.Concepto.Codigo != ConceptosNominaEnum.DescuentoPagaVerano.GetIntValue()) &&
                    (conceptoEspecial.Concepto.Codigo != ConceptosNominaEnum.DescuentoPagaNavidad.GetIntValue()) &&
                    (conceptoEspecial.Concepto.Codigo != ConceptosNominaEnum.DescuentoPaga1.GetIntValue()) &&
                    (conceptoEspecial.Concepto.Codigo != ConceptosNominaEnum.DescuentoPaga2.GetIntValue()) &&
                    (conceptoEspecial.Concepto.Codigo != ConceptosNominaEnum.DescuentoPaga3.GetIntValue()) &&
                    (conceptoEspecial.Concepto.Codigo != ConceptosNominaEnum.DescuentoPaga4.GetIntValue()) &&
                    (conceptoEspecial.Concepto.Codigo != ConceptosNominaEnum.DescuentoPaga5.GetIntValue()))
                {
                    // Only the first worker item with the same master code is replaced. If none
                    // matches, the special item is simply appended.
                    var conceptoRemover = nuevosConceptosTrabajador.FirstOrDefault(x => x.ConceptoSalarialMaestro != null && x.ConceptoSalarialMaestro.Codigo == conceptoEspecial.Concepto.Codigo);
                    if (conceptoRemover != null)
                    {
                        nuevosConceptosTrabajador.Remove(conceptoRemover);
                    }

                    // CopiarCaracteristicas receives conceptoRemover, which is null when the
                    // worker had no item with this code.
                    var nuevoConcepto = TrabajadorFactory.CreateConceptoSalarialTrabajador(conceptoEspecial.Concepto, conceptoEspecial.Clave, conceptoEspecial.Importe, conceptoEspecial.ImporteReducido, conceptoEspecial.Formula)
                        .CopiarCaracteristicas(conceptoRemover);

                    // Associated items are rebuilt only when the replaced item had some. Each
                    // associated item that also has its own special variation is recreated from
                    // that variation, keeping its characteristics; the rest are carried over
                    // unchanged.
                    if (conceptoRemover != null && conceptoRemover.ConceptosAsociados != null && conceptoRemover.ConceptosAsociados.Count > 0)
                    {
                        // ClaveBruto reaches the new item only inside this branch, i.e. when the
                        // replaced item had associated items.
                        if (conceptoEspecial.Tipo == TipoConceptoSalarialEnum.ComplementoBrutoNeto)
                        {
                            nuevoConcepto.BrutoNetoTrabajador = conceptoEspecial.ClaveBruto;
                        }

                        foreach (var asociado in conceptoRemover.ConceptosAsociados)
                        {
                            var variacionAsociadta = ConceptosSalarialesEspeciales.FirstOrDefault(x => x.Concepto != null && x.Concepto.Codigo == asociado.ConceptoSalarialMaestro.Codigo);
                            if (variacionAsociadta == null)
                            {
                                nuevoConcepto.AddConceptoAsociado(asociado);
                            }
                            else
                            {
                                var nuevoConceptoAsociado = TrabajadorFactory.CreateConceptoSalarialTrabajador(variacionAsociadta.Concepto, variacionAsociadta.Clave, variacionAsociadta.Importe, variacionAsociadta.ImporteReducido, variacionAsociadta.Formula)
                                    .CopiarCaracteristicas(asociado);
                                nuevoConcepto.AddConceptoAsociado(nuevoConceptoAsociado);
                            }
                        }
                    }

                    // Other items that list this code among their associated items get that entry
                    // swapped for the new item, so their links point at the replacement. Only the
                    // first match per item is swapped. The new item is not in the list yet, so its
                    // own associations are not scanned.
                    foreach (var conceptoNuevo in nuevosConceptosTrabajador)
                    {
                        if (conceptoNuevo.ConceptosAsociados != null && conceptoNuevo.ConceptosAsociados.Count > 0)
                        {
                            var asoRemover = conceptoNuevo.ConceptosAsociados
                                .Where(x => x.ConceptoSalarialMaestro.Codigo == nuevoConcepto.ConceptoSalarialMaestro.Codigo)
                                .FirstOrDefault();
                            if (asoRemover != null)
                            {
                                conceptoNuevo.ConceptosAsociados.Remove(asoRemover);
                                conceptoNuevo.ConceptosAsociados.Add(nuevoConcepto);
                            }
                        }
                    }

                    // Appended at the end, then AnyadirConceptosEnEspecie gets the whole working
                    // list so it can add the in-kind items tied to this one.
                    nuevosConceptosTrabajador.Add(nuevoConcepto);
                    AnyadirConceptosEnEspecie(nuevoConcepto, nuevosConceptosTrabajador);
                }
            }

            return nuevosConceptosTrabajador;
        }

        /// <summary>
        /// Builds a fresh worker item from the first special variation with the given code, or
        /// returns null when there is none. Unlike the merge method, it applies no exclusion filter
        /// and does not touch the worker's item list.
        /// </summary>
        public ConceptoSalarialTrabajador ObtenerConceptoTrabajadorFromConceptosEspeciales(ConceptosNominaEnum conceptoNomina)
        {
            ConceptoSalarialTrabajador conceptoSalarialTrabajador = null;

            if (HasConceptosSalarialesEspeciales)
            {
                var variacionConcepto = ConceptosSalarialesEspeciales.Where(x => x.Concepto.Codigo == conceptoNomina.GetIntValue()).FirstOrDefault();

                if (variacionConcepto != null)
                {
                    conceptoSalarialTrabajador = TrabajadorFactory.CreateConceptoSalarialTrabajador(variacionConcepto.Concepto, variacionConcepto.Clave,
                                                                                                    variacionConcepto.Importe, variacionConcepto.ImporteReducido,
                                                                                                    variacionConcepto.Formula);
                }
            }

            return conceptoSalarialTrabajador;
        }


        /// <summary>
        /// Same lookup as ObtenerConceptoTrabajadorFromConceptosEspeciales, but it returns null
        /// unless the calculation also has a finiquito.
        /// </summary>
        public ConceptoSalarialTrabajador ObtenerConceptoTrabajadorFiniquitoFromConceptosEspeciales(ConceptosNominaEnum conceptoNomina)
        {
            ConceptoSalarialTrabajador conceptoSalarialTrabajador = null;

            if (HasConceptosSalarialesEspeciales && HasFiniquito)
            {
                var variacionConcepto = ConceptosSalarialesEspeciales.Where(x => x.Concepto.Codigo == conceptoNomina.GetIntValue()).FirstOrDefault();

                if (variacionConcepto != null)
                {
                    conceptoSalarialTrabajador = TrabajadorFactory.CreateConceptoSalarialTrabajador(variacionConcepto.Concepto, variacionConcepto.Clave,
                                                                                                    variacionConcepto.Importe, variacionConcepto.ImporteReducido,
                                                                                                    variacionConcepto.Formula);
                }
            }

            return conceptoSalarialTrabajador;
        }

        /// <summary>
        /// When a clave is given and an item with this code exists, that item's ClaveCalculo must
        /// match the clave, unless it is null or Formula; a mismatch throws. The master item is
        /// then added only if no item has this code. Every caller in this file omits the clave, so
        /// the check is skipped.
        /// </summary>
        private void BuscarYAnyadirConceptoSalarialPorVariacion(int codigo, ClaveCalculoConceptoSalarial? clave = null)
        {
            if (clave != null)
            {
                var concepto = ConceptosSalariales.FirstOrDefault(x => x.ConceptoSalarialMaestro.Codigo == codigo);
                if (concepto != null)
                {

                    if (concepto.ClaveCalculo != null && concepto.ClaveCalculo != ClaveCalculoConceptoSalarial.Formula)
                    {
                        if (concepto.ClaveCalculo != clave)
                        {
                            throw new InvalidOperationException(String.Format(
                                ResourceProviderFactory.TranslateLabel("NoUsarConceptoXClaveDiferente"),
                                concepto.ConceptoSalarialMaestro, clave));
                        }
                    }
                }
            }

            if (ConceptosSalariales.All(x => x.ConceptoSalarialMaestro.Codigo != codigo))
            {
                var conceptoSalarialExceso100 = ObtenerConceptoSalarialPorCodigo(codigo);
                AnyadirConceptoPorVariacion(conceptoSalarialExceso100);
            }
        }

        /// <summary>
        /// Codes are compared as strings via ToString, so 5 matches "5" but not "05". Returns null
        /// when no contribution matches.
        /// </summary>
        internal ConceptoAportacionEmpresa BuscarConceptoAportacion(int codigo)
        {
            return Nomina.AportacionesEmpresa.Where(x => x.Codigo == codigo.ToString()).FirstOrDefault();
        }

        #region Dias de Sancion
        /// <summary>
        /// A wrong variation type throws InvalidOperationException here, not
        /// NoSePuedeGenerarNominaException. The DiasSancion item is added only when the worker's
        /// file has TieneValorDiaSancion, but the variation is stored either way.
        /// </summary>
        internal void EstablecerDiasSancion(VariacionDiaYHora variacion)
        {
            if (!variacion.PerteneceAlCalculo(this))
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoUsarVariacionXNoPerteneceCalculoNomina"));

            if (variacion.Tipo != TipoDiaYHoraEnum.DiasSancion)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoAsignarDiasSancionXVariacionNoTipoCorrecto"));

            if (Ficha.DatosConceptosSalariales.TieneValorDiaSancion)
                BuscarYAnyadirConceptoSalarialPorVariacion((int)ConceptosNominaEnum.DiasSancion);

            VariacionDiasSancion = variacion;
        }
        #endregion

        #region Dias Asuntos Propios

        /// <summary>
        /// The AsuntosPropios item is always ensured before the variation is stored, so a stored
        /// variation always has its item.
        /// </summary>
        internal void WithDiasAsuntosPropios(VariacionDiaYHora variacion)
        {
            if (!variacion.PerteneceAlCalculo(this))
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoUsarVariacionXNoPerteneceCalculoNomina"));

            if (variacion.Tipo != TipoDiaYHoraEnum.DiasAsuntosPropios)
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoEstablecerDiasAsuntosPropiosXVariacionNoTipoCorrecto"));

            BuscarYAnyadirConceptoSalarialPorVariacion((int)ConceptosNominaEnum.AsuntosPropios);
            VariacionAsuntosPropios = variacion;
        }

        #endregion

        /// <summary>
        /// True only for a monthly calculation that also applies the part-time adjustment. Virtual,
        /// so derived calculations can override it.
        /// </summary>
        public virtual bool AplicaNormaAjusteA30Dias { get { return TipoCalculoNomina == TipoCalculoNominaEnum.Mensual && AplicaAjusteTiempoParcial; } }
    }
}
