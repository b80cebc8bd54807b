/*
 * Builds a confirmation request (SolicitudConfirmacion) XML with one liquidacion per empresa. Each
 * liquidacion carries its own account, period, type and settlement number, plus a control period
 * for L03. GenerarXML builds the model once when an Autorizado is set, zero-padding the
 * authorisation key to eight characters, and serializes it through the base class. Per-empresa
 * attributes are filled by the base RellenarLiquidacionAtributos overload that takes explicit
 * periods and type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.SolicitudConfirmacion;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra
{
    public class FicheroSolicitudConfirmacion : FicheroSolicitud
    {
        #region Props

        private SolicitudConfirmacion SolicitudConfirmacion { get; set; }

        public IList<EmpresaSolicitudConfirmacion> Empresas { get; set; }

        /// <summary>
        /// Sets both the S/N value and its Specified flag, so the element is written only when this
        /// is true.
        /// </summary>
        public bool SolicitudRecepcionRNTActive { get; set; }

        #endregion

        public FicheroSolicitudConfirmacion()
        {
            base.PrefixFileName = ConstantesSiltra.prefixFileNameSolicitudConfirmacion;
            base.PrefixReferenciaExterna = ConstantesSiltra.prefixRefExtSolicitudConfirmacion;
        }

        #region Metodos CU05

        public FicheroSolicitudConfirmacion WithEmpresas(IList<EmpresaSolicitudConfirmacion> empresas)
        {
            if (empresas == null)
            {
                throw new ArgumentNullException("empresas");
            }
            this.Empresas = empresas;
            return this;
        }

        public FicheroSolicitudConfirmacion WithSolicitudRecepcionRNT(bool solicitudRecepcionRNT)
        {
            this.SolicitudRecepcionRNTActive = solicitudRecepcionRNT;
            return this;
        }

        public override string GenerarXML()
        {
            // Built only on the first call that has an Autorizado; later calls serialize the same
            // model.
            if (SolicitudConfirmacion == null)
            {
                GenerarSolicitudConfirmacion();
            }

            return base.Serializar(SolicitudConfirmacion, "http://www.seg-social.es/creta/esquemas/V130/SolicitudConfirmacion");
        }

        private SolicitudConfirmacion GenerarSolicitudConfirmacion()
        {
            // Without an Autorizado no model is built and Serializar returns the Xml already held.
            if (this.Autorizado == null)
            {
                return null;
            }

            SolicitudConfirmacion = new SolicitudConfirmacion();
            SolicitudConfirmacion.Autorizado = this.Autorizado.ClaveAutorizacion;
            // Zero-pads the key to eight characters, e.g. "4567" becomes "00004567".
            while (SolicitudConfirmacion.Autorizado.Length < 8)
            {
                SolicitudConfirmacion.Autorizado = "0" + SolicitudConfirmacion.Autorizado;
            }
            SolicitudConfirmacion.ReferenciaExterna = this.ReferenciaExterna;
            IList<Liquidacion> liquidaciones = new List<Liquidacion>();
            // Empresas must be set before this runs; the loop has no null guard.
            foreach (EmpresaSolicitudConfirmacion empresa in this.Empresas)
            {
                Liquidacion liquidacion = ObtenerLiquidacion(empresa);
                // ObtenerLiquidacion always returns an object, so every empresa adds an entry.
                if (liquidacion != null)
                {
                    liquidaciones.Add(liquidacion);
                }
            }

            // With an empty Empresas, Liquidacion stays unset.
            if (liquidaciones.Count > 0)
            {
                SolicitudConfirmacion.Liquidacion = liquidaciones.Cast<Liquidacion>().ToArray();
            }

            return SolicitudConfirmacion;
        }

        #region Helper methods

        private Liquidacion ObtenerLiquidacion(EmpresaSolicitudConfirmacion empresa)
        {
            // An empresa with an empty CCC or Regimen still yields a liquidacion: Ccc, periods and
            // type stay unset while the number and RNT flag below are filled. A CCC shorter than
            // 11 characters throws inside ObtenerCtaCot.
            Liquidacion liquidacion = this.RellenarLiquidacionAtributos(new Liquidacion(), ObtenerCtaCot(empresa.CCC, empresa.Regimen), empresa.PeriodoDesde, empresa.PeriodoHasta, empresa.Tipo);
            liquidacion.SolicitudRecepcionRNT = this.SolicitudRecepcionRNTActive ? SolicitudRecepcionRNT.S : SolicitudRecepcionRNT.N;
            liquidacion.SolicitudRecepcionRNTSpecified = this.SolicitudRecepcionRNTActive;
            liquidacion.NumeroLiquidacion = empresa.NumeroLiquidacion;
            // The empresa's own type, not the file's Tipo, decides whether FechaControl is
            // written, and only its month and year are kept.
            if (empresa.Tipo.Value == TipoLiquidacionEnum.L03)
            {
                liquidacion.FechaControl = new Periodo(empresa.FechaControl.Month, empresa.FechaControl.Year);
            }
            return liquidacion;
        }

        #endregion
        #endregion

        #region AddMethods

        /// <summary>
        /// Creates the list on first use and skips an empresa the list's Contains already finds.
        /// </summary>
        public FicheroSolicitudConfirmacion AddEmpresa(EmpresaSolicitudConfirmacion empresa)
        {
            if (empresa == null)
            {
                throw new ArgumentNullException("empresa");
            }
            if (this.Empresas == null)
            {
                this.Empresas = new List<EmpresaSolicitudConfirmacion>();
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
