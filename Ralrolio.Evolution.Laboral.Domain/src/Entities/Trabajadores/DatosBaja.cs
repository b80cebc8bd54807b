using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    /// <summary>
    /// Catalogue entry for the company-certificate termination cause; Codigo is copied from the
    /// enum's value so both stay in step when built through the parameterised constructor.
    /// </summary>
    public class TipoCausaBajaCertEmpresa : Entity
    {
        protected internal TipoCausaBajaCertEmpresa() { }

        protected internal TipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum TipoCausaBajaCertEmpresa)
        {
            Value = TipoCausaBajaCertEmpresa;
            // Codigo is fixed here at construction; setting Value later through the property does
            // not refresh it.
            Codigo = TipoCausaBajaCertEmpresa.GetValue<int>();
        }

        public int Codigo { get; set; }
        public TipoCausaBajaCertEmpresaEnum Value { get; set; }

        public override string ToString()
        {
            // Shown as "Codigo - Value", e.g. code 3 with value X gives "3 - X".
            return string.Format("{0} - {1}", Codigo, Value); ;
        }
    }

    /// <summary>
    /// Catalogue entry for the kind of working-time reduction; Value is nullable, so an instance
    /// may carry no type at all.
    /// </summary>
    public class TipoReduccionJornada : Entity
    {
        protected internal TipoReduccionJornada() { }

        protected internal TipoReduccionJornada(TipoReduccionJornadaEnum TipoReduccionJornada)
        {
            Value = TipoReduccionJornada;
        }

        public TipoReduccionJornadaEnum? Value { get; set; } 
        public override string ToString()
        {
            // With Value null this yields an empty string, because ToString on an empty nullable
            // returns "".
            return Value.ToString();
        }
    }

    /// <summary>
    /// Catalogue entry for the CENDAR termination cause; Codigo is taken from the enum's value when
    /// built from the enum.
    /// </summary>
    public class TipoCausaBajaCendar : Entity
    {
        protected internal TipoCausaBajaCendar() { }

        protected internal TipoCausaBajaCendar(TipoCausaBajaCendarEnum TipoCausaBajaCendar)
        {
            Value = TipoCausaBajaCendar;
            // Like the certificate cause, Codigo is not kept in sync if Value is changed
            // afterwards.
            Codigo = TipoCausaBajaCendar.GetValue<int>();
        }

        public TipoCausaBajaCendarEnum Value { get; set; }
        public int Codigo { get; set; }

        public override string ToString()
        {
            // Formatted without spaces around the dash, e.g. "5-X", unlike the other catalogue
            // types.
            return Codigo.ToString() + "-" + Value.ToString();
        }
    }

    public class TipoRelacionLaboralCaracterEspecial : Entity
    {
        protected internal TipoRelacionLaboralCaracterEspecial() { }

        /// <summary>
        /// Here the code is passed in as a string instead of being derived from the enum, so
        /// callers must supply a matching pair.
        /// </summary>
        protected internal TipoRelacionLaboralCaracterEspecial(string codigo, TipoRelacionLaboralCaracterEspecialEnum TipoRelacionLaboralCaracterEspecial)
        {
            Codigo = codigo;
            Value = TipoRelacionLaboralCaracterEspecial;
        }

        public string Codigo { get; set; }
        public TipoRelacionLaboralCaracterEspecialEnum Value { get; set; }

        public override string ToString()
        {
            return string.Format("{0} - {1}", Codigo, Value);
        }
    }

    /// <summary>
    /// Termination data for an employee: notice-period shortfalls, official cause codes, settlement
    /// options and severance parameters.
    /// </summary>
    public class DatosBaja : Entity
    {
        /// <summary>
        /// Constructor protegido exigido por NHibernate
        /// </summary>
        protected internal DatosBaja()
        { }

        public string Causa { get; set; }
        public bool EsEmpresaFaltaPreaviso { get; set; }
        public bool EsTrabajadorFaltaPreaviso { get; set; }
        public decimal? ImporteFaltaPreaviso { get; set; }

        [Clonable]
        public virtual TipoCausaBajaCendar CodigoCENDAR { get; set; }
        [Clonable]
        public virtual TipoCausaBajaCertEmpresa CodigoBajaCertificadoEmpresa { get; set; }
        public bool NoCalcularVacacionesNoDisfrutadas { get; set; }
        public bool CalcularVacacionesPtesEjercicioAnterior { get; set; }
        public bool BloquearCalculoFiniquito { get; set; }
        public bool CalcularFiniquitoDeFechaBaja { get; set; }
        public bool ImprimirFiniquitosEnReciboSeparado { get; set; }
        public bool ImprimirCartaDeFiniquitos { get; set; }
        public bool IncluirNominaEnCartaFiniquito { get; set; }

        #region INDEMNIZACION POR CIRCUNSTANCIAS PERSONALES
        public FechasCalculoParaIndemnizacion? FechaCalculoParaIndemnizacion { get; set; } //Fecha calculo indnen circunst. pers.
        public int? ImporteMaximoIndemnizacion { get; set; } //Importe máximo indnen circunst. pers.
        public FormasCalculoIndemnizacion? FormaCalculoIndemnizacion { get; set; }
        public decimal? PorcentajePorAnyoTrabajado { get; set; } // %
        public int? NumDiasPorAnyo { get; set; } // días por año
        public DiasPorAnyo? SelDiasPorAnyo { get; set; } // listados fijos (habitual, disciplinario, causas objetivas, …)
        /// <summary>
        /// Fills the days-per-year and maximum from the selected preset. Nothing changes when
        /// SelDiasPorAnyo is null, so manually entered values survive.
        /// </summary>
        public void SetNumDiasPorAnyoNumMaxMens()
        {
            if (SelDiasPorAnyo.HasValue)
            {
                switch (SelDiasPorAnyo)
                {
                    // no de la lista, se ponen los que tenga
                    case DiasPorAnyo.EscogerDiasPorAnyo:
                        // The free-choice option keeps the values the user entered by hand,
                        // using zero only where none was entered.
                        NumDiasPorAnyo = NumDiasPorAnyo ?? 0;
                        ImporteMaximoIndemnizacion = ImporteMaximoIndemnizacion ?? 0;
                        break;
                    // Despido improcedente (45 días por año / máximo 24 meses)
                    case DiasPorAnyo.DespidoImprocedente:
                        NumDiasPorAnyo = 45;
                        // The maximum is stored as a number of monthly payments, not a money
                        // amount, despite the property name: 24 here means 24 months.
                        ImporteMaximoIndemnizacion = 24;
                        break;
                    // Extinción causas técnologicas, fuerza mayor (20 días por año / máximo 12 meses)
                    case DiasPorAnyo.DespidoCausasTecnologicasFuerzaMayor:
                        NumDiasPorAnyo = 20;
                        ImporteMaximoIndemnizacion = 12;
                        break;
                    // Final de contrato de fijo a obra (sin máximo)
                    case DiasPorAnyo.FinContratoFijoObra:
                        // NumDiasPorAnyo is deliberately left untouched, so whatever value was
                        // already there remains in use.
                        ImporteMaximoIndemnizacion = null;
                        break;
                    // Final de contrato temporal en empresas de reinserción (12 días por año / sin máximo)
                    case DiasPorAnyo.FinContratoTemporalEmpresasReinsercion:
                        NumDiasPorAnyo = 12;
                        ImporteMaximoIndemnizacion = null;
                        break;
                    // Despido improcedente en empresas de fomento de empleo (33 días por año / máximo 24 meses)
                    case DiasPorAnyo.DespidoImprocedenteFomentoEmpleo:
                        NumDiasPorAnyo = 33;
                        ImporteMaximoIndemnizacion = 24;
                        break;
                    // Final de contrato temporal de duración determinada (12 días por año / sin máximo)
                    case DiasPorAnyo.FinContratoDuracionDeterminada:
                        NumDiasPorAnyo = 12;
                        ImporteMaximoIndemnizacion = null;
                        break;
                    // Modificación sustancial de condiciones de trabajo (20 días por año / máximo 9 meses)
                    case DiasPorAnyo.ModificacionSustancialCondicionesTrabajo:
                        NumDiasPorAnyo = 20;
                        ImporteMaximoIndemnizacion = 9;
                        break;
                    // Jubilación del empresario con despido (30 días por año / máximo 1 mensualidad)
                    case DiasPorAnyo.JubilacionEmpresario30Dias:
                        NumDiasPorAnyo = 30;
                        ImporteMaximoIndemnizacion = 1;
                        break;
                    // An enum value with no preset clears both fields instead of keeping stale
                    // figures.
                    default:
                        NumDiasPorAnyo = null;
                        ImporteMaximoIndemnizacion = null;
                        break;
                }
            }
        }
        #endregion

        #region FINIQUITO
        public virtual DatosFiniquito DatosFiniquito { get; set; }
        #endregion
    }
}
