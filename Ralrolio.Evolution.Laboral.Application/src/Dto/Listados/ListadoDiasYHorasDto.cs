/*
 * Holds one row of a days-and-hours listing: a worker's day and hour counts for one period, or a
 * sum of such rows. The payroll constructor copies the figures from a DatosCalculoNomina. It then
 * walks that object's variations and adds overtime-type hours by concept code and real-workday
 * days on top of the copied values. The list constructor sums many rows into one subtotal or
 * total, and uses the literal Periodo "Total" to decide which rows to include. The parameterless
 * constructor leaves every number at zero and every string null, for callers that fill the
 * properties through setters.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class ListadoDiasYHorasDto : BaseDto
    { 
        #region Constructores

        public ListadoDiasYHorasDto()
        {

        }

        /// <summary>
        /// Builds a row from a payroll calculation. HorasPresenciales and DiasJornadasReales are
        /// not copied here, so they start at zero and grow only from the variation loop below.
        /// </summary>
        public ListadoDiasYHorasDto(DatosCalculoNomina datosCalculoNomina)
        {
            NombreEmpresa = datosCalculoNomina.NombreEmpresa;
            NombreCentro = datosCalculoNomina.NombreCentro;
            NombreTrabajador = datosCalculoNomina.NombreTrabajador;
            // Periodo becomes a two-digit month, a hyphen and a four-digit year taken from
            // FechaInicio, so a start in March gives "03-" followed by the year; the list
            // constructor's "Total" filter never matches this form.
            Periodo = datosCalculoNomina.FechaInicio.ToString("MM-yyyy");

            DiasAlta = datosCalculoNomina.DiasAlta;
            DiasCotizados = datosCalculoNomina.DiasCotizados;
            DiasCotizadosAlta = datosCalculoNomina.DiasCotizadosAlta;
            DiasDevengados = datosCalculoNomina.DiasDevengados;
            DiasMes = datosCalculoNomina.DiasMes;
            NumSemanas = datosCalculoNomina.NumSemanas;
            DiasLunesAViernes = datosCalculoNomina.DiasLunesAViernes;
            DiasLunesASabado = datosCalculoNomina.DiasLunesASabado;
            DiasFestivos = datosCalculoNomina.DiasFestivos;
            NumDomingos = datosCalculoNomina.NumDomingos;
            DiasSancion = datosCalculoNomina.DiasSancion;
            DiasAbsentismo = datosCalculoNomina.DiasAbsentismo;
            DiasHuelga = datosCalculoNomina.DiasHuelga;
            DiasVacaciones = datosCalculoNomina.DiasVacaciones;
            DiasAsuntosPropios = datosCalculoNomina.DiasAsuntosPropios;
            DiasEreTotal = datosCalculoNomina.DiasEreTotal;
            DiasEreParcial = datosCalculoNomina.DiasEreParcial;
            DiasPermisoNoRetribuido = datosCalculoNomina.DiasPermisoNoRetribuido;
            DiasPermisoRetribuido = datosCalculoNomina.DiasPermisoRetribuido;

            HorasDevengadas = datosCalculoNomina.HorasDevengadas;
            HorasCotizadas = datosCalculoNomina.HorasCotizadas;
            // HorasNocturnas is filled from the source's HorasNoturnas property, the only pair in
            // this block whose names differ.
            HorasNocturnas = datosCalculoNomina.HorasNoturnas;
            // The four overtime fields are seeded from the calculation here, and the loop below
            // adds variation units on top. For example, HorasExtraTipo1 of 4 plus a code-16
            // variation of 2.5 units gives 6.5.
            HorasExtraTipo1 = datosCalculoNomina.HorasExtraTipo1;
            HorasExtraTipo2 = datosCalculoNomina.HorasExtraTipo2;
            HorasExtraEstructuralesTipo1 = datosCalculoNomina.HorasExtraEstructuralesTipo1;
            HorasExtraEstructuralesTipo2 = datosCalculoNomina.HorasExtraEstructuralesTipo2;
            HorasComplementarias = datosCalculoNomina.HorasComplementarias;

            // With no variations, or a null list, the row keeps only the copied figures.
            if (datosCalculoNomina.Variaciones != null && datosCalculoNomina.Variaciones.Count > 0)
            {
                foreach (VariacionBase variacion in datosCalculoNomina.Variaciones)
                {
                    // The loop handles only two variation kinds: salary-concept variations add
                    // hours and day/hour variations add days. Any other VariacionBase subtype is
                    // passed over.
                    if (variacion is VariacionConceptoSalarialTrabajador)
                    {
                        VariacionConceptoSalarialTrabajador vccTrabajador = variacion as VariacionConceptoSalarialTrabajador;
                        // Only variations whose Clave is set to HorasExtras or
                        // HorasComplementarias reach the code switch. A variation with any other
                        // Clave, or with no Clave, adds nothing.
                        if (vccTrabajador.Clave.HasValue && 
                            (vccTrabajador.Clave.Value == ClaveCalculoConceptoSalarial.HorasExtras ||
                            vccTrabajador.Clave.Value == ClaveCalculoConceptoSalarial.HorasComplementarias))
                        {
                            // A variation without a Concept is skipped, because the concept code
                            // decides which field gets its units.
                            if (vccTrabajador.Concepto != null)
                            {
                                // Concept codes 16 to 19 feed the four overtime fields and code 20
                                // feeds HorasPresenciales; any other code is ignored. The
                                // HorasComplementarias field itself is never changed by a
                                // variation, even one whose Clave is HorasComplementarias.
                                switch (vccTrabajador.Concepto.Codigo)
                                {
                                    case 16:
                                        HorasExtraTipo1 += vccTrabajador.Unidades;
                                        break;
                                    case 17:
                                        HorasExtraTipo2 += vccTrabajador.Unidades;
                                        break;
                                    case 18:
                                        HorasExtraEstructuralesTipo1 += vccTrabajador.Unidades;
                                        break;
                                    case 19:
                                        HorasExtraEstructuralesTipo2 += vccTrabajador.Unidades;
                                        break;
                                    case 20:
                                        HorasPresenciales += vccTrabajador.Unidades;
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    else if (variacion is VariacionDiaYHora)
                    {
                        VariacionDiaYHora variacionDiaYhora = variacion as VariacionDiaYHora;
                        // Only day/hour variations of type JornadaReal count, and they add their
                        // TotalDias to DiasJornadasReales. Other types add nothing.
                        if (variacionDiaYhora.Tipo == TipoDiaYHoraEnum.JornadaReal)
                        {
                            DiasJornadasReales += variacionDiaYhora.TotalDias;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sums the given rows into a new row named after nombreTrabajador and periodo;
        /// NombreEmpresa and NombreCentro stay null. With both flags false every row is summed.
        /// With both true no row survives the two filters and every figure stays zero.
        /// </summary>
        public ListadoDiasYHorasDto(IList<ListadoDiasYHorasDto> listDiasYHoras, string nombreTrabajador, string periodo, bool obtenerTotal, bool obtenerTotalEmpresa)
        {
            NombreTrabajador = nombreTrabajador;
            Periodo = periodo;
            foreach (ListadoDiasYHorasDto item in listDiasYHoras)
            {
                // With obtenerTotal, rows whose Periodo is "Total" or empty are skipped, so a
                // worker's monthly rows are summed without counting an existing total row twice.
                // For example, two monthly rows plus a "Total" row give the sum of the two months.
                if (obtenerTotal && (item.Periodo.Equals("Total") || string.IsNullOrEmpty(item.Periodo)))
                {
                    continue;
                }
                // With obtenerTotalEmpresa, only rows whose Periodo is exactly "Total" are summed.
                // This allows, for example, per-worker total rows built by this constructor with
                // periodo "Total" to be combined into one overall row.
                if (obtenerTotalEmpresa && !item.Periodo.Equals("Total"))
                {
                    continue;
                }

                // Every numeric field is added, including HorasPresenciales and
                // DiasJornadasReales, so the summed row carries all the values that the payroll
                // constructor computed from variations.
                DiasAlta += item.DiasAlta;
                DiasCotizados += item.DiasCotizados;
                DiasCotizadosAlta += item.DiasCotizadosAlta;
                DiasDevengados += item.DiasDevengados;
                DiasMes += item.DiasMes;
                NumSemanas += item.NumSemanas;
                DiasLunesAViernes += item.DiasLunesAViernes;
                DiasLunesASabado += item.DiasLunesASabado;
                DiasFestivos += item.DiasFestivos;
                NumDomingos += item.NumDomingos;
                DiasSancion += item.DiasSancion;
                DiasAbsentismo += item.DiasAbsentismo;
                DiasHuelga += item.DiasHuelga;
                DiasVacaciones += item.DiasVacaciones;
                DiasAsuntosPropios += item.DiasAsuntosPropios;
                DiasEreTotal += item.DiasEreTotal;
                DiasEreParcial += item.DiasEreParcial;
                DiasPermisoNoRetribuido += item.DiasPermisoNoRetribuido;
                DiasPermisoRetribuido += item.DiasPermisoRetribuido;

                HorasDevengadas += item.HorasDevengadas;
                HorasCotizadas += item.HorasCotizadas;
                HorasNocturnas += item.HorasNocturnas;
                HorasExtraTipo1 += item.HorasExtraTipo1;
                HorasExtraTipo2 += item.HorasExtraTipo2;
                HorasExtraEstructuralesTipo1 += item.HorasExtraEstructuralesTipo1;
                HorasExtraEstructuralesTipo2 += item.HorasExtraEstructuralesTipo2;
                HorasComplementarias += item.HorasComplementarias;
                HorasPresenciales += item.HorasPresenciales;

                DiasJornadasReales += item.DiasJornadasReales;
            }
        }

        #endregion

        private string nombreEmpresa;
        public string NombreEmpresa
        {
            get { return nombreEmpresa; }
            set { nombreEmpresa = value; }
        }

        private string nombreCentro;
        public string NombreCentro
        {
            get { return nombreCentro; }
            set { nombreCentro = value; }
        }

        private string nombreTrabajador;
        public string NombreTrabajador
        {
            get { return nombreTrabajador; }
            set { nombreTrabajador = value; }
        }

        /// <summary>
        /// Periodo is a month-year string when built from payroll data and the caller's text when
        /// built from a list. The list constructor matches the exact value "Total" against it, so
        /// changing that literal in either place changes which rows are summed.
        /// </summary>
        private string periodo;
        public string Periodo
        {
            get { return periodo; }
            set { periodo = value; }
        }

        private decimal diasAlta;
        public decimal DiasAlta
        {
            get { return diasAlta; }
            set { diasAlta = value; }
        }

        private decimal diasCotizados;
        public decimal DiasCotizados
        {
            get { return diasCotizados; }
            set { diasCotizados = value; }
        }

        private decimal diasCotizadosAlta;
        public decimal DiasCotizadosAlta
        {
            get { return diasCotizadosAlta; }
            set { diasCotizadosAlta = value; }
        }

        private decimal diasDevengados;
        public decimal DiasDevengados
        {
            get { return diasDevengados; }
            set { diasDevengados = value; }
        }

        private decimal diasMes;
        public decimal DiasMes
        {
            get { return diasMes; }
            set { diasMes = value; }
        }

        private decimal numSemanas;
        public decimal NumSemanas
        {
            get { return numSemanas; }
            set { numSemanas = value; }
        }

        private decimal diasLunesAViernes;
        public decimal DiasLunesAViernes
        {
            get { return diasLunesAViernes; }
            set { diasLunesAViernes = value; }
        }

        private decimal diasLunesASabado;
        public decimal DiasLunesASabado
        {
            get { return diasLunesASabado; }
            set { diasLunesASabado = value; }
        }

        private decimal diasFestivos;
        public decimal DiasFestivos
        {
            get { return diasFestivos; }
            set { diasFestivos = value; }
        }

        private decimal numDomingos;
        public decimal NumDomingos
        {
            get { return numDomingos; }
            set { numDomingos = value; }
        }

        private decimal diasSancion;
        public decimal DiasSancion
        {
            get { return diasSancion; }
            set { diasSancion = value; }
        }

        private decimal diasAbsentismo;
        public decimal DiasAbsentismo
        {
            get { return diasAbsentismo; }
            set { diasAbsentismo = value; }
        }

        private decimal diasHuelga;
        public decimal DiasHuelga
        {
            get { return diasHuelga; }
            set { diasHuelga = value; }
        }

        private decimal diasVacaciones;
        public decimal DiasVacaciones
        {
            get { return diasVacaciones; }
            set { diasVacaciones = value; }
        }

        private decimal diasAsuntosPropios;
        public decimal DiasAsuntosPropios
        {
            get { return diasAsuntosPropios; }
            set { diasAsuntosPropios = value; }
        }

        private decimal diasEreTotal;
        public decimal DiasEreTotal
        {
            get { return diasEreTotal; }
            set { diasEreTotal = value; }
        }

        private decimal diasEreParcial;
        public decimal DiasEreParcial
        {
            get { return diasEreParcial; }
            set { diasEreParcial = value; }
        }

        private decimal diasPermisoNoRetribuido;
        public decimal DiasPermisoNoRetribuido
        {
            get { return diasPermisoNoRetribuido; }
            set { diasPermisoNoRetribuido = value; }
        }

        private decimal diasPermisoRetribuido;
        public decimal DiasPermisoRetribuido
        {
            get { return diasPermisoRetribuido; }
            set { diasPermisoRetribuido = value; }
        }

        private decimal horasDevengadas;
        public decimal HorasDevengadas
        {
            get { return horasDevengadas; }
            set { horasDevengadas = value; }
        }

        private decimal horasCotizadas;
        public decimal HorasCotizadas
        {
            get { return horasCotizadas; }
            set { horasCotizadas = value; }
        }

        private decimal horasNocturnas;
        public decimal HorasNocturnas
        {
            get { return horasNocturnas; }
            set { horasNocturnas = value; }
        }

        /// <summary>
        /// Holds the calculated overtime of this type plus the units of code-16 salary-concept
        /// variations. The three properties below follow the same pattern with codes 17, 18 and 19.
        /// </summary>
        private decimal horasExtraTipo1;
        public decimal HorasExtraTipo1
        {
            get { return horasExtraTipo1; }
            set { horasExtraTipo1 = value; }
        }

        private decimal horasExtraTipo2;
        public decimal HorasExtraTipo2
        {
            get { return horasExtraTipo2; }
            set { horasExtraTipo2 = value; }
        }

        private decimal horasExtraEstructuralesTipo1;
        public decimal HorasExtraEstructuralesTipo1
        {
            get { return horasExtraEstructuralesTipo1; }
            set { horasExtraEstructuralesTipo1 = value; }
        }

        private decimal horasExtraEstructuralesTipo2;
        public decimal HorasExtraEstructuralesTipo2
        {
            get { return horasExtraEstructuralesTipo2; }
            set { horasExtraEstructuralesTipo2 = value; }
        }

        /// <summary>
        /// The payroll constructor copies this value as is and no variation adds to it.
        /// </summary>
        private decimal horasComplementarias;
        public decimal HorasComplementarias
        {
            get { return horasComplementarias; }
            set { horasComplementarias = value; }
        }

        /// <summary>
        /// The payroll data does not supply this value; it comes only from code-20 salary-concept
        /// variations, or from summing rows.
        /// </summary>
        private decimal horasPresenciales;
        public decimal HorasPresenciales
        {
            get { return horasPresenciales; }
            set { horasPresenciales = value; }
        }

        /// <summary>
        /// Filled only from JornadaReal day/hour variations, or by summing rows; the calculation
        /// data itself does not supply it.
        /// </summary>
        private decimal diasJornadasReales;
        public decimal DiasJornadasReales
        {
            get { return diasJornadasReales; }
            set { diasJornadasReales = value; }
        }

    }
}
