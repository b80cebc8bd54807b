/*
 * Holds workforce figures for one company or grouping: a list of per-worker rows (Datos) and a
 * list of summary rows (Fijos), each summary row tagged by the TipoTotal and TipoFijo labels. The
 * computed averages pick summary rows out of Fijos by exact, case-sensitive comparison against
 * fixed label strings and return 0 when no row matches. The prior-year figures are not derived
 * from anything; they are plain stored values that callers fill in separately. Fijos must be
 * assigned before any computed property is read, because calling Where on a null list throws
 * ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class DatosTrabajadorImpuestoSociedadesDto
    {
        public DatosTrabajadorImpuestoSociedadesDto()
        {
        }

        /// <summary>
        /// Summary rows read by the computed properties below. Each row needs a non-null TipoTotal,
        /// because every lookup calls Equals on it. TipoFijo is only compared once TipoTotal has
        /// matched.
        /// </summary>
        public IList<FijoNoFijoDto> Fijos
        {
            get;
            set;
        }

        public IList<DatosTrabajadorSociedadDto> Datos
        {
            get;
            set;
        }

        public string NombreEmpresa
        {
            get;
            set;
        }

        public string CifEmpresa
        {
            get;
            set;
        }

        public string CampoAgrupacion
        {
            get;
            set;
        }

        public string ValorAgrupacion
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the PlantillaMedia of the first row labelled "Total : Empresa" and "Fijo", or 0
        /// if there is none. A duplicate row with the same labels is ignored. For example, rows
        /// (Total : Empresa, Fijo, 12.5) and (Total : Empresa, Fijo, 4) give 12.5.
        /// </summary>
        public decimal CifraMediaPersonalFijo
        {
            get { return Fijos.Where(x => x.TipoTotal.Equals("Total : Empresa") && x.TipoFijo.Equals("Fijo")).FirstOrDefault() != null ? Fijos.Where(x => x.TipoTotal.Equals("Total : Empresa") && x.TipoFijo.Equals("Fijo")).FirstOrDefault().PlantillaMedia : 0; }
        }
        /// <summary>
        /// Uses the same first-match lookup as CifraMediaPersonalFijo, but matches the exact label
        /// "NoFijo".
        /// </summary>
        public decimal CifraMediaPersonalNoFijo
        {
            get { return Fijos.Where(x => x.TipoTotal.Equals("Total : Empresa") && x.TipoFijo.Equals("NoFijo")).FirstOrDefault() != null ? Fijos.Where(x => x.TipoTotal.Equals("Total : Empresa") && x.TipoFijo.Equals("NoFijo")).FirstOrDefault().PlantillaMedia : 0; }
        }

        /// <summary>
        /// Unlike its neighbours, this property sums over every "Total : Empresa" row whatever its
        /// TipoFijo. Rows with PlantillaMediaDiscapacidad values of 1 and 0.5 give 1.5, and no
        /// matching rows give 0.
        /// </summary>
        public decimal PlantillaMediaDiscapacitados
        {
            get { return Fijos.Where(x => x.TipoTotal.Equals("Total : Empresa")).Select(x=>x.PlantillaMediaDiscapacidad).Sum(); }
        }

        /// <summary>
        /// Uses the same first-match-or-0 lookup, keyed on the "Sexo : Hombre" rows instead of the
        /// company total.
        /// </summary>
        public decimal HombresFijo
        {
            get { return Fijos.Where(x => x.TipoTotal.Equals("Sexo : Hombre") && x.TipoFijo.Equals("Fijo")).FirstOrDefault() != null ? Fijos.Where(x => x.TipoTotal.Equals("Sexo : Hombre") && x.TipoFijo.Equals("Fijo")).FirstOrDefault().PlantillaMedia : 0; }
        }

        public decimal HombresNoFijo
        {
            get { return Fijos.Where(x => x.TipoTotal.Equals("Sexo : Hombre") && x.TipoFijo.Equals("NoFijo")).FirstOrDefault() != null ? Fijos.Where(x => x.TipoTotal.Equals("Sexo : Hombre") && x.TipoFijo.Equals("NoFijo")).FirstOrDefault().PlantillaMedia : 0; }
        }

        /// <summary>
        /// Uses the same lookup, keyed on the "Sexo : Mujer" rows.
        /// </summary>
        public decimal MujerFijo
        {
            get { return Fijos.Where(x => x.TipoTotal.Equals("Sexo : Mujer") && x.TipoFijo.Equals("Fijo")).FirstOrDefault() != null ? Fijos.Where(x => x.TipoTotal.Equals("Sexo : Mujer") && x.TipoFijo.Equals("Fijo")).FirstOrDefault().PlantillaMedia : 0; }
        }

        public decimal MujerNofijo
        {
            get { return Fijos.Where(x => x.TipoTotal.Equals("Sexo : Mujer") && x.TipoFijo.Equals("NoFijo")).FirstOrDefault() != null ? Fijos.Where(x => x.TipoTotal.Equals("Sexo : Mujer") && x.TipoFijo.Equals("NoFijo")).FirstOrDefault().PlantillaMedia : 0; }
        }

        /// <summary>
        /// This and the following prior-year values are set directly and stay 0 unless assigned.
        /// They do not react to changes in Fijos.
        /// </summary>
        public decimal CifraMediaPersonalFijoEjercicioAnterior
        {
            get;
            set;
        }
        public decimal CifraMediaPersonalNoFijoEjercicioAnterior
        {
            get;
            set;
        }

        public decimal PlantillaMediaDiscapacitadosEjercicioAnterior
        {
            get;
            set;
        }

        public decimal HombresFijoEjercicioAnterior
        {
            get;
            set;
        }

        public decimal HombresNoFijoEjercicioAnterior
        {
            get;
            set;
        }

        public decimal MujerFijoEjercicioAnterior
        {
            get;
            set;
        }

        public decimal MujerNofijoEjercicioAnterior
        {
            get;
            set;
        }
        /// <summary>
        /// Plain flag with no logic here; this class never reads it itself.
        /// </summary>
        public bool IsTotalAgrupacion
        {
            get;
            set;
        }
    }   

    /// <summary>
    /// One row per worker. The nullable dates and part-time figures let a field be absent rather
    /// than forced to a default.
    /// </summary>
    public class DatosTrabajadorSociedadDto
    {
        public DatosTrabajadorSociedadDto()
        {
        }

        public string ApellidosNombre
        {
            get;
            set;
        }

        public string NifTrabajador
        {
            get;
            set;
        }

        public DateTime? FechaAlta
        {
            get;
            set;
        }

        public DateTime? FechaBaja
        {
            get;
            set;
        }

        public DateTime? FechaNacimiento
        {
            get;
            set;
        }

        public string Sexo
        {
            get;
            set;
        }

        public string Discapacidad
        {
            get;
            set;
        }
        public string EsMenorEdad
        {
            get;
            set;
        }

        public string Contrato
        {
            get;
            set;
        }

        public string TipoContrato
        {
            get;
            set;
        }

        public decimal DiasTrabajados
        {
            get;
            set;
        }

        public decimal DiasTrabajadosTotales
        {
            get;
            set;
        }

        public decimal? CoeficienteTiempoParcial
        {
            get;
            set;
        }

        public decimal? HorasSemanales
        {
            get;
            set;
        }

        public decimal? PorcentajeJornada
        {
            get;
            set;
        }

        public decimal ValorIS
        {
            get;
            set;
        }
        public string CodigoTrabajador
        {
            get;
            set;
        }
    }

    /// <summary>
    /// One summary row. The parent class finds rows by their TipoTotal and TipoFijo strings, so
    /// these must hold exactly the labels it compares against.
    /// </summary>
    public class FijoNoFijoDto
    {
        public FijoNoFijoDto()
        {
        }

        public string TipoTotal
        {
            get;
            set;
        }

        public string TipoFijo
        {
            get;
            set;
        }

        public decimal TrabajadoresAltaInicio
        {
            get;
            set;
        }

        public decimal TrabajadoresAltaFinal
        {
            get;
            set;
        }    

        public decimal AltasDurantePeriodo
        {
            get;
            set;
        }

        public decimal BajasDurantePeriodo
        {
            get;
            set;
        }

        /// <summary>
        /// Summed across all company-total rows by PlantillaMediaDiscapacitados.
        /// </summary>
        public decimal PlantillaMediaDiscapacidad
        {
            get;
            set;
        }

        /// <summary>
        /// The value the parent's per-category getters return when this row's labels match.
        /// </summary>
        public decimal PlantillaMedia
        {
            get;
            set;
        }
    }

}
