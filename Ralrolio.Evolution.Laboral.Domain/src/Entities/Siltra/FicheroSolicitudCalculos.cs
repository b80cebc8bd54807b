/*
 * Builds a calculation request (SolicitudCalculos) XML with one liquidacion per empresa whose
 * account code and regime yield a CtaCot. Unlike the draft request, every liquidacion takes its
 * period and type from the file itself and adds a presentation period one month after
 * PeriodoHasta. For L03 it also adds a control period from PeriodoDevengo. GenerarXML builds the
 * model once, with the authorisation key zero-padded to eight characters, and serializes it
 * through the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.SolicitudCalculos;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra
{
    public class FicheroSolicitudCalculos : FicheroSolicitud
    {
        #region Props

        private SolicitudCalculos SolicitudCalculos { get; set; }

        /// <summary>
        /// Only read for L03, where its month and year become the FechaControl of each liquidacion.
        /// </summary>
        public DateTime PeriodoDevengo { get; set; }

        public IList<EmpresaSolicitudCalculos> Empresas { get; set; }
        #endregion

        public FicheroSolicitudCalculos()
            : base()
        {
            PrefixFileName = ConstantesSiltra.prefixFileNameSolicitudCalculos;
            PrefixReferenciaExterna = ConstantesSiltra.prefixRefExtSolicitudCalculos;
        }

        #region Metodos CU05

        public FicheroSolicitudCalculos WithPeriodoDevengo(DateTime periodoDevengo)
        {
            this.PeriodoDevengo = periodoDevengo;
            return this;
        }

        public FicheroSolicitudCalculos WithEmpresas(IList<EmpresaSolicitudCalculos> empresas)
        {
            if (empresas == null)
            {
                throw new ArgumentNullException("empresas");
            }
            this.Empresas = empresas;
            return this;
        }

        public override string GenerarXML()
        {
            // Built only on the first call that has an Autorizado; later calls reuse the same
            // model.
            if (this.SolicitudCalculos == null)
            {
                GenerarSolicitudCalculos();
            }
            return base.Serializar<SolicitudCalculos>(SolicitudCalculos, "http://www.seg-social.es/creta/esquemas/V100/SolicitudCalculos");
        }

        private SolicitudCalculos GenerarSolicitudCalculos()
        {
            // Returns before building when there is no Autorizado, so GenerarXML serializes
            // nothing and returns the Xml already held.
            if (this.Autorizado == null)
            {
                return null;
            }
            SolicitudCalculos = new SolicitudCalculos();
            SolicitudCalculos.Autorizado = this.Autorizado.ClaveAutorizacion;
            // Zero-pads the key to eight characters, e.g. "987" becomes "00000987".
            while (SolicitudCalculos.Autorizado.Length < 8)
            {
                SolicitudCalculos.Autorizado = "0" + SolicitudCalculos.Autorizado;
            }

            SolicitudCalculos.ReferenciaExterna = this.ReferenciaExterna;
            IList<Liquidacion> liquidaciones = new List<Liquidacion>();
            // Empresas must be set through WithEmpresas or AddEmpresa before this runs; the loop
            // has no null guard.
            foreach (EmpresaSolicitudCalculos empresa in this.Empresas)
            {
                Liquidacion liquidacion = ObtenerLiquidacion(empresa);
                if (liquidacion != null)
                {
                    liquidaciones.Add(liquidacion);
                }
            }

            // With no usable empresa, Liquidacion is left unset instead of holding an empty array.
            if (liquidaciones.Count > 0)
            {
                SolicitudCalculos.Liquidacion = liquidaciones.Cast<Liquidacion>().ToArray();
            }
            return SolicitudCalculos;
        }

        #region Helper methods

        /// <summary>
        /// Obtiene una liquidacion cumplimentando el CCC en caso de que sea posible obtenerlo
        /// </summary>
        private Liquidacion ObtenerLiquidacion(EmpresaSolicitudCalculos empresa)
        {
            Liquidacion liquidacion = null;
            // The regime comes from the empresa's own Empresa through ObtenerRegimen; an empty CCC
            // or regime makes ctaCot null, so this empresa is skipped.
            var ctaCot = ObtenerCtaCot(empresa.CodigoCuentaCotizacion, empresa.Empresa.ObtenerRegimen());
            if (ctaCot != null)
            {
                liquidacion = new Liquidacion();
                liquidacion.Ccc = ctaCot;
                liquidacion.PeriodoDesde = new Periodo(this.PeriodoDesde.Month, this.PeriodoDesde.Year);
                liquidacion.PeriodoHasta = new Periodo(this.PeriodoHasta.Month, this.PeriodoHasta.Year);
                liquidacion.Tipo = this.Tipo.ToString();
                if (this.Tipo.Value == TipoLiquidacionEnum.L03)
                {
                    liquidacion.FechaControl = new Periodo(this.PeriodoDevengo.Month, this.PeriodoDevengo.Year);
                }

                // The presentation period is the month after PeriodoHasta; AddMonths rolls the
                // year, so a PeriodoHasta in December gives Periodo(1, next year).
                DateTime periodoCalculoDesde = this.PeriodoHasta.AddMonths(1);
                liquidacion.PeriodoPresentacion = new Periodo(periodoCalculoDesde.Month, periodoCalculoDesde.Year);

                // Only an explicit true writes the indicator; otherwise its Specified flag stays
                // false and the element is left out.
                if (empresa.IndicadorCalculosDesglosados == true)
                {
                    liquidacion.IndicadorCalculosDesglosados = IndicadorCalculosDesglosados.S;
                    liquidacion.IndicadorCalculosDesglosadosSpecified = true;
                }                
            }
            return liquidacion;
        }


        #endregion
        #endregion

        #region AddMethods

        /// <summary>
        /// Creates the list on first use and skips an empresa the list's Contains already finds.
        /// </summary>
        public FicheroSolicitudCalculos AddEmpresa(EmpresaSolicitudCalculos empresa)
        {
            if (empresa == null)
            {
                throw new ArgumentNullException("empresa");
            }
            if (this.Empresas == null)
            {
                this.Empresas = new List<EmpresaSolicitudCalculos>();
            }
            if (!this.Empresas.Contains(empresa))
            {
                this.Empresas.Add(empresa);
            }
            return this;
        }
        #endregion

    }
}
