/*
 * Holds the figures for one period of type TipoSituacionPeriodoEnum: a description, a day count
 * and several amounts (PrestacionEmpresa, IndemnizacionINSS, Garantia and four base amounts), an
 * optional initial date and a list of per-type amount lines. Every property is a plain get/set
 * with no validation, no derivation between fields and no change notification. The class is marked
 * to map from DatosCalculoPeriodosIT.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Nominas
{
    [MapFrom(typeof(DatosCalculoPeriodosIT))]
    public class DatosCalculoPeriodosITDto : BaseDto
    {
        private string descripcion;

	    /// <summary>
	    /// Decimal rather than integer, so a period can carry fractional days; nothing here rejects
	    /// zero or negative values.
	    /// </summary>
	    private decimal diasBaja;

	    private decimal prestacionEmpresa;

	    private decimal indemnizacionINSS;

	    private decimal garantia;

	    /// <summary>
	    /// BCCIncapacidadTemporal, BCPIncapacidadTemporal, BRDCC and BRDCP are each stored exactly
	    /// as assigned; none is computed from another here.
	    /// </summary>
	    private decimal bccIncapacidadTemporal;

	    private decimal bcpIncapacidadTemporal;

	    private decimal brdcc;

	    private decimal brdcp;

	    private TipoSituacionPeriodoEnum tipo;

        /// <summary>
        /// The class never creates this list, so it stays null until something assigns it; readers
        /// must check for null before iterating.
        /// </summary>
        private IList<DatosImportePrestacionGarantiaDto> importesPrestacionesGarantias;

        /// <summary>
        /// Nullable, so null means no initial date was given, unlike the other value fields, which
        /// default to zero.
        /// </summary>
        private DateTime? fechaBajaInicial;

        public string Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }

        public decimal DiasBaja
        {
            get { return diasBaja; }
            set { diasBaja = value; }
        }

        public decimal PrestacionEmpresa
        {
            get { return prestacionEmpresa; }
            set { prestacionEmpresa = value; }
        }

        public decimal IndemnizacionINSS
        {
            get { return indemnizacionINSS; }
            set { indemnizacionINSS = value; }
        }

        public decimal Garantia
        {
            get { return garantia; }
            set { garantia = value; }
        }

        public decimal BCCIncapacidadTemporal
        {
            get { return bccIncapacidadTemporal; }
            set { bccIncapacidadTemporal = value; }
        }

        public decimal BCPIncapacidadTemporal
        {
            get { return bcpIncapacidadTemporal; }
            set { bcpIncapacidadTemporal = value; }
        }

        public decimal BRDCC
        {
            get { return brdcc; }
            set { brdcc = value; }
        }

        public decimal BRDCP
        {
            get { return brdcp; }
            set { brdcp = value; }
        }

        public TipoSituacionPeriodoEnum Tipo
        {
            get { return tipo; }
            set { tipo = value; }
        }

        public IList<DatosImportePrestacionGarantiaDto> ImportesPrestacionesGarantias
        {
            get { return importesPrestacionesGarantias; }
            set { importesPrestacionesGarantias = value; }
        }
        public DateTime? FechaBajaInicial
        {
            get { return fechaBajaInicial; }
            set { fechaBajaInicial = value; }
        }
    }
}
