/*
 * Builds a draft request (SolicitudBorrador) XML with one liquidacion per empresa that has both an
 * account code and a regime. Companies come in through WithEmpresas or AddEmpresa and options
 * through the With methods; GenerarXML then assembles the model once, pads the authorisation key
 * and serializes it through the base class. Each liquidacion's period, type and the extra L01 or
 * L03 item are written as choice items built with the base helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.SolicitudBorrador;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra
{
    public class FicheroSolicitudBorrador : FicheroSolicitud
    {

        #region Props

        /// <summary>
        /// Built on the first GenerarXML call that finds an Autorizado, and reused afterwards.
        /// </summary>
        private SolicitudBorrador SolicitudBorrador { get; set; }

        public IList<EmpresaSolicitudBorrador> Empresas { get; set; }

        /// <summary>
        /// Sets both the S/N value and its Specified flag, so the element is written only when this
        /// is true.
        /// </summary>
        public bool SolicitudRecepcionRNTActive { get; set; }

        #endregion

        protected internal FicheroSolicitudBorrador()
        {
            base.PrefixFileName = ConstantesSiltra.prefixFileNameSolicitudBorrador;
            base.PrefixReferenciaExterna = ConstantesSiltra.prefixRefExtSolicitudBorrador;
        }

        #region Metodos CU05

        public FicheroSolicitudBorrador WithEmpresas(IList<EmpresaSolicitudBorrador> empresas)
        {
            if (empresas == null)
            {
                throw new ArgumentNullException("empresas");
            }
            this.Empresas = empresas;
            return this;
        }

        /// <summary>
        /// Only affects empresas already on the file, so call it after WithEmpresas or AddEmpresa;
        /// empresas added later keep their own value.
        /// </summary>
        public FicheroSolicitudBorrador WithAceptarBasesMesAnterior(bool aceptarBasesMesAnterior)
        {
            if (this.Empresas != null)
            {
                foreach (EmpresaSolicitudBorrador empresa in this.Empresas)
                {
                    empresa.WithAceptarBasesAnteriores(aceptarBasesMesAnterior);
                }
            }
            return this;
        }

        public FicheroSolicitudBorrador WithSolicitudRecepcionRNT(bool solicitudRecepcionRNT)
        {
            this.SolicitudRecepcionRNTActive = solicitudRecepcionRNT;
            return this;
        }

        public override string GenerarXML()
        {
            // Once non-null, the model is serialized again as it is, even if empresas or options
            // have changed since.
            if (this.SolicitudBorrador == null)
            {
                GenerarSolicitudBorrador();
            }

            return base.Serializar(SolicitudBorrador, "http://www.seg-social.es/creta/esquemas/V120/SolicitudBorrador");
        }

        private SolicitudBorrador GenerarSolicitudBorrador()
        {
            // Without an Autorizado no model is built, SolicitudBorrador stays null and Serializar
            // returns the Xml already held.
            if (this.Autorizado == null)
            {
                return null;
            }

            SolicitudBorrador = new SolicitudBorrador();
            SolicitudBorrador.Autorizado = this.Autorizado.ClaveAutorizacion;
            // Left-pads the authorisation key with zeros to eight characters, e.g. "12345" becomes
            // "00012345"; longer keys are kept as they are.
            while (this.SolicitudBorrador.Autorizado.Length < 8)
            {
                this.SolicitudBorrador.Autorizado = "0" + this.SolicitudBorrador.Autorizado;
            }

            SolicitudBorrador.ReferenciaExterna = this.ReferenciaExterna;

            IList<Liquidacion> liquidaciones = new List<Liquidacion>();
            // A null Empresas gives an empty Liquidacion array rather than an error.
            if (this.Empresas != null)
            {
                foreach (EmpresaSolicitudBorrador empresa in this.Empresas)
                {
                    // Empresas without a CCC or regime yield null and are left out.
                    Liquidacion liquidacion = ObtenerLiquidacion(empresa);
                    if (liquidacion != null)
                    {
                        liquidaciones.Add(liquidacion);
                    }
                }
            }
            SolicitudBorrador.Liquidacion = liquidaciones.Cast<Liquidacion>().ToArray();
            return this.SolicitudBorrador;
        }

        #region Helper methods

        private Liquidacion ObtenerLiquidacion(EmpresaSolicitudBorrador empresa)
        {
            Liquidacion liquidacion = null;
            var ctaCot = ObtenerCtaCot(empresa.CodigoCuentaCotizacion, empresa.Regimen);
            if (ctaCot != null)
            {
                liquidacion = new Liquidacion();
                liquidacion.Ccc = ctaCot;
                liquidacion.SolicitudRecepcionRNT = this.SolicitudRecepcionRNTActive ? SolicitudRecepcionRNT.S : SolicitudRecepcionRNT.N;
                // XmlSerializer writes SolicitudRecepcionRNT only when its Specified flag is true,
                // so the N value is never emitted.
                liquidacion.SolicitudRecepcionRNTSpecified = this.SolicitudRecepcionRNTActive;

                var liquidacionItemsElementName = ObtenerLiquidacionItemsElementName();
                // Passes the empresa's own dates, which for L90, or for L01 and L03 when both are
                // present, overwrite the file's PeriodoDesde and PeriodoHasta before the items are
                // built.
                var liquidacionItems = ObtenerLiquidacionItems(this.Tipo.Value, empresa.PeriodoDesde, empresa.PeriodoHasta);

                if (this.Tipo.Value == TipoLiquidacionEnum.L01)
                {
                    // The AceptarBasesAnteriores item is added only when the empresa accepts;
                    // nothing is written for false.
                    if (empresa.AceptarBasesAnteriores)
                    {
                        liquidacionItemsElementName.Add(ItemsChoiceType.AceptarBasesAnteriores);
                        liquidacionItems.Add(AceptarBasesAnteriores.S);
                    }
                }
                if (this.Tipo.Value == TipoLiquidacionEnum.L03)
                {
                    // Name and value are appended together so ItemsElementName and Items keep
                    // matching positions.
                    liquidacionItemsElementName.Add(ItemsChoiceType.FechaControl);
                    liquidacionItems.Add(empresa.FechaControl);
                }

                liquidacion.ItemsElementName = liquidacionItemsElementName.ToArray();
                liquidacion.Items = liquidacionItems.ToArray();
            }
            return liquidacion;
        }

        #endregion
        #endregion

        #region AddMethods

        /// <summary>
        /// Creates the list on first use and skips an empresa the list's Contains already finds.
        /// </summary>
        public FicheroSolicitudBorrador AddEmpresa(EmpresaSolicitudBorrador empresa)
        {
            if (empresa == null)
            {
                throw new ArgumentNullException("empresa");
            }
            if (this.Empresas == null)
            {
                this.Empresas = new List<EmpresaSolicitudBorrador>();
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
