/*
 * Builds request files whose content is an XML document. It holds the period range, settlement
 * type and external reference a request is built from, plus the helpers subclasses use to build
 * and serialize it. A caller sets values through the fluent With methods, then calls GenerarXML;
 * each subclass builds an object model and hands it to Serializar, whose result is also kept in
 * Xml. The CtaCot helpers split an account code into a two-character province and a nine-character
 * number, taken either from a given string or from the company's main centre configuration.
 * ObtenerLiquidacionItems also writes to PeriodoDesde and PeriodoHasta, so the file's period state
 * can change while a request is being built.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Interfaces;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra
{
    public abstract class FicheroSolicitud : FicheroSiltra
    {
        private const int MinRefExt = 1000000;
        private const int MaxRefExt = 9999999;

        #region FiedsAndProps

        /// <summary>
        /// Both prefixes are set by each subclass constructor to constants of that request type.
        /// </summary>
        protected string PrefixFileName { get; set; }

        protected string PrefixReferenciaExterna { get; set; }

        /// <summary>
        /// Only month and year reach the XML: RellenarLiquidacionAtributos and
        /// ObtenerLiquidacionItems turn these dates into Periodo(month, year), so the day is
        /// dropped.
        /// </summary>
        public DateTime PeriodoDesde { get; set; }

        public DateTime PeriodoHasta { get; set; }

        /// <summary>
        /// Must be set before XML is built, because its ToString() and Value are read without a
        /// null check when liquidaciones are filled.
        /// </summary>
        public TipoLiquidacion Tipo { get; set; }

        public DateTime FechaGeneracion { get; set; }

        private string referenciaExterna;
        /// <summary>
        /// Copied as it is into the ReferenciaExterna of each generated request root.
        /// </summary>
        public string ReferenciaExterna
        {
            get
            {
                return referenciaExterna;
            }
            set
            {
                referenciaExterna = value;
            }
        }
        #endregion

        #region ctor
        /// <summary>
        /// Every request file reads its subfolder from the same configuration key, whichever
        /// subclass is created.
        /// </summary>
        protected internal FicheroSolicitud()
        {
            SubCarpeta = ConfigManager.GetValue("Siltra_Subcarpeta_Ficheros_Solicitud");
        }
        #endregion

        #region Metodos CU05
        /// <summary>
        /// The subclasses build their request model on the first call only and serialize that same
        /// model afterwards, so later changes to the file do not show up in later calls.
        /// </summary>
        public abstract string GenerarXML();

        /// <summary>
        /// Fluent setters return the file as dynamic, so a chain goes on with the setters of the
        /// concrete file type.
        /// </summary>
        public dynamic WithPeriodoDesde(DateTime periodoDesde)
        {
            this.PeriodoDesde = periodoDesde;
            return this;
        }

        public dynamic WithPeriodoHasta(DateTime periodoHasta)
        {
            this.PeriodoHasta = periodoHasta;
            return this;
        }

        /// <summary>
        /// Wraps the enum in a new TipoLiquidacion; being virtual, a subclass can change how the
        /// type is set.
        /// </summary>
        public virtual dynamic WithTipoLiquidacion(TipoLiquidacionEnum tipo)
        {
            this.Tipo = new TipoLiquidacion(tipo);
            return this;
        }

        /// <summary>
        /// Unlike the enum overload, this takes an existing TipoLiquidacion instance and rejects
        /// null.
        /// </summary>
        public dynamic WithTipoLiquidacion(TipoLiquidacion tipo)
        {
            if (tipo == null)
            {
                throw new ArgumentNullException("tipo");
            }
            this.Tipo = tipo;
            return this;
        }
        #endregion

        #region Helper methods
        /// <summary>
        /// With a null value nothing is serialized and the Xml value already held is returned
        /// unchanged, which is what GenerarXML yields when no Autorizado is set. The serializer
        /// takes xmlNS as default namespace and the text is written with this file's Encoding.
        /// </summary>
        protected string Serializar<T>(T value, string xmlNS)
        {
            if (value != null)
            {
                using (var sww = new StringWriterWithEncoding(this.Encoding))
                {
                    var serializer = new XmlSerializer(typeof(T), xmlNS);
                    serializer.Serialize(sww, value);
                    // The result is stored in Xml as well as returned, so the last generated
                    // document stays on the file.
                    Xml = sww.ToString();

                    // Eliminando los xmlns:xsd que provienen de la serialización
                    Xml = Xml.Replace(ConstantesSiltra.xmlnsXsdRemove, String.Empty);
                }
            }
            return Xml;
        }

        /// <summary>
        /// Obtiene la CuentaCotizacion (sin información del periodo) a partir de la Cuenta cotizacion y el regimen
        /// </summary>
        /// <param name="ccc">String CCC</param>
        /// <param name="regimen">String del regimen</param>
        protected static CtaCot ObtenerCtaCot(string ccc, string regimen)
        {
            CtaCot cuentaCotizacion = null;

            // Returns null when either argument is null or empty, which callers use to skip an
            // empresa; otherwise ccc needs at least 11 characters or Substring throws. Example:
            // "281234567890" gives province "28" and number "123456789", and anything after the
            // eleventh character is ignored.
            if (!string.IsNullOrEmpty(ccc) && !string.IsNullOrEmpty(regimen))
            {
                string cccProvincia = ccc.Substring(0, 2);
                string cccNumero = ccc.Substring(2, 9);
                cuentaCotizacion = new CtaCot().WithRegimen(regimen).WithProvincia(cccProvincia).WithNumero(cccNumero);
            }
            return cuentaCotizacion;
        }

        /// <summary>
        /// Obtiene la CuentaCotizacion (sin información del periodo) a partir de la cuenta cotizacion general de la empresa y el regimen
        /// </summary>
        /// <param name="empresa">Empresa con la configuracion de seguridad social para generar la respuesta</param>
        /// <exception cref="ArgumentNullException">El parámetro empresa es nulo</exception>
        /// <exception cref="ApplicationException">La empresa del parámetro empresa no tiene configurado correctamente el regimen o la cuenta cotizacion.</exception>
        protected static CtaCot ObtenerCtaCot(EmpresaLaboral empresa, DateTime fechaInicio, DateTime fechaHasta)
        {
            CtaCot cuentaCotizacion = null;

            // Every link from the company to its main centre's social security configuration,
            // regime code and account list must be present and non-empty; any gap goes to the
            // exception branch, so this overload never returns null.
            if (   empresa != null && 
                   empresa.MainCentro != null && 
                   empresa.MainCentro.ConfiguracionSeguridadSocial != null &&
                   empresa.MainCentro.ConfiguracionSeguridadSocial.RegimenLaboral != null && 
                   !string.IsNullOrEmpty(empresa.MainCentro.ConfiguracionSeguridadSocial.RegimenLaboral.CodigoSeguridadSocial) &&
                   empresa.MainCentro.ConfiguracionSeguridadSocial.CuentasCotizacion != null && 
                   empresa.MainCentro.ConfiguracionSeguridadSocial.CuentasCotizacion.Count > 0)
            {
                // Asks the configuration for the general-type account code for the given date
                // range.
                string ccc = empresa.MainCentro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General, fechaInicio, fechaHasta, false);
                // Same 11-character requirement as the string overload, checked before splitting
                // so a short code fails with the configuration error rather than inside Substring.
                if (!string.IsNullOrEmpty(ccc) && ccc.Length >= 11)
                {
                    string regimen = empresa.MainCentro.ConfiguracionSeguridadSocial.RegimenLaboral.CodigoSeguridadSocial;
                    string cccProvincia = ccc.Substring(0, 2);
                    string cccNumero = ccc.Substring(2, 9);
                    cuentaCotizacion = new CtaCot().WithRegimen(regimen).WithProvincia(cccProvincia).WithNumero(cccNumero);
                }
                else
                {
                    // The company name is used in the message only when it can be reached;
                    // otherwise an ArgumentNullException for empresa is thrown, even when empresa
                    // itself is not null.
                    if (empresa != null && empresa.Empresa != null && empresa.Empresa.NombreEmpresa != null)
                    {
                        throw new ApplicationException("La empresa '" + empresa.Empresa.NombreEmpresa + "' no tiene configurado correctamente el regimen o el código de cuenta de cotización");
                    }
                    else
                    {
                        throw new ArgumentNullException("empresa");
                    }
                }
            }
            else
            {
                // Same choice of exception as above, here for a missing configuration, regime or
                // empty account list.
                if (empresa != null && empresa.Empresa != null && empresa.Empresa.NombreEmpresa != null)
                {
                    throw new ApplicationException("La empresa '" + empresa.Empresa.NombreEmpresa + "' no tiene configurado correctamente el regimen o el código de cuenta de cotización");
                }
                else
                {
                    throw new ArgumentNullException("empresa");
                }
            }
            // Only reached with cuentaCotizacion assigned, since both other paths throw.
            return cuentaCotizacion;
        }

        /// <summary>
        /// With a null ctaCot the liquidacion comes back untouched, so Ccc, periods and type keep
        /// whatever the caller put in. Otherwise they are filled from this file's period and type;
        /// e.g. a PeriodoDesde on any day of March becomes Periodo(3, that year).
        /// </summary>
        protected T RellenarLiquidacionAtributos<T>(T liquidacion, CtaCot ctaCot)
            where T : ILiquidacionAtributos
        {
            if (ctaCot != null)
            {
                liquidacion.Ccc = ctaCot;
                liquidacion.PeriodoDesde = new Periodo(this.PeriodoDesde.Month, this.PeriodoDesde.Year);
                liquidacion.PeriodoHasta = new Periodo(this.PeriodoHasta.Month, this.PeriodoHasta.Year);
                liquidacion.Tipo = this.Tipo.ToString();
            }
            return liquidacion;
        }

        /// <summary>
        /// Same as the overload above, but periods and type come from the arguments so each empresa
        /// can carry its own; a null tipo with a non-null ctaCot throws at ToString().
        /// </summary>
        protected T RellenarLiquidacionAtributos<T>(T liquidacion, CtaCot ctaCot, DateTime periodoDesde, DateTime periodoHasta, TipoLiquidacion tipo)
            where T : ILiquidacionAtributos
        {
            if (ctaCot != null)
            {
                liquidacion.Ccc = ctaCot;
                liquidacion.PeriodoDesde = new Periodo(periodoDesde.Month, periodoDesde.Year);
                liquidacion.PeriodoHasta = new Periodo(periodoHasta.Month, periodoHasta.Year);
                liquidacion.Tipo = tipo.ToString();
            }
            return liquidacion;
        }

        /// <summary>
        /// Returns a new list on each call, so callers can append further element names. Its three
        /// names follow the order of the first three values from ObtenerLiquidacionItems, and the
        /// two lists must stay aligned index by index once set on ItemsElementName and Items.
        /// </summary>
        protected static IList<ItemsChoiceType> ObtenerLiquidacionItemsElementName()
        {
            List<ItemsChoiceType> itemsElementName = new List<ItemsChoiceType>();
            itemsElementName.Add(ItemsChoiceType.PeriodoDesde);
            itemsElementName.Add(ItemsChoiceType.PeriodoHasta);
            itemsElementName.Add(ItemsChoiceType.Tipo);
            return itemsElementName;
        }

        /// <summary>
        /// Builds the choice item values in the order PeriodoDesde, PeriodoHasta, Tipo, then an
        /// optional FechaControl and a copy of rectificacionFueraPlazo. Callers that pass either of
        /// these last two must add the matching element names themselves.
        /// </summary>
        protected IList<Object> ObtenerLiquidacionItems(TipoLiquidacionEnum tipo, DateTime? fechaDesde = null, DateTime? fechaHasta = null, DateTime? fechaControl = null, RectificacionFueraPlazo rectificacionFueraPlazo = null)
        {
            IList<Object> items = new List<Object>();
            // For L90 only fechaDesde counts, and both ends become that date; e.g. any day in May
            // gives Periodo(5, year) twice. These assignments change the file's own properties,
            // which later calls and RellenarLiquidacionAtributos then read.
            if (tipo == TipoLiquidacionEnum.L90 && fechaDesde.HasValue)
            {
                PeriodoDesde = fechaDesde.Value;
                PeriodoHasta = fechaDesde.Value;
            }

            // The file's period is replaced only when both dates are given; with either one
            // missing, the periods already on the file are used.
            if (tipo == TipoLiquidacionEnum.L03 || tipo == TipoLiquidacionEnum.L01)
            {
                //tipo L03 y L01 usan fechaDesde y fechaHasta
                if (fechaDesde.HasValue && fechaHasta.HasValue)
                {
                    PeriodoDesde = fechaDesde.Value;
                    PeriodoHasta = fechaHasta.Value;
                }
            }
            // Read after the overrides above, so other types use whatever period is already on the
            // file.
            items.Add(new Periodo(PeriodoDesde.Month, PeriodoDesde.Year));
            items.Add(new Periodo(PeriodoHasta.Month, PeriodoHasta.Year));
            // The type is written as the enum member name.
            items.Add(tipo.ToString());
            if (tipo == TipoLiquidacionEnum.L03 && fechaControl != null)
            {
                items.Add(new Periodo(fechaControl.Value));
            }
            if (rectificacionFueraPlazo != null)
            {
                // A new object copying only NumeroLiquidacion and MotivoRectificacion, so no other
                // member of the argument reaches the XML.
                items.Add(new RectificacionFueraPlazo()
                {
                    NumeroLiquidacion = rectificacionFueraPlazo.NumeroLiquidacion,
                    MotivoRectificacion = rectificacionFueraPlazo.MotivoRectificacion
                });
            }

            return items;
        }
        #endregion
    }
}
